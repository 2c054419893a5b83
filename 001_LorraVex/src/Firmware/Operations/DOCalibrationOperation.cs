/*
 * Runs a dissolved-oxygen calibration session on a device by sending it commands. A caller first
 * picks a sensor port with SetSensorPortName, which caches the channel ordinals that every later
 * command uses. LockChannelsAndStart locks the device channels and pauses the keep-alive and
 * sensor-info operations, and UnlockChannelsAndStop undoes both. Between those calls, the
 * calibration-mode methods write a value to the RDOCalModeReg parameter of the freshwater DO
 * channel and check the result by reading RDOCalState back. Derived classes can override the lock
 * and unlock steps and use the protected reading and delay helpers.
 */
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Models;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.Firmware.Operations
{
    public class DOCalibrationOperation : Operation
    {
        protected readonly ILogger _logger;
        protected string _sensorPort;
        /// <summary>
        /// Set by SetSensorPortName, these ordinals stay 0 when no channel of the matching sensor
        /// type is found. Commands address a channel by its ordinal minus one.
        /// </summary>
        protected byte _tempChanOrdinal;
        protected byte _freshwaterDOChannelOrdinal;
        protected byte _doChannelOrdinal;
        protected byte _baroPressureChannelOrdinal;

        public DOCalibrationOperation(Device device, ILogger logger)
        {
            _onsetDevice = device;
            this._logger = logger;
        }

        internal void SetSensorPortName(string sensorPortName)
        {
            _sensorPort = sensorPortName;
            // The temperature, freshwater DO and DO channels are searched only among the chosen
            // port's channels. Barometric pressure is searched across all device channels.
            _tempChanOrdinal = _onsetDevice.Properties.ChannelsFor(sensorPortName)
                    .FirstOrDefault(x => x.Value.SensorSpec.SensorType == SensorType.Temperature)?.Value.Ordinal ?? 0;
            _freshwaterDOChannelOrdinal = _onsetDevice.Properties.ChannelsFor(sensorPortName)
                    .FirstOrDefault(x => x.Value.SensorSpec.SensorType == SensorType.DOFreshwater)?.Value.Ordinal ?? 0;
            _doChannelOrdinal = _onsetDevice.Properties.ChannelsFor(sensorPortName)
                    .FirstOrDefault(x => x.Value.SensorSpec.SensorType == SensorType.DissolvedOxygen)?.Value.Ordinal ?? 0;
            _baroPressureChannelOrdinal = _onsetDevice.Properties.Channels
                    .FirstOrDefault(x => x.Value.SensorSpec.SensorType == SensorType.BarometricPressure)?.Value.Ordinal ?? 0;
        }

        public virtual async Task<bool> LockChannelsAndStart()
        {
            _logger.Debug("Locking channels to start DO concentration calibration");

            // Passing true locks the channels, and this happens before the background operations
            // are paused. The command's response is not checked, so this method returns true even
            // if the lock fails.
            await _onsetDevice.ExecuteCommand(new CommandCHANNELCONTROL(_logger, true), CancellationToken.None);

            await StopKeepAliveAndSensorInfoAsync();
            return true;
        }

        public virtual async Task<bool> UnlockChannelsAndStop()
        {
            _logger.Debug("Unlocking channels to stop DO concentration calibration");

            await _onsetDevice.ExecuteCommand(new CommandCHANNELCONTROL(_logger, false), CancellationToken.None);

            await StartKeepAliveAndSensorInfoAsync();
            return true;
        }

        public async Task<bool> EnableCalibrationModeAsync()
        {
            // The parameter index is the freshwater DO ordinal minus one, so ordinal 3 gives index
            // 2. Success needs STATUS_OK from the write and a readback of CAL_STATE_ON. A failed
            // readback gives a null state, which also makes this method return false.
            byte[] serializeValue = ParameterSerializer.Serialize(new Dictionary<string, Object> { { "RDOCalModeReg", 57344U } }, _freshwaterDOChannelOrdinal - 1);
            CommandSETPARAMS cmd = new CommandSETPARAMS(_logger, serializeValue);
            var response = await _onsetDevice.ExecuteCommand(cmd, CancellationToken.None);
            if (response == null || response.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger.Error($"Setting Parameter ID 134 failed. Response of command is {response?.CommandStatus}");
                return false;
            }

            ParameterInfo.CalibrationState? state = await GetCalibrationState();
            if (state == ParameterInfo.CalibrationState.CAL_STATE_ON)
            {
                return true;
            }
            return false;
        }

        public async Task<bool> DisableCalibrationModeAsync()
        {
            // Same write-then-verify flow with a different register value. Here success means the
            // readback reports CAL_STATE_OFF.
            byte[] serializeValue = ParameterSerializer.Serialize(new Dictionary<string, Object> { { "RDOCalModeReg", 57346U } }, _freshwaterDOChannelOrdinal - 1);
            CommandSETPARAMS cmd = new CommandSETPARAMS(_logger, serializeValue);
            var response = await _onsetDevice.ExecuteCommand(cmd, CancellationToken.None);
            if (response == null || response.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger.Error($"Setting Parameter ID 134 failed. Response of command is {response?.CommandStatus}");
                return false;
            }

            ParameterInfo.CalibrationState? state = await GetCalibrationState();
            if (state == ParameterInfo.CalibrationState.CAL_STATE_OFF)
            {
                return true;
            }
            return false;
        }

        public async Task<bool> UpdateCalibrationModeAsync()
        {
            // Uses a third register value and, like DisableCalibrationModeAsync, reports success
            // only when the readback state is CAL_STATE_OFF.
            byte[] serializeValue = ParameterSerializer.Serialize(new Dictionary<string, Object> { { "RDOCalModeReg", 57345U } }, _freshwaterDOChannelOrdinal - 1);
            CommandSETPARAMS cmd = new CommandSETPARAMS(_logger, serializeValue);
            var response = await _onsetDevice.ExecuteCommand(cmd, CancellationToken.None);
            if (response == null || response.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger.Error($"Setting Parameter ID 134 failed. Response of command is {response?.CommandStatus}");
                return false;
            }

            ParameterInfo.CalibrationState? state = await GetCalibrationState();
            if (state == ParameterInfo.CalibrationState.CAL_STATE_OFF)
            {
                return true;
            }
            return false;
        }

        public async Task<uint> GetDOCalibrationDate()
        {
            // The result is discarded, but the cast still throws InvalidCastException when the
            // channel value is a non-null object of another type. That stops the date read before
            // any command is sent.
            _ = (DOChannel)_onsetDevice.Properties.ChannelBy(_freshwaterDOChannelOrdinal).Value;
            CommandGETPARAMS command = new CommandGETPARAMS(_logger, (short)(_freshwaterDOChannelOrdinal - 1), new string[] { "RDOCalDate" });
            var response = await _onsetDevice.ExecuteCommand(command, CancellationToken.None);
            if (response != null && response.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                // The value is read from the command object's Parameters after it runs, not from
                // the response. Any failure returns 0, which callers cannot tell apart from a
                // stored date of 0.
                return (uint)command.Parameters["RDOCalDate"].Item2;
            }
            else
            {
                return 0;
            }
        }

        protected async Task<List<MBUSChannelMeasurement>> GetUncalibratedReadingAsync()
        {
            _logger.Debug("Getting uncalibrated Measurement from Logger");
            try
            {
                // First delay for 5 seconds - Buffer time for command to transmit
                await BufferDelayForCommandAsync(5);
                // The same command instance is executed again on retry, and the measurements are
                // taken from the command, not from the response.
                CommandDYNAMICREAD command = new CommandDYNAMICREAD(_logger, _onsetDevice.Properties.ModelNumber.Value);
                var dynamicReadResponse = await _onsetDevice.ExecuteCommand(command, CancellationToken.None);
                if (dynamicReadResponse == null || dynamicReadResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    // There are at most two attempts, with 5 seconds of waiting before the first
                    // and 3 more before the second. The worst case therefore waits 8 seconds plus
                    // two command round trips before returning null.
                    _logger.Error("Getting uncalibrated value failed. First DynamicRead failed. " + dynamicReadResponse?.CommandStatus);
                    // Buffer delay for 3 seconds to let first command finish before executing command
                    await BufferDelayForCommandAsync(3);
                    dynamicReadResponse = await _onsetDevice.ExecuteCommand(command, CancellationToken.None);
                    if (dynamicReadResponse == null || dynamicReadResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        _logger.Error("Getting uncalibrated value failed. Second DynamicRead failed. " + dynamicReadResponse?.CommandStatus);
                        return null;
                    }
                }
                return command.ChannelMeasurements;
            }
            catch (Exception ex)
            {
                // Any exception becomes a null result instead of propagating, so callers must
                // check for null both here and on failed reads.
                _logger.Error("Getting uncalibrated readings failed. " + ex.StackTrace);
                return null;
            }
        }

        protected async Task BufferDelayForCommandAsync(int delayInSeconds, CancellationTokenSource token = null)
        {
            // Seconds are converted to milliseconds, so 5 becomes 5000. A cancelled token ends the
            // wait early by throwing TaskCanceledException.
            await Task.Delay(delayInSeconds * 1000, token == null ? CancellationToken.None : token.Token);
        }
        private Task StartKeepAliveAndSensorInfoAsync()
        {
            // Runs on the thread pool. The keep-alive operation is restarted before the
            // sensor-info operation, and each one is skipped when null.
            return Task.Run(async () =>
            {
                _logger.Debug("Starting the KeepAliveOperation again.");
                if (_onsetDevice.KeepAliveOperation != null)
                {
                    await _onsetDevice.KeepAliveOperation.StartTask();
                }
                if (_onsetDevice.SensorInfoOperation != null)
                {
                    await _onsetDevice.SensorInfoOperation.StartTask();
                }
            });
        }
        private Task StopKeepAliveAndSensorInfoAsync()
        {
            // Stops the two operations in the same order as StartKeepAliveAndSensorInfoAsync
            // starts them. The lock call awaits this, so both have stopped before
            // LockChannelsAndStart returns.
            return Task.Run(async () =>
            {
                _logger.Debug("Stopping the KeepAliveOperation.");
                if (_onsetDevice.KeepAliveOperation != null)
                {
                    await _onsetDevice.KeepAliveOperation.StopTask();
                }
                if (_onsetDevice.SensorInfoOperation != null)
                {
                    await _onsetDevice.SensorInfoOperation.StopTask();
                }
            });
        }

        private async Task<ParameterInfo.CalibrationState?> GetCalibrationState()
        {
            CommandGETPARAMS getParam = new CommandGETPARAMS(_logger, (short)(_freshwaterDOChannelOrdinal - 1), new string[] { "RDOCalState" });

            var response = await _onsetDevice.ExecuteCommand(getParam, CancellationToken.None);
            if (response == null || response.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger.Error($"Getting Parameter ID 123 failed. Response of command is {response?.CommandStatus}");
                return null;
            }
            // The boxed value must really be a UInt32, or the unboxing cast throws. Enum.ToObject
            // does not validate the number, so a state code that is not defined in
            // CalibrationState passes through as an undefined enum value. Such a value matches
            // neither ON nor OFF.
            return (ParameterInfo.CalibrationState)Enum.ToObject(typeof(ParameterInfo.CalibrationState), (UInt32)getParam.Parameters["RDOCalState"].Item2);
        }
    }
}
