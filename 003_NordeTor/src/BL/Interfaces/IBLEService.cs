using LorraVex.Platform.Devices;
using LorraVex.Platform.Devices.BLE;
namespace NordeTor.BL.Interfaces
{
    /// <summary>
    /// Defines the type of service provided by the platform BL
    /// </summary>
    public interface IBLEService
    {
        /// <summary>
        /// Current Bluetooth LE state from the platform.
        /// </summary>
        BLEState CurrentState { get;  }
    }
}
