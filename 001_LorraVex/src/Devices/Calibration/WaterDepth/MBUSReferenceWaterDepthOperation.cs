/*
 * Calibrates a water-depth channel against a reference level by sending commands to a Device.
 * SetWaterDepthOrdinal picks the channel. SetCalibration then pauses the device's keep-alive and
 * sensor-info operations, resets the channel's parameters, takes a fresh reading and computes the
 * offset between the stored reference level and that reading. It writes the parameters back and
 * marks the channel as set, and it restarts the paused operations whether the sequence succeeds,
 * fails or throws. StartCalibration and StopCalibration only switch channel control on or off.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Models;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace LorraVex.Devices.Calibration.WaterDepth
{
    public class WaterLevelCalibrationOperationMessage : LorraVexMessege
    {
        /// <summary>
        /// Carries the calibration stage when this message is published on the Messenger.
        /// </summary>
        public WaterLevelCalibrationStatus CalibrationStatus { get; set; }
    }

    public class MBUSRefWaterDepthOperation : Operation
    {
        readonly ILogger _logger;
        /// <summary>
        /// One-based channel ordinal that stays 0 until SetWaterDepthOrdinal is called; commands
        /// that address the channel by index subtract 1 from it.
        /// </summary>
        byte _waterDepthChanOrdinal = 0;
        public MBUSRefWaterDepthOperation(Device device, ILogger logger)
        {
            _onsetDevice = device;
            _logger = logger;
        }

        internal void SetWaterDepthOrdinal(byte waterDepthOrdinal)
        {
            _waterDepthChanOrdinal = waterDepthOrdinal;
        }

        public async Task<bool> StartCalibration()
        {
            // The command's response is not inspected, so the result is true whenever the call
            // completes without throwing.
            await _onsetDevice.ExecuteCommand(new CommandCHANNELCONTROL(_logger, true), CancellationToken.None);
            return true;
        }

        public async Task<bool> StopCalibration()
        {
            await _onsetDevice.ExecuteCommand(new CommandCHANNELCONTROL(_logger, false), CancellationToken.None);
            return true;
        }

        public async Task<bool> SetCalibration()
        {
            // Pausing keep-alive and sensor-info traffic keeps it out of the reset, reads and
            // writes below; the finally block starts it again.
            await StopKeepAliveAndSensorInfoAsync();
            try
            {
                // Channel parameters are indexed from zero, so ordinal 1 becomes index 0.
                CommandRESETPARAMS resetCommand = new CommandRESETPARAMS(_logger, (short)(_waterDepthChanOrdinal - 1));
                CommandResponse result = await _onsetDevice.ExecuteCommand(resetCommand, CancellationToken.None);
                if( result == null || result.CommandStatus != LorraVex.Common.STATUS_CODES.STATUS_OK)
                {
                    return false;
                }

                // Do a dynamic read to get data for calculation. Allow for sleep between dyn reads
                CommandDYNAMICREAD dynCommand = new CommandDYNAMICREAD(_logger, _onsetDevice.Properties.ModelNumber.Value);
                result = await _onsetDevice.ExecuteCommand(dynCommand, CancellationToken.None);
                await Task.Delay(TimeSpan.FromMilliseconds(5000));

                // The same command object runs twice and only this second read's status is
                // checked; its ChannelMeasurements are the values used below.
                result = await _onsetDevice.ExecuteCommand(dynCommand, CancellationToken.None);
                if (result == null || result.CommandStatus != LorraVex.Common.STATUS_CODES.STATUS_OK)
                {
                    _logger.Error("DynamicRead failed after Reset params. Water Depth calibration process.");
                    return false;
                }

                var wtrLvlSensor = _onsetDevice.Properties.ChannelBy(_waterDepthChanOrdinal).Value as WaterLevelChannel;
                var temp = dynCommand.ChannelMeasurements.FirstOrDefault(x => x.ChannelOrdinal == _waterDepthChanOrdinal);
                if (temp == null)
                {
                    return false;
                }

                // The offset is reference minus current reading: a reference of 2.0 with a reading
                // of 1.75 stores 0.25.
                wtrLvlSensor.RefWaterLevelOffset = (float) (wtrLvlSensor.ReferenceWaterLevel - temp.ChannelMeasurement);

                var parameters = new string[] { "ReferenceWaterLevel", "WaterLevelReferenceOffset", "WaterDensity" };
                // Serializes the three named parameters from the device's properties for the
                // zero-based channel index.
                var buffer = ParameterSerializer.Serialize(_onsetDevice, parameters, _waterDepthChanOrdinal - (int)1);
                CommandSETPARAMS setParams = new CommandSETPARAMS(_logger, buffer);
                result = await _onsetDevice.ExecuteCommand(setParams, CancellationToken.None);

                if (result == null || result.CommandStatus != LorraVex.Common.STATUS_CODES.STATUS_OK)
                {
                    return false;
                }

                var chanProp = _onsetDevice.Properties.ChannelBy(_waterDepthChanOrdinal);
                var chan = chanProp.Value as WaterLevelChannel;
                chan.IsRefWaterLevelSet = true;
                // Commit runs only after SETPARAMS has returned STATUS_OK.
                chanProp.Commit();

                return true;
            }
            catch (Exception e)
            {
                _logger.Error($"Set Water Depth Calibration Message : {e.Message}.");
                _logger.Error($"Set WD Calibration Stacktrace : {e.StackTrace}.");
                return false;
            }
            finally
            {
                // Awaited inside finally, so the caller gets its result only after the background
                // operations have been restarted.
                await StartKeepAliveAndSensorInfoAsync();
            }
        }

        private Task StartKeepAliveAndSensorInfoAsync()
        {
            // Keep-alive starts before sensor info, and either one is skipped when the device has
            // none.
            var task = Task.Run(async () =>
            {
                if (_onsetDevice.KeepAliveOperation != null)
                    await _onsetDevice.KeepAliveOperation.StartTask();

                if (_onsetDevice.SensorInfoOperation != null)
                    await _onsetDevice.SensorInfoOperation.StartTask();
            });

            return task;
        }

        private Task StopKeepAliveAndSensorInfoAsync()
        {
            var task = Task.Run(async () =>
            {
                if (_onsetDevice.KeepAliveOperation != null)
                    await _onsetDevice.KeepAliveOperation.StopTask();

                if (_onsetDevice.SensorInfoOperation != null)
                    await _onsetDevice.SensorInfoOperation.StopTask();
            });

            return task;
        }
    }

}
