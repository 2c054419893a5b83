/*
 * Converts barometric pressure readings by multiplying the first float argument by 6.894757, and
 * converts real values back by multiplying by 0.1450377 and truncating.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class MBPBarometricPressureXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        //"barometricPressure2023": "⟪hobo.raw ÷ 16⟫ × 0.026940283018868 + 0"
        float[] baroRaw = (float[])arguments[0];
        // The int raw parameter is ignored, so arguments[0] must be a float[] with at least one
        // element or the cast or index throws.
        return baroRaw[0] * 6.894757;
    }

    public override int DataRealToRaw(double real, params object[] arguments)
    {
        //"barometricPressure2023": "⟪hobo.raw ÷ 16⟫ × 0.026940283018868 + 0"
        return (int)(real * 0.1450377);
    }
}
