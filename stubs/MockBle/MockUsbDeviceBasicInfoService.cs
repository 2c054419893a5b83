// Device stand-in (MockBle): the basic information of a simulated USB logger, read as the Windows
// basic-info service reads it from a HID device.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Abstractions.Devices.Properties;
using LorraVex.Commands.USBCommands;
using LorraVex.Common;
using LorraVex.Common.Models;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace MockBle
{
    /// <summary>
    /// Reads one-off identity, status and calibration details from a simulated USB logger with the
    /// same commands the Windows service sends to the selected HID device: the EEPROM
    /// coefficients, then NEWREAD (or NEWREAD64) and STATUS (or STATUS64). The device id is the
    /// HID device path or the serial number (the device address).
    /// </summary>
    public class MockUsbDeviceBasicInfoService : IUsbDeviceBasicInfoService
    {
        private readonly MockUsbScanner _scanner;
        private readonly MockUsbDataStream _dataStream;
        private readonly ILogger _logger;
        /// <summary>
        /// Parsed EEPROM data per logger; a null parse is kept too, so it is not read again.
        /// </summary>
        private readonly Dictionary<string, IEEPROMData> _epromDictionary = new Dictionary<string, IEEPROMData>();

        public MockUsbDeviceBasicInfoService(MockUsbScanner scanner, MockUsbDataStream dataStream, ILogger logger)
        {
            _scanner = scanner;
            _dataStream = dataStream;
            _logger = logger;
        }

        /// <summary>
        /// No RX manager is plugged in.
        /// </summary>
        public Task<object> GetRXManagerBasicInfoAsync(string deviceId)
        {
            return Task.FromResult<object>(string.Empty);
        }

        /// <summary>
        /// The shuttle's battery (SHUTTLESTATUS) and, when that answers, how far its clock
        /// (GETRLY) is off; the delta stays null when either fails.
        /// </summary>
        public async Task<(double, int?)> GetShuttleBasicInfoAsync(string deviceId)
        {
            var mockShuttle = _scanner.Find(deviceId);
            var statusCommand = new CommandSHUTTLESTATUS(_logger);
            if (mockShuttle == null || (await _dataStream.ExecuteCommand(mockShuttle, statusCommand, CancellationToken.None)).CommandStatus != STATUS_CODES.STATUS_OK)
            {
                return (0.0, null);
            }
            var clockCommand = new CommandGETRLY(_logger);
            var clockResponse = await _dataStream.ExecuteCommand(mockShuttle, clockCommand, CancellationToken.None);
            return (statusCommand.BatteryPercentage, clockResponse.CommandStatus == STATUS_CODES.STATUS_OK ? UtilityMethods.GetClockDelta(DateTime.Now, clockCommand.ShuttleClock) : null);
        }

        public async Task<USBLoggerInfo> GetUSBLoggerBasicInfoAsync(string deviceId, short modelNumber)
        {
            var uSBLoggerInfo = new USBLoggerInfo();
            var mockLogger = _scanner.Find(deviceId);
            if (mockLogger == null)
            {
                _logger.Information("An error occured while getting HidDevice object for id: " + deviceId);
                return uSBLoggerInfo;
            }
            // Calibration coefficients must be read before NEWREAD, because that command is built
            // with them to convert the raw sensor values.
            var coefficientList = await GetCoefficients(deviceId, modelNumber);
            var commandNewRead = new CommandNEWREAD(_logger, modelNumber, coefficientList);
            if ((await _dataStream.ExecuteCommand(mockLogger, commandNewRead, CancellationToken.None)).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                uSBLoggerInfo.SensorDetails = commandNewRead.ParameterDetails;
            }
            var statusCommand = new CommandSTATUS(_logger, 2, 2);
            if ((await _dataStream.ExecuteCommand(mockLogger, statusCommand, CancellationToken.None)).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                uSBLoggerInfo.DeviceStatus = statusCommand.DeviceStatus;
                uSBLoggerInfo.StatusCommand = statusCommand;
            }
            return uSBLoggerInfo;
        }

        public async Task<USBLoggerInfo> GetUSBPhoenixLoggerBasicInfoAsync(string deviceId, short modelNumber)
        {
            var uSBLoggerInfo = new USBLoggerInfo();
            var mockLogger = _scanner.Find(deviceId);
            if (mockLogger == null)
            {
                _logger.Information("An error occured while getting HidDevice object for id: " + deviceId);
                return uSBLoggerInfo;
            }
            var commandNewRead = new LorraVex.Commands.USBCommands.CommandNEWREAD64(_logger, modelNumber, null);
            if ((await _dataStream.ExecuteCommand(mockLogger, commandNewRead, CancellationToken.None)).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                uSBLoggerInfo.SensorDetails = commandNewRead.ParameterDetails;
            }
            var statusCommand = new LorraVex.Commands.USBCommands.CommandSTATUS64(_logger);
            if ((await _dataStream.ExecuteCommand(mockLogger, statusCommand, CancellationToken.None)).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                uSBLoggerInfo.DeviceStatus = statusCommand.DeviceStatus;
            }
            return uSBLoggerInfo;
        }

        public IEEPROMData GetEEPROMData(string deviceId)
        {
            var mockLogger = _scanner.Find(deviceId);
            return mockLogger != null && _epromDictionary.TryGetValue(mockLogger.SerialNumber, out var value) ? value : null;
        }

        /// <summary>
        /// The first 256 EEPROM bytes, in four 64-byte EEREADs, parsed into one coefficient group
        /// per channel; with none, one zeroed group.
        /// </summary>
        public async Task<List<float[]>> GetCoefficients(string deviceId, short modelNumber)
        {
            var mockLogger = _scanner.Find(deviceId);
            var coefficientList = new List<float[]>();
            if (mockLogger == null)
            {
                coefficientList.Add(new float[6]);
                return coefficientList;
            }
            if (!_epromDictionary.TryGetValue(mockLogger.SerialNumber, out var eepromData))
            {
                var coefficientsBytes = new byte[4 * 64];
                for (int address = 0; address < coefficientsBytes.Length; address += 64)
                {
                    var response = await _dataStream.ExecuteCommand(mockLogger, new CommandEEREAD(_logger, address), CancellationToken.None);
                    if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        break;
                    }
                    Array.ConstrainedCopy(response.ResponseData, 0, coefficientsBytes, address, 64);
                }
                eepromData = UtilityMethods.ParseForEEPROMData(coefficientsBytes, modelNumber);
                _epromDictionary[mockLogger.SerialNumber] = eepromData;
            }
            if (eepromData == null)
            {
                coefficientList.Add(new float[6]);
            }
            else
            {
                foreach (var channel in eepromData.Channels)
                {
                    coefficientList.Add(channel.ChannelCalib.ToFloatArray());
                }
            }
            return coefficientList;
        }
    }
}
