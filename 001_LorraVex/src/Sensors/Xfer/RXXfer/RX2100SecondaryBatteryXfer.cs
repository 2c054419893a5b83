/*
 * Scales a battery reading by 13.233 / 4096, using the first float argument when one is given and
 * the raw int otherwise.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class RX2100SecondaryBatteryXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        //"batteryReading2100": "⟪hobo.raw⟫ × ( 13.233 ÷ 4096 )",
        double @base = raw;
        if (arguments.Length != 0 && arguments[0] is float[] values)
        {
            @base = values[0];
        }
        // For example, a reading of 2048 gives 2048 / 4096 × 13.233 = 6.6165.
        return @base / 4096.0 * 13.233;
    }
}
