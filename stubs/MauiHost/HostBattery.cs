// Stands in for the Windows platform's Battery on a desktop: no battery, on mains power.
using Microsoft.Maui.Devices;

namespace MauiHost
{
    /// <summary>
    /// A desktop without a battery, as Windows reports one: full charge, not present, on AC.
    /// </summary>
    sealed class HostBattery : IBattery
    {
        public double ChargeLevel => 1.0;

        public BatteryState State => BatteryState.NotPresent;

        public BatteryPowerSource PowerSource => BatteryPowerSource.AC;

        public EnergySaverStatus EnergySaverStatus => EnergySaverStatus.Off;

        public event EventHandler<BatteryInfoChangedEventArgs> BatteryInfoChanged
        {
            add { }
            remove { }
        }

        public event EventHandler<EnergySaverStatusChangedEventArgs> EnergySaverStatusChanged
        {
            add { }
            remove { }
        }
    }
}
