/*
 * Converts differential pressure readings with the same scaling pair as the barometric converter:
 * 6.894757 going to real units and 0.1450377 coming back.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class MDPDiffPressureXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        //"differentialPressure2023": "( ( ⟪hobo.raw⟫ / 16 ) × 0.0097775 - 2.5) / 0.8 / 47.880259 × 1000"
        float[] pressureRaw = (float[])arguments[0];
        // Only arguments[0][0] feeds the result, so a missing first argument or one that is not a
        // float[] throws.
        return pressureRaw[0] * 6.894757;
    }

    /// <summary>
    /// The cast truncates toward zero, so a real value of 6.9 gives 6.9 × 0.1450377 ≈ 1.0008, which
    /// becomes 1.
    /// </summary>
    public override int DataRealToRaw(double real, params object[] arguments)
    {
        //"differentialPressure2023": "( ( ⟪hobo.raw⟫ / 16 ) × 0.0097775 - 2.5) / 0.8 / 47.880259 × 1000"
        return (int)(real * 0.1450377);
    }
}
