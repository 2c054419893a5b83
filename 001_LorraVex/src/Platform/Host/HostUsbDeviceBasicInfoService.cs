using System.Collections.Generic;
using System.Threading.Tasks;
using LorraVex.Abstractions.Devices.Properties;
using LorraVex.Common.Models;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Platform.Host
{
    /// <summary>
    /// Basic-info service of a host that gives the SDK no HID access. No USB device can be
    /// selected, so each read answers as the Windows service does when it cannot select the
    /// device: empty text, zero battery, empty logger info, no EEPROM data, no coefficients.
    /// </summary>
    internal class HostUsbDeviceBasicInfoService : IUsbDeviceBasicInfoService
    {
        private readonly ILogger _logger;

        public HostUsbDeviceBasicInfoService(ILogger logger)
        {
            _logger = logger;
        }

        public Task<object> GetRXManagerBasicInfoAsync(string deviceId)
        {
            LogNotSelected(deviceId);
            return Task.FromResult<object>(string.Empty);
        }

        public Task<(double, int?)> GetShuttleBasicInfoAsync(string deviceId)
        {
            LogNotSelected(deviceId);
            return Task.FromResult<(double, int?)>((0.0, null));
        }

        public Task<USBLoggerInfo> GetUSBLoggerBasicInfoAsync(string deviceId, short modelNumber)
        {
            LogNotSelected(deviceId);
            return Task.FromResult(new USBLoggerInfo());
        }

        public Task<USBLoggerInfo> GetUSBPhoenixLoggerBasicInfoAsync(string deviceId, short modelNumber)
        {
            LogNotSelected(deviceId);
            return Task.FromResult(new USBLoggerInfo());
        }

        public IEEPROMData GetEEPROMData(string deviceId)
        {
            return null;
        }

        public Task<List<float[]>> GetCoefficients(string deviceId, short modelNumber)
        {
            LogNotSelected(deviceId);
            return Task.FromResult(new List<float[]>());
        }

        private void LogNotSelected(string deviceId)
        {
            _logger.Information("An error occured while getting HidDevice object for id: " + deviceId);
        }
    }
}
