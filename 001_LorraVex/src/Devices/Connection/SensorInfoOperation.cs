/*
 * Polls a connected device for sensor and channel information and keeps the device's property set
 * in step with what the device reports. StartTask runs one pass under the shared operation lock.
 * Every pass ends by arming a one-shot timer, and the timer's callback starts the next pass unless
 * the operation was stopped or the device disconnected. StopTask waits on an event for a running
 * pass, then disposes the timer. Each pass either refreshes interchangeable analog sensor IDs for
 * two model numbers, or reads the MBUS sensor list, rebuilds ports and channels when the layout
 * changed, refreshes firmware and job state, reads channel parameters and publishes a status
 * message. GenerateDynamicChannelsAsync separately rebuilds on-board channels from a dynamic read,
 * adds channels a required-channel list asks for, and reads calibration values for five listed
 * models.
 */
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Devices.States;
using LorraVex.Firmware;
using LorraVex.Logs;
using LorraVex.Models;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using static LorraVex.Utilities.ParameterInfo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.Devices.Connection
{
    /// <summary>
    /// The device field and the operation lock used throughout come from the Operation base class,
    /// since neither is declared here; every command goes through the device's ExecuteCommand and
    /// every result lands in the device's Properties collection.
    /// </summary>
    public class SensorInfoOperation : Operation
    {
        #region fields

        /// <summary>
        /// Resolved once in the constructor and used only to ask whether newer sensor firmware
        /// exists for a given sensor port.
        /// </summary>
        private readonly IFirmwareManager _firmwareManager;
        private readonly ILogger _logger;
        /// <summary>
        /// Signalled when a pass or a timer callback finds the operation invalid. StopTask waits on
        /// it while a pass is running. Being auto-reset, each Set releases a single waiter and then
        /// closes again.
        /// </summary>
        private readonly AutoResetEvent sensorinfoStoppedEvent = new AutoResetEvent(false);
        /// <summary>
        /// Recreated at the end of every pass with an infinite period, so the polling loop is a
        /// chain of single firings rather than one periodic timer.
        /// </summary>
        private Timer loopTimer;
        /// <summary>
        /// Set by StopTask and cleared by StartTask. IsInvalid reads it, so a pass or timer
        /// callback that sees it set stops the chain instead of scheduling more work.
        /// </summary>
        private bool _isKilled;
        /// <summary>
        /// True only while RunGetSensorInfo is executing. StopTask waits on the stopped event only
        /// when this is set.
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// Stays true until the first GetSensorInfo pass reaches its change decision. While true,
        /// that pass runs an extra dynamic read, compares the device's channel layout with the
        /// local one and may read channel parameters before refreshing sensors.
        /// </summary>
        private bool _isFirstTime;

        #endregion fields

        #region Constructors

        /// <summary>
        /// Stores the device and logger and starts with _isFirstTime set, so the first polling pass
        /// performs the full layout comparison.
        /// </summary>
        public SensorInfoOperation(Device telnotroDevice, ILogger logger, bool publish)
        {
            _onsetDevice = telnotroDevice;
            _logger = logger;
            // Resolving from the global container here means the container must already hold an
            // IFirmwareManager when this object is constructed.
            _firmwareManager = NorsaFen.Current.GetInstance<IFirmwareManager>();
            _isFirstTime = true;
        }

        ~SensorInfoOperation()
        {
        }

        #endregion

        #region public implementation

        /// <summary>
        /// Sends CHANNELCONTROL with true. UnlockMBUSChannels sends the same command with false.
        /// Both await the command and discard its response.
        /// </summary>
        public async Task LockMBUSChannels()
        {
            await _onsetDevice.ExecuteCommand(new CommandCHANNELCONTROL(_logger, true));
        }

        public async Task UnlockMBUSChannels()
        {
            await _onsetDevice.ExecuteCommand(new CommandCHANNELCONTROL(_logger, false));
        }

        /// <summary>
        /// Rebuilds the on-board channels from the device's own measurement list. First it reads
        /// sensor info with the device serial number and stores the remote sensor PID. Then it runs
        /// a dynamic read and compares the device's (ordinal, SID) pairs with the local non-derived
        /// channels. On a mismatch, or when a required channel name is absent, it removes every
        /// SensorPort1 channel and rebuilds them, then adds any still-missing required channels
        /// from the model's JSON sensor mapping. Finally it reads user and factory calibration for
        /// the listed models.
        /// </summary>
        public async Task GenerateDynamicChannelsAsync()
        {
            // Convert.ToUInt32 throws if the serial value can't be turned into a 32-bit unsigned
            // number; nothing here catches that, so the exception reaches the caller.
            var sensorInfo = new CommandGETSENSORINFO(_logger, Convert.ToUInt32(_onsetDevice.Properties.SerialNumber.Value));
            var commandResponse = await _onsetDevice.ExecuteCommand(sensorInfo);

            // A null response or a non-OK status ends the method before any property changes, so
            // channels and calibration keep their previous values.
            if (commandResponse is null
                || commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger?.Debug($"SensorInfoOperation.{nameof(GenerateDynamicChannelsAsync)}: Command {sensorInfo.CommandName} failed");
               
                return;
            }

            // Stored before the dynamic read, so the PID is kept even when the dynamic read below
            // fails.
            _onsetDevice.Properties.SetValue<short>(PropertyKeys.RemoteSensorPID, sensorInfo.RemoteSensorPID);

            var dynReadCommand = new CommandDYNAMICREAD(_logger, _onsetDevice.Properties.ModelNumber.Value);
            commandResponse = await _onsetDevice.ExecuteCommand(dynReadCommand);

            if (commandResponse is null
                || commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger?.Debug($"SensorInfoOperation.{nameof(GenerateDynamicChannelsAsync)}: Command {dynReadCommand.CommandName} failed");
               
                return;
            }

            // RequiredChannels is optional and holds sensor names; without it no channel counts as
            // missing and the required-channel step is skipped.
            var requiredChannelExists = _onsetDevice.Properties.TryGetValue(PropertyKeys.RequiredChannels, out var requiredChannelDeviceProperty);
            
            // Example: required {"A","B"} and local sensor names {"A","C"} give Except = {"B"}, so
            // this is true and forces a rebuild even when ordinals and SIDs match.
            var areRequiredChannelsMissing = requiredChannelExists
                && ((IDeviceProperty<string[]>)requiredChannelDeviceProperty).Value.Except(
                    _onsetDevice.Properties.Channels.Select(x => x.Value.SensorSpec.SensorName)).Any();

            // Both sequences are lazy; they are enumerated only by SequenceEqual, which compares
            // the pairs position by position in ordinal order.
            var remoteChannels = dynReadCommand.ChannelMeasurements.OrderBy(x=>x.ChannelOrdinal).Select(x => (x.ChannelOrdinal, x.ChannelSID));

            // Derived channels are left out so they are not compared against the device's
            // measurement list; the count check below excludes them for the same reason.
            var localChannels = (from channel in _onsetDevice.Properties.Channels
                      where !channel.Value.IsDerived
                      orderby channel.Value.Ordinal select (channel.Value.Ordinal, channel.Value.SensorSpec.SID));

            // Example: the device reports (1,10),(2,12) and the local channels are (1,10),(2,11).
            // The counts match but SequenceEqual fails at the second pair, so the on-board
            // channels are rebuilt.
            if (_onsetDevice.Properties.Channels.Where(x => !x.Value.IsDerived).Count() != dynReadCommand.ChannelMeasurements.Count
                || !remoteChannels.SequenceEqual(localChannels)
                || areRequiredChannelsMissing)
            {
                // Removes every channel on SensorPort1, derived ones included, so the rebuild
                // starts from an empty on-board channel set; the port property itself is kept.
                RemoveOldChannels();

                IDeviceProperty sensorPortProperty;
                // A default on-board port is created only when SensorPort1 is absent, so
                // BuildDynamicChannelProperties always has a port to attach channels to.
                if (!_onsetDevice.Properties.TryGetValue(PropertyKeys.SensorPort1, out sensorPortProperty))
                {
                    var sensorPortValue = new SensorPort()
                    {
                        PortType = SensorPortType.OnBoard,
                        IsInterchangeable = false,
                        IsPluggedIn = true,
                        ConfiguredSensor = new Sensor(),
                        ConnectedSensor = new Sensor()
                    };
                    sensorPortProperty = DevicePropertyBuilder.Build<ISensorPort>(PropertyKeys.SensorPort1, sensorPortValue);
                    _onsetDevice.Properties.Add(sensorPortProperty.PropertyName, sensorPortProperty);
                }

                // Serial number 0 is passed for the on-board port; GetSensorInfo builds on-board
                // channels the same way.
                DeviceUtilities.BuildDynamicChannelProperties(_onsetDevice, ((IDeviceProperty<ISensorPort>)sensorPortProperty).Value, 0, dynReadCommand.ChannelMeasurements);

                // For these models the soil type is forced to Mineral, and the soilless water
                // content and dielectric permittivity channels are switched off for both display
                // and logging. First throws if the rebuild produced no channel of either type.
                if (UtilityMethods.IsNewSoilMoistureLogger(_onsetDevice.Properties.ModelNumber.Value))
                {
                    _onsetDevice.Properties.SoilType.Value = SoilType.Mineral;
                    _onsetDevice.Properties.SoilType.Commit();

                    var voltageChannel = _onsetDevice.Properties.Channels.First(x => x.Value.SensorSpec.SensorType == SensorType.VolumetricWaterContentSoilless);
                    ((Channel)voltageChannel.Value).ChannelEnabled = ((Channel)voltageChannel.Value).IsLoggingEnabled = false;
                    voltageChannel.Commit();

                    var dielectricChannel = _onsetDevice.Properties.Channels.First(x => x.Value.SensorSpec.SensorType == SensorType.ApperentDielectricPermittivity);
                    ((Channel)dielectricChannel.Value).ChannelEnabled = ((Channel)dielectricChannel.Value).IsLoggingEnabled = false;
                    dielectricChannel.Commit();
                }

                // The missing names are computed again after the rebuild, because the rebuild may
                // already have created some of the required channels.
                if (requiredChannelExists)
                {
                    var missingChannelNames = ((IDeviceProperty<string[]>)requiredChannelDeviceProperty).Value.Except(
                        _onsetDevice.Properties.Channels.Select(x => x.Value.SensorSpec.SensorName));

                    var jsonParser = new JsonPropertyParser(_logger);
                    // The mapping is looked up by the model number rendered as a string. Each
                    // missing name must appear in it, or First below throws; this method doesn't
                    // catch that exception.
                    var mappedChannels = jsonParser.ParseDynamicSensorMappingJsonFile(_onsetDevice.Properties.ModelNumber.Value.ToString());

                    foreach (var sensorName in missingChannelNames)
                    {
                        var mappedChannel = mappedChannels.First(x => x.SensorName == sensorName);

                        // SensorTable is indexed by (model, sensor name) and yields the sensor
                        // spec, channel spec and transfer object used for the new channel.
                        var (sensorSpec, channelSpec, xfer) =
                            SensorTable.Instance[(_onsetDevice.Properties.ModelNumber.Value, sensorName)];

                        var channel = UtilityMethods.CreateChannel(sensorName, _onsetDevice.Properties.ModelNumber.Value) as Channel;

                        channel.ChannelEnabled = channel.IsLoggingEnabled = mappedChannel.IsLoggingEnabled;

                        channel.DefaultVisible = true;
                        // The new ordinal is one past the last channel that
                        // GetOrderedChannelsByOrdinal returns. Example: existing ordinals 1–4 give
                        // 5, ChannelId 5 and property name "Channel5". Each channel is added
                        // before the next name is handled, so the next one gets 6. The byte cast
                        // wraps 256 to 0.
                        channel.Ordinal = (byte)(UtilityMethods.GetOrderedChannelsByOrdinal(_onsetDevice.Properties.Channels).Last().Ordinal + 1);
                        channel.ChannelId = channel.Ordinal;
                        // An Order of -1 in the mapping means the display order follows the
                        // ordinal.
                        channel.Order = mappedChannel.Order == -1 ? channel.Ordinal : mappedChannel.Order;
                        channel.Type = string.Empty;
                        channel.Xfer = xfer;
                        channel.SensorSpec = sensorSpec;
                        channel.ChannelSpec = channelSpec;
                        channel.IsAdvertised = true;
                        channel.IsDerived = mappedChannel.IsDerived;

                        // DependsOn holds sensor type names. Each one is resolved to the ChannelId
                        // of the first channel whose SensorType string matches it.
                        if (mappedChannel.DependsOn is null || mappedChannel.DependsOn.Count == 0)
                        {
                            channel.DependentOn = Array.Empty<int>();
                        }
                        else
                        {
                            var dependentIds = new List<int>();

                            try
                            {
                                foreach (var depend in mappedChannel.DependsOn)
                                {
                                    var dependentProperty = _onsetDevice.Properties.Channels.FirstOrDefault(x => x.Value.SensorSpec.SensorType.ToString() == depend);

                                    if (dependentProperty is null)
                                    {
                                        // An unknown dependency name is thrown here and caught
                                        // below. The whole channel is then skipped and never
                                        // added, while the remaining missing names are still
                                        // processed.
                                        throw new InvalidDataException($"Invalid DependsOn Data passed in SensorMapping. => {depend}");
                                    }

                                    dependentIds.Add(dependentProperty.Value.ChannelId);
                                }

                                channel.DependentOn = dependentIds.ToArray();
                                // Alarms are switched off only for channels whose dependencies all
                                // resolved.
                                channel.LowAlarmEnabled = channel.HighAlarmEnabled = false;
                            }
                            catch (InvalidDataException ex)
                            {
                                _logger.Error($"SensorInfoOperation.{nameof(GenerateDynamicChannelsAsync)}: {ex.Message}");

                                continue;
                            }

                        }

                        // A percent-field-capacity channel always depends on the mineral water
                        // content channel, whatever the mapping says. It is enabled from the
                        // device's IsPercentFieldCapacityEnabled setting. First throws if no
                        // mineral water content channel exists.
                        if (sensorSpec.SensorType == SensorType.PercentFieldCapacity)
                        {
                            channel.DependentOn = new int[]
                            { _onsetDevice.Properties.Channels.First(x => x.Value.SensorSpec.SensorType == SensorType.VolumetricWaterContentMineral).Value.ChannelId };
                            channel.ChannelEnabled = channel.IsLoggingEnabled = _onsetDevice.Properties.IsPercentFieldCapacityEnabled.Value;
                        }

                        // A battery channel is never configurable, enabled or logged, regardless
                        // of the mapping.
                        if (sensorSpec.SensorType == SensorType.Battery)
                        {
                            channel.IsConfigurable = channel.IsLoggingEnabled = channel.ChannelEnabled = false;
                        }
                        else
                        {
                            channel.IsConfigurable = mappedChannel.IsConfigurable;
                        }

                        channel.SensorPort = PropertyKeys.SensorPort1;
                        if (sensorSpec != null)
                        {
                            channel.ConfiguredSensorId = sensorSpec.SID;
                        }
                        // The property name is built from ChannelId, so two channels with the same
                        // id would collide on the same key.
                        var channelProperty = DevicePropertyBuilder.Build<IChannel>($"Channel{channel.ChannelId}", channel, PropertyType.Configurable);
                        _onsetDevice.Properties.Add(channelProperty.PropertyName, channelProperty);
                    }
                }
            }

            // Only these five models read calibration. User calibration is read first, then the
            // constant, which falls back to factory values when needed.
            if (UtilityMethods.IsEqualsToAny(_onsetDevice.Properties.ModelNumber.Value,
                LoggerModel.PAR_LGR, LoggerModel.SILICON_RADIATION,
                LoggerModel.MX_PAR_LGR, LoggerModel.PAR_LGR_BACKUP,
                LoggerModel.SILICON_RADIATION_BACKUP))
            {
                await GetParamsForUserCalibration();
                await GetParamsForVelravikCalConstant();
            }
        }

        /// <summary>
        /// Picks a parameter key, a port and a target property from the model number, then reads
        /// that key with the calibration epoch. When both come back set, it stores and commits a
        /// PARCalibration. When either is unset, it removes the property. When the command itself
        /// fails, the property is left untouched.
        /// </summary>
        private async Task GetParamsForUserCalibration()
        {
            short port;

            // The empty-string default is never reached from GenerateDynamicChannelsAsync, which
            // calls this only for the five models listed in the switch.
            var parameterKey = _onsetDevice.Properties.ModelNumber.Value switch
            {
                LoggerModel.PAR_LGR or
                LoggerModel.PAR_LGR_BACKUP => "PARUserFactor",
                LoggerModel.SILICON_RADIATION or
                LoggerModel.SILICON_RADIATION_BACKUP => "SRUserFactor",
                LoggerModel.MX_PAR_LGR => "UWPARUserFactor",
                _ => "",
            };

            port = _onsetDevice.Properties.ModelNumber.Value switch
            {
                LoggerModel.MX_PAR_LGR => (short)5,
                LoggerModel.PAR_LGR or
                LoggerModel.PAR_LGR_BACKUP => (short)6,
                LoggerModel.SILICON_RADIATION or
                LoggerModel.SILICON_RADIATION_BACKUP => (short)6,
                _ => (short)0
            };

            // The two silicon radiation models store into the SR factor property; the three other
            // models store into the PAR factor property.
            var propertyKey = UtilityMethods.IsEqualsToAny(_onsetDevice.Properties.ModelNumber.Value,
                LoggerModel.SILICON_RADIATION,
                LoggerModel.SILICON_RADIATION_BACKUP)
                ? PropertyKeys.UserSRCalibrationFactor
                : PropertyKeys.UserPARCalibrationFactor;

            var getParams = new CommandGETPARAMS(_logger, port, new string[] { parameterKey, ParameterInfoConstants.CalibrationEpochTimeParamKey });

            var commandResponse = await _onsetDevice.ExecuteCommand(getParams);

            if (commandResponse is not null
                && commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                var calibrationEpochTime = 0u;
                var calibrationValue = 0f;
                
                // Both values must be in the set-and-returned state. The value cast inside
                // TryGetParameterValue unboxes, so the boxed epoch must be a uint and the factor a
                // float, or an InvalidCastException escapes to the caller.
                if (TryGetParameterValue(getParams.Parameters[ParameterInfoConstants.CalibrationEpochTimeParamKey], out calibrationEpochTime)
                    && TryGetParameterValue(getParams.Parameters[parameterKey], out calibrationValue))
                {
                    var newValue = new PARCalibration()
                    {
                        CalibrationDate = calibrationEpochTime,
                        CalibrationValue = calibrationValue,
                    };
                    _onsetDevice.Properties.SetValue<PARCalibration>(propertyKey, newValue);
                    _onsetDevice.Properties[propertyKey].Commit();
                }
                else
                {
                    // Removing rather than keeping the old value means a device that reports no
                    // user factor ends up with no user calibration property.
                    _ = _onsetDevice.Properties.Remove(propertyKey);
                }
            }
        }

        /// <summary>
        /// Reads the model's calibration constant, epoch and sensor serial number from a per-model
        /// port. If the command fails, or any of the three values is unusable, it falls back to
        /// AddDefaultFactoryVelravikConstantValues. So the constant property ends up holding either
        /// the per-model reading, the factory reading, or nothing.
        /// </summary>
        private async Task GetParamsForVelravikCalConstant()
        {
            short port;
            CommandResponse commandResponse;

            var parameterKey = _onsetDevice.Properties.ModelNumber.Value switch
            {
                LoggerModel.PAR_LGR or
                LoggerModel.PAR_LGR_BACKUP => ParameterInfoConstants.PARCalConstantParamkey,
                LoggerModel.SILICON_RADIATION or
                LoggerModel.SILICON_RADIATION_BACKUP => ParameterInfoConstants.SRCalConstantParamkey,
                LoggerModel.MX_PAR_LGR => ParameterInfoConstants.UWPARCalConstantParamkey,
                _ => "",
            };

            port = _onsetDevice.Properties.ModelNumber.Value switch
            {
                LoggerModel.MX_PAR_LGR => (short)2,
                LoggerModel.PAR_LGR or
                LoggerModel.PAR_LGR_BACKUP => (short)5,
                LoggerModel.SILICON_RADIATION or
                LoggerModel.SILICON_RADIATION_BACKUP => (short)5,
                _ => (short)0
            };

            var getParams = new CommandGETPARAMS(_logger, port,
                new string[]
                {
                    parameterKey,
                    ParameterInfoConstants.CalibrationEpochTimeParamKey,
                    ParameterInfoConstants.SensorSerialNumberParamKey
                });
            commandResponse = await _onsetDevice.ExecuteCommand(getParams);

            if (commandResponse is null
                || commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                await AddDefaultFactoryVelravikConstantValues();
            }
            else
            {
                var calibrationFetched = PrepareVelravikCalibConstant(getParams, parameterKey);

                if (!calibrationFetched)
                {
                    await AddDefaultFactoryVelravikConstantValues();
                }
            }
        }

        /// <summary>
        /// Reads the same three parameters from port 4 and stores them with
        /// HasOnlyFactoryCalibratedValue set. On a failed command or an unusable value the constant
        /// property is removed, so no stale constant survives a failed read.
        /// </summary>
        public async Task AddDefaultFactoryVelravikConstantValues()
        {
            var parameterKey = _onsetDevice.Properties.ModelNumber.Value switch
            {
                LoggerModel.PAR_LGR or
                LoggerModel.PAR_LGR_BACKUP => ParameterInfoConstants.PARCalConstantParamkey,
                LoggerModel.SILICON_RADIATION or
                LoggerModel.SILICON_RADIATION_BACKUP => ParameterInfoConstants.SRCalConstantParamkey,
                LoggerModel.MX_PAR_LGR => ParameterInfoConstants.UWPARCalConstantParamkey,
                _ => "",
            };

            var getDefaultParams = new CommandGETPARAMS(_logger, 4,
                new string[]
                {
                    parameterKey,
                    ParameterInfoConstants.CalibrationEpochTimeParamKey,
                    ParameterInfoConstants.SensorSerialNumberParamKey
                });

            var commandResponse = await _onsetDevice.ExecuteCommand(getDefaultParams);

            // The initial true is always overwritten by one of the two branches below.
            var calibrationFetched = true;

            if (commandResponse is not null
                && commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                calibrationFetched = PrepareVelravikCalibConstant(getDefaultParams, parameterKey, true);
            }
            else
            {
                calibrationFetched = false;
            }

            if (!calibrationFetched)
            {
                _ = _onsetDevice.Properties.Remove(PropertyKeys.VelravikCalibrationConstant);
            }
        }

        /// <summary>
        /// Stores a PARCalibration under VelravikCalibrationConstant when the epoch, value and
        /// serial number are all usable; returns false without touching the property otherwise. For
        /// MX_PAR_LGR the read-only flag makes every value usable regardless of its state. Example:
        /// PAR_LGR read from its own port gives HasOnlyFactoryCalibratedValue false and from port 4
        /// gives true; MX_PAR_LGR gives true from either path.
        /// </summary>
        private bool PrepareVelravikCalibConstant(CommandGETPARAMS getParams, string paramkey, bool isFactoryCalibrated = false)
        {
            var isModelMxPAR = _onsetDevice.Properties.ModelNumber.Value == LoggerModel.MX_PAR_LGR;

            var calibrationEpochTime = 0u;
            var calibrationValue = 0f;
            var sensorSerialNo = 0u;
            // The && chain stops at the first unusable value; later parameters are then not read
            // at all.
            if (TryGetParameterValue(getParams.Parameters[ParameterInfoConstants.CalibrationEpochTimeParamKey], out calibrationEpochTime, isModelMxPAR)
                && TryGetParameterValue(getParams.Parameters[paramkey], out calibrationValue, isModelMxPAR)
                && TryGetParameterValue(getParams.Parameters[ParameterInfoConstants.SensorSerialNumberParamKey], out sensorSerialNo, isModelMxPAR))
            {
                var newValue = new PARCalibration()
                {
                    CalibrationDate = calibrationEpochTime,
                    CalibrationValue = calibrationValue,
                    SerialNumber = sensorSerialNo,
                    HasOnlyFactoryCalibratedValue = isModelMxPAR || isFactoryCalibrated
                };
                _onsetDevice.Properties.SetValue<PARCalibration>(PropertyKeys.VelravikCalibrationConstant, newValue);
                _onsetDevice.Properties[PropertyKeys.VelravikCalibrationConstant].Commit();

                return true;
            }

            return false;
        }

        /// <summary>
        /// There is no await inside, so the whole first pass runs synchronously on the caller's
        /// thread before the returned task completes. Clearing _isKilled first lets a restart after
        /// StopTask poll again.
        /// </summary>
        public async Task StartTask()
        {
            _logger?.Debug($"{nameof(SensorInfoOperation)}.{nameof(StartTask)}: SensorInfoOperation started");
            _isKilled = false;
            RunGetSensorInfo();
        }

        /// <summary>
        /// Runs on a thread-pool thread when the one-shot timer fires. An invalid state signals the
        /// stopped event and returns without starting a pass, so no new timer is armed and the
        /// chain ends. Otherwise the next pass starts, and its returned task is not awaited.
        /// </summary>
        private void HandleTimerFired(object data)
        {
            _logger?.Debug($"{nameof(SensorInfoOperation)}.{nameof(HandleTimerFired)}: started");
            if (IsInvalid())
            {
                sensorinfoStoppedEvent.Set();

                return;
            }
            StartTask();
        }

        /// <summary>
        /// _isKilled is set first so any pass or timer callback that checks IsInvalid afterwards
        /// stops. WaitOne returns false on timeout and that result is discarded, so StopTask
        /// continues after at most LOOP_PERIOD_SECONDS either way.
        /// </summary>
        public async Task StopTask()
        {
            _isKilled = true;
            if (_isRunning)
            {
                // TimeSpan(0, 0, 5) is a five-second wait.
                _ = sensorinfoStoppedEvent.WaitOne(new TimeSpan(0, 0, LOOP_PERIOD_SECONDS));
            }

            if (loopTimer is not null)
            {
                loopTimer.Dispose();
                loopTimer = null;
            }

            _logger?.Debug($"{nameof(SensorInfoOperation)}.StopOperation: SensorInfoOperation stopped");
        }

        /// <summary>
        /// Reads the cap expiration epoch for a DO channel from port ordinal − 1 (ordinal 1 → port
        /// 0) and writes it into the same channel object it returns. The read-only flag accepts the
        /// value whatever its state. Any exception, including a failed unboxing of the value, sets
        /// the expiration to 0 instead of propagating.
        /// </summary>
        public async Task<DOChannel> GetDOExpiryStatus(DOChannel channel)
        {
            try
            {
                var getParametersCommand = new CommandGETPARAMS(_logger, (short)(channel.Ordinal - 1), new string[] { ParameterInfoConstants.CapExpirationEpochDateTimeParamKey });
                var commandResponse = await _onsetDevice.ExecuteCommand(getParametersCommand);

                // On a null or non-OK response the channel is returned with its previous
                // expiration value unchanged.
                if (commandResponse is not null
                    && commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    var CapExpirationEpochDateTime = 0u;
                    if (TryGetParameterValue(getParametersCommand.Parameters[ParameterInfoConstants.CapExpirationEpochDateTimeParamKey], out CapExpirationEpochDateTime, isReadOnlyParam:true))
                    {
                        channel.CapExpirationEpochDateTime = CapExpirationEpochDateTime;
                    }
                }

                return channel;

            }
            catch (Exception ex)
            {
                _logger?.Error("Failed while parsing the property CapExpirationEpochDateTime due to NaN value for cap expiry");
                _logger?.Debug(($"Failed while parsing Cap Expiry due to NaN value {ex.Message}"));
                channel.CapExpirationEpochDateTime = 0;

                return channel;

            }
        }


        #endregion

        #region private implementation

        /// <summary>
        /// A pass is invalid once StopTask has run or the device reports itself disconnected.
        /// </summary>
        private bool IsInvalid()
        {
            if (_isKilled || !_onsetDevice.IsConnected)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// One polling pass. It holds _operationLock for its whole duration, so it excludes any
        /// other code that locks the same object. Exceptions are logged at debug level and
        /// swallowed. The finally block arms the next timer on every exit path, including the early
        /// returns for an invalid state.
        /// </summary>
        private void RunGetSensorInfo()
        {
            try
            {
                lock (_operationLock)
                {
                    _isRunning = true;
                    // Checked before any command is sent, so a stopped or disconnected device gets
                    // no commands.
                    if (IsInvalid())
                    {
                        sensorinfoStoppedEvent.Set();

                        return;
                    }

                    _logger?.Debug($"{nameof(SensorInfoOperation)}.{nameof(RunGetSensorInfo)}: SensorInfoOperation running");

                    // Model numbers 4356 and 4357 take the analog path; every other model takes
                    // the MBUS sensor-list path.
                    if (_onsetDevice.Properties.ModelNumber.Value == 4356 
                        || _onsetDevice.Properties.ModelNumber.Value == 4357)
                    {
                        MXAnalogSensorInfo();
                    }
                    else
                    {
                        GetSensorInfo();
                    }

                    // Checked again after the work so StopTask, which may be waiting, is released
                    // as soon as the pass ends.
                    if (IsInvalid())
                    {
                        sensorinfoStoppedEvent.Set();

                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger?.Debug($"{nameof(SensorInfoOperation)}.{nameof(RunGetSensorInfo)}: Caught exception {ex.Message}");
            }
            finally
            {
                _logger?.Debug($"{nameof(SensorInfoOperation)}.{nameof(RunGetSensorInfo)}: Finishing the loop, will run again in {LOOP_PERIOD_SECONDS} seconds - Exiting");
                // A due time of 5 × 1000 = 5000 ms with an infinite period fires the callback
                // once.
                loopTimer = new Timer(HandleTimerFired, 0, LOOP_PERIOD_SECONDS * 1000, Timeout.Infinite);
                _isRunning = false;
            }
        }

        /// <summary>
        /// MBUS sensor refresh. Every command blocks on .Result while the operation lock is held. A
        /// null response or a failed status at any step returns early, which also skips the status
        /// message. The method either refreshes existing MBUS sensors in place or, when the layout
        /// changed, removes them and rebuilds ports and channels from a fresh dynamic read.
        /// </summary>
        private void GetSensorInfo()
        {
            _logger.Information("Trying to get connected sensors information");
            var sensorConfigurationUpdated = false;
            var command = new CommandGETSENSORLIST(_logger);
            var commandResponse = _onsetDevice.ExecuteCommand(command).Result;
            if (commandResponse is null)
            {
                return;
            }
            if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger?.Debug($"{nameof(SensorInfoOperation)}.{nameof(GetSensorInfo)}: Command {command.CommandName} failed");

                return;
            }

            // Serial numbers of the sensors the device currently reports.
            var sensorlist = command.SensorSerialNumbers;

            // Example: MBUS ports hold sensors 100 and 200 and the list is {100}; sensor 200 is
            // gone, so this is true and the layout is rebuilt.
            var sensorsPortRemoved = _onsetDevice.Properties.SensorPorts.Any(sp => sp.Value.PortType == SensorPortType.MBUS
               && sp.Value.ConnectedSensor != null
               && !sensorlist.Contains(sp.Value.ConnectedSensor.SerialNumber));

            // Created on every pass but executed here only on the first pass. Later passes execute
            // it below only when the layout has changed.
            var dynReadCommand = new CommandDYNAMICREAD(_logger, _onsetDevice.Properties.ModelNumber.Value);

            if (_isFirstTime)
            {
                commandResponse = _onsetDevice.ExecuteCommand(dynReadCommand).Result;
                
                if (commandResponse is null
                    || commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger?.Debug($"{nameof(SensorInfoOperation)}.{nameof(GetSensorInfo)}: Command {dynReadCommand.CommandName} failed");
                   
                    return;
                }
            }

            // Unlike GenerateDynamicChannelsAsync, this first-pass comparison includes derived
            // channels in both the count and the (ordinal, SID) sequence.
            if (!sensorsPortRemoved)
            {
                if (_isFirstTime)
                {
                    var channelsOrdinalExistsInChannels = _onsetDevice.Properties.Channels.Count == dynReadCommand.ChannelMeasurements.Count;

                    var remoteChannels = dynReadCommand.ChannelMeasurements.OrderBy(x=>x.ChannelOrdinal).Select(x => (x.ChannelOrdinal, x.ChannelSID));
                    var localChannels = (from channel in _onsetDevice.Properties.Channels
                              orderby channel.Value.Ordinal select (channel.Value.Ordinal, channel.Value.SensorSpec.SID));

                    if (!channelsOrdinalExistsInChannels || !remoteChannels.SequenceEqual(localChannels))
                    {
                        sensorsPortRemoved = true;
                    }
                }
            }

            // Rebuild when a sensor disappeared, when the first-pass layout check failed, or when
            // the number of MBUS ports differs from the list. Example: list {100,200,300} against
            // two MBUS ports gives 3 ≠ 2, so a rebuild. A one-for-one sensor swap keeps the count
            // but is caught by the check on removed sensors.
            if (sensorsPortRemoved || sensorlist.Count != _onsetDevice.Properties.SensorPorts.Count(sp => sp.Value.PortType == SensorPortType.MBUS))
            {
                _logger.Debug("Sensor Configuration is changed from last call thus clearing all sensor ports and channels");
                sensorConfigurationUpdated = true;

                // Clearing _isFirstTime here too stops the first-pass comparison from running
                // again on later passes.
                RemoveOldSensorPortsAndChannels();
                _isFirstTime = false;
            }
            else
            {
                if (_isFirstTime)
                {
                    // The == true comparison treats a null measurement list as "don't read
                    // parameters", because ?. yields a null bool? there. A single NaN measurement
                    // also skips the read.
                    if(dynReadCommand.ChannelMeasurements?.All(x => !double.IsNaN(x.ChannelMeasurement)) == true)
                    {
                        GetChannelParameters();
                    }

                    _isFirstTime = false;
                }
                // Any null response or failed status for one sensor ends the whole pass here, so
                // the remaining sensors are not refreshed and no status message is sent.
                foreach (var sensorPort in _onsetDevice.Properties.SensorPorts.Where(x => x.Value.PortType == SensorPortType.MBUS).Select(c => c.Value))
                {
                    var sensorSN = sensorPort.ConnectedSensor.SerialNumber;

                    var sensorInfoCommand = new CommandGETSENSORINFO(_logger, sensorSN);
                    commandResponse = _onsetDevice.ExecuteCommand(sensorInfoCommand).Result;
                
                    if (commandResponse is null)
                    {
                        return;
                    }
                    if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        _logger?.Debug($"{nameof(SensorInfoOperation)}.{nameof(GetSensorInfo)}: Command {sensorInfoCommand.CommandName} failed");
                        return;
                    }

                    // A model number of 0 is treated as no information, and the port's sensor is
                    // left as it was.
                    if (sensorInfoCommand.ModelNumber != 0)
                    {
                        ((Sensor)sensorPort.ConnectedSensor).ModelNumber = sensorInfoCommand.ModelNumber;
                        ((Sensor)sensorPort.ConnectedSensor).HWRevision = sensorInfoCommand.HardwareRevision;
                        ((Sensor)sensorPort.ConnectedSensor).FWVersion = sensorInfoCommand.FirmwareRevision;
                        ((Sensor)sensorPort.ConnectedSensor).OperationStatus = sensorInfoCommand.SensorStatus;
                        ((Sensor)sensorPort.ConnectedSensor).SensorPID = sensorInfoCommand.RemoteSensorPID;

                        _logger.Debug($"Sensor Serial Number: {sensorSN}, \n\t Sensor Modelnumber: {sensorInfoCommand.ModelNumber}, \n\t Sensor Firmware Version: {sensorInfoCommand.FirmwareRevision}, \n\t Sensor Operation Status: {((Sensor)sensorPort.ConnectedSensor)?.OperationStatus?.JobId}");

                        var newFirmware = _firmwareManager.IsNewSensorFirmwareAvailable(_onsetDevice, sensorPort);
                        ((Sensor)sensorPort.ConnectedSensor).IsFWUpdateAvailable = newFirmware;

                        // The flag is computed across every sensor port, not only MBUS ports.
                        var isSensorFWUpdateInProgress = _onsetDevice.Properties.SensorPorts.Any(s => s.Value.ConnectedSensor.IsUpdatingFirmware);

                        // An existing flag is updated through UpdateValueInternally; otherwise the
                        // property is created through SetValue, with the same true argument passed
                        // to both.
                        if (_onsetDevice.Properties.ContainsKey(PropertyKeys.IsSensorFirmwareUpdateInProgress))
                        {
                            ((DeviceProperty)_onsetDevice.Properties.IsSensorFirmwareUpdateInProgress).UpdateValueInternally(isSensorFWUpdateInProgress, true);
                        }
                        else
                        {
                            _onsetDevice.Properties.SetValue<bool>(PropertyKeys.IsSensorFirmwareUpdateInProgress, isSensorFWUpdateInProgress, true);
                        }
                    }
                }


                _logger.Debug("Sensor Configuration is not changed from last call");

                // sensorConfigurationUpdated is still false on this path, so listeners learn that
                // sensor details may have changed but the layout did not.
                Messenger.Current.Publish(new SensorStatusUpdateMessage(sensorConfigurationUpdated));

                return;
            }

            // On the first pass this repeats the dynamic read, so the channel data used for the
            // rebuild comes from after the old ports were removed.
            commandResponse = _onsetDevice.ExecuteCommand(dynReadCommand).Result;
            if ((commandResponse is null
                || commandResponse.CommandStatus != STATUS_CODES.STATUS_OK))
            {
                _logger?.Debug($"{nameof(SensorInfoOperation)}.{nameof(GetSensorInfo)}: Command {dynReadCommand.CommandName} failed");
               
                return;
            }

            IDeviceProperty sensorPortProperty;
            if (!_onsetDevice.Properties.TryGetValue(PropertyKeys.SensorPort1, out sensorPortProperty))
            {
                var sensorPortValue = new SensorPort()
                {
                    PortType = SensorPortType.OnBoard,
                    IsInterchangeable = false,
                    IsPluggedIn = true,
                    ConfiguredSensor = new Sensor(),
                    ConnectedSensor = new Sensor()
                };
                sensorPortProperty = DevicePropertyBuilder.Build<ISensorPort>(PropertyKeys.SensorPort1, sensorPortValue);
                _onsetDevice.Properties.Add(PropertyKeys.SensorPort1, sensorPortProperty);
            }

            // The on-board channels are rebuilt first with serial number 0; each MBUS sensor's
            // channels are then built from the same measurement list below.
            DeviceUtilities.BuildDynamicChannelProperties(_onsetDevice, ((IDeviceProperty<ISensorPort>)(sensorPortProperty)).Value, 0, dynReadCommand.ChannelMeasurements);

            // Each reported serial number is queried separately. A failure part-way returns with
            // only the earlier sensors rebuilt, because the old ports were already removed above.
            foreach (var sensorSN in sensorlist)
            {
                var sensorInfoCommand = new CommandGETSENSORINFO(_logger, sensorSN);

                commandResponse = _onsetDevice.ExecuteCommand(sensorInfoCommand).Result;

                if (commandResponse is null)
                {
                    return;
                }
                if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger?.Debug($"{nameof(SensorInfoOperation)}.{nameof(GetSensorInfo)}: Command {sensorInfoCommand.CommandName} failed");
                    return;
                }

                if (sensorInfoCommand.ModelNumber != 0)
                {
                    var port = DeviceUtilities.BuildSensorPort(_onsetDevice, sensorSN);

                    // BuildDynamicChannelProperties returns the sensor object, whose model,
                    // revisions, status and PID are then filled in from the sensor-info reply.
                    var sensor = DeviceUtilities.BuildDynamicChannelProperties(_onsetDevice, port, sensorSN, dynReadCommand.ChannelMeasurements);

                    ((Sensor)sensor).ModelNumber = sensorInfoCommand.ModelNumber;
                    ((Sensor)sensor).HWRevision = sensorInfoCommand.HardwareRevision;
                    ((Sensor)sensor).FWVersion = sensorInfoCommand.FirmwareRevision;
                    ((Sensor)sensor).OperationStatus = sensorInfoCommand.SensorStatus;
                    ((Sensor)sensor).SensorPID = sensorInfoCommand.RemoteSensorPID;

                    _logger.Debug($"Sensor Serial Number: {sensorSN}, \n\t Sensor Modelnumber: {sensorInfoCommand.ModelNumber}, \n\t Sensor Firmware Version: {sensorInfoCommand.FirmwareRevision}");

                    var newFirmware = _firmwareManager.IsNewSensorFirmwareAvailable(_onsetDevice, port);

                    ((Sensor)sensor).IsFWUpdateAvailable = newFirmware;

                    var isSensorFWUpdateInProgress = _onsetDevice.Properties.SensorPorts.Any(s => s.Value.ConnectedSensor.IsUpdatingFirmware);

                    if (_onsetDevice.Properties.ContainsKey(PropertyKeys.IsSensorFirmwareUpdateInProgress))
                    {
                        ((DeviceProperty)_onsetDevice.Properties.IsSensorFirmwareUpdateInProgress).UpdateValueInternally(isSensorFWUpdateInProgress, true);
                    }
                    else
                    {
                        _onsetDevice.Properties.SetValue<bool>(PropertyKeys.IsSensorFirmwareUpdateInProgress, isSensorFWUpdateInProgress, true);
                    }
                }
            }

            // As on the unchanged path, parameters are read only when the list exists and holds no
            // NaN measurement.
            if (dynReadCommand.ChannelMeasurements?.All(x => !double.IsNaN(x.ChannelMeasurement)) == true)
            {
                GetChannelParameters();
            }

            // Only ports with a connected sensor are visited. A missing OperationStatus or a JobId
            // of 0 means no job, so no job-status query is sent.
            foreach (var sensor in _onsetDevice.Properties.SensorPorts.Where(s => s.Value.ConnectedSensor != null).Select(s => s.Value.ConnectedSensor))
            {
                if ((short)(sensor.OperationStatus?.JobId ?? 0) != 0)
                {
                    var jobStatusCommand = new CommandGETJOBSTATUS(_logger, sensor.OperationStatus.JobId);
                    commandResponse = _onsetDevice.ExecuteCommand(jobStatusCommand).Result;
                
                    if (commandResponse is null)
                    {
                        return;
                    }
                    if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        _logger?.Debug($"{nameof(SensorInfoOperation)}.{nameof(GetSensorInfo)}: Command {jobStatusCommand.CommandName} failed");
                        return;
                    }

                    ((SensorOperationStatus)sensor.OperationStatus).JobInfo = jobStatusCommand.JobStatus;
                    ((Sensor)sensor).IsUpdatingFirmware = sensor.OperationStatus.JobInfo.JobState == JobState.InProcess
                        && sensor.OperationStatus.JobInfo.JobType == JobType.Bootload;
                }
            }

            // Published with true, so listeners can tell a layout rebuild from a plain refresh.
            Messenger.Current.Publish(new SensorStatusUpdateMessage(sensorConfigurationUpdated));
            _logger?.Debug($"{nameof(SensorInfoOperation)}.{nameof(GetSensorInfo)}: SensorStatusUpdateMessage published");
        }

        /// <summary>
        /// For each channel of the six listed sensor types, reads device parameters through
        /// GETPARAMS, mostly at port ordinal − 1, and stores them on the channel. After each
        /// successful read it publishes a ChannelParameterSetMessage with the channel's ordinal.
        /// Any exception ends the remaining channels and is logged with its stack trace only.
        /// </summary>
        private void GetChannelParameters()
        {
            try
            {
                foreach (var channel in _onsetDevice.Properties.Channels.Select(x => x.Value).Where(x =>
                    x.SensorSpec.SensorType.IsEqualsToAny(SensorType.SpecificConductivity,
                                                            SensorType.TotalDissolvableSolids,
                                                            SensorType.WaterDepth,
                                                            SensorType.Conductivity,
                                                            SensorType.DissolvedOxygen,
                                                            SensorType.DOFreshwater)))
                {
                    if (channel.SensorSpec.SensorType == SensorType.SpecificConductivity)
                    {
                        // Unset values fall back to Linear mode and the default compensation
                        // value, so a successful command always leaves both fields defined.
                        var command = new CommandGETPARAMS(_logger, (short)(channel.Ordinal - 1), new string[] { ParameterInfoConstants.TempCompensationLinearParamkey, ParameterInfoConstants.TempCompensationModeParamkey });
                        var commandResponse = _onsetDevice.ExecuteCommand(command).Result;
                        
                        if (commandResponse is not null
                            && commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
                        {
                            var tempCompensationMode = 0u;
                            if(TryGetParameterValue(command.Parameters[ParameterInfoConstants.TempCompensationModeParamkey], out tempCompensationMode))
                            {
                                ((SpecficConductivityChannel)channel).TempCompensationMode = (TempCompensationMode)tempCompensationMode;
                            }
                            else
                            {
                                ((SpecficConductivityChannel)channel).TempCompensationMode = TempCompensationMode.Linear;
                            }

                            var compensationLinearValue = 0f;
                            if (TryGetParameterValue(command.Parameters[ParameterInfoConstants.TempCompensationLinearParamkey], out compensationLinearValue))
                            {
                                ((SpecficConductivityChannel)channel).CompensationLinearValue = compensationLinearValue;
                            }
                            else
                            {
                                ((SpecficConductivityChannel)channel).CompensationLinearValue = UtilityMethods.DEFAULT_TEMPERATURE_COMPENSATION_VALUE;
                            }

                            Messenger.Current.Publish(new ChannelParameterSetMessage(channel.Ordinal));
                        }
                    }
                    else if (channel.SensorSpec.SensorType == SensorType.TotalDissolvableSolids)
                    {
                        // An unset TDS constant falls back to the default, but a failed command
                        // leaves the previous constant in place and sends no message.
                        var command = new CommandGETPARAMS(_logger, (short)(channel.Ordinal - 1), new string[] { ParameterInfoConstants.TDSConstantParamkey });
                        var commandResponse = _onsetDevice.ExecuteCommand(command).Result;
                        
                        if (commandResponse is not null
                            && commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
                        {
                            var constant = 0f;
                            if (TryGetParameterValue(command.Parameters[ParameterInfoConstants.TDSConstantParamkey], out constant))
                            {
                                ((TDSChannel)channel).TDSConstant = constant;
                            }
                            else
                            {
                                ((TDSChannel)channel).TDSConstant = UtilityMethods.DEFAULT_TDS_CONSTANT_VALUE;
                            }

                            Messenger.Current.Publish(new ChannelParameterSetMessage(channel.Ordinal));
                        }
                    }
                    else if (channel.SensorSpec.SensorType == SensorType.DissolvedOxygen)
                    {
                        // Salinity is read with -1 as the port instead of ordinal − 1.
                        var command = new CommandGETPARAMS(_logger, -1, new string[] { ParameterInfoConstants.SalinityParamKey });
                        var commandResponse = _onsetDevice.ExecuteCommand(command).Result;

                        if (commandResponse is not null
                            && commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
                        {
                            var salinity = 0f;
                            if (TryGetParameterValue(command.Parameters[ParameterInfoConstants.SalinityParamKey], out salinity))
                            {
                                ((DOChannel)channel).Salinity = salinity;
                            }
                            else
                            {
                                ((DOChannel)channel).Salinity = UtilityMethods.DO_DEFAULT_SALINITY_VALUE;
                            }

                            Messenger.Current.Publish(new ChannelParameterSetMessage(channel.Ordinal));
                        }
                    }
                    else if (channel.SensorSpec.SensorType == SensorType.DOFreshwater)
                    {
                        // DO freshwater channels first refresh their cap expiration and then read
                        // calibration in two commands, five keys and then four. Each field changes
                        // only when its parameter is set, so unset values keep what the channel
                        // already held. The message is published even when both reads failed.
                        var doChannel = (DOChannel)channel;
                        var expiryCapData = GetDOExpiryStatus(doChannel).Result;

                        _logger.Debug("Reading DO calibration parameters");
                        var command = new CommandGETPARAMS(_logger, (short)(doChannel.Ordinal - 1), new string[] { ParameterInfoConstants.RDOCalTypeParamkey, ParameterInfoConstants.RDOCalDateParamkey,
                                                                                                                ParameterInfoConstants.RDOCalRef1Paramkey, ParameterInfoConstants.RDOCalMeasured1Paramkey,
                                                                                                                ParameterInfoConstants.RDOCalTemp1Paramkey });
                        var commandResponse = _onsetDevice.ExecuteCommand(command).Result;
                        _logger.Debug("Getting loggers parameters for Config Screen");
                        if (commandResponse is not null
                            && commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
                        {
                            var calType = 0u;
                            if (TryGetParameterValue<uint>(command.Parameters[ParameterInfoConstants.RDOCalTypeParamkey], out calType))
                            {
                                doChannel.RDOCalType = (CalibrationType)calType;
                                _logger.Debug("Getting RDOCalType Value : " + calType);
                            }

                            var calDate = 0u;
                            if (TryGetParameterValue(command.Parameters[ParameterInfoConstants.RDOCalDateParamkey], out calDate))
                            {
                                doChannel.RDOCalDate = calDate;
                            }

                            // value is reused for each read. An out argument resets it to 0, but
                            // the channel field is assigned only when that parameter was usable.
                            var value = 0f;
                            if (TryGetParameterValue(command.Parameters[ParameterInfoConstants.RDOCalRef1Paramkey], out value))
                            {
                                doChannel.RDOCalRef1 = value;
                            }
                            if (TryGetParameterValue(command.Parameters[ParameterInfoConstants.RDOCalMeasured1Paramkey], out value))
                            {
                                doChannel.RDOCalMeasured1 = value;
                            }
                            if (TryGetParameterValue(command.Parameters[ParameterInfoConstants.RDOCalTemp1Paramkey], out value))
                            {
                                doChannel.RDOCalTemp1 = value;
                            }
                        }

                        command = new CommandGETPARAMS(_logger, (short)(doChannel.Ordinal - 1), new string[] { ParameterInfoConstants.RDOCalRef2Paramkey, ParameterInfoConstants.RDOCalMeasured2Paramkey,
                                                                                                                ParameterInfoConstants.RDOCalTemp2Paramkey, "RDOCal100Baro" });
                        commandResponse = _onsetDevice.ExecuteCommand(command).Result;
                        if (commandResponse is not null
                            && commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
                        {
                            var value = 0f;
                            if (TryGetParameterValue(command.Parameters[ParameterInfoConstants.RDOCalRef2Paramkey], out value))
                            {
                                doChannel.RDOCalRef2 = value;
                            }
                            if (TryGetParameterValue(command.Parameters[ParameterInfoConstants.RDOCalMeasured2Paramkey], out value))
                            {
                                doChannel.RDOCalMeasured2 = value;
                            }

                            if (TryGetParameterValue(command.Parameters[ParameterInfoConstants.RDOCalTemp2Paramkey], out value))
                            {
                                doChannel.RDOCalTemp2 = value;
                            }
                            if (TryGetParameterValue(command.Parameters["RDOCal100Baro"], out value))
                            {
                                doChannel.RDOCal100Baro = value;
                            }
                        }

                        // Concentration calibration. One-point: when measured1 < 4.000 the slope
                        // stays at the default and the offset is ref1 − measured1 (ref1 8.2,
                        // measured1 3.0 → offset 5.2); otherwise the slope comes from both points
                        // and the offset is the default. Two-point: slope (ref2 − ref1)/(meas2 −
                        // meas1), and offset ref1 − slope × meas1 unless point 2 is all zero.
                        // Example: ref1 0, meas1 0.2, ref2 9, meas2 8.8 → slope ≈ 1.0465, offset ≈
                        // −0.209.
                        if (doChannel.RDOCalType.IsEqualsToAny(CalibrationType.ONE_POINT_DO_CONCENTRATION, CalibrationType.TWO_POINT_DO_CONCENTRATION))
                        {
                            var (calPoint1Measured, calPoint1Ref) = (doChannel.RDOCalMeasured1, doChannel.RDOCalRef1);
                            var (calPoint2Measured, calPoint2Ref) = (doChannel.RDOCalMeasured2, doChannel.RDOCalRef2);

                            if (doChannel.RDOCalType == CalibrationType.ONE_POINT_DO_CONCENTRATION)
                            {
                                if (calPoint1Measured < 4.000)
                                {
                                    doChannel.ConcentrationSlope = UtilityMethods.DO_CONCENTRATION_DEFAULT_SLOPE;
                                    doChannel.ConcentrationOffset = (float)calPoint1Ref- calPoint1Measured; 
                                }
                                else
                                {
                                    doChannel.ConcentrationSlope = (float)((calPoint2Ref - calPoint1Ref) / (calPoint2Measured - calPoint1Measured));
                                    doChannel.ConcentrationOffset = UtilityMethods.DO_CONCENTRATION_DEFAULT_OFFSET;
                                }
                            }
                            else
                            {
                                // When meas2 equals meas1 this floating-point division gives
                                // infinity or NaN rather than throwing, and that result is stored
                                // as the slope.
                                doChannel.ConcentrationSlope = (float)((calPoint2Ref - calPoint1Ref) / (calPoint2Measured - calPoint1Measured));

                                if (calPoint2Measured == 0.000 && calPoint2Ref == 0.000)
                                {
                                    doChannel.ConcentrationOffset = UtilityMethods.DO_CONCENTRATION_DEFAULT_OFFSET;
                                }
                                else
                                {
                                    doChannel.ConcentrationOffset = (float)(calPoint1Ref - (doChannel.ConcentrationSlope * calPoint1Measured));
                                }
                            }
                        }
                        else if (doChannel.RDOCalType.IsEqualsToAny(CalibrationType.ONE_POINT_DO_PCT_SATURATION, CalibrationType.TWO_POINT_DO_PCT_SATURATION))
                        {
                            // Percent-saturation calibration uses measured2 as the second point
                            // only for two-point calibration; one-point uses the default value
                            // instead. The offset is then derived from the gain just computed.
                            var pct20 = doChannel.RDOCalType == CalibrationType.TWO_POINT_DO_PCT_SATURATION ? doChannel.RDOCalMeasured2 : UtilityMethods.DEFAULT_PCTSAT_VALUE;
                            doChannel.GainAdjustment = UtilityMethods.CalculateGain(
                                doChannel.RDOCalTemp1, doChannel.RDOCalMeasured1, pct20, doChannel.RDOCal100Baro, 0.0);
                            doChannel.OffsetAdjustment = UtilityMethods.CalculateOffset(
                                doChannel.GainAdjustment, 0.0, pct20);
                        }

                        Messenger.Current.Publish(new ChannelParameterSetMessage(channel.Ordinal));
                    }
                    else if (channel.SensorSpec.SensorType == SensorType.Conductivity)
                    {
                        ((ElectricalConductivityChannel)channel).ConductivityCalbration = new ConductivityCalibration();
                        var calibration = ((ElectricalConductivityChannel)channel).ConductivityCalbration as ConductivityCalibration;

                        // The four GETPARAMS replies are merged into this dictionary, with later
                        // replies winning on a repeated key. That gives 11 + 10 + 10 + 10 = 41
                        // keys: the epoch plus five values for each of points 0–7.
                        var commandFullResponse = new Dictionary<string, Tuple<byte, object>>();
                        var command = new CommandGETPARAMS(_logger, (short)(channel.Ordinal - 1),
                                                                new string[] { ParameterInfoConstants.CalibrationEpochTimeParamKey,
                                                                               ParameterInfoConstants.ECMeasuredPoint0, ParameterInfoConstants.ECExpectedPoint0,
                                                                               ParameterInfoConstants.SCTemperaturePoint0, ParameterInfoConstants.SCMeasuredPoint0, ParameterInfoConstants.SCExpectedPoint0,
                                                                               ParameterInfoConstants.ECMeasuredPoint1, ParameterInfoConstants.ECExpectedPoint1,
                                                                               ParameterInfoConstants.SCTemperaturePoint1, ParameterInfoConstants.SCMeasuredPoint1, ParameterInfoConstants.SCExpectedPoint1 });
                        var commandResponse = _onsetDevice.ExecuteCommand(command).Result;

                        if (commandResponse is null
                            || commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            _logger.Error($"Command GetParameter for Conductivity Cal Failed 1");
                            // A failed read skips this channel's remaining reads; no points are
                            // added and no message is published for it.
                            continue;
                        }

                        foreach (var parameter in command.Parameters)
                        {
                            AddOrUpdateDictionary(commandFullResponse, parameter);
                        }

                        command = new CommandGETPARAMS(_logger, (short)(channel.Ordinal - 1),
                                                                new string[] { ParameterInfoConstants.ECMeasuredPoint2, ParameterInfoConstants.ECExpectedPoint2,
                                                                               ParameterInfoConstants.SCTemperaturePoint2, ParameterInfoConstants.SCMeasuredPoint2, ParameterInfoConstants.SCExpectedPoint2,
                                                                               ParameterInfoConstants.ECMeasuredPoint3, ParameterInfoConstants.ECExpectedPoint3,
                                                                               ParameterInfoConstants.SCTemperaturePoint3, ParameterInfoConstants.SCMeasuredPoint3, ParameterInfoConstants.SCExpectedPoint3 });
                        commandResponse = _onsetDevice.ExecuteCommand(command).Result;

                        if (commandResponse is null
                            || commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            _logger.Error("Command GetParameter for Conductivity Cal Failed 2");
                            continue;
                        }

                        foreach (var parameter in command.Parameters)
                        {
                            AddOrUpdateDictionary(commandFullResponse, parameter);
                        }

                        command = new CommandGETPARAMS(_logger, (short)(channel.Ordinal - 1),
                                                                new string[] { ParameterInfoConstants.ECMeasuredPoint4, ParameterInfoConstants.ECExpectedPoint4,
                                                                               ParameterInfoConstants.SCTemperaturePoint4, ParameterInfoConstants.SCMeasuredPoint4, ParameterInfoConstants.SCExpectedPoint4,
                                                                               ParameterInfoConstants.ECMeasuredPoint5, ParameterInfoConstants.ECExpectedPoint5,
                                                                               ParameterInfoConstants.SCTemperaturePoint5, ParameterInfoConstants.SCMeasuredPoint5, ParameterInfoConstants.SCExpectedPoint5 });
                        commandResponse = _onsetDevice.ExecuteCommand(command).Result;

                        if (commandResponse is null
                            || commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            _logger.Error($"Command GetParameter for Conductivity Cal Failed 3");
                            continue;
                        }

                        foreach (var parameter in command.Parameters)
                        {
                            AddOrUpdateDictionary(commandFullResponse, parameter);
                        }

                        command = new CommandGETPARAMS(_logger, (short)(channel.Ordinal - 1),
                                                                new string[] { ParameterInfoConstants.ECMeasuredPoint6, ParameterInfoConstants.ECExpectedPoint6,
                                                                               ParameterInfoConstants.SCTemperaturePoint6, ParameterInfoConstants.SCMeasuredPoint6, ParameterInfoConstants.SCExpectedPoint6,
                                                                               ParameterInfoConstants.ECMeasuredPoint7, ParameterInfoConstants.ECExpectedPoint7,
                                                                               ParameterInfoConstants.SCTemperaturePoint7, ParameterInfoConstants.SCMeasuredPoint7, ParameterInfoConstants.SCExpectedPoint7 });
                        commandResponse = _onsetDevice.ExecuteCommand(command).Result;

                        if (commandResponse is null
                            || commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            _logger.Error($"Command GetParameter for Conductivity Cal Failed 4");
                            continue;
                        }

                        foreach (var parameter in command.Parameters)
                        {
                            AddOrUpdateDictionary(commandFullResponse, parameter);
                        }

                        _logger.Debug("Writing conductivity calibration data from GetParameter response.");
                        var calibrationDate = 0u;
                        // Without a set calibration epoch no points are added and no message is
                        // published.
                        if (TryGetParameterValue(commandFullResponse[ParameterInfoConstants.CalibrationEpochTimeParamKey], out calibrationDate))
                        {
                            calibration.CalibrationDate = calibrationDate;
                            // A point is added only when its EC measured value is set. Its four
                            // companion values are cast to float without checking their state, so
                            // each must hold a boxed float or an InvalidCastException ends the
                            // whole parameter read.
                            if (IsParameterSet(commandFullResponse[ParameterInfoConstants.ECMeasuredPoint0]))
                            {
                                AddCalibrationPointInfo(calibration, 0, (float)commandFullResponse[ParameterInfoConstants.ECMeasuredPoint0].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.ECExpectedPoint0].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCMeasuredPoint0].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCExpectedPoint0].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCTemperaturePoint0].Item2);
                            }

                            if (IsParameterSet(commandFullResponse[ParameterInfoConstants.ECMeasuredPoint1]))
                            {
                                AddCalibrationPointInfo(calibration, 1, (float)commandFullResponse[ParameterInfoConstants.ECMeasuredPoint1].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.ECExpectedPoint1].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCMeasuredPoint1].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCExpectedPoint1].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCTemperaturePoint1].Item2);
                            }

                            if (IsParameterSet(commandFullResponse[ParameterInfoConstants.ECMeasuredPoint2]))
                            {
                                AddCalibrationPointInfo(calibration, 2, (float)commandFullResponse[ParameterInfoConstants.ECMeasuredPoint2].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.ECExpectedPoint2].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCMeasuredPoint2].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCExpectedPoint2].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCTemperaturePoint2].Item2);
                            }

                            if (IsParameterSet(commandFullResponse[ParameterInfoConstants.ECMeasuredPoint3]))
                            {
                                AddCalibrationPointInfo(calibration, 3, (float)commandFullResponse[ParameterInfoConstants.ECMeasuredPoint3].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.ECExpectedPoint3].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCMeasuredPoint3].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCExpectedPoint3].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCTemperaturePoint3].Item2);
                            }

                            if (IsParameterSet(commandFullResponse[ParameterInfoConstants.ECMeasuredPoint4]))
                            {
                                AddCalibrationPointInfo(calibration, 4, (float)commandFullResponse[ParameterInfoConstants.ECMeasuredPoint4].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.ECExpectedPoint4].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCMeasuredPoint4].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCExpectedPoint4].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCTemperaturePoint4].Item2);
                            }

                            if (IsParameterSet(commandFullResponse[ParameterInfoConstants.ECMeasuredPoint5]))
                            {
                                AddCalibrationPointInfo(calibration, 5, (float)commandFullResponse[ParameterInfoConstants.ECMeasuredPoint5].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.ECExpectedPoint5].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCMeasuredPoint5].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCExpectedPoint5].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCTemperaturePoint5].Item2);
                            }

                            if (IsParameterSet(commandFullResponse[ParameterInfoConstants.ECMeasuredPoint6]))
                            {
                                AddCalibrationPointInfo(calibration, 6, (float)commandFullResponse[ParameterInfoConstants.ECMeasuredPoint6].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.ECExpectedPoint6].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCMeasuredPoint6].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCExpectedPoint6].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCTemperaturePoint6].Item2);
                            }

                            if (IsParameterSet(commandFullResponse[ParameterInfoConstants.ECMeasuredPoint7]))
                            {
                                AddCalibrationPointInfo(calibration, 7, (float)commandFullResponse[ParameterInfoConstants.ECMeasuredPoint7].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.ECExpectedPoint7].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCMeasuredPoint7].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCExpectedPoint7].Item2,
                                    (float)commandFullResponse[ParameterInfoConstants.SCTemperaturePoint7].Item2);
                            }

                            Messenger.Current.Publish(new ChannelParameterSetMessage(channel.Ordinal));
                        }
                    }
                    else if (channel.SensorSpec.SensorType == SensorType.WaterDepth)
                    {
                        // Water level needs all three values set. Otherwise the channel, including
                        // IsRefWaterLevelSet, is left unchanged and no message is published.
                        var command = new CommandGETPARAMS(_logger, (short)(channel.Ordinal - 1), new string[] { "ReferenceWaterLevel", "WaterLevelReferenceOffset", ParameterInfoConstants.WaterDensityParamKey });
                        var commandResponse = _onsetDevice.ExecuteCommand(command).Result;
                        
                        if (commandResponse is not null
                            && commandResponse.CommandStatus == STATUS_CODES.STATUS_OK
                            && command.Parameters.All(x => IsParameterSet(x.Value)))
                        {
                            ((WaterLevelChannel)channel).IsRefWaterLevelSet = true;
                            ((WaterLevelChannel)channel).ReferenceWaterLevel = (float)command.Parameters["ReferenceWaterLevel"].Item2;
                            ((WaterLevelChannel)channel).RefWaterLevelOffset = (float)command.Parameters["WaterLevelReferenceOffset"].Item2;
                            ((WaterLevelChannel)channel).WaterDensity = (float)command.Parameters[ParameterInfoConstants.WaterDensityParamKey].Item2;
                            Messenger.Current.Publish(new ChannelParameterSetMessage(channel.Ordinal));
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Only the stack trace is logged, not the exception message.
                _logger.Error("Error while Retriving parameters. " + ex.StackTrace);
            }
        }

        /// <summary>
        /// A value is usable when its state byte says set-and-returned or the caller passes
        /// isReadOnlyParam. The non-short-circuit | still evaluates IsParameterSet in the read-only
        /// case. The cast unboxes Item2, so the boxed type must match T exactly. On false, property
        /// is default(T), for example 0u or 0f.
        /// </summary>
        private bool TryGetParameterValue<T>(Tuple<byte, object> parameter,out T property,bool isReadOnlyParam = false)
        {
            property = default(T);
            if (IsParameterSet(parameter) | isReadOnlyParam)
            {
                property = (T)parameter.Item2;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Later items replace earlier ones with the same key, so the last reply to carry a key
        /// decides its value.
        /// </summary>
        private static void AddOrUpdateDictionary(Dictionary<string, Tuple<byte, object>> parameters, KeyValuePair<string, Tuple<byte, object>> item)
        {
            if (parameters.ContainsKey(item.Key))
            {
                parameters[item.Key] = item.Value;
            }
            else
            {
                parameters.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Only ParameterSetAndReturned counts. The default, not-present and error states all make
        /// a value unusable.
        /// </summary>
        private bool IsParameterSet(Tuple<byte, object> parameter)
        {
            return parameter.Item1 == (byte)ParameterState.ParameterSetAndReturned;
        }

        /// <summary>
        /// index picks an existing list element by position, so points are not stored at their
        /// device index. Example: on an empty list with point 0 unset and point 1 set,
        /// ElementAtOrDefault(1) is null and point 1 is appended at position 0. Points is created
        /// on first use.
        /// </summary>
        private void AddCalibrationPointInfo(ConductivityCalibration ecCalibration, byte index, float measured, float expected, float scMeasured, float scExpected, float temp)
        {
            ecCalibration.Points ??= new List<IConductivityCalibrationPoint>();

            ConductivityCalibrationPoint point = ecCalibration.Points.ElementAtOrDefault(index) as ConductivityCalibrationPoint;

            if (point is null)
            {
                _logger.Debug($"Calibration point adding for Index {index + 1}. Old Count {ecCalibration.Points.Count}");
                point = new ConductivityCalibrationPoint
                {
                    ReferenceConductivity = expected,
                    MeasuredConductivity = measured,
                    Temperature = temp,
                    SCMeasuredConductivity = scMeasured,
                    SCReferenceConductivity = scExpected
                };
                ecCalibration.Points.Add(point);
            }
            else
            {
                _logger.Debug($"Calibration point updating for Index {index + 1}. Count {ecCalibration.Points.Count}");
                point.ReferenceConductivity = expected;
                point.MeasuredConductivity = measured;
                point.Temperature = temp;
                point.SCMeasuredConductivity = scMeasured;
                point.SCReferenceConductivity = scExpected;
            }
            _logger.Debug($"Calibration point info Point Ref Conductivity = {expected}. Measured Conductivity = {measured}. " +
                $"SC ref conductivity = {scExpected}. SC measured conductivity = {scMeasured}");
        }

        /// <summary>
        /// Removes every MBUS port and every channel whose SensorPort names one of those ports;
        /// on-board ports and their channels stay.
        /// </summary>
        private void RemoveOldSensorPortsAndChannels()
        {
            var oldPortNames = _onsetDevice.Properties.SensorPorts.Where(sp => sp.Value.PortType == SensorPortType.MBUS)
                .Select(oldPort => (port: oldPort, portName: oldPort.PropertyName))
                .Select(a => a.portName);

            foreach (var portName in oldPortNames)
            {
                foreach (var channel in _onsetDevice.Properties.Channels.Where(x => x.Value.SensorPort == portName))
                {
                    _ = _onsetDevice.Properties.Remove(channel.PropertyName);
                }

                _ = _onsetDevice.Properties.Remove(portName);
            }

        }

        /// <summary>
        /// Removes the channels attached to SensorPort1 but keeps the port property, which the
        /// rebuild reuses.
        /// </summary>
        private void RemoveOldChannels()
        {
            foreach(var channel in _onsetDevice.Properties.Channels.Where(x => x.Value.SensorPort == PropertyKeys.SensorPort1))
            {
                _ = _onsetDevice.Properties.Remove(channel.PropertyName);
            }
        }

        /// <summary>
        /// Reads the device's connected sensor IDs even when the command fails; the failure is only
        /// logged. It then walks the channels in property order, giving every non-battery channel
        /// on an interchangeable port the next ID in the list. Example: [battery, A
        /// interchangeable, B fixed, C interchangeable] → A uses index 0 and C index 1. Any
        /// exception, such as running past the end of the list, is logged, and changes made before
        /// it are still published.
        /// </summary>
        private void MXAnalogSensorInfo()
        {
            var command = new CommandGETSENSHW(_logger);
            var commandResponse = _onsetDevice.ExecuteCommand(command).Result;
            if (commandResponse is null
                || commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger?.Debug($"{nameof(SensorInfoOperation)}.{nameof(RunGetSensorInfo)}: Command {command.CommandName} failed");
            }

            var sensors = _onsetDevice.Properties.Channels.Select(c => c.Value).ToList();
            var hasUpdate = false;
            var updatedChannels = new List<int>();
            var i = 0;

            try
            {
                foreach (var sensor in sensors)
                {
                    var port = (SensorPort)_onsetDevice.Properties.SensorPort(sensor).Value;

                    if (sensor.SensorSpec.SensorType != SensorType.Battery && port.IsInterchangeable)
                    {
                        if (port.ConnectedSensor.SensorID != command.ConnectedSIDs[i])
                        {
                            var newSID = command.ConnectedSIDs[i];
                            ((Sensor)port.ConnectedSensor).SensorID = (byte)newSID;
                            _logger.Verbose($"{nameof(SensorInfoOperation)}.{nameof(RunGetSensorInfo)}: changed from {port.ConnectedSensor.SensorID} to {newSID}");
                            // Ordinals of the changed channels are collected so a single
                            // SensorInfoMessage can report all of them at the end.
                            updatedChannels.Add((int)sensor.Ordinal);
                            hasUpdate = true;
                        }

                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error while updating MXAnalog sensor info. " + ex.StackTrace);
            }

            if (hasUpdate)
            {
                Messenger.Current.Publish(new SensorInfoMessage(updatedChannels));
            }
        }

        #endregion private implementation

        #region Constants

        /// <summary>
        /// Used as the timer's due time in seconds and as StopTask's maximum wait.
        /// </summary>
        private static readonly int LOOP_PERIOD_SECONDS = 5;

        /// <summary>
        /// Values of the state byte, Item1, carried with each returned parameter; only
        /// ParameterSetAndReturned makes a value usable without the read-only flag.
        /// </summary>
        private enum ParameterState : byte
        {
            DefaultReturned = 0,
            ParameterNotPresent = 1,
            ParameterSetAndReturned = 2,
            ErrorWhileGettingParameter = 3
        }

        #endregion
    }
}
