/*
 * Contract for one device entry. It wraps an IDevice and its password, along with user flags such
 * as favourite and group, alarm and recovery state, presence and device status, and gateway
 * network details. It also holds the commands bound for connecting and for tapping the item, and
 * refresh methods that take either a new device or no argument.
 */
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Devices.States;
using System.Windows.Input;
namespace NordeTor.BL.Interfaces
{
    public interface IDeviceInfo
    {
        IDevice Device { get; set; }
        string Password { get; set; }

        bool IsFavourite { get; set; }
        bool IsInRecoveryMode { get; set; }
        bool IsGateway { get; set; }
        string Group { get; set; }
        bool IsAlarmed { get; set; }
        
        PresenseState PresenceState { get; set; }
        string DeviceName { get; set; }
        string SerialNumber { get; set; }
        /// <summary>
        /// The model number and model name are read-only, unlike the serial number and device name.
        /// </summary>
        string ModelNumber { get; }
        string ModelName { get; }

        DateTime StateChangedTime { get; set; }
        DeviceStatus DeviceStatus { get; set; }
        int LoggersInRange { get; set; }
        GatewayNetworkStatus NetworkStatus { get; set; }
        GatewayNetworkType NetworkType { get; set; }

        ICommand ConnectCommand { get; set; }
        ICommand ItemTappedCommand { get; set; }

        void Refresh(IDevice device);
        void RefreshData();

        Task ShowDevicePasswordPopup();

        void StopConnectionTimer();
    }
}
