/*
 * Passes water temperature through unchanged: the first float argument is used if present,
 * otherwise the raw int, and the reverse truncates to int.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class MWTWaterTemperatureXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        //"waterTemperature2023": "((⟪hobo.raw⟫ / 16 * 0.0101725) - 0.32 - 0.32) / (1.547 * 0.00305185) - 273.15"

        if (arguments.Length != 0 && arguments[0] is float[] values)
        {
            return values[0];
        }

        return raw;
    }

    public override int DataRealToRaw(double real, params object[] arguments)
    {
        //"waterTemperature2023": "((⟪hobo.raw⟫ / 16 * 0.0101725) - 0.32 - 0.32) / (1.547 * 0.00305185) - 273.15"
        return (int)real;
    }
}
