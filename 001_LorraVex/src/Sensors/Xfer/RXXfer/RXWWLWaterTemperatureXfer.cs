namespace LorraVex.Sensors.Xfer.RXXfer;

/// <summary>
/// Pass-through transfer: no scaling is applied in either direction.
/// </summary>
public class RXWWLWaterTemperatureXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        // arguments[0] may hold pre-calibrated data; its first value is returned when present.
        if (arguments.Length > 0 && arguments[0] is float[] preCalArray)
        {
            return preCalArray[0];
        }

        return raw;
    }

    public override int DataRealToRaw(double real, params object[] arguments)
    {
        return (int)real;
    }
}
