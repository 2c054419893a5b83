namespace LorraVex.Sensors.Xfer.RXXfer;

/// <summary>
/// The RX2100's primary battery ADC converts to voltage based on a fixed conversion and an 
/// input voltage Xfer formula.
/// </summary>
public class RX2100PrimaryBatteryXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        double @base = raw;
        if (arguments.Length != 0 && arguments[0] is float[] values)
        {
            @base = values[0];
        }
        // Example: 4096 gives 16.896 and 2048 gives 8.448.
        return @base / 4096.0 * 16.896;
    }
}
