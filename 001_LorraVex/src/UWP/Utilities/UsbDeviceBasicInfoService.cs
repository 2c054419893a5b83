/*
 * Reads identity, battery, clock, sensor and status information from USB-attached devices. It
 * briefly selects the device through the shared UWPUSBMediator, runs commands through the
 * UWPUSBDataStream and then releases the device. Every public read takes one static semaphore,
 * selects the device and runs its commands; a finally block then calls CleanUp and releases the
 * semaphore. As a result, only one read runs at a time across all instances, and the device is
 * released on success, failure or early return. EEPROM calibration coefficients are read in chunks
 * and cached per device id.
 */
using LorraVex.Common;
using LorraVex.Abstractions.Devices;
using LorraVex.Abstractions.Devices.Properties;
using LorraVex.Commands;
using LorraVex.Commands.HoboTalkCommands;
using LorraVex.Commands.USBCommands;
using LorraVex.Common.Models;
using LorraVex.HoboTalk;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Services.USBLoggerService;
using LorraVex.UWP.USB;
using LorraVex.Utilities;
using CommandResponse = LorraVex.Commands.CommandResponse;
using CommandNEWREAD64 = LorraVex.Commands.USBCommands.CommandNEWREAD64;
using CommandSTATUS64 = LorraVex.Commands.USBCommands.CommandSTATUS64;
using System.Net.Http.Headers;

namespace LorraVex.UWP.Utilities
{
    internal class UsbDeviceBasicInfoService : IUsbDeviceBasicInfoService
    {
        private readonly IDataStream _dataStream;
        private readonly ILogger _logger;
        private readonly UWPUSBMediator _uwpUsbMediator;
        /// <summary>
        /// Because this is static, it serializes reads across every instance of the service, not
        /// only within one; the count of 1 allows a single holder.
        /// </summary>
        static SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Parsed EEPROM data is cached per device id once every chunk has been read, and a null
        /// parse result is cached too, so a failed parse is not retried for that id.
        /// </summary>
        private Dictionary<string, IEEPROMData> _epromDictionary;

        internal UsbDeviceBasicInfoService(IDataStream dataStream, ILogger logger, UWPUSBMediator uwpUsbMediator)
        {
            _dataStream = dataStream;
            _logger = logger;
            _uwpUsbMediator = uwpUsbMediator;
            _epromDictionary = new Dictionary<string, IEEPROMData>();
        }

        /// <summary>
        /// Builds a reference string from the device path and the serial number reported by the
        /// get-system-id command. It returns an empty string if the device can't be selected, the
        /// command fails or anything throws.
        /// </summary>
        public async Task<dynamic> GetRXManagerBasicInfoAsync(string deviceId)
        {
            await _semaphoreSlim.WaitAsync();
            string referenceString = string.Empty;
            try
            {
                var success = await _uwpUsbMediator.SetHidDeviceFromId(deviceId);
                if (!success)
                {
                    _logger.Information("An error occured while getting HidDevice object for id: " + deviceId);
                    return referenceString;
                }
                CommandHTGetSysId commandGetSysId = new CommandHTGetSysId(_logger, HTConstants.HobotalkUndefinedAddress);
                var response = (CommandResponse)await (_dataStream as UWPUSBDataStream).ExecuteCommand(commandGetSysId, CancellationToken.None);

                if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    // This assumes at least four '#'-separated parts: an id of "a#b#c#d" with
                    // serial S gives "OHC#b#S#d". Fewer parts throw IndexOutOfRangeException,
                    // which the catch logs, and the empty string is returned.
                    var deviceIdParts = deviceId.Split('#');
                    referenceString = $"OHC#{deviceIdParts[1]}#{commandGetSysId.SerialNumber}#{deviceIdParts[3]}";
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error occure while getting RX Manager related basic info: " + ex.Message);
            }
            finally
            {
                await _uwpUsbMediator.CleanUp(deviceId);
                _semaphoreSlim.Release();
            }
            return referenceString;
        }

