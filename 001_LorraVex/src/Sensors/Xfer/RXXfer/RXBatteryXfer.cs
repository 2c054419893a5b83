/*
 * Scales a battery reading by 0.0015027322404371586, using the first float argument when one is
 * given and the raw int otherwise.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class RXBatteryXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        //"batteryVoltageMv": "⟪hobo.raw⟫ × 1.502732240437158",
        double @base = raw;
        if (arguments.Length != 0 && arguments[0] is float[] values)
        {
            @base = values[0];
        }
        // For example, a reading of 2000 gives about 3.0055.
        return @base * 0.0015027322404371586;
    }
}
