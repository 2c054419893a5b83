using NordeTor.UI.Enums;
using NordeTor.UI.Interfaces;
using System;
using Microsoft.Maui.Devices;

namespace NordeTor.UI.UWP.Services
{
    /// <summary>
    /// Defines a class which implements the <see cref="IDeviceBatteryService"/> interface.
    /// </summary>
    public class DeviceBatteryService : IDeviceBatteryService
    {
        /// Occurs when the device battery information changes.
        public event EventHandler? BatteryInfoChanged;

        /// Initializes a new instance of the <see cref="DeviceBatteryService"/> class.
        public DeviceBatteryService()
        {
            // The handler stays subscribed to the static Battery event with no unsubscribe, so
            // every instance created stays reachable and keeps forwarding.
            Battery.BatteryInfoChanged += BatteryBatteryInfoChanged;
        }

        /// <inheritdoc/>
        public double ChargeLevel => Battery.ChargeLevel;

        /// <inheritdoc/>
        public DeviceBatteryState State => (DeviceBatteryState)Battery.State;

        private void BatteryBatteryInfoChanged(object? sender, BatteryInfoChangedEventArgs e)
        {
            // Raises with this service as sender and empty args; subscribers re-read ChargeLevel
            // and State.
            BatteryInfoChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
