namespace LorraVex.Sensors.Xfer.RXXfer;

/// <summary>
/// Water content is stored as hundredths, so a raw count of 2550 reads back as 25.5.
/// </summary>
public class RXWGPWaterContentXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        double wasDataRaw = raw;
        
        // arguments[0] may hold pre-calibrated data; its first value replaces the raw value when present.
        if (arguments.Length > 0 && arguments[0] is float[] preCalArray)
        {
            wasDataRaw = preCalArray[0];
        }
        
        return wasDataRaw / 100.0;
    }
    public override int DataRealToRaw(double real, params object[] arguments)
    {
        // The cast truncates rather than rounds, so a round trip can come back lower by one count,
        // e.g. 0.289 * 100 gives 28.
        return (int) (real * 100.0);
    }
}
