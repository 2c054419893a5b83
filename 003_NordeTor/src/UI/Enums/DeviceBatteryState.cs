/*
 * Battery states reported for the device; Unknown is the default value.
 */
namespace NordeTor.UI.Enums
{
    public enum DeviceBatteryState
    {
        Unknown,
        Charging,
        Discharging,
        Full,
        NotCharging,
        NotPresent,
    }
}
