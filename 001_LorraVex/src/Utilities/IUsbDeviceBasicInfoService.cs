/*
 * Reads basic information from USB-attached devices by device id: receiver and logger details,
 * EEPROM data and coefficient arrays.
 */
using LorraVex.Common.Models;
using LorraVex.Abstractions.Devices.Properties;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorraVex.Utilities
{
    public interface IUsbDeviceBasicInfoService
    {
        /// <summary>
        /// The result is typed as object, so callers have to cast it to the type they expect.
        /// </summary>
        Task<object> GetRXManagerBasicInfoAsync(string deviceId);

        /// <summary>
        /// Get basic info for Bluetooth Receiver
        /// </summary>
        /// <param name="deviceId">UsbDevice.DevicePath</param>
        /// <returns>voltage => Item1, logginginterval => Item2</returns>
        Task<(double, int?)> GetShuttleBasicInfoAsync(string deviceId);

        /// <summary>
        /// Both logger methods take the model number along with the device id.
        /// </summary>
        Task<USBLoggerInfo> GetUSBLoggerBasicInfoAsync(string deviceId, short modelNumber);

        Task<USBLoggerInfo> GetUSBPhoenixLoggerBasicInfoAsync(string deviceId, short modelNumber);

        /// <summary>
        /// This is the only member here that does not return a Task.
        /// </summary>
        IEEPROMData GetEEPROMData(string deviceId);
        
        Task<List<float[]>> GetCoefficients(string deviceId, short modelNumber);
    }
}
