/*
 * Maps a raw count, or a pre-calibrated value, to relative humidity with a quadratic, and maps
 * humidity back to a count through the inverted quadratic.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class RXWTHBRHXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        double wasDataRaw = raw;
        
        // arguments[0] may hold pre-calibrated data; its first value replaces the raw value when present.
        if (arguments.Length > 0 && arguments[0] is float[] preCalArray)
        {
            wasDataRaw = preCalArray[0];
        }

        // For example, raw 1000 gives -1.5955 + 36.7 - 2.0468, about 33.06.
        double relativeHumidity = (-1.5955E-06 * Math.Pow(wasDataRaw, 2)) + (0.0367 * wasDataRaw) - 2.0468;

        return relativeHumidity;
    }
    public override int DataRealToRaw(double real, params object[] arguments)
    {
        return (int) Math.Round(11501.1000 - 0.280297 * Math.Sqrt(1667280000.0000 - 7977500.0000 * real));
    }
}
