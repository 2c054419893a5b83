/*
 * Writes a reference water level and water density to a Device and rebuilds its stored header to
 * match, publishing a WaterLevelCalibrationOperationMessage at each stage. SetReferenceWaterLevel
 * first sends the water parameters. It then reads the header from device memory, patches its
 * tagged values through EditHOBOFile, erases the header on the device, rewrites it in 12-byte
 * blocks from byte 4 onward, writes the first four bytes, and stores the new header in device
 * memory. A non-OK command status or an exception ends the run with ERROR, and keep-alive is
 * restarted in the background at the end either way. NotifyConfigurationStatus reuses one message
 * object for every update.
 */
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Common.HOBO;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.Devices.Calibration.WaterDepth
{
    /// <summary>
    /// Class for handling device operations.
    /// </summary>
    public class ReferenceWaterLevelOperation : Operation
    {
        readonly ILogger _logger;
        /// <summary>
        /// Shared by every status update: each publish changes and re-sends this same object, so a
        /// subscriber holding an earlier message sees the later values.
        /// </summary>
        WaterLevelCalibrationOperationMessage _status;

        public ReferenceWaterLevelOperation(ILogger logger)
        {
            _logger = logger;
            _status = new WaterLevelCalibrationOperationMessage();
        }

        /// <summary>
        /// Writes the reference water level to the device and rewrites its header.
        /// </summary>
        /// <returns>The final calibration status message.</returns>
        public Task<WaterLevelCalibrationOperationMessage> SetReferenceWaterLevel(Device device)
        {
            return Task.Run(async () =>
            {
                try
                {
                    // The device is kept in the inherited field, so EditHOBOFile's caller and the
                    // finally block work on whichever device the latest call supplied.
                    this._onsetDevice = device;
                    if (_onsetDevice.KeepAliveOperation != null)
                        await _onsetDevice.KeepAliveOperation.StartTask();

                    // Keep-alive is started, STARTED is published, and keep-alive is then stopped,
                    // so keep-alive traffic does not run alongside the commands that follow.
                    NotifyConfigurationStatus("", WaterLevelCalibrationStatus.STARTED, STATUS_CODES.STATUS_OK, STATUS_CODES.STATUS_OK, "");
                    if (_onsetDevice.KeepAliveOperation != null)
                        await _onsetDevice.KeepAliveOperation.StopTask();

                    NotifyConfigurationStatus("", WaterLevelCalibrationStatus.SETTING_REF_WATER_LEVEL, STATUS_CODES.STATUS_OK, STATUS_CODES.STATUS_OK, "");
                    // EditHOBOFile later reads these same properties for the header, so the device
                    // command and the header carry the same level and density.
                    var refWaterLevel = _onsetDevice.Properties.ReferenceWaterLevel.Value;
                    var waterDensity = _onsetDevice.Properties.WaterDensity.Value;
                    CommandSETWATERPARAMS setWaterParams = new CommandSETWATERPARAMS(_logger, refWaterLevel, waterDensity, 0);
                    var response = await _onsetDevice.ExecuteCommand(setWaterParams, CancellationToken.None);
                    // A non-OK device status is returned as ERROR with STATUS_COMMAND_FAILED, and
                    // the device's own code is passed as the sub-status.
                    if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        return NotifyConfigurationStatus(setWaterParams.CommandName, WaterLevelCalibrationStatus.ERROR, STATUS_CODES.STATUS_COMMAND_FAILED, (STATUS_CODES)response.CommandStatus, "");
                    }

                    NotifyConfigurationStatus("", WaterLevelCalibrationStatus.BUILDING_HEADER, STATUS_CODES.STATUS_OK, STATUS_CODES.STATUS_OK, "");
                    TagHOBOHeaderFactory.Create(_onsetDevice, null, _logger);
                    // The header is read from device memory after the factory call and patched in
                    // memory only; nothing is written to the device until the erase below
                    // succeeds.
                    byte[] LoggerData = EditHOBOFile(_onsetDevice, _onsetDevice.DeviceMemory.GetHeaderData());

                    NotifyConfigurationStatus("", WaterLevelCalibrationStatus.CLEARING_HEADER, STATUS_CODES.STATUS_OK, STATUS_CODES.STATUS_OK, "");
                    CommandERASEHEADER erasehdr = new CommandERASEHEADER(_logger);
                    // If the erase fails, the method returns before any header byte is written.
                    response = await _onsetDevice.ExecuteCommand(erasehdr, CancellationToken.None);
                    if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        return NotifyConfigurationStatus(erasehdr.CommandName, WaterLevelCalibrationStatus.ERROR, STATUS_CODES.STATUS_COMMAND_FAILED, (STATUS_CODES)response.CommandStatus, "");
                    }

                    NotifyConfigurationStatus("", WaterLevelCalibrationStatus.CLEARING_HEADER, STATUS_CODES.STATUS_OK, STATUS_CODES.STATUS_OK, "");

                    byte[] va = new byte[] { 0x48, 0xFF, 0x42, 0xFF };   //Launch vector, "HÿBÿ"
                    CommandWRITE setvectorcmd = new CommandWRITE(_logger, 0, va);
                    // The block count is rounded up: a 100-byte header gives (100-4)/12 = 8
                    // writes covering bytes 4-99, while 101 bytes gives 9, the last block
                    // ending at the last byte.
                    int twelve = (LoggerData.Length - 4 + 11) / 12;   //Round up so a partial final block is still written.
                    short start = 4; // bytes 0-3 are skipped, include certain bytes in other packets

                    byte[] write12bytes = new byte[12];
                    for (int i = 0; i < twelve; i++)
                    {
                        // Only the final block can run past the end. For 101 bytes the ninth block
                        // would start at 100, so it is moved back to 89 and rewrites bytes 89-99
                        // together with byte 100; the loop count, not start, ends the loop.
                        if (start + 12 > LoggerData.Length)
                            start = (short)(LoggerData.Length - 12);   // final block overlaps the previous one
                        Array.ConstrainedCopy(LoggerData, start, write12bytes, 0, 12);

                        System.Diagnostics.Debug.Assert((start + write12bytes.Length) <= LoggerData.Length);

                        CommandWRITE12 cmd = new CommandWRITE12(_logger, start, write12bytes);
                        // Each block is sent only after the previous one succeeded; the first
                        // failure returns ERROR and leaves the later addresses unwritten.
                        response = _onsetDevice.ExecuteCommand(cmd, CancellationToken.None).Result;
                        if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            return NotifyConfigurationStatus(cmd.CommandName, WaterLevelCalibrationStatus.ERROR, STATUS_CODES.STATUS_COMMAND_FAILED, (STATUS_CODES)response.CommandStatus, "");
                        }

                        _logger.Debug($"ConfigureDevice: CommandWRITE12 address = {start}, length = {cmd.CommandBytes.Length}, data = {UtilityMethods.ByteArrayToHexString(cmd.CommandBytes)}");

                        // Increment the start address : start
                        start += 12;
                    }

                    // Overwrite created HOBO Header with ready Header data.
                    byte[] bufHOBO = new byte[]
                    {
                                                72,
                                                79,
                                                66,
                                                79
                    };

                    // Bytes 0-3 are written only after every block succeeded, so a failed run
                    // returns before address 0 is touched.
                    setvectorcmd = new CommandWRITE(_logger, 0, bufHOBO);
                    response = _onsetDevice.ExecuteCommand(setvectorcmd, CancellationToken.None).Result;
                    if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        return NotifyConfigurationStatus(setvectorcmd.CommandName, WaterLevelCalibrationStatus.ERROR, STATUS_CODES.STATUS_COMMAND_FAILED, (STATUS_CODES)response.CommandStatus, "");
                    }
                    // The in-memory copy gets the same first four bytes, so the stored header
                    // matches what was written to the device.
                    Array.ConstrainedCopy(bufHOBO, 0, LoggerData, 0, bufHOBO.Length);
                    _onsetDevice.DeviceMemory.StoreNewHeader(LoggerData);
                    return NotifyConfigurationStatus("", WaterLevelCalibrationStatus.COMPLETED, STATUS_CODES.STATUS_OK, STATUS_CODES.STATUS_OK, "");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message);
                    // Exceptions are logged by message only and reported with
                    // STATUS_COMMAND_FAILED as both status and sub-status.
                    return NotifyConfigurationStatus("", WaterLevelCalibrationStatus.ERROR, STATUS_CODES.STATUS_COMMAND_FAILED, STATUS_CODES.STATUS_COMMAND_FAILED, "");
                }
                finally
                {
                    // Not awaited: the returned status does not wait for keep-alive to restart,
                    // and this also runs after an error or an exception.
                    _ = Task.Run(async () =>
                    {
                        if (_onsetDevice.KeepAliveOperation != null)
                            await _onsetDevice.KeepAliveOperation.StartTask();
                    });
                }
            });
        }

        /// <summary>
        /// Each tag replacement gets the buffer by ref, so the caller must use the returned array;
        /// its length is what the block-write loop works from.
        /// </summary>
        private byte[] EditHOBOFile(Device updatedDevice, byte[] loggerData)
        {
            byte[] waterLevelBuffer = UtilityMethods.ConvertFloatToBytes(updatedDevice.Properties.ReferenceWaterLevel.Value);
            HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, (uint)TAGS.REFERENCE_WATER_LEVEL, waterLevelBuffer);

            // Unit values are single bytes, while levels and densities are converted from float to
            // their byte form.
            byte[] waterLevelUnitsBuffer = new byte[] { updatedDevice.Properties.ReferenceWaterLevelUnits.Value };
            HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, (uint)TAGS.REF_WATER_LEVEL_UNITS, waterLevelUnitsBuffer);

            byte[] cdReferenceDateTime = UtilityMethods.ConvertIntegerToBytes(updatedDevice.Properties.ReferenceTime.Value);
            HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, (uint)TAGS.REFERENCE_TIME, cdReferenceDateTime);

            byte[] waterDensityBuffer = UtilityMethods.ConvertFloatToBytes(updatedDevice.Properties.WaterDensity.Value);
            HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, (uint)TAGS.WATER_DENSITY, waterDensityBuffer);

            byte[] waterDensityUnitsBuffer = new byte[] { updatedDevice.Properties.WaterDensityUnits.Value };
            HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, (uint)TAGS.WATER_DENSITY_UNITS, waterDensityUnitsBuffer);

            byte[] eeReferenceWaterLvlAtLogStart = UtilityMethods.ConvertFloatToBytes(updatedDevice.Properties.CalculatedReferenceWaterLevel.Value);
            HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, (uint)TAGS.WATERLVLATSTART, eeReferenceWaterLvlAtLogStart);

            // The alarm deltas come from the first channel whose configured sensor id is 42. Each
            // delta is written only when that alarm is enabled; otherwise the header keeps its
            // existing value.
            var waterDepthProperty = updatedDevice.Properties.Channels.FirstOrDefault(c => c.Value.ConfiguredSensorId == 42);
            if (waterDepthProperty.Value.HighAlarmEnabled)
            {
                byte[] waterDepthHighAlarmDelta = UtilityMethods.ConvertFloatToBytes((float)waterDepthProperty.Value.HighAlarmDelta.Value);
                HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, (uint)TAGS.ALARM_MAX_RANGE_FLOAT, waterDepthHighAlarmDelta);
            }

            if (waterDepthProperty.Value.LowAlarmEnabled)
            {
                byte[] waterDepthLowAlarmDelta = UtilityMethods.ConvertFloatToBytes((float)waterDepthProperty.Value.LowAlarmDelta.Value);
                HOBOHeaderTag.ReplaceHeaderTagValue(ref loggerData, (uint)TAGS.ALARM_MIN_RANGE_FLOAT, waterDepthLowAlarmDelta);
            }
            return loggerData;
        }

        /// <summary>
        /// Logs the step, then sets the status, sub-status and calibration stage on the shared
        /// message and publishes it. Returning the message lets each failure path report and exit
        /// in one statement.
        /// </summary>
        private WaterLevelCalibrationOperationMessage NotifyConfigurationStatus(string commandName, WaterLevelCalibrationStatus calibrationStatus, STATUS_CODES statusCode, STATUS_CODES statusSubCode, string message)
        {
            _logger.Debug($"ConfigureDevice: Command {commandName}, Progress State {statusCode},  Calibration State {calibrationStatus}, ProgressError {statusSubCode}");

            _status.Status = statusCode;
            _status.SubStatus = statusSubCode;
            _status.CalibrationStatus = calibrationStatus;
            Messenger.Current.Publish(_status);

            return _status;
        }
    }
}
