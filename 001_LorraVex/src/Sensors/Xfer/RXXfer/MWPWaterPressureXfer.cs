/*
 * Converts water pressure readings: the real value is the first float argument times 6.894757, and
 * the reverse multiplies by 0.1450377 and truncates.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class MWPWaterPressureXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        //"waterPressure2023": "( ( ⟪hobo.raw⟫ / 16 ) * 0.00390635 - 2.5 ) / 0.8 * 10"
        float[] pressureRaw = (float[])arguments[0];
        // The int raw parameter is ignored, so arguments[0] must be a float[] with at least one
        // element.
        return pressureRaw[0] * 6.894757;
    }

    public override int DataRealToRaw(double real, params object[] arguments)
    {
        //"waterPressure2023": "( ( ⟪hobo.raw⟫ / 16 ) * 0.00390635 - 2.5 ) / 0.8 * 10"
        return (int)(real * 0.1450377);
    }
}