        /// <summary>
        /// Returns the battery percentage and clock delta, which default to 0.0 and null. The
        /// battery value is set only when the shuttle-status command succeeds, and the delta only
        /// when the relay command after it also succeeds.
        /// </summary>
        public async Task<(double, int?)> GetShuttleBasicInfoAsync(string deviceId)
        {
            await _semaphoreSlim.WaitAsync();
            var batteryPercentage = 0.0;
            int? shuttleClockDelta = null;
            try
            {
                var success = await _uwpUsbMediator.SetHidDeviceFromId(deviceId);
                if (!success)
                {
                    _logger.Information("An error occured while getting HidDevice object for id: " + deviceId);
                    return (batteryPercentage, shuttleClockDelta);
                }
                CommandSHUTTLESTATUS commandNewRead = new CommandSHUTTLESTATUS(_logger);
                var response = (CommandResponse)await (_dataStream as UWPUSBDataStream).ExecuteCommand(commandNewRead, CancellationToken.None);

                if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    batteryPercentage = commandNewRead.BatteryPercentage;

                    CommandGETRLY commandGetRly = new CommandGETRLY(_logger);
                    var rlyResponse = (CommandResponse)await (_dataStream as UWPUSBDataStream).ExecuteCommand(commandGetRly, CancellationToken.None);

                    if (rlyResponse.CommandStatus == STATUS_CODES.STATUS_OK) 
                    { 
                        var shuttleDeviceTime = commandGetRly.ShuttleClock;
                        // The delta is taken against the PC's local DateTime.Now, read after the
                        // relay response has arrived.
                        shuttleClockDelta = UtilityMethods.GetClockDelta(DateTime.Now, shuttleDeviceTime);
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Error occured while getting Shuttle related basic info: " + ex.Message);
            }
            finally
            {
                await _uwpUsbMediator.CleanUp(deviceId);
                _semaphoreSlim.Release();
            }
            return (batteryPercentage, shuttleClockDelta);
        }

        public async Task<USBLoggerInfo> GetUSBLoggerBasicInfoAsync(string deviceId, Int16 modelNumber)
        {
            // The one-second wait comes before the semaphore is taken, so it delays this caller
            // without holding up other reads.
            await Task.Delay(1000);
            await _semaphoreSlim.WaitAsync();
            var uSBLoggerInfo = new USBLoggerInfo();
            try
            {
                var success = await _uwpUsbMediator.SetHidDeviceFromId(deviceId);
                if (!success)
                {
                    _logger.Information("An error occured while getting HidDevice object for id: " + deviceId);
                    return uSBLoggerInfo;
                }
                // This runs inside the semaphore with the device already selected, because
                // GetCoefficients sends its own EEPROM reads on the same data stream and takes no
                // lock of its own.
                var coefficientList = await GetCoefficients(deviceId, modelNumber);
                
                CommandNEWREAD commandNewRead = new CommandNEWREAD(_logger, modelNumber, coefficientList);
                var response = (CommandResponse)await (_dataStream as UWPUSBDataStream).ExecuteCommand(commandNewRead, CancellationToken.None);

                if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    uSBLoggerInfo.SensorDetails = commandNewRead.ParameterDetails;
                }

                // Sensor details and status are filled independently: a failed read command leaves
                // SensorDetails unset, but the status command still runs after a 100 ms pause.
                await Task.Delay(100);
                CommandSTATUS statusCommand = new CommandSTATUS(_logger, 2, 2);
                var commandStatus = (CommandResponse)await (_dataStream as UWPUSBDataStream).ExecuteCommand(statusCommand, CancellationToken.None);
                if (commandStatus.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    uSBLoggerInfo.DeviceStatus = statusCommand.DeviceStatus;
                    uSBLoggerInfo.StatusCommand = statusCommand;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error occured while getting USB logger related basic info: " + ex.Message);
            }
            finally
            {
                await _uwpUsbMediator.CleanUp(deviceId);
                _semaphoreSlim.Release();
            }
            return uSBLoggerInfo;
        }

        /// <summary>
        /// Follows the same sequence as GetUSBLoggerBasicInfoAsync but uses the 64-variant read and
        /// status commands, has no 100 ms pause and does not keep the status command object.
        /// </summary>
        public async Task<USBLoggerInfo> GetUSBPhoenixLoggerBasicInfoAsync(string deviceId, Int16 modelNumber)
        {
            await Task.Delay(1000);
            await _semaphoreSlim.WaitAsync();
            var uSBLoggerInfo = new USBLoggerInfo();
            try
            {
                var success = await _uwpUsbMediator.SetHidDeviceFromId(deviceId);
                if (!success)
                {
                    _logger.Information("An error occured while getting HidDevice object for id: " + deviceId);
                    return uSBLoggerInfo;
                }

                List<float[]> coefficientList = null;
                // Only UX100 models send GETSENS, whose response status is not checked, and read
                // EEPROM coefficients; other models pass a null coefficient list to
                // CommandNEWREAD64.
                if (UtilityMethods.IsUX100Logger(modelNumber))
                {
                    CommandGETSENS commandGetSens = new CommandGETSENS(_logger);
                    await (_dataStream as UWPUSBDataStream).ExecuteCommand(commandGetSens, CancellationToken.None);

                    coefficientList = await GetCoefficients(deviceId, modelNumber);
                }

                CommandNEWREAD64 commandNewRead = new CommandNEWREAD64(_logger, modelNumber, coefficientList);
                var response = (CommandResponse)await (_dataStream as UWPUSBDataStream).ExecuteCommand(commandNewRead, CancellationToken.None);

                if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    uSBLoggerInfo.SensorDetails = commandNewRead.ParameterDetails;
                }

                CommandSTATUS64 statusCommand = new CommandSTATUS64(_logger);
                var commandStatus = (CommandResponse)await (_dataStream as UWPUSBDataStream).ExecuteCommand(statusCommand, CancellationToken.None);
                if (commandStatus.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    uSBLoggerInfo.DeviceStatus = statusCommand.DeviceStatus;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error occured while getting USB logger related basic info: " + ex.Message);
            }
            finally
            {
                await _uwpUsbMediator.CleanUp(deviceId);
                _semaphoreSlim.Release();
            }
            return uSBLoggerInfo;
        }

        /// <summary>
        /// Returns only cached data: the result is null both when the id was never fully read and
        /// when its parse result was cached as null.
        /// </summary>
        public IEEPROMData GetEEPROMData(string deviceId)
        {
            return _epromDictionary.TryGetValue(deviceId, out IEEPROMData value) ? value : null;
        }

        // NOTE: This function assumes the coefficientArr has a length of 256. If it is longer that 256
        //       you can increase the ParseLength by a power of 2 and this funciton will properly extract
        //       it as long as you copy the full array into coefficientArr before calling this function.
        public async Task<List<float[]>> GetCoefficients(string deviceId, Int16 modelNumber)
        {
            // Reads ParseLength EEPROM chunks of CommandExecute.ChunkSize bytes into one buffer,
            // parses the buffer for the model and turns each channel's calibration into a float
            // array. A cached entry skips all reads. A null parse yields one array of six zeros;
            // otherwise there is one array per channel.
            const int ParseLength = 4;
            const int TotalLength = ParseLength * CommandExecute.ChunkSize;

            var coefficientList = new List<float[]>();
            if (_epromDictionary.ContainsKey(deviceId))
            {
                var cachedEepromData = _epromDictionary[deviceId];
                if (cachedEepromData == null)
                {
                    coefficientList.Add(new float[6]);
                }
                else if (cachedEepromData.Channels.Count == 1)
                {
                    coefficientList.Add(cachedEepromData.Channels[0].ChannelCalib.ToFloatArray());
                }
                else
                {
                    foreach (var channel in cachedEepromData.Channels)
                    {
                        coefficientList.Add(channel.ChannelCalib.ToFloatArray());
                    }
                }

                return coefficientList;
            }

            byte[] coefficientsBytes = new byte[TotalLength];
            int iDtfp = 0;

            // Each of the four passes sends one read at offset iDtfp. The offset moves forward
            // only on an OK response, so the next pass retries a failed read at the same offset,
            // with no more than four passes in total.
            for (int iLoop = 0; iLoop < ParseLength; iLoop++)
            {
                CommandEEREAD commandEERead = new CommandEEREAD(_logger, iDtfp);
                var response = (CommandResponse)await (_dataStream as UWPUSBDataStream).ExecuteCommand(commandEERead, CancellationToken.None);

                if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    try // in case ResponseData is less than 64 bytes.
                    {
                        // Copies a fixed 64 bytes; a shorter response makes ConstrainedCopy throw,
                        // which ends the loop and leaves the rest of the buffer as zeros.
                        Array.ConstrainedCopy(response.ResponseData, 0, coefficientsBytes, iDtfp, 64);
                    }
                    catch (Exception exc)
                    {
                        _logger.Error("CommandEEREAD: failed " + exc.Message + ", read abandoned");
                        break;
                    }
                    iDtfp += CommandExecute.ChunkSize;
                }
            }

            // Parsing runs even after an incomplete read, on a buffer with zeros where chunks are
            // missing.
            var eepromData = UtilityMethods.ParseForEEPROMData(coefficientsBytes, modelNumber);
            // Caches only when all four chunks arrived. If one read fails once, iDtfp ends at 3 ×
            // ChunkSize; the result is returned but not cached, so the next call reads the EEPROM
            // again.
            if (iDtfp == TotalLength)
            {
                _epromDictionary.Add(deviceId, eepromData);
            }
            if (eepromData == null)
            {
                coefficientList.Add(new float[6]);
            }
            else if (eepromData.Channels.Count == 1)
            {
                coefficientList.Add(eepromData.Channels[0].ChannelCalib.ToFloatArray());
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
