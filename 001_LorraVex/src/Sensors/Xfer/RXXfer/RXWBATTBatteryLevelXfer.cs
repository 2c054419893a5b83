namespace LorraVex.Sensors.Xfer.RXXfer;

/// <summary>
/// The battery value on the RX2100 is a percentage. The value passed represents (0-100)
/// </summary>
public class RXWBATTBatteryLevelXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        // A float argument takes precedence; no scaling or clamping to 0..100 is applied.
        if (arguments.Length != 0 && arguments[0] is float[] values)
        {
            return values[0];
        }

        return raw;
    }
}
