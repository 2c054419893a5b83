/*
 * Battery contract exposing the state, the charge level, and a change event.
 */
using NordeTor.UI.Enums;
namespace NordeTor.UI.Interfaces
{
    public interface IDeviceBatteryService
    {
        DeviceBatteryState State { get; }

        double ChargeLevel { get; }

        event EventHandler BatteryInfoChanged;
    }
}
