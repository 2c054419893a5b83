/*
 * Battery conversions that add a percentage value and a low-battery check to IXfer.
 */
namespace LorraVex.Sensors.Xfers
{
    public interface IBatteryXfer : IXfer
    {
        double GetRealValueAsPercentage(double real);

        bool IsLowBattery(double real);
    }
}
