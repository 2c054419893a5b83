/*
 * Models one logger, gateway, shuttle or RX station as a property bag (Properties), filled from
 * advertisements and from commands sent over a connection. The constructors seed that bag from the
 * advertisement through LoadAdvStatus and then Setup, and UpdateDevice repeats the refresh when a
 * newer advertisement arrives. Connect(string, ...) opens the datastream through the device
 * manager, authenticates, merges header and definition properties, starts the keep-alive and
 * sensor-info operations, sets IsConnected and publishes a connected message. Disconnect stops
 * those operations, strips connection-only properties in Takedown and publishes the closed state.
 * Every command goes through datastream, so it must be set by Connect first, and the logger state
 * machine only exists after the first realtime data message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using LorraVex.Common;
using LorraVex.Common.APIExceptions;
using LorraVex.Devices.Properties;
using LorraVex.Platform.Devices;
using LorraVex.Platform.BLE;
using System.Threading.Tasks;
using LorraVex.Platform.Devices.BLE;
using LorraVex.Commands;
using LorraVex.Advertisements;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Devices.States;
using System.Text.RegularExpressions;
using LorraVex.Firmware;
using LorraVex.Firmware.Operations;
using LorraVex.Cloud;
using LorraVex.Logs;
using LorraVex.Devices.Configuration.Gateway;
using LorraVex.Cloud.Services;
using LorraVex.Devices.Configuration;

using LorraVex.Devices.Readout;
using System.Xml.Linq;
using static LorraVex.Common.Definitions;
using LorraVex.Utilities;
using System.Threading;
using LorraVex.Devices.Calibration;
using LorraVex.Devices.Calibration.pH;
using LorraVex.Devices.Metadata;
using LorraVex.Devices.Manager;

using HU = LorraVex.Utilities.UtilityMethods;
using CommandResponse = LorraVex.Commands.CommandResponse;
using SensorType = LorraVex.Sensors.SensorType;

using LorraVex.Devices.Connection;
using Microsoft.Maui.ApplicationModel;
using LorraVex.Abstractions.Devices.Properties;
using LorraVex.Common.Devices.Properties;
using Serilog.Sinks.File;
using LorraVex.HoboTalk;
using LorraVex.HOBO;

namespace LorraVex.Devices
{
    public partial class Device : IDevice
    {
        /// <summary>
        /// Handler passed to Connect(string, ...). Disconnect invokes it on the main thread with
        /// the closing status code; when it is null, no callback is made.
        /// </summary>
        private Func<ILorraVexMessage, Task> _deviceConnectionStatusChangedBlock = null;
        /// <summary>
        /// Null until KeepAliveOperationCallBack builds it on a realtime data message. Disconnect,
        /// ConfigureDevice for loggers and StopLoggerBeforeFirmwareUpdate set it back to null;
        /// StopLogging, PauseLogging, RestartLogging and GetValidTransitionsForCurrentState read
        /// it.
        /// </summary>
        public LoggerStateMachine _loggerStateMachine = null;
        /// <summary>
        /// Set only by the first constructor. When true, Setup gives the device a default
        /// DeviceMemory instead of the catalogue's header and memory sizes.
        /// </summary>
        private bool _shouldUseDefaultMemory;
        /// <summary>
        /// Connect(string, ...) and Takedown reset this to false. Takedown removes the non-minimal
        /// properties only while it is true.
        /// </summary>
        private bool _isDeviceConnectionProcessCompleted;
        private readonly ILogger _logger = null;
        /// <summary>
        /// Built in Setup, either from the catalogue's header and memory sizes for the model or
        /// with its default constructor. Takedown empties it on disconnect.
        /// </summary>
        public DeviceMemory DeviceMemory;
        /// <summary>
        /// Started by Connect outside recovery mode. Methods that send their own command sequences
        /// stop it first and start it again afterwards, so its polling does not run alongside their
        /// commands.
        /// </summary>
        public KeepConnectionAliveOperation KeepAliveOperation;
        public PHCalibrationOperation PHCalibrateOperation;
        /// <summary>
        /// Backing value for Rssi. The getter refreshes it from the advertisement while
        /// disconnected. While connected it keeps the last value given to the setter.
        /// </summary>
        private short _rssi;
        /// <summary>
        /// Transport returned by the device manager's Connect; null while disconnected.
        /// ExecuteCommand(IDeviceCommand) returns null in that state, and IsNewDataAvailable throws
        /// CONNECT_EXCEPTION.
        /// </summary>
        public IDataStream datastream;
        /// <summary>
        /// Set by GetSensorInfo for analog models and by Connect with GetSensorInfo's result.
        /// Disconnect stops it and clears it.
        /// </summary>
        public SensorInfoOperation SensorInfoOperation;

        /// <summary>
        /// Each call builds a new calibration process bound to this device and its logger, so the
        /// process keeps no state from earlier calls.
        /// </summary>
        public ICalibrationProcess GetCalibration(CalibrationType calibrationType)
        {
            switch (calibrationType)
            {
                case CalibrationType.PHCalibration:
                    return new PHCalibrationProcess(this, _logger);                   
                case CalibrationType.RefWaterLevelCalibration:
                    // Reference water-level calibration has two process types, and IsMBusLogger
                    // picks between them at each call.
                    return this.IsMBusLogger() ? new Calibration.WaterDepth.MBUSWaterDepthCalibrationProcess(this, _logger) : new Calibration.WaterDepth.RefWaterLevelCalibrationProcess(this, _logger);
                case CalibrationType.ConductivityCalibration:
                    return new Calibration.Conductivity.ConductivityCalibrationProcess(this, _logger);
                case CalibrationType.DOConcentrationCalibration:
                    return new Calibration.DO.DOConcentrationCalibrationProcess(this, _logger);
                case CalibrationType.DOPercentSaturationCalibration:
                    return new Calibration.DO.DOPercentSaturationCalibrationProcess(this, _logger);
                // Any calibration type not listed above returns null, so callers must check the
                // result before using it.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Fills SensorReadings along one of two paths. A USB logger that advertises USBLoggerInfo
        /// gets readings built from its model definition's channels. Any other supported model
        /// outside recovery mode takes the advertisement's own measurements. In every other case
        /// the previous readings stay unchanged.
        /// </summary>
        private void ReadSensorReadings()
        {
            short modelNumber = Properties.ModelNumber.Value;

            if (HU.IsUSBLogger(modelNumber) && this.Advertisement.USBLoggerInfo != null)
            {
                try
                {
                    var readings = new List<SensorReading>();

                    // The model's definition is loaded before its channel list is read, so
                    // GetDeviceChannelDetails finds the channels for this model number.
                    DeviceDefProperties.Instance.PopulateDeviceProperties(modelNumber.ToString());
                    var deviceChannels = DeviceDefProperties.Instance.GetDeviceChannelDetails(modelNumber.ToString());
                    var deviceProperties = DeviceDefProperties.GetDeviceProperties(modelNumber.ToString());

                    foreach (IChannel channel in deviceChannels)
                    {
                        ISensorSpec sensorSpec = channel.SensorSpec;
                        // When no advertised sensor has the channel's sensor type, FirstOrDefault
                        // yields a default pair whose Value is null, and the check below skips
                        // that channel.
                        object sensorReading = this.Advertisement.USBLoggerInfo.SensorDetails.FirstOrDefault(x => x.Key == channel.SensorSpec.SensorType).Value;

                        if (sensorReading != null)
                        {
                            // The (double) casts unbox the advertised object. A boxed value of
                            // another numeric type throws InvalidCastException, which the catch
                            // below logs, leaving SensorReadings as it was.
                            readings.Add(new SensorReading(sensorSpec, (double)sensorReading, string.Empty,
                                channel.Ordinal, false, true, channel.Order, channel.DefaultVisible,
                                channel.Type, channel.SensorSpec.GetReadingValueType((double)sensorReading, modelNumber, channel.ScalingRange), true, channel.ChannelEnabled,
                                channel.ChannelName));
                        }
                    }
                    // The list is assigned only after every channel is processed, so a failure
                    // part way through never leaves SensorReadings half filled.
                    SensorReadings = readings;
                }
                catch (Exception e)
                {
                    _logger.Error($"ReadSensorReadings: Caught exception {e.Message} on authentication of logger {Properties.SerialNumber.Value} - exiting");
                }
            }
            else if (HU.SupportedModelNumber(Properties.ModelNumber.Value) && !Properties.IsInRecoveryMode.Value)
            {
                // Non-USB models take the measurements that the advertisement class decodes
                // itself. Models that HU.SupportedModelNumber rejects, and any device in recovery
                // mode, keep their previous readings.
                this.SensorReadings = (Advertisement as LorraVex.Advertisements.Advertisement).SensorMeasurements();
            }
        }

        /// <summary>
        /// Refreshes an existing device from a newly scanned native device. It swaps in the new
        /// reference, advertisement and connection type, then rebuilds the status flags, presence,
        /// gateway status and logger state, and finally re-reads the sensor readings.
        /// </summary>
        internal void UpdateDevice(INativeDevice recentNativeDevice)
        {
            (NativeDevice as NativeDevice).UpdateReference(recentNativeDevice.Ref, recentNativeDevice.Advertisement, recentNativeDevice.ConnectionType);
            // Advertisement reads from NativeDevice, so the reference update above must run first,
            // or the old advertisement's flags would be loaded.
            LoadAdvStatus(Advertisement);

            // A device created without presence gets the NEW state first, so the cast and
            // UpdateValueInternally below have a property object to work on.
            if(Properties.PresenceState == null)
            {
                Properties.SetValue("PresenseState", PresenseState.NEW);
            }

            // A recent button press marks the device as BUTTON_PUSHED. Otherwise REFRESH tells a
            // re-seen device apart from the NEW state set at construction.
            if (recentNativeDevice.Advertisement.ButtonPressedRecently)
            {
                (Properties.PresenceState as DeviceProperty).UpdateValueInternally(PresenseState.BUTTON_PUSHED);
            }
            else
            {
                (Properties.PresenceState as DeviceProperty).UpdateValueInternally(PresenseState.REFRESH);
            }

            // Each advertisement resets a gateway's NetworkStatus to NoInternet and copies its
            // configuration id from the advertisement.
            if (this.Properties.IsGateway.Value)
            {
                this.Properties.SetValue("NetworkStatus", GatewayNetworkStatus.NoInternet, true, false);
                this.Properties.SetValue("ConfigurationID", Advertisement.GetGatewayConfigId);
            }

            SetLoggerState();
            // A model number of 0 means Setup has not yet copied identity from an advertisement,
            // as with the constructor that takes no native device. Setup runs again now that one
            // exists, filling serial, model, name and memory.
            if (Properties.ModelNumber.Value == 0)
            {
                Setup();
            }

            // A device in recovery mode keeps its previous sensor readings.
            if (Properties.IsInRecoveryMode.Value)
            {
                return;
            }

            ReadSensorReadings();
        }

        /// <summary>
        /// Read live from the current advertisement. It is false when there is no native device or
        /// advertisement.
        /// </summary>
        public bool IsGateway => NativeDevice?.Advertisement?.IsGateway ?? false;

        public bool IsShuttle => NativeDevice?.Advertisement?.IsShuttle ?? false;

        /// <summary>
        /// UpdateFirmware sets this outside recovery mode and clears it once the update call
        /// returns. InitiateLoggerStateMachine skips gateways while it is true.
        /// </summary>
        public bool IsDFUMode { get; private set; }

        /// <summary>
        /// Passed to the station open command in ExecuteRXStationOpen.
        /// </summary>
        public bool IsRetryMode { get; set; }

        public List<SensorReading> SensorReadings { get; internal set; }

        /// <summary>
        /// Connect(string, ...) sets this to true only after every connection step succeeds.
        /// Disconnect clears it after Takedown, which returns at once unless it is still true.
        /// </summary>
        public bool IsConnected { get; private set; }

        public HeaderState HeaderState { get; set; }

        public IDailyCheckStatus DailyCheckStatus { get; internal set; } = new DailyCheckStatus();

        /// <summary>
        /// Resolved from the service container when the device is constructed. The firmware
        /// availability properties and the update methods all use this one instance.
        /// </summary>
        private readonly IFirmwareManager _firmwareManager = NorsaFen.Current.GetInstance<IFirmwareManager>();
        /// <summary>
        /// Guards TriggerStateMachine, so one trigger and its property updates finish before the
        /// next begins.
        /// </summary>
        private object _stateMachineLock = new object();

        /// <summary>
        /// One message instance is shared by every state-change publication. Each path overwrites
        /// Event before calling Publish.
        /// </summary>
        LoggerStateChangedMessage _loggerStateChangedMessage = new LoggerStateChangedMessage();

        /// <summary>
        /// Used when there is no native device yet. LoadAdvStatus(null) seeds default flags, and
        /// Setup finds no advertisement, so serial, model and name stay unset until UpdateDevice
        /// runs.
        /// </summary>
        public Device(ILogger logger, bool shouldUseDefaultMemory)
        {
            _logger = logger;
            Properties = new DeviceProperties();
            _shouldUseDefaultMemory = shouldUseDefaultMemory;
            LoadAdvStatus(null);
            Setup();
        }

        /// <summary>
        /// Takes an existing property set as it is. LoadAdvStatus is not called, so the status
        /// flags are whatever deviceProperties already holds.
        /// </summary>
        public Device(ILogger logger, IDeviceProperties deviceProperties)
        {
            _logger = logger;
            Properties = deviceProperties;
            Setup();
        }

        /// <summary>
        /// Builds a device from a scanned native device: the advertisement flags are loaded first,
        /// then Setup copies serial, model and name from the same advertisement.
        /// </summary>
        public Device(ILogger logger, INativeDevice nativeDevice)
        {
            _logger = logger;
            this.Properties = new DeviceProperties();
            // NativeDevice must be set before LoadAdvStatus, because the Advertisement property
            // and the IsGateway lookup both read through it.
            this.NativeDevice = nativeDevice;
            LoadAdvStatus(Advertisement);

            Setup();
        }


        /// <summary>
        /// Reads the gateway's name, web service URL, network type and Wi-Fi and Ethernet settings,
        /// so a connected gateway holds its complete state.
        /// </summary>
        private async Task CheckForCXGateway()
        {
            var gatewayPropertiesOperation = new GatewayPropertiesOperation(_logger);
            // Runs with CancellationToken.None, so cancelling Connect's token does not interrupt
            // the gateway property read once it has started.
            await gatewayPropertiesOperation.GetProperties(this, CancellationToken.None);
        }

        /// <summary>
        /// Adds the properties that the model's definition file holds and the device did not
        /// report; each device gets its own copy of them.
        /// </summary>
        private Task UpdateDevicePropsUsingDefinition()
        {
            // The definition store is keyed by the model number as a decimal string; for example,
            // model 2564 is looked up as "2564".
            var modelNumber = Properties.ModelNumber.Value.ToString();
            DeviceDefProperties.Instance.PopulateDeviceProperties(modelNumber);

            if (DeviceDefProperties.Instance.NewDeviceProperties.TryGetValue(modelNumber, out var definition))
            {
                // MergeNewProperties skips keys that already exist, so a value read from the
                // header outlives the definition's default for the same key.
                MergeNewProperties(definition.ToDictionary(p => p.Key, p => (IDeviceProperty)p.Value.Clone()));
            }

            // All work above is synchronous; the returned task is already complete.
            return Task.CompletedTask;
        }

        /// <summary>
        /// The values a gateway reported while connecting become its committed configuration, so
        /// only later edits count as modified when it is configured.
        /// </summary>
        private void UpdateGatewayConfigurationValues()
        {
            // Non-gateway devices skip the commit, so their properties keep whatever committed
            // state they already had.
            if (Properties.IsGateway.Value)
            {
                Properties.Commit();
            }
        }

        /// <summary>
        /// Adds only keys missing from Properties and leaves existing entries untouched. The
        /// property objects themselves are added, not copied, so the caller's dictionary and the
        /// device share them.
        /// </summary>
        public void MergeNewProperties(Dictionary<string, IDeviceProperty> newProperties)
        {
            
            foreach (var property in newProperties)
            {
                // Because existing keys win, calling this twice with the same dictionary adds
                // nothing the second time.
                if (!Properties.ContainsKey(property.Key))
                    Properties.Add(property.Key, property.Value);
            }
        }
        
        /// <summary>
        /// Rebuilds the status flags. With no advertisement, every flag is reset to a fixed
        /// default. With one, flags that already exist are updated in place through
        /// UpdateValueInternally and missing ones are created with SetValue. Several values, such
        /// as battery, memory status and calibration, are set to fixed values on both paths.
        /// </summary>
        private void LoadAdvStatus(IAdvertisement adv)
        {
            var props = Properties as DeviceProperties;
            // IsGateway always comes from NativeDevice's advertisement, not from the adv argument,
            // and is false when there is no native device.
            props.SetValue("IsGateway", NativeDevice?.Advertisement?.IsGateway ?? false, false, true);
            if (adv == null)
            {
                // Reads the IsGateway value just written, so a device without an advertisement
                // gets the gateway defaults only when its native device reports a gateway.
                if(Properties.IsGateway.Value)
                {
                    props.SetValue("IsGatewayConfigured", false, true, true);
                    props.SetValue("IsGatewayRunning", false, true, true);
                    props.SetValue("GatewayVersion", string.Empty, true, false);
                    props.SetValue("NetworkStatus", GatewayNetworkStatus.NoInternet,true,true);
                    props.SetValue("LoggersInRange", 0, true, false);
                    props.SetValue("MessageCode", GatewayMessageCode.Unknown, true, false);
                }
                // These defaults cover every status flag that the advertisement path below fills,
                // so both paths leave the same set of keys.
                props.SetValue("IsLogging", false, true, true);
                props.SetValue("IsJustPowered", false, true, true);
                props.SetValue("IsAwaitingPushButtonStart", false, true, true);
                props.SetValue("IsAwaitingButtonRestart", false, true, true);
                props.SetValue("IsAlarmed", false, true, true);
                props.SetValue("IsConfigured", false, true, true);
                props.SetValue("IsInRecoveryMode", false, true, true);
                props.SetValue("IsStoppedWithNoRestart", false, true, true);
                props.SetValue("IsPasswordLocked", false, true, true);
                props.SetValue("IsNotReadOut", false, true, true);
                props.SetValue("IsAwaitingDelayedStart", false, true, true);
                props.SetValue("IsAlarmChirping", false, true, true);
                props.SetValue("IsUSBPowered", false, true, true);
                props.SetValue("IsUSBControlled", false, true, true);
                props.SetValue("MemoryStatus", -1.0, true, true);
                props.SetValue("IsLowBattery", false, true, true);
                props.SetValue("BatteryVoltageAtStart", 0.0, true, true);
                props.SetValue("DataFilePointer", 0, true, true);
                props.SetValue("alarms", new byte[0] { }, true, true);
                props.SetValue("IsCalibrated", false, true, true);
                props.SetValue("IsCalibrationOld", false, true, true);
                props.SetValue("Rssi", (short)0, true, true);
                props.SetValue("Battery", 0.0, true, true);
                props.SetValue("IsCalibrationFactory", false, true, true);
                // Defaults to true on both paths; the advertisement does not supply this flag.
                props.SetValue("IsSensorPluggedIn", true, true, true);
                return;
            }

            // Gateway flags are refreshed from the advertisement, while version, loggers in range
            // and message code are reset on every call.
            if (Properties.IsGateway.Value)
            {
                // Updating the existing object keeps the same property instance in the bag; only a
                // missing key gets a new property from SetValue.
                if (props.ContainsKey("IsGatewayConfigured"))
                    (props.IsGatewayConfigured as DeviceProperty).UpdateValueInternally(adv.IsGatewayConfigured, true);
                else
                    props.SetValue("IsGatewayConfigured", adv.IsGatewayConfigured, true, true);

                if (props.ContainsKey("IsGatewayRunning"))
                    (props.IsGatewayRunning as DeviceProperty).UpdateValueInternally(adv.IsGatewayRunning, true);
                else
                    props.SetValue("IsGatewayRunning", adv.IsGatewayRunning, true, true);

                if (props.ContainsKey("NetworkStatus"))
                    (props.GatewayNetworkStatus as DeviceProperty).UpdateValueInternally(Advertisement.NetworkStatus(), true);
                else
                    props.SetValue("NetworkStatus", Advertisement.NetworkStatus(), true, true);

                props.SetValue("GatewayVersion", string.Empty, true, false);
                props.SetValue("LoggersInRange", 0, true, false);
                props.SetValue("MessageCode", GatewayMessageCode.Unknown, true, false);
            }

            // The same existing-or-create pattern repeats for each advertised flag below.
            if (props.ContainsKey("IsLogging"))
                (props.IsLogging as DeviceProperty).UpdateValueInternally(adv.IsLogging, true);
            else
                props.SetValue("IsLogging", adv.IsLogging, true, true);

            if (props.ContainsKey("IsJustPowered"))
                (props.IsJustPowered as DeviceProperty).UpdateValueInternally(adv.IsJustPowered, true);
            else
                props.SetValue("IsJustPowered", adv.IsJustPowered, true, true);

            if (props.ContainsKey("IsAwaitingPushButtonStart"))
                (props.IsAwaitingPushButtonStart as DeviceProperty).UpdateValueInternally(adv.IsAwaitingPushButtonStart, true);
            else
                props.SetValue("IsAwaitingPushButtonStart", adv.IsAwaitingPushButtonStart, true, true);

            // The advertisement carries no button-restart flag, so this is reset to false on every
            // refresh.
            props.SetValue("IsAwaitingButtonRestart", false, true, true);

            if (props.ContainsKey("IsAlarmed"))
                (props.IsAlarmed as DeviceProperty).UpdateValueInternally(adv.IsAlarmed, true);
            else
                props.SetValue("IsAlarmed", adv.IsAlarmed, true, true);

            props.SetValue("IsConfigured", false, true, true);

            if (props.ContainsKey("IsInRecoveryMode"))
                (props.IsInRecoveryMode as DeviceProperty).UpdateValueInternally(adv.IsInRecoveryMode, true);
            else
                props.SetValue("IsInRecoveryMode", adv.IsInRecoveryMode, true, true);

            if (props.ContainsKey("IsStoppedWithNoRestart"))
                (props.IsStoppedWithNoRestart as DeviceProperty).UpdateValueInternally(adv.IsStoppedWithNoRestart, true);
            else
                props.SetValue("IsStoppedWithNoRestart", adv.IsStoppedWithNoRestart, true, true);

            if (props.ContainsKey("IsPasswordLocked"))
                (props.IsPasswordLocked as DeviceProperty).UpdateValueInternally(adv.IsPasswordLocked, true);
            else
                props.SetValue("IsPasswordLocked", adv.IsPasswordLocked, true, true);

            if (props.ContainsKey("IsNotReadOut"))
                (props.IsNotReadOut as DeviceProperty).UpdateValueInternally(adv.IsNotReadOut, true);
            else
                props.SetValue("IsNotReadOut", adv.IsNotReadOut, true, true);

            if (props.ContainsKey("IsAwaitingDelayedStart"))
                (props.IsAwaitingDelayedStart as DeviceProperty).UpdateValueInternally(adv.IsAwaitingDelayedStart, true);
            else
                props.SetValue("IsAwaitingDelayedStart", adv.IsAwaitingDelayedStart, true, true);

            if (props.ContainsKey("IsUSBPowered"))
                (props.IsUSBPowered as DeviceProperty).UpdateValueInternally(adv.IsUSBPowered, true);
            else
                props.SetValue("IsUSBPowered", adv.IsUSBPowered, true, true);

            props.SetValue("IsAlarmChirping", false, true, true);

            if (props.ContainsKey("IsUSBControlled"))
                (props.IsUSBControlled as DeviceProperty).UpdateValueInternally(adv.IsUSBControlled, true);
            else
                props.SetValue("IsUSBControlled", adv.IsUSBControlled, true, true);

            // ShuttleClockDelta is only written for shuttles. Other devices keep whatever value
            // they already hold, if any.
            if (adv.IsShuttle)
            {
                if (props.ContainsKey("ShuttleClockDelta"))
                    (props.ShuttleClockDelta as DeviceProperty).UpdateValueInternally(adv.ShuttleClockDelta, true);
                else
                    props.SetValue("ShuttleClockDelta", adv.ShuttleClockDelta, true, true);
            }

            // From here on, values are fixed placeholders on every refresh; only Rssi is taken
            // from the advertisement.
            props.SetValue("MemoryStatus", -1.0, true, true);

            props.SetValue("IsLowBattery", false, true, true);

            props.SetValue("BatteryVoltageAtStart", 0.0, true, true);

            props.SetValue("DataFilePointer", 0, true, true);

            props.SetValue("alarms", new byte[0] { }, true, true);

            props.SetValue("IsCalibrated", false, true, true);

            props.SetValue("IsCalibrationOld", false, true, true);

            // The advertised RSSI is stored here, while the Rssi property reads the advertisement
            // directly when disconnected.
            props.SetValue("Rssi", adv.Rssi, true, true);

            props.SetValue("Battery", 0.0, true, true);

            props.SetValue("IsCalibrationFactory", false, true, true);

            props.SetValue("IsSensorPluggedIn", true, true, true);
        }

        /// <summary>
        /// Falls back to Stopped when no state machine exists, for example before the first
        /// realtime message or after a disconnect.
        /// </summary>
        public LoggerLoggingState LoggerLogginState => _loggerStateMachine?.CurrentState ?? LoggerLoggingState.Stopped;

        /// <summary>
        /// Converts a pressure reading into a depth using the stored water density and saves it as
        /// a float property through the indexer setter, which passes it to Properties.Add.
        /// </summary>
        public void CalculateWaterLevel(double psi)
        {
            // m = psi / density
            double value = LoggerUtilities.WaterDepth(psi, this.Properties.WaterDensity.Value);
            this["CalculateWaterLevel"] = DevicePropertyBuilder.Build("CalculateWaterLevel", (float)value, PropertyType.Configurable);
        }

        /// <summary>
        /// Updates the delta water levels using new reference water level and density
        /// </summary>
        /// <param name="isCalibrating">True if isCalibrating, else false</param>
        /// <param name="currentPsi">Should be null if isCalibrating is false</param>
        /// <param name="newReferenceWaterLevel"></param>
        /// <param name="newDensity"></param>
        /// <returns>(Lowlarm, HighAlarm) water level deltas</returns>
        public (double? Lowlarm, double? HighAlarm) UpdateWaterLevelAlarms(bool isCalibrating, double currentPsi, double newReferenceWaterLevel, double newDensity)
        {
            // Two modes. While calibrating with a real pressure, each enabled alarm delta is
            // turned back into an alarm pressure using the current density and level, then into a
            // depth under the new density, offset by the new reference. Otherwise the stored delta
            // is simply re-based on the new reference. A disabled alarm stays null, and an
            // unchanged input returns (null, null).
            double? highAlarm = default;
            double? lowAlarm = default;

            // Alarm settings come from the channel whose ConfiguredSensorId is 42. First throws
            // InvalidOperationException when no such channel exists.
            var pressureChannel = Properties.Channels.First((s) => s.Value.ConfiguredSensorId == 42);
            float currentWaterLevel = Property<float>("CalculateWaterLevel").Value;
            // A stored level of float.MaxValue is treated as 0 before it is used in the
            // calculations below.
            currentWaterLevel = currentWaterLevel == float.MaxValue ? 0 : currentWaterLevel;
            float currentDensity = Property<float>("WaterDensity").Value;
            float currentReferenceWaterLevel = Property<float>("ReferenceWaterLevel").Value;

            if (isCalibrating && !double.IsNaN(currentPsi)) // both new density and ref have values
            {
                // The level that the new density would give for the same pressure, used only to
                // detect whether anything changed.
                double newWaterLevel = LoggerUtilities.WaterDepth(currentPsi, newDensity);
                // Both reference and level unchanged means the alarms need no update, so the
                // default (null, null) tuple is returned.
                if (newReferenceWaterLevel == currentReferenceWaterLevel && newWaterLevel == currentWaterLevel)
                    return default;
                if (pressureChannel.Value.HighAlarmEnabled)
                {
                    // A missing delta counts as 0. The alarm pressure is derived with the current
                    // density and level, so the conversion back to depth below reflects only the
                    // density change.
                    var newAlarmPressure = LoggerUtilities.PressureAlarmValue(pressureChannel.Value.HighAlarmDelta ?? 0, currentDensity, currentWaterLevel);
                    var pressureDifference = newAlarmPressure - currentPsi;
                    var alarmWaterLevel = LoggerUtilities.WaterDepth(pressureDifference, newDensity);
                    highAlarm = LoggerUtilities.WaterLevelAlarmValue(alarmWaterLevel, newReferenceWaterLevel);
                }

                if (pressureChannel.Value.LowAlarmEnabled)
                {
                    var newAlarmPressure = LoggerUtilities.PressureAlarmValue(pressureChannel.Value.LowAlarmDelta ?? 0, currentDensity, currentWaterLevel);
                    var pressureDifference = newAlarmPressure - currentPsi;
                    var alarmWaterLevel = LoggerUtilities.WaterDepth(pressureDifference, newDensity);
                    lowAlarm = LoggerUtilities.WaterLevelAlarmValue(alarmWaterLevel, newReferenceWaterLevel);
                }
            }
            else
            {
                // Outside calibration, only a reference change matters; the same reference returns
                // (null, null).
                if (newReferenceWaterLevel == currentReferenceWaterLevel)
                    return default;                
                // Without a pressure reading, the stored delta is passed unchanged to the new
                // reference.
                if (pressureChannel.Value.HighAlarmEnabled)                    
                    highAlarm = LoggerUtilities.WaterLevelAlarmValue(pressureChannel.Value.HighAlarmDelta ?? 0, newReferenceWaterLevel);
                

                if (pressureChannel.Value.LowAlarmEnabled)
                    lowAlarm = LoggerUtilities.WaterLevelAlarmValue(pressureChannel.Value.LowAlarmDelta ?? 0, newReferenceWaterLevel);
            }

            // Tuple order is (low, high), matching the declared element names.
            return (lowAlarm, highAlarm);
        }

        /// <summary>
        /// Seeds a device's identity and defaults. It sets the connection type, logger state and
        /// presence, then copies serial, model and type from the advertisement when there is one,
        /// and names the device. It then loads readings and the model name, sizes DeviceMemory,
        /// sets IsCalibrated and adds station defaults for RX devices.
        /// </summary>
        private void Setup(string deviceName = null)
        {
            // NONE when there is no native device; otherwise the native connection type is cast to
            // DeviceConnectionType.
            Properties.SetValue("DeviceConnectionType", (NativeDevice == null) ? DeviceConnectionType.NONE : (DeviceConnectionType)NativeDevice.ConnectionType, true, true);

            SetLoggerState();

            // The PresenceState field and the "PresenseState" property are both set, so each read
            // path sees the same value.
            if(Advertisement != null && Advertisement.ButtonPressedRecently == true)
            {
                PresenceState = PresenseState.BUTTON_PUSHED;
                Properties.SetValue("PresenseState", PresenseState.BUTTON_PUSHED, false, true);
            }
            else
            {
                PresenceState = PresenseState.NEW;
                Properties.SetValue("PresenseState", PresenseState.NEW, false, true);
            }

            // Gateways start with no loggers in range until a connection reads the real count.
            if (this.Properties.IsGateway.Value)
            {
                Properties.SetValue("LoggersInRange", 0, true, false);
            }

            // Without an advertisement, serial, model, type and name are left as they were, and
            // the model number may remain 0.
            if (Advertisement != null)
            {
                Properties.SetValue("SerialNumber", Advertisement.SerialNumber, false, true, PropertyType.ReadOnly);
                Properties.SetValue("ModelNumber", Advertisement.ModelNumber, false, true, PropertyType.ReadOnly);
                Properties.SetValue("DeviceType", Advertisement.DeviceType, false, true, PropertyType.ReadOnly);
                // Without a name argument, the device name is derived from the model number by
                // ModelNameFromNumber.
                if (deviceName != null)
                {               
                    Properties.SetValue("DeviceName", deviceName);
                }else
                {
                    Properties.SetValue("DeviceName", UtilityMethods.ModelNameFromNumber(Properties.ModelNumber.Value));
                    
                }

                // ReadSensorReadings needs the ModelNumber that was just copied from the
                // advertisement.
                ReadSensorReadings();

                // The model name is copied only when the definition for this model is already
                // loaded in NewDeviceProperties; otherwise ModelName is left as it was.
                if (DeviceDefProperties.Instance.NewDeviceProperties.Keys.Contains(Advertisement.ModelNumber.ToString()))
                {
                    Properties.SetValue<string>("ModelName", (DeviceDefProperties.Instance.NewDeviceProperties[Advertisement.ModelNumber.ToString()]["ModelName"] as IDeviceProperty<string>)?.Value);
                }

            }

            // Don't use this logic with shuttles, should be min
            if (!this.Properties.IsGateway.Value && !_shouldUseDefaultMemory && LoggerCatalogue.Loggers.Any(x => x.LoggerPID == Properties.ModelNumber.Value))
            {
                // Catalogue sizes are used for non-gateway models found in LoggerCatalogue when
                // default memory was not requested; every other case falls back to the default
                // DeviceMemory below.
                var deviceModel = LoggerCatalogue.Loggers.First<LoggerCatalogue>(l => l.LoggerPID == Properties.ModelNumber.Value);
                DeviceMemory = new DeviceMemory(deviceModel.HeaderSize, deviceModel.MemorySize);
            }
            else
            {
                DeviceMemory = new DeviceMemory();
            }

            // Every device starts out marked calibrated.
            IsCalibrated = true;

            // RX stations get a config UID of -1 and the station type None until
            // GetRXStationConfiguration and ExecuteRXStationGetType read the real values.
            if (this.Properties.DeviceType != null && this.Properties.DeviceType.Value == DeviceType.RX)
            {
                this.Properties.SetValue("HoboTalkConfigUid", -1, false, true);
                this.Properties.SetValue("RXStationType", RXStationType.None, false, true);
            }
        }

        /// <summary>
        /// Derives LoggerState from the flags with a fixed priority: alarmed, then recovery, then
        /// normal. A device that is both alarmed and in recovery reports ALARMED.
        /// </summary>
        private void SetLoggerState()
        {
            if(this.Properties.IsAlarmed.Value)
            {
                LoggerState = LoggerState.ALARMED;
                Properties.SetValue("LoggerState", LoggerState.ALARMED, true, false);
            }
            else if(this.Properties.IsInRecoveryMode.Value)
            {
                LoggerState = LoggerState.RECOVERY;
                Properties.SetValue("LoggerState", LoggerState.RECOVERY, true, false);
            }
            else
            {
                LoggerState = LoggerState.NORMAL;
                Properties.SetValue("LoggerState", LoggerState.NORMAL, true, false);
            }
        }

        /// <summary>
        /// Clears connection-only state. Disconnect calls it before clearing IsConnected, since it
        /// returns at once when the device is not connected.
        /// </summary>
        private void Takedown()
        {
            if (!IsConnected)
                return;

            // Only properties not marked minimal are removed, which leaves the small set kept from
            // scanning.
            if (_isDeviceConnectionProcessCompleted == true && Properties != null)
            {
                _isDeviceConnectionProcessCompleted = false;
                _logger.Information($"Properties Count Before: {Properties.Count}");
                // ToList takes a snapshot, so entries can be removed from Properties without
                // enumerating the collection while it changes.
                foreach (var property in Properties.Where(x => x.Value.IsMinimal is false).ToList())
                {
                    Properties.Remove(property.Key);
                }

                _logger.Information($"Properties Count After: {Properties.Count}");
            }

            // Serial, model and name are written back from the advertisement, so the device still
            // identifies itself after the removal; the name is reset to the model name.
            if (Advertisement != null)
            {
                Properties.SetValue("SerialNumber", Advertisement.SerialNumber, false, true, PropertyType.ReadOnly);
                Properties.SetValue("ModelNumber", Advertisement.ModelNumber, false, true, PropertyType.ReadOnly);
                Properties.SetValue("DeviceName", UtilityMethods.ModelNameFromNumber(Properties.ModelNumber.Value));
            }

            // DeviceMemory is null only if Setup never ran, hence the null-conditional call.
            DeviceMemory?.Empty();
        }
      
        public uint PrivateKey { get; set; }

        public PresenseState PresenceState { get; set; }
        
        public LoggerState LoggerState { get; set; }

        public int ConfigurationTZOffsetFromUTC { get; set; }

        public string ConfigurationTZName { get; set; }

        public bool ConfigurationTZIsDST { get; set; }

        public string Group { get; set; }

        public double BatteryVoltageAtStart { get; set; }

        public bool IsLowBattery { get; set; }

        public bool IsCalibrated { get; set; }

        /// <summary>
        /// Builds the displayed firmware revision. A missing firmware property counts as 0, and the
        /// model number picks the format. RX devices ignore all of this and show RXFirmwareVersion.
        /// </summary>
        public string FormattedRevision()
        {
            string radioFirmwareVersionString;
            string picFirmwareVersionString;
            int picFirmwareVersion = Properties.PICFirmwareVersion != null ? Properties.PICFirmwareVersion.Value : 0;
            int radioFirmwareVersion = Properties.RadioFirmwareVersion != null ? Properties.RadioFirmwareVersion.Value : 0;
            // Example for the default branch: PIC version 3 and radio version 12 give "3.12". For
            // the first group, radio 5 and PIC 7 give "R5-P7".
            switch (Properties.ModelNumber.Value)
            {
                case 9218:
                case 9219:
                case 9222:
                case 9223:
                case 9224:
                case 9225:
                    radioFirmwareVersionString = $"R{radioFirmwareVersion}-P{picFirmwareVersion}";
                    break;
                case 2564: // H22
                    // The cast to short keeps only the low 16 bits of the radio version, which
                    // Parse3PartFWVersion splits into four 4-bit fields.
                    radioFirmwareVersionString = Parse3PartFWVersion((short)radioFirmwareVersion);                    
                    break;
                case 266:
                case 336:
                case 294:
                case 293:
                case 299:
                case 300:
                case 4403:
                case 2318:

                case 2348:

                case 2345:

                case 2346:

                case 2347:

                case 2342:

                case 2341:

                case 2317:
                case 267: // H8NTC
                case 270:
                case 2315:
                case 296: // R14
                case 297: // R20
                case 298: // R32
                case 4099: // FC
                case 4359: // gateway
                case 4361: // gateway
                case 4368: // gateway
                case 4393:
                case 4392:
                case 4391:
        
                case 4102: // FC mV
                case 4131: // FC mV
                case 4360: // gateway mV
                case 2344: // G Temperature
                case 269: // H8ND
                case 2314: // H8 Temperature
                    // Every case label above falls through to the two-part format, which splits
                    // the radio version into a high and a low byte.
                    radioFirmwareVersionString = Parse2PartFWVersion((short)radioFirmwareVersion);
                    break;
                case 21: //U20L
                    // This model shows the radio version as a plain number; the PIC version is not
                    // shown.
                    radioFirmwareVersionString = $"{radioFirmwareVersion}";
                    break;              
                default:
                    radioFirmwareVersionString = $"{picFirmwareVersion}.{radioFirmwareVersion}";                    
                    break;
            }

            string firmWareVersion;
            // RX stations take the version that GetRXStationConfiguration reads, so all the radio
            // and PIC formatting above is ignored for them.
            if (Properties.DeviceType.Value == DeviceType.RX)
                firmWareVersion = Properties.RXFirmwareVersion.Value.ToString();
            else
                firmWareVersion = radioFirmwareVersionString;

            return firmWareVersion;
        }

        /// <summary>
        /// Parses two part fw version int.
        /// </summary>
        /// <param name="version">firmware version, high byte is major, low byte is minor</param>
        /// <returns></returns>
        private static string Parse2PartFWVersion(short version)
        {
            // Shifting a short promotes it to a sign-extended int, but the mask keeps only the
            // high byte; for example, 0x8001 still gives major 128.
            byte major = (byte)((version >> 8) & 0xff);
            byte minor = (byte)(version & 0xff);

            string sMajor = major.ToString("D");
            // The minor part is padded to two digits: 0x0105 gives "1.05" and 0x0A0C gives
            // "10.12".
            string sMinor = minor.ToString("D2");

            return $"{sMajor}.{sMinor}";
        }

        private static string Parse3PartFWVersion(short firmwareVersion)
        {
            // Splits the value into four 4-bit fields from high to low. For example, 0x0123 gives
            // fields 0, 1, 2 and 3.
            byte firstDigit = (byte)((firmwareVersion >> 12) & 0xf);
            byte secondDigit = (byte)((firmwareVersion >> 8) & 0xf);
            byte patch = (byte)((firmwareVersion >> 4) & 0xf);
            byte minor = (byte)((firmwareVersion >> 0) & 0xf);
            string major;
            // A zero top field is dropped from the major part: 0x0123 gives "1.2.3" and 0x1234
            // gives "12.3.4".
            if (firstDigit == 0)
                major = secondDigit.ToString();
            else
                major = $"{firstDigit.ToString()}{secondDigit.ToString()}";

            return $"{major}.{patch.ToString()}.{minor.ToString()}";
        }

        public bool DeviceRequiresEncryption()
        {
            // Whether a model needs encryption depends only on its model number.
            return HU.LoggerRequiresEncryption(Properties.ModelNumber.Value);
        }

        /// <summary>
        /// Static, so one cache serves every Device instance, keyed by model number. A model whose
        /// file has no battery channel is not cached and is parsed again on each call.
        /// </summary>
        static Dictionary<short, IChannel> BatterySensorsDefs = new Dictionary<short, IChannel>();

        /// <summary>
        /// Converts an advertised raw battery value into a percentage through the model's battery
        /// channel transfer. Some model groups return the raw value unchanged. A model with no
        /// battery channel, and any exception, yields 0.
        /// </summary>
        private double GetBatteryPercentage(double rawValue)
        {
            try
            {
                // Models with dynamic channels, waterproof shuttles and model 8193 already
                // advertise the value that is returned, so no conversion is applied.
                if (HU.HasDynamicChannels(Properties.ModelNumber.Value) || HU.IsWaterProofShuttle(Properties.ModelNumber.Value) || Properties.ModelNumber.Value == 8193)
                {
                    return rawValue;
                }

                if (!BatterySensorsDefs.TryGetValue(Properties.ModelNumber.Value, out var channel))
                {
                    var jsonParser = new Utilities.JsonPropertyParser(_logger);
                    // The model's definition file is named after its number, for example
                    // "2564.json" for model 2564.
                    var props = jsonParser.ParseLoggerJsonFile(this.Properties.ModelNumber.Value.ToString() + ".json", false, true);

                    // Channels are sorted by key, so when a file defines several battery channels,
                    // the first by key is used.
                    var channels = props.Where(p => p.Value.PropertyValueType == PropertyValueType.Channel).OrderBy(c => c.Key).Select(c => (c.Value as IDeviceProperty<IChannel>).Value).ToList();

                    channel = channels.FirstOrDefault(c => c.SensorSpec != null && c.SensorSpec.SensorType == SensorType.Battery);
                    if (channel != null)
                        BatterySensorsDefs.Add(Properties.ModelNumber.Value, channel);
                }

                // A model without a battery channel in its definition reports 0.
                if (channel == null)
                    return 0d;

                // The raw value is cast to int, which drops the fraction; 123.9 becomes 123 before
                // the transfer converts it.
                var realVal = channel.Xfer.DataRawToReal((int)rawValue);
                // When the channel's Xfer is not an IBatteryXfer, the as-cast gives null, the next
                // call throws, and the catch returns 0.
                var batteryXfer = channel.Xfer as IBatteryXfer;
                var percentage = batteryXfer.GetRealValueAsPercentage(realVal);

                return percentage;
            }
            catch (Exception e)
            {
                _logger.Error($"Device.getBatteryPercentage: Caught exception while extracting battery value {e}");
            }
            return 0d;
        }

        /// <summary>
        /// With no advertisement, this returns 0xff, that is 255. Shuttles and USB devices take the
        /// advertisement's own percentage; all other devices convert the raw measurement through
        /// GetBatteryPercentage.
        /// </summary>
        public double BatteryPercentage => Advertisement != null
            ? !(IsShuttle) && this.Properties.DeviceType.Value != DeviceType.USB
                    ? GetBatteryPercentage(Advertisement.BatteryMeasurement)
                    : Advertisement.BatteryPercentage
            : 0xff;
        
        public short Rssi
        {
            get
            {
               
                // While disconnected, every read refreshes the cached value from the advertisement
                // and returns it.
                if (Advertisement != null && IsConnected == false)
                {
                    _rssi = (Advertisement as LorraVex.Advertisements.Advertisement).Rssi;
                    return _rssi;
                }
                // reading is live updated when connected , so reading from device instead of advertisement
                return _rssi;
            }
            set
            {
                _rssi = value;
            }
        }

        /// <summary>
        /// Writes only the property; LoggerState is recomputed from it the next time SetLoggerState
        /// runs.
        /// </summary>
        internal void SetRecoveryMode(bool isRecoveryMode)
        {
            Properties.SetValue<bool>("IsInRecoveryMode", isRecoveryMode, true, false);
        }

        /// <summary>
        /// Derives a status from the property flags, checked in a fixed order: shuttle, then USB
        /// logger without a header state, then gateway, then logger flags. Each read recomputes it,
        /// so several reads in one method may differ if the flags change in between.
        /// </summary>
        public DeviceStatus Status
        {
            get
            {
                // Shuttles always report NONE.
                if (Properties.DeviceType.Value == DeviceType.Shuttle)
                    return DeviceStatus.NONE;

                // A USB logger whose HeaderState property has no value uses the status from the
                // advertisement's USB info, or NONE when that info is absent.
                if (HU.IsUSBLogger(Properties.ModelNumber.Value) && Properties.HeaderState?.Value == null)
                    return Advertisement.USBLoggerInfo?.DeviceStatus ?? DeviceStatus.NONE;


                // For a gateway, the configured flag is checked before the running flag, so an
                // unconfigured gateway reports GATEWAY_NOT_CONFIGURED even while it runs.
                if (this.Properties.IsGateway.Value)
                {
                    var configured = this.Properties.IsGatewayConfigured.Value;
                    var running = this.Properties.IsGatewayRunning.Value;

                    if (configured == false)
                        return DeviceStatus.GATEWAY_NOT_CONFIGURED;

                    if (running == true)
                        return DeviceStatus.GATEWAY_RUNNING;

                    if (running == false)
                        return DeviceStatus.GATEWAY_STOPPED;

                    return DeviceStatus.NONE;
                }

                // Any of logging, awaiting a delayed start or awaiting a push-button start counts
                // as operating. A logger that is logging therefore gets CONFIGURED first and
                // returns CONFIGURED_LOGGING below.
                var configuredOrLoggerOperating = this.Properties.IsLogging.Value || this.Properties.IsAwaitingDelayedStart.Value || this.Properties.IsAwaitingPushButtonStart.Value;
                // Just-powered counts as stopped even while the operating flags are set, but it
                // only affects the result in the non-logging branch below.
                var stoppedOrPoweredOff = !configuredOrLoggerOperating || this.Properties.IsJustPowered.Value;
                var status = DeviceStatus.NONE;
                if (configuredOrLoggerOperating)
                    status = DeviceStatus.CONFIGURED;

                if (this.Properties.IsLogging.Value)
                {
                    switch (status)
                    {
                        case DeviceStatus.NONE:
                            return DeviceStatus.LOGGING;
                        case DeviceStatus.CONFIGURED:
                            return DeviceStatus.CONFIGURED_LOGGING;
                    }
                }
                else
                {
                    // When not logging, the checks run in this order, so a delayed start wins over
                    // a push-button start, and both win over a button restart.
                    if (this.Properties.IsAwaitingDelayedStart.Value)
                        return DeviceStatus.AWAITING_DELAYED_START;

                    // Models for which HU.IsUSeriesLogger is true report AWAITING_COUPLER_START
                    // instead of the button state.
                    if (this.Properties.IsAwaitingPushButtonStart.Value)
                        return HU.IsUSeriesLogger(Properties.ModelNumber.Value) ? DeviceStatus.AWAITING_COUPLER_START : DeviceStatus.AWAITING_BUTTON_START;

                    if (this.Properties.IsAwaitingButtonRestart.Value)
                        return DeviceStatus.AWAITING_BUTTON_RESTART;

                    // With every flag false, a just-powered logger reports STOPPED_POWER_RESET and
                    // any other logger reports STOPPED.
                    if (stoppedOrPoweredOff)
                    {
                        if (this.Properties.IsJustPowered.Value)
                            return DeviceStatus.STOPPED_POWER_RESET;

                        return DeviceStatus.STOPPED;
                    }
                }
                return DeviceStatus.NONE;
            }
        }    

        /// <summary>
        /// These three ask the firmware manager on every read; nothing is cached on the device.
        /// </summary>
        public bool IsNewVersionAvailable => _firmwareManager.IsNewFirmwareAvailable(this);

        public ushort NewRadioFirmwareVersion => _firmwareManager.GetNewRadioFirmwareVersion(this);

        public ushort NewPicFirmwareVersion => _firmwareManager.GetNewPicFirmwareVersion(this);

        /// <summary>
        /// Returns an empty string rather than null when there is no native device.
        /// </summary>
        public string DeviceAddress => NativeDevice?.DeviceAddress ?? "";

        public DeviceType DeviceType { get; internal set; }

        public INativeDevice NativeDevice { get; private set; }

        public IAdvertisement Advertisement => NativeDevice?.Advertisement ?? null;

        /// <summary>
        /// Sends STATUS64 and reports whether bit 0x10 of SFBits is set; for example, SFBits 0x18
        /// gives true and 0x08 gives false. A non-OK status throws COMMAND_EXCEPTION, and a missing
        /// datastream throws CONNECT_EXCEPTION.
        /// </summary>
        public async Task<bool> IsNewDataAvailable()
        {
            if (datastream != null)
            {
                var status64Command = new CommandSTATUS64(_logger);
                if ((await datastream.ExecuteCommand(this, status64Command, CancellationToken.None)).CommandStatus == Common.STATUS_CODES.STATUS_OK)
                {
                    if ((status64Command.SFBits & 0x10) > 0)
                        return true;
                    return false;
                }
                throw new COMMAND_EXCEPTION(STATUS_CODES.STATUS_COMMAND_FAILED, "STATUS64 command failed");
            }

            throw new CONNECT_EXCEPTION(STATUS_CODES.STATUS_DEVICE_BUSY, "Not connected, cannot issue command");
        }
        public bool DeviceHasUnreadData()
        {
            return true;
        }

        public int GetPropertyCount()
        {
            return Properties.Count;
        }


        /// <summary>
        /// Only "PAGELOGGER" is recognised; any other name is logged and returns false.
        /// </summary>
        public async Task<bool> ExecuteCommand(string commandName)
        {

            if (commandName == "PAGELOGGER")
            {
                var commandPageLogger = new CommandPAGELOGGER(_logger);
                var response = await datastream.ExecuteCommand(this, commandPageLogger, CancellationToken.None);
                _logger.Debug("ExecuteCommand: After sending PAGELOGGER command");
            }
            else
            {
                _logger.Debug($"ExecuteCommand: Command {commandName} not yet supported");
                return false;
            }
            // True is returned once the send completes; the response's status does not affect the
            // result.
            return true;
        }

        /// <summary>
        /// The main command path. It returns null when there is no datastream; otherwise it times
        /// the command in StatsManager under the command name, serial and model, and returns the
        /// transport's response.
        /// </summary>
        public async Task<CommandResponse> ExecuteCommand(IDeviceCommand command, CancellationToken token = default)
        {
            if (datastream == null)
                return null;

            _logger.Debug("/******Device.ExecuteCommand: Started " + command.CommandName + " command**********/");

            // Timing is keyed by the command name, so repeated runs of the same command accumulate
            // in one entry.
            StatsManager.Shared[command.CommandName].StartTime(Properties.SerialNumber.Value, Properties.ModelNumber.Value);

            

            // The response is cast to CommandResponse; callers read CommandStatus and IsSuccess
            // from it.
            var result = (CommandResponse)await datastream.ExecuteCommand(this, command, token);
            
            

            StatsManager.Shared[command.CommandName].EndTime(Properties.SerialNumber.Value, Properties.ModelNumber.Value);

            _logger.Debug("/******Device.ExecuteCommand: Completed " + command.CommandName + " command**********/");

            return result;           
        }

        /// <summary>
        /// Opens only the transport in the given mode. Nothing is authenticated or read, and
        /// IsConnected is not set. Returns this on success and null when the device manager gives
        /// no datastream.
        /// </summary>
        public async Task<IDevice> Connect(DeviceConnectionMode connectionMode, CancellationToken token)
        {
            _logger.Debug($"Device.OpenDevice: Starting device connection process on SN {Properties.SerialNumber.Value}, Mode IsDFU : {IsDFUMode}, IsRecovery : {Properties.IsInRecoveryMode.Value}");
            datastream = await NorsaFen.Current.DeviceManager.Connect(this, connectionMode, token);

            return datastream != null ? this : null;
        }

        /// <summary>
        /// The MTU is 0 while disconnected; Connect stores this value as MaxBytesToBeWritten for
        /// models that are not large-flash.
        /// </summary>
        public int GetDeviceMtu()
        {
            if (datastream == null)
                return 0;
            return datastream.GetMtu();
        }

        /// <summary>
        /// Full connection sequence, run on a pool thread. It opens the transport, authenticates,
        /// loads header and definition properties, runs model-specific reads, starts keep-alive and
        /// sensor info, sizes writes, then sets IsConnected and publishes Connected. An open or
        /// authentication failure returns null after Disconnect; an exception disconnects and still
        /// returns this.
        /// </summary>
        public Task<IDevice> Connect(string passWord, CancellationToken token, Func<ILorraVexMessage, Task> statusChangedHandler = null)
        {
            // Stored so Disconnect can report the closing status to this caller later, on any
            // failure path or on a user disconnect.
            _deviceConnectionStatusChangedBlock = statusChangedHandler;
            // Cleared at the start, so Takedown removes no properties left over from an earlier
            // connection while this one is being built.
            _isDeviceConnectionProcessCompleted = false;
            bool isDevelopmentLogger = HU.IsDevelopmentDevice(Properties.ModelNumber.Value);
            _logger.Debug($"Device.OpenDevice: Starting device connection process on SN {Properties.SerialNumber.Value}, Mode IsDFU : {IsDFUMode}, IsRecovery : {Properties.IsInRecoveryMode.Value}");
            // A null password is sent as an empty string.
            passWord = passWord ?? string.Empty;

            // Change housekeeping state to suspended during the connection process from application
            Messenger.Current.Publish(new HousekeepingStateChangeMessage() { _state = HouseKeepingState.HKSTATE_SUSPENDED });

            // The token is also passed to Task.Run, so a token that is already cancelled stops the
            // task before any connection step runs.
            return Task.Run<IDevice>(async () =>
            {
                try
                {
                    datastream = await NorsaFen.Current.DeviceManager.Connect(this, DeviceConnectionMode.Onset, token);
                    
                    // A failed or cancelled connection closes the transport and resumes
                    // housekeeping before returning null, as the other failure paths do.
                    if (datastream == null || token.IsCancellationRequested == true)
                    {
                        await Disconnect(STATUS_CODES.STATUS_DEVICE_CONNECTION_FAILED, "Device.Connect: Connection failed or cancelled");
                        return null;
                    }

                    // Models for which IsMX2001 is true skip authentication entirely and go
                    // straight to property loading.
                    var authenticationOperation = new AuthenticateDeviceOperation(_logger);
                    bool isMX2001 = UtilityMethods.IsMX2001(Properties.ModelNumber.Value);

                    if (!isMX2001)
                    {
                        var authenticateLoggerStatus = await authenticationOperation.AuthenticateLogger(this, passWord, token, true);

                        // Any status other than AUTHENTICATED ends the connection.
                        if (authenticateLoggerStatus != LOGGER_AUTHENTICATION_STATUS.AUTHENTICATED)
                        {
                            Dictionary<string, object> errorInfo = new Dictionary<string, object>() { { "Serial Number", Properties.SerialNumber.Value }, { "Code", authenticateLoggerStatus.ToString() } };
                           
                            _logger.Error("Device.Connect: loggerAuthentication failed, " + string.Join(", ", errorInfo.Select(e => $"{e.Key}: {e.Value}")));
                            // An outright authentication failure is reported as
                            // STATUS_AUTHENTICATION_FAILED; every other non-authenticated status
                            // is reported as STATUS_DEVICE_CONNECTION_CLOSED.
                            await Disconnect(authenticateLoggerStatus == LOGGER_AUTHENTICATION_STATUS.AUTHENTICATION_FAILED ? STATUS_CODES.STATUS_AUTHENTICATION_FAILED : STATUS_CODES.STATUS_DEVICE_CONNECTION_CLOSED,
                                "Device.Connect: loggerAuthetication failed");
                            return null;
                        }

                    }

                    // The model's definition and the header that the logger holds give the page
                    // size, the memory layout, the channels and the launch settings that the steps
                    // below read, so they are loaded before them; a gateway holds no header.
                    if (!this.IsGateway)
                    {
                        new DevicePropertiesOperation(_logger).PopulateDeviceWithPropertiesAndHeaderTags(this, token);
                    }
                    // Runs after the header load, so definition values only fill keys the header
                    // did not supply.
                    await UpdateDevicePropsUsingDefinition();

                    // FLPSize comes from the properties loaded just above, which is why this step
                    // follows them.
                    ushort pageSize = Properties.FLPSize.Value;
                    _logger.Debug("*********Flash Page Size before*************");
                    _logger.Debug("FileSize =" + pageSize);
                    _logger.Debug("*********Flash Page Size after*************");

                    // The offset is the page size minus 0x3F (63). For example, a page size of 256
                    // gives 193; a page size of 63 or less leaves EncryptOffset unset.
                    if (pageSize > 0x3F)
                        Properties.SetValue<uint>("EncryptOffset", (uint)(pageSize - 0x3F));

                    // An MX gateway whose Wi-Fi is not yet configured is asked for its network
                    // info; a failure is only logged, and the connection continues.
                    if (this.IsMXGateway())
                    {
                        var wifiState = Properties.IsWiFiTkConfigured.Value;
                        _logger.Debug($"Device Connection: WiFi State -  {wifiState}");
                        if (!wifiState)
                        {
                            _logger.Debug($"Device Connection: In wifi unconfigured state fetch the wifi details");
                            var commandGetWifiStatus = new CommandGATEWAYGETNETINFO(_logger);
                            var response = await ExecuteCommand(commandGetWifiStatus, CancellationToken.None);
                            if (response.IsSuccess == false)
                            {
                                _logger.Debug($"Device Connection: Failed to fetch the wifi details");
                            }
                        }else
                        {
                            _logger.Debug("Device Connection: Gateway has already configured with Wifi Details Not required to get the wifi Info");
                        }
                    }


                    // The I2C command is retried once on failure, and the second result is not
                    // checked before the water parameters are read.
                    if (isMX2001)
                    {
                        var commandGetWifiStatus = new CommandI2CWRITEREAD(_logger);
                        var response = await ExecuteCommand(commandGetWifiStatus, CancellationToken.None);
                        if (response.IsSuccess == false)
                        {
                            _logger.Debug($"Re-sending the wifi command");
                            response = await ExecuteCommand(commandGetWifiStatus, CancellationToken.None);
                        }

                        // Wait blocks this worker thread until the water parameters are read, so
                        // ReferenceWaterLevel and WaterDensity are set before the steps below.
                        GetWaterParams().Wait();
                    }

                    // Holds the background calibration read so it can run while keep-alive and
                    // sensor info start, then be awaited before the model-specific steps below.
                    Task getCalibrationFromDevice = null;
                    // Gateways, RX stations and analog shuttles are marked Valid without a read.
                    // Other devices only start the read when EEPROM data exists and the model is
                    // not large-flash.
                    if (!this.Properties.IsGateway.Value && !this.IsHoboTalkRX() && !this.IsMXAnalogShuttle())
                    {
                        if (Properties.EEPROMData != null && this.IsLargeFLASHLoggerModel() == false)  // No need to extract eeprom
                        {
                            ExtractCaibrationInformation();
                            Stopwatch sw = new Stopwatch();
                            sw.Start();
                            var propsCommand = new CommandGETPROP(_logger);
                            // The continuation runs after GETPROP finishes. When the command
                            // faulted, resultTask.Result throws, the continuation faults, and
                            // awaiting it below raises the exception into this method's catch.
                            getCalibrationFromDevice = ExecuteCommand(propsCommand, token).ContinueWith((resultTask) =>
                            {
                                _logger.Debug($"getCalibrationFromDevice ExecuteCommand started: {sw.ElapsedMilliseconds}");

                                // On success, the raw property response is parsed into EEPROMData
                                // for this model and committed, so later edits are measured
                                // against the device's values.
                                if (resultTask.Result is CommandResponse cr && cr.IsSuccess)
                                {
                                    byte[] resultData = cr.ResponseData;
                                    Properties.SetValue("EEPROMData", UtilityMethods.ParseForEEPROMData(resultData, Properties.ModelNumber.Value)).Commit();

                                    Properties.EEPROMData.Commit();
                                }
                            });
                        }
                    }
                    else
                    {
                        // Devices that take no calibration read are always marked Valid.
                        this.Properties.SetValue("CalibrationValidity", LoggerCalibrationValidity.Valid);
                    }

                    // Recovery mode skips keep-alive, so KeepAliveOperation stays null for such a
                    // device.
                    if (!Properties.IsInRecoveryMode.Value)
                    {
                        KeepAliveOperation = await KeepConnectionAlive(true);
                    }

                    // Returns null for models that are neither analog nor dynamic-channel, which
                    // leaves SensorInfoOperation null.
                    SensorInfoOperation = await GetSensorInfo(false);

                    // All Gateways connecting in sync mode, It must be complete by 
                    // the point we exit the connect method
                    if (this.Properties.IsGateway.Value && !this.Properties.IsInRecoveryMode.Value)
                    {
                        await CheckForCXGateway();
                    }

                    // Defaults first: no tunnelling and the largest write size, 65535 bytes. Only
                    // models that are not large-flash override them from the MTU.
                    Properties.SetValue("IsTunnelingCapable", false, false, false, PropertyType.Configurable);
                    Properties.SetValue("MaxBytesToBeWritten", UInt16.MaxValue, false, false, PropertyType.Configurable);
                    // For models that are not large-flash, the write size equals the transport
                    // MTU, and channels are committed so their current values become the baseline.
                    if (!this.IsLargeFLASHLoggerModel())
                    {
                        Properties.SetValue("MaxBytesToBeWritten", (ushort)GetDeviceMtu());
                        Properties.IsTunnelingCapable.Value = true;
                        Properties.Channels.ForEach(channel => channel.Commit());
                    }

                    ushort value = Properties.MaxBytesToBeWritten.Value;
                    // Large-flash non-RX devices size their writes by file size. Above 512 KiB the
                    // size is 400; above 256 KiB it is 800, except for model 4953; otherwise it is
                    // 900. For example, 600 KiB gives 400 and 300 KiB gives 800.
                    if (Properties.DeviceType.Value != DeviceType.RX && this.IsLargeFLASHLoggerModel())
                    {
                        // MBus, PulseV3 and load loggers keep the value read above, which is 65535
                        // for large-flash models.
                        if (!this.IsMBusLogger() && !this.IsPulseV3Logger() && !this.IsLoadLogger())
                        {
                            if (Properties.FileSize.Value > 512 * 1024) // 512k
                                value = 400;
                            else if (Properties.FileSize.Value > 256 * 1024 && Properties.ModelNumber.Value != 4953) // 256k
                                value = 800;
                            else
                                value = 900;
                        }

                        Properties.SetValue("MaxBytesToBeWritten", value, false, true, PropertyType.Configurable);
                    }

                    _logger.Debug($"Device Connection: Setting MaxBytesToBeWritten = {value}");

                    // The calibration read must finish before the model-specific calibration and
                    // scaling steps below.
                    if (getCalibrationFromDevice != null)
                    {
                        await getCalibrationFromDevice;
                    }

                    // Model 5940 reads its calibration date and channel calibration from EEPROM
                    // through GetU26CalibrationInfo.
                    if (Properties.ModelNumber.Value == 5940)
                    {
                        Stopwatch sw = new Stopwatch();
                        sw.Start();
                        GetU26CalibrationInfo();
                        sw.Stop();
                        _logger.Debug($"getCalibrationFromDevice GetU26CalibrationInfo started: {sw.ElapsedMilliseconds}");
                    }

                    // Dynamic-channel models get the scaling ranges for their model number;
                    // PulseV3 loggers also commit their channels so the ranges become the
                    // baseline.
                    if (this.HasDynamicChannels())
                    {
                        this.Properties.SetValue("ScalingRanges", DynamicSensorUtility.ScalingRange(Properties.ModelNumber.Value, false));
                    }

                    if (this.IsPulseV3Logger())
                    {
                        this.Properties.SetValue("ScalingRanges", DynamicSensorUtility.ScalingRange(Properties.ModelNumber.Value, false));
                        this.Properties.Property<IChannel[]>("Channels")?.Commit();
                    }

                    // Runs after every read above, so a gateway's committed baseline holds all the
                    // values it reported while connecting.
                    UpdateGatewayConfigurationValues();

                    // IsConnected is set only here, after every step has succeeded, so Takedown
                    // does nothing for a connection that never completed.
                    IsConnected = true;

                    // Each realtime data message then calls KeepAliveOperationCallBack, which
                    // builds the logger state machine on the first one; Disconnect removes this
                    // subscription.
                    NorsaFen.Current.Subscribe<RealtimeDataMessage>(KeepAliveOperationCallBack);

                    {
                        // The connected message carries this device, its serial number and a
                        // connected sub-status for subscribers.
                        DeviceConnectionStateChangedMessege _deviceConnectedMessage = new DeviceConnectionStateChangedMessege()
                        {
                            Device = this,
                            SerialNumber = Properties.SerialNumber.Value,
                            Messege = "Connected",
                            Status = STATUS_CODES.STATUS_OK,
                            SubStatus = STATUS_CODES.STATUS_DEVICE_CONNECTION_CONNNECTED
                        };

                        Messenger.Current.Publish<DeviceConnectionStateChangedMessege>(_deviceConnectedMessage);
                        Messenger.Current.Publish(new LoggerStateMachineInitialisedMessage());
                    }
                }
                catch (Exception e)
                {
                    // Any exception in the steps above ends in Disconnect with
                    // STATUS_DEVICE_CONNECTION_FAILED, which also resumes housekeeping.
                    _logger.Error($"Device.OpenDevice: Caught exception while opening (extracting serial) device {Properties.ModelNumber.Value} 0x{Properties.SerialNumber.Value}, Mode IsDFU : {IsDFUMode}, IsRecovery : {Properties.IsInRecoveryMode.Value}, exitting");
                    await Disconnect(STATUS_CODES.STATUS_DEVICE_CONNECTION_FAILED, "Device.Connect: Caught exception while connecting to device");
                }

                // Reached both after success and after the catch above, so callers must check
                // IsConnected to tell the two apart.
                return this;
            }, token);
        }

        /// <summary>
        /// When cloud user logs in , validate connected logger org id with org id of currently logged in user
        /// </summary>
        private async Task<bool> ValidateOrgAndUserInfoWithCurrentUser()
        {
            // A logger with no organization ID passes without any check.
            var result = true;
            if (Properties.HlOrganizationID != null && !string.IsNullOrEmpty(Properties.HlOrganizationID.Value))
            {
                _logger.Information("Validating org and user information of logger with current user");
                // A logged-in user passes only when the logger's organization ID equals the
                // current organization's UUID string; otherwise the logger is disconnected with
                // STATUS_INSUFFICIENT_PERMISSION.
                if (NorsaFen.IsNghlUser)
                {                    
                    if (Properties.HlOrganizationID.Value != NorsaFen.NghlCurrentOrgUuid.ToString())
                    {
                        _logger.Information("Disconnecting logger as it is associated with different org");
                        await Disconnect(STATUS_CODES.STATUS_INSUFFICIENT_PERMISSION, "Logger is associated with different org");
                        result = false;
                    }
                }
                else
                {
                    // Without a logged-in user, a logger tied to an organization is disconnected
                    // with STATUS_AUTHENTICATION_REQUIRED.
                    _logger.Information("Disconnecting logger as login is required for connection");
                    await Disconnect(STATUS_CODES.STATUS_AUTHENTICATION_REQUIRED, "User should be logged in to access this logger");
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads a raw property straight from the transport, so it needs an open datastream.
        /// </summary>
        public Task<T> GetRawProperty<T>(DeviceRawProperty property)
        {
            return datastream.GetDeviceRawProperty<T>(this, property);
        }

        /// <summary>
        /// Sets the validity to Valid and nothing more; Connect reads the actual EEPROM data
        /// separately through GETPROP.
        /// </summary>
        private void ExtractCaibrationInformation()
        {
            Properties.SetValue("CalibrationValidity", LoggerCalibrationValidity.Valid);
        }

        /// <summary>
        /// Only models for which IsMX2001 is true send the command. On success the reference level
        /// and density are stored; on failure both keep their earlier values.
        /// </summary>
        private async Task GetWaterParams()
        {
            if (UtilityMethods.IsMX2001(Properties.ModelNumber.Value))
            {
                var paramsCommand = new CommandGETWATERPARAMS(_logger);

                var result = await ExecuteCommand(paramsCommand, CancellationToken.None);

                if (result.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger?.Debug($"RunKeepAlive: Command {paramsCommand.CommandName} failed");
                }
                else
                {
                    Properties.SetValue("ReferenceWaterLevel", paramsCommand.ReferenceWaterLevel);
                    Properties.SetValue("WaterDensity", paramsCommand.WaterDensity);
                }
            }
        }

      
        /// <summary>
        /// Reads EEPROM block 0. Bytes 12 to 19 hold the calibration date and bytes 20 to 27 hold
        /// the first channel's calibration bytes. When the first date byte is 0 or 255, nothing is
        /// stored.
        /// </summary>
        private async Task GetU26CalibrationInfo()
        {
            var cmdEEREAD = new Commands.USBCommands.CommandEEREAD(_logger, 0);
            var response = await ExecuteCommand(cmdEEREAD, CancellationToken.None);
            if (response.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger?.Debug($"Device Connection: Command {cmdEEREAD.CommandName} failed");
            }
            else
            {
                // Skip(12).Take(8) copies bytes at offsets 12 to 19 into a new array.
                var calDate = response.ResponseData.Skip(12).Take(8).ToArray();
                if(!UtilityMethods.IsEqualsToAny<byte>(calDate[0], 0, 255))
                {
                    // When EEPROM data already exists, that object is edited in place; otherwise a
                    // new one with a single channel is built.
                    var eepData = Properties.EEPROMData?.Value as EEPROMData;
                    if(eepData == null)
                    {
                        eepData = new EEPROMData
                        {
                            Channels = new List<IEEPROMChannel> { new EEPROMChannel() }
                        };
                    }

                    // Only channel 0 receives the calibration bytes read here.
                    var eepChannel = eepData.Channels[0] as EEPROMChannel;

                    eepData.CalibrationDate = calDate.ConvertBytesToDateTime();
                    eepChannel.ChannelCalib = response.ResponseData.Skip(20).Take(8).ToArray();

                    // A new EEPROMData object is stored only when the property is missing; an
                    // existing property already holds the object edited above.
                    if(Properties.EEPROMData == null)
                        Properties.SetValue("EEPROMData", eepData);

                    
                    // The commit makes these values the baseline, so they do not count as user
                    // edits.
                    Properties.EEPROMData.Commit();
                }
            }
        }

        /// <summary>
        /// Close connection and releases resources allocated for the device.
        /// </summary>
        /// <param name="message"> message to be updated while the connection is being closed </param>
        /// <returns> Returns true if the connection was closed successfully </returns>
        public Task<bool> Disconnect(string message = "")
        {
            // Delegates with STATUS_DEVICE_CONNECTION_CLOSED as the reported status.
            _logger.Debug($"Device.CloseDevice: Entered version without status code argument, serial number {Properties.SerialNumber.Value}");
            return Disconnect(STATUS_CODES.STATUS_DEVICE_CONNECTION_CLOSED, message);
        }

        /// <summary>
        /// Close connection and releases resources allocated for the device.
        /// </summary>
        /// <param name="message"> message to be updated while the connection is being closed </param>
        /// <param name="closedConnectionCode"> status code to be sent in deviceConnectionStatusChangedBlock after disconnection, defaults to
        /// STATUS_CODES.STATUS_DEVICE_CONNECTION_CLOSED </param>
        /// <returns> Returns true if the connection was closed successfully </returns>
        public Task<bool> Disconnect(STATUS_CODES closedConnectionCode, string message)
        {
            // Runs teardown on a pool thread. RX stations are closed first, then the datastream,
            // state machine, subscription and operations are cleared. The device manager
            // disconnects, Takedown strips the connection-only properties, and the callback and
            // messages go out on the main thread. Returns true on success and false after any
            // exception.
            _logger.Debug($"Device.Disconnect: Entered, serial number {Properties.SerialNumber.Value} with Status Code {closedConnectionCode} and message {message}");

            return Task.Run<bool>(async () => {
                var isDisconnectSuccess = false;
                try
                {
                    // An RX station gets a close command before the transport goes away; if the
                    // close throws, the catch below reports the disconnect as failed.
                    if (Properties.DeviceType.Value == DeviceType.RX)
                    {
                        var statuCode = await ExecuteRXStationClose();

                        // When a failure is being reported and the close returns
                        // STATUS_DEVICE_BUSY, busy is reported instead, so callers learn the
                        // station was still busy.
                        if (closedConnectionCode == STATUS_CODES.STATUS_DEVICE_CONNECTION_FAILED || closedConnectionCode == STATUS_CODES.STATUS_COMMAND_FAILED)
                        {
                            if (statuCode == STATUS_CODES.STATUS_DEVICE_BUSY)
                            {
                                closedConnectionCode = statuCode;
                            }
                        }
                    }

                    // Cleared first, so any ExecuteCommand issued while the operations stop
                    // returns null instead of using the old transport.
                    datastream = null;
                    if (_loggerStateMachine != null)
                        _loggerStateMachine = null;
                    
                    // Unsubscribing stops realtime messages from rebuilding the state machine that
                    // was just cleared.
                    NorsaFen.Current.Unsubscribe<RealtimeDataMessage>(KeepAliveOperationCallBack);

                    // Each operation is stopped and then released, so a later connection starts
                    // fresh ones.
                    if (KeepAliveOperation != null)
                    {
                        await KeepAliveOperation.StopTask();
                        KeepAliveOperation = null;
                    }

                    if (PHCalibrateOperation != null)
                    {
                        await PHCalibrateOperation.StopAllTasks();
                        PHCalibrateOperation = null;
                    }

                    if (SensorInfoOperation != null)
                    {
                        await SensorInfoOperation.StopTask();
                        SensorInfoOperation = null;
                    }

                   

                    // Set before the device manager call, but if that call throws, the catch below
                    // returns false regardless.
                    isDisconnectSuccess = true;
                    await NorsaFen.Current.DeviceManager.Disconnect(this);
                    // Readings are cleared in place; the list object itself stays on the device.
                    SensorReadings?.Clear();

                    var deviceDisconnectedMessage = new DeviceConnectionStateChangedMessege()
                    {
                        Device = this,
                        SerialNumber = Properties.SerialNumber.Value,
                        Messege = message,
                        Status = closedConnectionCode,
                        SubStatus = STATUS_CODES.STATUS_DEVICE_CONNECTION_CLOSED
                    };

                    // Must run before IsConnected is cleared, because Takedown returns at once
                    // when the device is not connected.
                    Takedown();
                    IsConnected = false;

                    // The caller's handler sees the closing code passed in, possibly replaced by
                    // busy for an RX station.
                    if (_deviceConnectionStatusChangedBlock != null)
                    {
                        await MainThread.InvokeOnMainThreadAsync(async () =>
                        {
                            await _deviceConnectionStatusChangedBlock?.Invoke(new LorraVexMessege()
                            {
                                Messege = message,
                                Status = closedConnectionCode,
                                SubStatus = STATUS_CODES.STATUS_DEVICE_CONNECTION_CLOSED
                            });
                        });
                    }

                    // Housekeeping resumes here, matching the suspension that Connect(string, ...)
                    // published at its start.
                    await MainThread.InvokeOnMainThreadAsync(() =>
                    {
                        Messenger.Current.Publish(deviceDisconnectedMessage);
                        Messenger.Current.Publish(new HousekeepingStateChangeMessage() { _state = HouseKeepingState.HKSTATE_RUNNING });
                    });
                    _logger.Debug($"Device.CloseDevice: Returning from CloseDevice, result = {isDisconnectSuccess}");
                    return isDisconnectSuccess; 
                }
                catch (Exception ex)
                {
                    _logger.Error("Device.Disconnect: Exception during disconnect - " + ex.Message);

                    // Publishing the failure can throw as well; that error is logged, and the
                    // method still returns false.
                    try
                    {
                        await MainThread.InvokeOnMainThreadAsync(() =>
                        {
                            Messenger.Current.Publish(new DeviceConnectionStateChangedMessege()
                            {
                                Device = this,
                                SerialNumber = Properties?.SerialNumber?.Value ?? "Unknown",
                                Messege = "Disconnect failed: " + ex.Message,
                                Status = STATUS_CODES.STATUS_DEVICE_CONNECTION_FAILED,
                                SubStatus = STATUS_CODES.STATUS_DEVICE_CONNECTION_CLOSED
                            });                            
                        });
                    }
                    catch {
                        _logger.Error("Device.Disconnect: Exception during disconnect while publishing message to UI - " + ex.Message);
                    }

                    return false;
                }
            });
        }


        /// <summary>
        /// Force offloads the device flash memory if already offloaded
        /// Use this method only for logger use cases ( not for gateways /shuttles /usbloggers )
        /// </summary>
        /// <returns></returns>
        public async Task<bool> ForceOffloadDeviceMemory(CancellationToken cancellationToken)
        {
            // Runs on a pool thread and blocks on Result. An exception from the offload arrives
            // wrapped in AggregateException.
            return await Task.Run(async () =>
            {
                var offloadOperation = new OffloadMemoryOperation(_logger);
                return offloadOperation.ForceOffloadMemoryData(this, cancellationToken).Result;
            });
        }
        

        public async Task<bool> OffloadDeviceMemory(CancellationToken cancellationToken)
        {

            return await Task.Run(async () =>
            {
                // A device whose HeaderState is MFG is not offloaded and returns false.
                if (HeaderState == HeaderState.MFG)
                    return false;

                var offloadOperation = new OffloadMemoryOperation(_logger);

                // USB devices use the USB offload path; every other device uses the general one.
                if (this.Properties.DeviceType.Value == DeviceType.USB)
                    return offloadOperation.OffloadUSBMemoryData(this, cancellationToken).Result;

                return offloadOperation.OffloadMemoryData(this, cancellationToken).Result;
            });
        }

        public async Task<ConfigurationProgressStatus> ConfigureDevice(IDeviceProperties optionalProperties)
        {
            // Gateways use the gateway configuration. Loggers drop their state machine first, so
            // the next realtime message rebuilds it from the newly configured properties.
            return await Task.Run(async () =>
            {
                if (IsGateway)
                {
                    return await ConfigureGatewayOperation.Instance.ConfigureMXGateway(this, CancellationToken.None);
                }
                else if (HU.IsUSBLogger(Properties.ModelNumber.Value))
                {
                    _loggerStateMachine = null;
                    return await ConfigureDeviceOperation.Instance.ConfigureUSBDevice(_logger, this, optionalProperties);
                }
                else
                {
                    _loggerStateMachine = null;
                    return await ConfigureDeviceOperation.Instance.ConfigureDevice(_logger, this, optionalProperties);
                }
            });
        }

        public async Task<KeepConnectionAliveOperation> KeepConnectionAlive(bool publishData)
        {
            // The new operation is started, then stored in KeepAliveOperation, so the field holds
            // only an operation whose start has completed.
            return await Task.Run<KeepConnectionAliveOperation>(async () =>
             {
                 var aliveOp = new KeepConnectionAliveOperation(this, _logger, publishData);
                 await aliveOp.StartTask();

                 KeepAliveOperation = aliveOp;
                 return aliveOp;
             });
        }

        public async Task<SensorInfoOperation> GetSensorInfo(bool publishData)
        {
            // Now sensinfo actually publishes the data, it also can handle dynamic channels
            if (!HU.IsAnalogLogger(Properties.ModelNumber.Value) && !HU.HasDynamicChannels(Properties.ModelNumber.Value))
            {
                // Models that are neither analog nor dynamic-channel get no sensor-info operation.
                return null;
            }

            return await Task.Run<SensorInfoOperation>(async () =>
            {
                _logger.Debug($"Device.OpenDevice: Starting GetSensorInfo with publishing");
                var sensorinfo = new SensorInfoOperation(this,_logger, publishData);

                // Dynamic-channel models other than MBus only generate their channels. The
                // operation is returned but not stored here; Connect stores the returned value
                // itself.
                if (HU.HasDynamicChannels(Properties.ModelNumber.Value) && !HU.IsMBusLogger(Properties.ModelNumber.Value))
                {
                    await sensorinfo.GenerateDynamicChannelsAsync();
                }
                else
                {
                    // Analog and MBus models start polling, and the running operation is stored so
                    // Disconnect can stop it.
                    await sensorinfo.StartTask();
                    SensorInfoOperation = sensorinfo;
                }

                return sensorinfo;
            });
        }


        [Obsolete("Device.ConfigureDevice() with no argument is deprecated, please use Device.ConfigureDevice(Dictionary) instead.")]
        public async Task<bool> ConfigureDevice()
        {
            // Sends nothing to the device and returns false.
            return false;
        }

        public bool RestartLogger()
        {
            // Sends STOPLGR and blocks on its result; true only when the status is OK.
            var cmd = new CommandSTOPLGR(_logger);
            var response = ExecuteCommand(cmd, CancellationToken.None).Result;
            if (response.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                _logger.Debug($"RestartLogger: {cmd.CommandName} failed");
                return false;
            }
            return true;
        }

        public Task<bool> StopAlarm()
        {
            return Task.Run<bool>(async () =>
            {
                // Sends the alarm chirp command with this fixed six-byte payload, then reports
                // whether the status is OK.
                byte[] chirpType = { 3, 0, 0, 0, 0, 0 };
                var cmd = new CommandALARMCHIRP(_logger, chirpType);
                // Goes straight to datastream rather than ExecuteCommand, so this command is not
                // timed in StatsManager.
                var response = datastream.ExecuteCommand(this, cmd, CancellationToken.None).Result;
                if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger.Debug($"StopAlarm: {cmd.CommandName} failed");
                    return false;
                }
                return true;
            });
        }

        public Task<bool> ClearAlarm()
        {
            // Also bypasses ExecuteCommand; the command is built with a null second argument.
            return Task.Run(() =>
            {
                var cmd = new CommandCLEARALARM(_logger, null);
                var response = datastream.ExecuteCommand(this, cmd, CancellationToken.None).Result;
                if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger.Debug($"ClearAlarm: {cmd.CommandName} failed");
                    return false;
                }
                return true;
            });
        }

        public Task<bool> SendUserEvent(CXUserEventType eventType)
        {
            // Sends a user event as a command sequence. It returns false while the logger is
            // logging. Otherwise it pauses keep-alive and sensor-info polling, sends each command
            // in order and stops at the first non-OK status, then restarts the polling.
            return Task.Run(async () =>
            {
                try
                {
                    if (Properties.IsLogging.Value)
                        return false;

                    var deviceManager = NorsaFen.Current.GetInstance<ICloudManager>();

                    var cxUserHOBOEvent = new CXUserHOBOEvent();

                    if (KeepAliveOperation != null)
                        await KeepAliveOperation.StopTask();
                    if (SensorInfoOperation != null)
                        await SensorInfoOperation.StopTask();
                    // The list is built from a new default event object, and the user-data
                    // transfer command is added last, so it is sent after the event commands.
                    var list = LoggerUtilities.ConstuctListOfCommandsWithUserEvent(this._logger, cxUserHOBOEvent);
                    var deviceXferCommand = new CommandXFERUSERDATA(_logger, 1, 1, null);
                    list.Add(Tuple.Create((DeviceCommand)deviceXferCommand, ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                    // Commands go out in list order; the first non-OK status returns false without
                    // sending the rest.
                    foreach (var cmd in list)
                    {
                        var response = await this.ExecuteCommand(cmd.Item1, CancellationToken.None);
                        if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            _logger.Debug($"Device.SendUserEvent: Command failed while sending {eventType.ToString()}");
                            return false;
                        }
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    _logger.Debug($"Device.SendUserEvent: Exception while sending the userevent {eventType.ToString()} {ex.ToString()} > {ex.StackTrace}");
                    return false;
                }
                finally
                {

                    // Restart is fire-and-forget, so the result returns without waiting for
                    // polling to resume.
                    _ = Task.Run(async () =>
                    {
                        if (KeepAliveOperation != null)
                            await KeepAliveOperation.StartTask();
                        if (SensorInfoOperation != null)
                            await SensorInfoOperation.StartTask();
                    });
                }
            });
        }

        public async Task<bool> PageDevice()
        {
            return await Task.Run(async () =>
             {
                 var command = $"PAGELOGGER";
                 // The string overload of ExecuteCommand handles the paging, and its result is
                 // published for listeners.
                 var result = await ExecuteCommand(command);
                 Messenger.Current.Publish(new Commands.CommandExecutionResultMessage() { CommandExecuted = command, Result = result });
                 return result;
             });
        }

        public bool SetPasskey(string passkey)
        {
            // Re-authenticates with the new passkey, passing false as the last argument. Only an
            // AUTHENTICATED status updates the lock flags below.
            try
            {
                var authenticationOperation = new AuthenticateDeviceOperation(_logger);
                var statusCode = authenticationOperation.AuthenticateLogger(this, passkey, CancellationToken.None, false).Result;

                if (statusCode != LOGGER_AUTHENTICATION_STATUS.AUTHENTICATED)
                {
                    _logger.Debug($"Device.SetPasskey: Setting new passkey into device {Properties.SerialNumber.Value} failed");
                    return false;
                }
            }
            catch (Exception ex)
            {
                _logger.Debug("Device.SetPasskey: Caught exception " + ex.Message + " on setting passkey in logger " + Properties.SerialNumber.Value);
                return false;
            }


            // An empty passkey marks the logger and its advertisement unlocked; any other passkey
            // marks both locked.
            if (passkey.Length == 0)
            {
                Properties.IsPasswordLocked.Value = false;
                (Advertisement as Advertisements.Advertisement).SetPasswordLocked(false);
            }
            else
            {
                Properties.IsPasswordLocked.Value = true;
                (Advertisement as Advertisements.Advertisement).SetPasswordLocked(true);
            }

            return true;
        }

        private void InitiateLoggerStateMachine()
        {

            // Gateways in DFU mode, RX stations and shuttles get no state machine.
            if (Properties.IsGateway.Value && IsDFUMode)
                return;

            if (this.Properties.DeviceType.Value == DeviceType.RX)
                return;

            if (this.Properties.DeviceType.Value == DeviceType.Shuttle)
                return;

            // When both button options are set, the restart option wins, because it is assigned
            // last; both true gives AllowButtonRestart.
            StopButtonOptions stopButtonOption = StopButtonOptions.None;
            if (Properties.StopOnButtonPush != null && Properties.StopOnButtonPush.Value == true)
                stopButtonOption = StopButtonOptions.OnButtonPush;

            if (Properties.RestartOnButtonPush != null && Properties.RestartOnButtonPush.Value == true)
                stopButtonOption = StopButtonOptions.AllowButtonRestart;

            // The machine is built from the configured start type and stop option, then moved to
            // the state matching the current Status.
            _loggerStateMachine = new LoggerStateMachine(Properties.StartType.Value, stopButtonOption);
            SetLoggerStateMachineState();
            Messenger.Current.Publish(new LoggerStateMachineInitialisedMessage());
            _logger.Verbose($"Logger state machine : (startOptions {Properties.StartType.Value}, stopOptions {stopButtonOption}) \n{this}");
        }

        public void SetLoggerStateMachineState()
        {
            // Maps the current Status onto a machine state. AWAITING_BUTTON_RESTART maps to
            // AwaitingButtonStart. Statuses not listed, such as NONE or AWAITING_COUPLER_START,
            // leave the machine where it is.
            if (_loggerStateMachine == null)
            {
                return;
            }

            // Status is recomputed on each read in this chain; if the flags do not change in
            // between, every read gives the same value.
            if (Status == DeviceStatus.CONFIGURED || Status == DeviceStatus.CONFIGURED_LOGGING || Status == DeviceStatus.LOGGING)
            {
                _loggerStateMachine.ResetState(LoggerLoggingState.Logging);
            }
            else if (Status == DeviceStatus.AWAITING_DELAYED_START)
            {
                _loggerStateMachine.ResetState(LoggerLoggingState.AwaitingDelayedStart);
            }
            else if (Status == DeviceStatus.AWAITING_BUTTON_START)
            {
                _loggerStateMachine.ResetState(LoggerLoggingState.AwaitingButtonStart);
            }
            else if (Status == DeviceStatus.AWAITING_BUTTON_RESTART)
            {
                _loggerStateMachine.ResetState(LoggerLoggingState.AwaitingButtonStart);
            }
            else if (Status == DeviceStatus.STOPPED || Status == DeviceStatus.STOPPED_POWER_RESET)
            {
                _loggerStateMachine.ResetState(LoggerLoggingState.Stopped);
            }
        }

        private void RealTimePropertyChanged(StatusPropertyMessage obj)
        {
            if (_loggerStateMachine == null)
            {
                return;
            }
            var changedProp = string.Empty;
            switch (changedProp)
            {
                case "AwaitingPushButtonStart":
                    if (Properties.IsLogging.Value == true && Properties.IsAwaitingPushButtonStart.Value == false
                        && Properties.IsAwaitingButtonRestart.Value == false && Properties.IsStoppedWithNoRestart.Value != true
                        && Properties.IsAwaitingDelayedStart.Value == false)
                    {
                        TriggerStateMachine(Trigger.LoggerStartEv);
                    }
                    break;
                case "AwaitingButtonRestart":
                    if (Properties.IsLogging.Value == false && Properties.IsAwaitingPushButtonStart.Value == false
                        && Properties.IsAwaitingButtonRestart.Value == true && Properties.IsStoppedWithNoRestart.Value != true
                        && Properties.IsAwaitingDelayedStart.Value == false)
                    {
                        TriggerStateMachine(Trigger.LoggerPauseEv);
                    }
                    else if (Properties.IsLogging.Value == true && Properties.IsAwaitingPushButtonStart.Value == false
                        && Properties.IsAwaitingButtonRestart.Value != true && Properties.IsStoppedWithNoRestart.Value != true
                        && Properties.IsAwaitingDelayedStart.Value == false)
                    {
                        TriggerStateMachine(Trigger.LoggerRestartEv);
                    }
                    break;
                case "AwaitingDelayedStart":
                    if (Properties.IsLogging.Value == true && Properties.IsAwaitingPushButtonStart.Value == false
                        && Properties.IsAwaitingButtonRestart.Value == false && Properties.IsStoppedWithNoRestart.Value != true
                        && Properties.IsAwaitingDelayedStart.Value != true)
                    {
                        TriggerStateMachine(Trigger.LoggerStartEv);
                    }
                    else if (Properties.IsLogging.Value == false && Properties.IsAwaitingPushButtonStart.Value == false
                        && Properties.IsAwaitingDelayedStart.Value == true)
                    {
                        TriggerStateMachine(Trigger.LoggerStartEv);
                    }
                    break;
                case "StoppedWithNoRestart":
                    if (Properties.IsLogging.Value == false && Properties.IsAwaitingPushButtonStart.Value == false
                        && Properties.IsAwaitingButtonRestart.Value == false && Properties.IsStoppedWithNoRestart.Value == true
                        && Properties.IsAwaitingDelayedStart.Value == false)
                    {
                        TriggerStateMachine(Trigger.LoggerStopEv);
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles every realtime data message after Connect subscribes. Gateways are ignored, and
        /// a logger builds its state machine once, or again after something cleared it.
        /// </summary>
        private void KeepAliveOperationCallBack(RealtimeDataMessage obj)
        {
            if (Properties.IsGateway.Value)
                return;

            // Because ConfigureDevice clears the machine, the first message after configuring
            // rebuilds it from the new start type and button options.
            if (_loggerStateMachine == null)
                InitiateLoggerStateMachine();
        }



        /// <summary>
        /// All trigger state changes need to be locked
        /// Ex: Wake , LoggerStart actions
        /// </summary>
        /// <param name="trigger"></param>
        private void TriggerStateMachine(Trigger trigger)
        {
            lock (_stateMachineLock)
            {
                // Triggered returns a tuple whose first item tells whether the transition was
                // accepted; a rejected trigger publishes nothing.
                var triggerResult = _loggerStateMachine.Triggered(trigger);
                if (triggerResult.Item1)
                {
                    switch (trigger)
                    {
                        case Trigger.LoggerStartEv:
                            _loggerStateChangedMessage.Event = LoggertStateChangedEvent.LoggingStartedOnButtonPush;
                            break;
                        case Trigger.LoggerPauseEv:
                            _loggerStateChangedMessage.Event = LoggertStateChangedEvent.LoggingPausedOnButtonPush;
                            break;
                        case Trigger.LoggerRestartEv:
                            _loggerStateChangedMessage.Event = LoggertStateChangedEvent.LoggingRestartedOnButtonPush;
                            break;
                        case Trigger.LoggerStopEv:
                            _loggerStateChangedMessage.Event = LoggertStateChangedEvent.LoggingStoppedOnButtonPush;
                            break;
                        // User actions also set the flags locally, so Status matches the new state
                        // without waiting for the device. For example, after UserStopAction only
                        // IsStoppedWithNoRestart is true, so Status yields STOPPED unless
                        // IsJustPowered is set.
                        case Trigger.UserStartAction:
                            _loggerStateChangedMessage.Event = LoggertStateChangedEvent.LoggingStartedOnUserAction;
                            Properties.IsLogging.Value = true;
                            Properties.IsAwaitingPushButtonStart.Value = false;
                            Properties.IsAwaitingButtonRestart.Value = false;
                            Properties.IsAwaitingDelayedStart.Value = false;
                            Properties.IsStoppedWithNoRestart.Value = false;
                            break;
                        case Trigger.UserRestartAction:
                            _loggerStateChangedMessage.Event = LoggertStateChangedEvent.LoggingRestartedOnUserAction;
                            Properties.IsLogging.Value = true;
                            Properties.IsAwaitingPushButtonStart.Value = false;
                            Properties.IsAwaitingButtonRestart.Value = false;
                            Properties.IsAwaitingDelayedStart.Value = false;
                            Properties.IsStoppedWithNoRestart.Value = false;
                            break;
                        // After a pause, IsAwaitingButtonRestart is true and the others are false,
                        // so Status yields AWAITING_BUTTON_RESTART.
                        case Trigger.UserPauseAction:
                            _loggerStateChangedMessage.Event = LoggertStateChangedEvent.LoggingPausedOnUserAction;
                            Properties.IsLogging.Value = false;
                            Properties.IsAwaitingPushButtonStart.Value = false;
                            Properties.IsAwaitingButtonRestart.Value = true;
                            Properties.IsAwaitingDelayedStart.Value = false;
                            Properties.IsStoppedWithNoRestart.Value = false;
                            break;
                        case Trigger.UserStopAction:
                            _loggerStateChangedMessage.Event = LoggertStateChangedEvent.LoggingStoppedOnUserAction;
                            Properties.IsLogging.Value = false;
                            Properties.IsAwaitingPushButtonStart.Value = false;
                            Properties.IsAwaitingButtonRestart.Value = false;
                            Properties.IsAwaitingDelayedStart.Value = false;
                            Properties.IsStoppedWithNoRestart.Value = true;
                            break;
                        // Any other accepted trigger publishes OperationNotAllowed.
                        default:
                            _loggerStateChangedMessage.Event = LoggertStateChangedEvent.OperationNotAllowed;
                            break;
                    }
                    // Publishes the shared message instance with the Event chosen above.
                    Messenger.Current.Publish(_loggerStateChangedMessage);

                }
            }

        }

        public Task<bool> StopLogging()
        {
            // Stops logging on request. It needs a state machine and an allowed UserStopAction,
            // pauses keep-alive, sends the stop command for the logger type, and on success
            // triggers the stop transition, which updates the flags.
            return Task.Run(async () =>
            {
                try
                {
                    // Without a state machine, this returns false; the finally block below still
                    // starts keep-alive.
                    if (_loggerStateMachine == null)
                        return false;

                    await KeepAliveOperation.StopTask();

                    // The transition is checked before any command is sent, so a disallowed stop
                    // costs no device traffic.
                    if (false == _loggerStateMachine.GetTransition(Trigger.UserStopAction).Item1)
                    {
                        _loggerStateChangedMessage.Event = LoggertStateChangedEvent.OperationNotAllowed;
                        Messenger.Current.Publish(_loggerStateChangedMessage);
                        return false;
                    }

                    _logger.Debug("StopLogging: Started");

                    if (HU.IsUSBLogger(Properties.ModelNumber.Value))
                    {
                        // USB loggers use the USB stop command, built with a flag telling whether
                        // the model is a USB Phoenix logger.
                        var stopCommand = new Commands.USBCommands.CommandSTOPLGR(_logger, HU.IsUSBPhoenixLogger(Properties.ModelNumber.Value));

                        await ExecuteCommand(stopCommand, CancellationToken.None);
                        var response = await ExecuteCommand(stopCommand, CancellationToken.None);
                        if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            _logger.Error("StopLogging: " + stopCommand.CommandName + " failed");

                            _loggerStateChangedMessage.Event = LoggertStateChangedEvent.LoggingStopActionFailed;

                            Messenger.Current.Publish(_loggerStateChangedMessage);
                            return false;
                        }
                    }
                    else
                    {
                        /* To stop any non USB logger */
                        var cmdStopLgr = new CommandSTOPLGR(_logger);
                        var response = ExecuteCommand(cmdStopLgr, CancellationToken.None).Result;
                        if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            _logger.Error("StopLogging: " + cmdStopLgr.CommandName + " failed");

                            _loggerStateChangedMessage.Event = LoggertStateChangedEvent.LoggingStopActionFailed;

                            Messenger.Current.Publish(_loggerStateChangedMessage);
                            return false;
                        }
                    }
                    // The state machine advances only after the device accepted the stop.
                    TriggerStateMachine(Trigger.UserStopAction);
                    return true;
                }
                finally
                {
                    // Runs on every exit from the try, including the early false returns.
                    await KeepAliveOperation.StartTask();
                }
            });
        }

        public async Task<bool> StopLoggerBeforeFirmwareUpdate()
        {
            // Stops the logger ahead of a firmware update. Without a state machine it returns
            // false before touching keep-alive; otherwise it pauses keep-alive, sends STOPLGR,
            // drops the state machine and restarts keep-alive.
            if (_loggerStateMachine == null)
                return false;

            // keep alive operation should be stopped always.
            await KeepAliveOperation.StopTask();

            // The result reflects only the STOPLGR status; the state machine is dropped and
            // keep-alive restarted even when the stop fails.
            bool result = true;
            {
                /* To stop any non USB logger */
                _logger.Debug("StopLoggerBeforeFirmwareUpdate: Started");
                var stopLoggerCommand = new CommandSTOPLGR(_logger);
                var response = await ExecuteCommand(stopLoggerCommand, CancellationToken.None);
                if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    result = false;
                    _logger.Error("StopLogging: " + stopLoggerCommand.CommandName + " failed");
                }
            }

            /* after logger is stopped, stop the logger state machine and 
             * restart the keep alive operaion for firmware update use case as the 
             * logger is entering firmware update process. KeepAliveOperation is required 
             * to get the Rf7x radio status and others.
             */
            _loggerStateMachine = null;
            // Keep-alive restarts in the background, so this method returns without waiting for
            // it.
            _ = Task.Run(async () => { await KeepAliveOperation.StartTask(); });
            return result;
        }

        public Task<bool> PauseLogging()
        {
            return Task.Run(async () =>
            {
                try
                {
                    
                    // Keep-alive is paused first so it does not poll while the pause command runs.
                    await KeepAliveOperation.StopTask();


                    // The pause must be an allowed transition from the current state before
                    // anything is sent.
                    if (false == _loggerStateMachine.GetTransition(Trigger.UserPauseAction).Item1)
                    {
                        _loggerStateChangedMessage.Event = LoggertStateChangedEvent.OperationNotAllowed;
                        Messenger.Current.Publish(_loggerStateChangedMessage);
                        return false;
                    }
                    _logger.Debug("PauseLogging: Started");
                    // The pause uses the start/stop button command.
                    var cmdPause = new CommandSTARTSTOPBTN(_logger);
                    var result = ExecuteCommand(cmdPause, CancellationToken.None).Result;
                    if (result.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        _logger.Error("PauseLogging: " + cmdPause.CommandName + " failed");

                        _loggerStateChangedMessage.Event = LoggertStateChangedEvent.LoggingPauseActionFailed;

                        Messenger.Current.Publish(_loggerStateChangedMessage);
                        return false;
                    }
                    // After a successful pause, the flags show a logger awaiting a button restart.
                    TriggerStateMachine(Trigger.UserPauseAction);
                    return true;
                }
                finally
                {
                    // Restart is not awaited; the method returns while keep-alive starts.
                    KeepAliveOperation.StartTask();
                }
            });
        }

        public Task<bool> RestartLogging()
        {
            return Task.Run(async () =>
            {
                try
                {
                    
                    await KeepAliveOperation.StopTask();

                    // Starting is tried before restarting. When neither is allowed, the trigger
                    // stays UserStartAction, which the check below rejects.
                    var trigger = Trigger.UserStartAction;
                    if (_loggerStateMachine.GetTransition(Trigger.UserStartAction).Item1)
                        trigger = Trigger.UserStartAction;
                    else if (_loggerStateMachine.GetTransition(Trigger.UserRestartAction).Item1)
                        trigger = Trigger.UserRestartAction;

                    if (false == _loggerStateMachine.GetTransition(trigger).Item1)
                    {
                        _loggerStateChangedMessage.Event = LoggertStateChangedEvent.OperationNotAllowed;
                        Messenger.Current.Publish(_loggerStateChangedMessage);
                        return false;
                    }

                    _logger.Debug("RestartLogging: Started");
                    // The same start/stop button command as PauseLogging; the chosen trigger
                    // decides how the state machine reads its success.
                    var cmdRestart = new CommandSTARTSTOPBTN(_logger);
                    var result = ExecuteCommand(cmdRestart, CancellationToken.None).Result;
                    if (result.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        _logger.Error("RestartLogging: " + cmdRestart.CommandName + " failed");

                        // The failure event depends on the flags. Without either case below, the
                        // shared message keeps the Event it last held.
                        if (Properties.IsAwaitingDelayedStart.Value == true && Properties.IsAwaitingButtonRestart.Value != true)
                        {
                            _loggerStateChangedMessage.Event = LoggertStateChangedEvent.LoggingStartActionFailed;
                        }
                        else if (Properties.IsAwaitingDelayedStart.Value != true && Properties.IsAwaitingButtonRestart.Value == true)
                        {
                            _loggerStateChangedMessage.Event = LoggertStateChangedEvent.LoggingRestartActionFailed;
                        }

                        Messenger.Current.Publish(_loggerStateChangedMessage);
                        return false;
                    }

                    TriggerStateMachine(trigger);
                    return true;
                }
                catch (Exception)
                {
                    // Any exception yields false; keep-alive is still restarted by the finally
                    // block.
                    return false;
                }
                finally
                {
                    KeepAliveOperation.StartTask();
                }
            });
        }



        public List<(Trigger, LoggerLoggingState)> GetValidTransitionsForCurrentState()
        {
            // Returns an empty list when there is no state machine, so callers can iterate without
            // a null check.
            if (_loggerStateMachine == null)
                return new List<(Trigger, LoggerLoggingState)>();

            return _loggerStateMachine.ValidTransitions(_loggerStateMachine.CurrentState);
        }

        public async Task UpdateFirmware(int modelNumber, CancellationToken cancellationToken)
        {
            // Recovery-mode devices do not set DFU mode.
            if (!Properties.IsInRecoveryMode.Value)
                IsDFUMode = true;

            var cloudService = NorsaFen.Current.CloudManager.HOBOlink;
            await _firmwareManager.UpdateFirmWare(this, modelNumber, cloudService, cancellationToken);

            // Cleared once the firmware manager returns normally.
            IsDFUMode = false;
        }

        public async Task UpdateSensorFirmware(ISensorPort sensorPort, CancellationToken cancellationToken)
        {
            var cloudService = NorsaFen.Current.CloudManager.HOBOlink;
            await _firmwareManager.UpdateSensorFirmWare(this, sensorPort, cloudService, cancellationToken);
        }

        public async Task Rollback()
        {
            // Returns properties to their last committed values; no device command is sent.
            Properties.Revert();
        }

        public IBLECharacteristic GetBLEChacteristic(DeviceConnectionMode connectionMode)
        {
            // Logger characteristics are used unless the mode is Nordic, which picks a
            // characteristic by firmware type; unknown models and types get the secure radio
            // characteristic.
            IBLECharacteristic characteristic = BLECharacteristic.ONSET_LOGGER_CHARACTERISTICS_UUID;
            if (connectionMode == DeviceConnectionMode.Nordic)
            {
                if (LoggerCatalogue.Loggers.Any(l => Properties.ModelNumber.Value == l.LoggerPID))
                {
                    switch (LoggerCatalogue.Loggers.First(l => Properties.ModelNumber.Value == l.LoggerPID).FirmwareType)
                    {
                        case "PIC_RADIO1":
                        case "RADIO2":
                            characteristic = BLECharacteristic.NORDIC_RADIO_CHARACTERISTICS_UUID;
                            break;
                        case "RADIO_SECURE":
                            characteristic = BLECharacteristic.NORDIC_SECURE_RADIO_CHARACTERISTICS_UUID;
                            break;
                        default:
                            characteristic = BLECharacteristic.NORDIC_SECURE_RADIO_CHARACTERISTICS_UUID;
                            break;
                    }
                }
                else
                {
                    characteristic = BLECharacteristic.NORDIC_SECURE_RADIO_CHARACTERISTICS_UUID;
                }
            }


            return characteristic;
        }

        public CommandResponse SendCurruptDeviceCommand()
        {
            // The ASCII text is 16 bytes, so the loop sends four WRITE commands at offsets 0, 4, 8
            // and 12.
            var corruptedHeaderBytes = Encoding.ASCII.GetBytes("Corrupted Header");
            for (short packetCounter = 0; packetCounter < corruptedHeaderBytes.Length; packetCounter += 4)
            {
                var data = new byte[4];
                // A final chunk shorter than 4 bytes copies Length % 4 bytes and leaves the rest
                // of the array zero; with 16 bytes every chunk is full.
                if ((packetCounter + 4) <= corruptedHeaderBytes.Length)
                    Array.ConstrainedCopy(corruptedHeaderBytes, packetCounter, data, 0, 4);
                else
                    Array.ConstrainedCopy(corruptedHeaderBytes, packetCounter, data, 0, (corruptedHeaderBytes.Length % 4));

                // The command gets a null logger, and the loop counter serves as the write offset.
                var WRITECommand = new CommandWRITE(null, packetCounter, data);
                var WRITEResponse = ExecuteCommand(WRITECommand, CancellationToken.None).Result;
                if (WRITEResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
                    return WRITEResponse;
            }
            // Null means every write succeeded; otherwise the first failing response was returned
            // above.
            return null;
        }
        public Task<ConfigurationProgressStatus> TestWifiConnectionForCXGateway(CancellationToken token)
        {
            return ConfigureGatewayOperation.Instance.ExecuteNetworkTestCommandForWifi(this, token);
        }

        /// <summary>
        /// To check if loggers is ready to held for configuration and Readout.
        /// Depend on how logger was stopped, Readout should hold for at least 3 seconds
        /// Check if the _loggerStateMachine is null.
        /// </summary>
        /// <returns></returns>
        public bool IsLoggerReadyForConfigurationAndReadout()
        {
            // True once a realtime message has built the state machine. It turns false after a
            // disconnect, after ConfigureDevice for a logger, or after
            // StopLoggerBeforeFirmwareUpdate.
            return _loggerStateMachine != null;
        }

        /// <summary>
        /// BOWR-8761 - Radio Transmission test failed if we stop logging after performing in gateway
        /// </summary>
        /// <returns> True for success </returns>
        public async Task<bool> StopGateway()
        {
            CommandSTOPGATEWAY command = new CommandSTOPGATEWAY(_logger);
            var result = await ExecuteCommand(command, CancellationToken.None);

            // True only for an OK status.
            if (result.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// BOWR-8761 - Radio Transmission test failed if we stop logging after performing in gateway
        /// </summary>
        /// <returns> True for success </returns>
        public async Task<bool> StartGateway()
        {
            CommandSTARTGATEWAY command = new CommandSTARTGATEWAY(_logger);
            var result = await ExecuteCommand(command, CancellationToken.None);

            if (result.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///  Snooze a logger's alarm
        /// </summary>
        /// <returns>True for success else false</returns>
        public Task<bool> SnoozeAlarm()
        {

            return Task.Run(async () =>
            {
                CommandSNOOZEALARM command = new CommandSNOOZEALARM(_logger);
                var result = await ExecuteCommand(command, CancellationToken.None);
                // True only for an OK status from the snooze command.
                return result.CommandStatus == STATUS_CODES.STATUS_OK;
            });
        }

       
        public Task<bool> WriteManufacturingHeader()
        {
            // Pauses keep-alive and sensor info, sends LAUNCH at the data start address, waits two
            // seconds, then sends STOPLGR. The result reflects only the stop command's status.
            return Task.Run(async () =>
            {
                try
                {
                    if (KeepAliveOperation != null)
                        await KeepAliveOperation.StopTask();
                    if (SensorInfoOperation != null)
                        await SensorInfoOperation.StopTask();

                    // The address is cast to short; a value above 32767 wraps negative, so 40000
                    // becomes -25536.
                    short headerAddress = (short)Properties.StartOfData.Value;
                    var cmdLaunch = new CommandLAUNCH(_logger, headerAddress, 65535, 1);
                    await ExecuteCommand(cmdLaunch, CancellationToken.None);

                    // The two-second delay separates the launch from the stop that follows.
                    await Task.Delay(2000);
                    var stopCommand = new CommandSTOPLGR(_logger);
                    var response = await ExecuteCommand(stopCommand, CancellationToken.None);
                    return response.CommandStatus == STATUS_CODES.STATUS_OK;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message);
                    return false;
                }
                finally
                {
                    // Polling resumes in the background even when the launch or stop failed.
                    _ = Task.Run(async () =>
                    {
                        if (KeepAliveOperation != null)
                            await KeepAliveOperation.StartTask();
                        if (SensorInfoOperation != null)
                            await SensorInfoOperation.StartTask();
                    });
                }
            });
        }

        /// <summary>
        /// API that rewrites the bytes for the logger's header if the model number doesn't match what the
        /// the adv/chsum says.
        /// </summary>
        /// <returns></returns>
        public Task<bool> FixMX2001LoggerState()
        {
            // Runs the same launch-and-stop sequence as WriteManufacturingHeader, then sets
            // HeaderState to MFG and publishes it.
            return Task.Run(async () =>
            {
                try
                { 
                    if (KeepAliveOperation != null)
                        await KeepAliveOperation.StopTask();
                    
                    if (SensorInfoOperation != null)
                        await SensorInfoOperation.StopTask();

                    short headerAddress = (short)Properties.StartOfData.Value;
                    var cmdLaunch = new CommandLAUNCH(_logger, headerAddress, 65535, 1);
                    await ExecuteCommand(cmdLaunch, CancellationToken.None);

                    await Task.Delay(2000);
                    var stopCommand = new CommandSTOPLGR(_logger);
                    var response = await ExecuteCommand(stopCommand, CancellationToken.None);
                    // The header state is set to MFG and published whether or not the stop command
                    // succeeded.
                    Properties.SetValue("HeaderState", HeaderState.MFG);
                    Messenger.Current.Publish(new Configuration.HeaderStateMessage() { State = HeaderState.MFG });
                    return response.CommandStatus == STATUS_CODES.STATUS_OK;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message);
                    return false;
                }
                finally
                {
                    _ = Task.Run(async () =>
                    {
                        if (KeepAliveOperation != null)
                            await KeepAliveOperation.StartTask();
                        if (SensorInfoOperation != null)
                            await SensorInfoOperation.StartTask();
                    });
                }
            });
        }

        /// <summary>
        /// The device's property bag. Only this class replaces it; the constructors assign it, and
        /// it is never null afterwards.
        /// </summary>
        public IDeviceProperties Properties { get; private set; }

        /// <summary>
        /// The getter reads from Properties; the setter passes the value to Properties.Add.
        /// </summary>
        public IDeviceProperty this[string propertyKey]
        {
            get
            {
                return Properties[propertyKey];
            }
            set
            {
                Properties.Add(propertyKey, value);
            }
        }
        /// <summary>
        /// Returns null when the stored property is not of type T; for example, asking for int on a
        /// float property gives null.
        /// </summary>
        public IDeviceProperty<T> Property<T>(string key)
        {
            return Properties[key] as IDeviceProperty<T>;
        }

        public async Task ExecuteRXStationGetSysID(CancellationToken token)
        {
            try
            {
                // Falls back to the undefined station address when no address is stored yet.
                var sourceAddress = Properties.HoboTalkAddress != null ? Properties.HoboTalkAddress.Value : HTConstants.HobotalkUndefinedAddress;

                var recieveCommand = new Commands.HoboTalkCommands.CommandHTGetSysId(_logger, sourceAddress);
                // On success, the station's system id replaces SerialNumber as a string.
                var result = await datastream.ExecuteCommand(this, recieveCommand, token);
                if (result.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger?.Debug($"ExecuteRXStationGetSysID: Command {recieveCommand.CommandName} failed");
                }
                else
                {
                    (Properties.SerialNumber as DeviceProperty).UpdateValueInternally(recieveCommand.SerialNumber.ToString(), false);
                }

            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception occured while executing RX station get sys id command: {ex.Message}");
                // Logged and rethrown, so callers see the original exception.
                throw;
            }
        }

        public async Task<STATUS_CODES> ExecuteRXStationOpen(CancellationToken token)
        {
            // Starts as failed, so an exception returns STATUS_COMMAND_FAILED after logging.
            var status = STATUS_CODES.STATUS_COMMAND_FAILED;
            try
            {
                // Opens the station at its stored address. IsRetryMode is passed along, and on
                // success the address the station assigns replaces the stored one.
                var openCommand = new Commands.HoboTalkCommands.CommandHTOpen(_logger, this.Properties.HoboTalkAddress.Value, this.IsRetryMode);
                var result = (CommandResponse)await datastream.ExecuteCommand(this, openCommand, token);

                status = result.CommandStatus;

                if (result.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger?.Debug($"ExecuteRXStationOpen: Command {openCommand.CommandName} failed");
                }
                else
                {
                    (this.Properties.HoboTalkAddress as DeviceProperty).UpdateValueInternally(openCommand.AssignedHoboTalkAddress, false);
                }
            }

            catch (Exception ex)
            {
                this._logger.Error("Exception occured while executing RX station open command: " + ex.Message);
            }

            return status;
        }

        public async Task ExecuteRXStationGetType(CancellationToken token)
        {
            try
            {
                // A 15-second timeout is linked with the caller's token, so either one cancels the
                // command.
                CancellationTokenSource linkedTimeout = new CancellationTokenSource();
                linkedTimeout.CancelAfter(TimeSpan.FromSeconds(15));

                using (CancellationTokenSource linkedSource = CancellationTokenSource.CreateLinkedTokenSource(token, linkedTimeout.Token))
                {
                    var getType = new Commands.HoboTalkCommands.CommandHTGetConfigType(_logger, Properties.HoboTalkAddress.Value);
                    var result = await datastream.ExecuteCommand(this, getType, linkedSource.Token);
                    if (result.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        _logger?.Debug($"ExecuteRXStationGetType: Command {getType.CommandName} failed");
                    }
                    else
                    {
                        (Properties.RXStationType as DeviceProperty).UpdateValueInternally(getType.StationType, false);
                    }
                }
            }

            catch (OperationCanceledException)
            {
                // A cancellation from the timeout alone is swallowed; one from the caller's token
                // is rethrown.
                _logger.Debug($"Command execution cancelled..");
                if (token.IsCancellationRequested)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception occured while executing RX station get type command: " + ex.Message);
                throw;
            }
        }

        public async Task GetRXStationConfiguration(CancellationToken token)
        {
            try
            {
                // The same 15-second limit applies here, but cancellation is not caught
                // separately: it reaches the general catch, is logged and rethrown.
                CancellationTokenSource linkedTimeout = new CancellationTokenSource();
                linkedTimeout.CancelAfter(TimeSpan.FromSeconds(15));

                using (CancellationTokenSource linkedSource = CancellationTokenSource.CreateLinkedTokenSource(token, linkedTimeout.Token))
                {
                    var getCellConfig = new CommandHTGetCellConfig(_logger, Properties.HoboTalkAddress.Value, true);
                    var configResult = await datastream.ExecuteCommand(this, getCellConfig, linkedSource.Token);
                    if (configResult.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        _logger?.Debug($"ExecuteRXStationGetCellularConfiguation: Command {getCellConfig.CommandName} failed");
                    }
                    else
                    {
                        // Versions are stored only when both are present, and each is committed as
                        // the baseline.
                        if (getCellConfig.HwVersion != null && getCellConfig.FwVersion != null)
                        {
                            Properties.SetValue("RXFirmwareVersion", getCellConfig.FwVersion, false, false).Commit();
                            Properties.SetValue("RXHardwareVersion", getCellConfig.HwVersion, false, false).Commit();
                        }
                        // Host and ports are stored only when all three are present; the ports are
                        // saved as int.
                        if (getCellConfig.HostUrl != null && getCellConfig.TcpPort != null && getCellConfig.UdpPort != null)
                        {
                            Properties.SetValue("HostURL", getCellConfig.HostUrl, false, false).Commit();
                            Properties.SetValue("TcpPort", (int)getCellConfig.TcpPort.Value, false, false).Commit();
                            Properties.SetValue("UdpPort", (int)getCellConfig.UdpPort.Value, false, false).Commit();
                        }

                        // Cellular settings are copied only for Cell stations; Ethernet and Wi-Fi
                        // stations take nothing more.
                        switch (this.Properties.RXStationType.Value)
                        {
                            case RXStationType.Cell:
#pragma warning disable
                                (Properties.CellularAPN as DeviceProperty).UpdateValueInternally(getCellConfig.APN);
                                (Properties.CellularUserName as DeviceProperty).UpdateValueInternally(getCellConfig.UserName);
                                (Properties.CellularPassword as DeviceProperty).UpdateValueInternally(getCellConfig.Password);
                                (Properties.CellularPhoneNumber as DeviceProperty).UpdateValueInternally(getCellConfig.PhoneNumber);
                                (Properties.HoboTalkConfigUid as DeviceProperty).UpdateValueInternally(getCellConfig.UID);
#pragma warning restore

                                break;
                            case RXStationType.Ethernet:
                                break;
                            case RXStationType.Wifi:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception occured while executing RX station get celluar configuration command: " + ex.Message);
                throw;
            }
        }

        public async Task<bool> SetRXStationConfiguration()
        {
            var result = false;
            // Only Cell stations send configuration; Ethernet and Wi-Fi stations return false, so
            // the host step never runs for them.
            switch (Properties.RXStationType.Value)
            {
                case RXStationType.Cell:
                    result = await ExecuteRXStationSetCellularConfiguation();
                    break;
                case RXStationType.Ethernet:
                    break;
                case RXStationType.Wifi:
                    break;
            }

            // Host settings are sent only after the cellular settings succeed, and their own
            // result does not change the return value.
            if (result)
            {
                await ExecuteRXStationSetHoboLinkHostConfiguration();
            }

            return result;
        }

        public async Task<bool> ExecuteRXStationSetCellularConfiguation()
        {
            try
            {
                var setCellConfig = new Commands.HoboTalkCommands.CommandHTSetCellConfig(this._logger, this.Properties.HoboTalkAddress.Value, this.Properties.CellularAPN.Value,
                   this.Properties.CellularUserName.Value, this.Properties.CellularPassword.Value, this.Properties.HoboTalkConfigUid.Value);


                var result = await datastream.ExecuteCommand(this, setCellConfig, CancellationToken.None);
                if (result.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger?.Debug($"ExecuteRXStationGetCellularConfiguation: Command {setCellConfig.CommandName} failed");
                    return false;
                }
                else
                {
                    _logger?.Debug($"ExecuteRXStationGetCellularConfiguation: Command {setCellConfig.CommandName} successfully completed");
                    // APN, password and user name are committed, so they stop counting as edits
                    // once the station accepts them.
                    this.Properties.CellularAPN.Commit();
                    this.Properties.CellularPassword.Commit();
                    this.Properties.CellularUserName.Commit();
                    return true;
                }
            }

            catch (Exception ex)
            {
                this._logger.Error("Exception occured while executing RX station set celluar configuration command: " + ex.Message);
                throw;
            }
        }

        public async Task<bool> ExecuteRXStationSetHoboLinkHostConfiguration()
        {
            try
            {
                // All three host properties must exist, or this returns false without sending
                // anything.
                if (this["HostURL"] == null || this["TcpPort"] == null || this["UdpPort"] == null)
                    return false;

                var hostURL = (this["HostURL"] as IDeviceProperty<string>).Value;
                // The int ports are cast to uint; a negative value wraps, so -1 becomes
                // 4294967295.
                var tcpPort = (uint)(this["TcpPort"] as IDeviceProperty<int>).Value;
                var udpPort = (uint)(this["UdpPort"] as IDeviceProperty<int>).Value;

                _logger.Debug($"before CommandHTSetHoboLinkHost SourceAddress is {this.Properties.HoboTalkAddress.Value}");
                var setHoboLinkHost = new Commands.HoboTalkCommands.CommandHTSetHoboLinkHost(this._logger, this.Properties.HoboTalkAddress.Value, hostURL, tcpPort, udpPort);

                // On success, the host, TCP port and UDP port are committed as the new baseline.
                var result = (CommandResponse)await datastream.ExecuteCommand(this, setHoboLinkHost, CancellationToken.None);
                _logger.Debug($"Command Response is {result.CommandStatus}");
                if (result.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger?.Debug($"ExecuteRXStationSetHoboLinkHostConfiguration: Command {setHoboLinkHost.CommandName} failed");
                    return false;
                }
                else
                {
                    _logger?.Debug($"ExecuteRXStationSetHoboLinkHostConfiguration: Command {setHoboLinkHost.CommandName} successfully completed");
                    this["HostURL"].Commit();
                    this["TcpPort"].Commit();
                    this["UdpPort"].Commit();

                    return true;
                }
            }

            catch (Exception ex)
            {
                this._logger.Error("Exception occured while executing RX station set celluar configuration command: " + ex.Message);
                throw;
            }
        }

        public async Task<STATUS_CODES> ExecuteRXStationClose()
        {
            STATUS_CODES statusCode = STATUS_CODES.STATUS_OK;
            try
            {
                // A missing or undefined address returns STATUS_DEVICE_BUSY without sending;
                // Disconnect may report that code instead of a failure.
                if (this.Properties.HoboTalkAddress == null || this.Properties.HoboTalkAddress.Value == HTConstants.HobotalkUndefinedAddress)
                {
                    return STATUS_CODES.STATUS_DEVICE_BUSY;
                }

                var dieCommand = new Commands.HoboTalkCommands.CommandHTClose(this._logger, this.Properties.HoboTalkAddress.Value);
                var result = (CommandResponse)await datastream.ExecuteCommand(this, dieCommand, CancellationToken.None);
                statusCode = result.CommandStatus;

                if (result.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    _logger?.Debug($"ExecuteRXStationClose: Command {dieCommand.CommandName} failed");
                }
                else
                {
                    // A successful close resets the address to undefined, so a second close
                    // returns busy without sending.
                    if (this.Properties.HoboTalkAddress != null)
                        (this.Properties.HoboTalkAddress as DeviceProperty).UpdateValueInternally(HTConstants.HobotalkUndefinedAddress, false);
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception occured while executing RX station close command: " + ex.Message);
                throw;
            }
            return statusCode;
        }

        public async Task<int> GetShuttleWrittenBanks()
        {
            try
            {
                
                // Three queries, with selectors 0, 1 and 2, each return a bit mask in
                // CommandResponseLong, one bit per bank.
                var cmdBanksBeingWritten = new Commands.USBCommands.CommandGETANALOG(_logger, 0x00);
                // With no datastream, awaiting the null task throws, and the catch returns 0.
                var banksBeingWrittenResponse = await (datastream?.ExecuteCommand(this, cmdBanksBeingWritten, CancellationToken.None));

                var cmdBanksReadyToRead = new Commands.USBCommands.CommandGETANALOG(_logger, 0x01);
                var banksReadyToReadResponse = await (datastream?.ExecuteCommand(this, cmdBanksReadyToRead, CancellationToken.None));

                var cmdBanksRead = new Commands.USBCommands.CommandGETANALOG(_logger, 0x02);
                var banksReadResponse = (CommandResponse)await (datastream?.ExecuteCommand(this, cmdBanksRead, CancellationToken.None));

                if (banksBeingWrittenResponse.CommandStatus == STATUS_CODES.STATUS_OK
                    && banksReadyToReadResponse.CommandStatus == STATUS_CODES.STATUS_OK
                    && banksReadResponse.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    int banksCount = 0;
                    // With NumberOfBanks missing, the lifted comparison is false, the loop does
                    // not run, and 0 banks are counted.
                    var count = Properties.NumberOfBanks?.Value;
                    // Banks are numbered from 1, so bit 0 of each mask is never examined.
                    for (byte currentBank = 1; currentBank <= count; currentBank++)
                    {
                        bool beingWriteStatus = (((cmdBanksBeingWritten.CommandResponseLong >> currentBank) & 0x01) == 0x01);
                        bool readyToReadStatus = (((cmdBanksReadyToRead.CommandResponseLong >> currentBank) & 0x01) == 0x01);
                        bool readStatus = (((cmdBanksRead.CommandResponseLong >> currentBank) & 0x01) == 0x01);

                        // A bank counts when its bit is set in any mask. For example, with 3 banks
                        // and masks 0b0010, 0b0100 and 0, banks 1 and 2 count, giving 2.
                        if (readyToReadStatus || readStatus || beingWriteStatus)
                        {
                            banksCount++;
                        }
                    }

                    (Properties.BanksWritten as DeviceProperty).UpdateValueInternally(banksCount, false);
                    _logger.Verbose("Found " + banksCount.ToString() + " banks with data in them");
                    return banksCount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception occured while ExecuteGetShuttleInfo: " + ex.Message);
                // A failed query or an exception reports 0 banks, and BanksWritten is left as it
                // was.
                return 0;
            }
            return 0;
        }

        public async Task<ConfigurationProgressStatus> LaunchShuttle(int shuttleWrittenBanks)
        {
            // Runs on a pool thread and delegates to the configuration operation with the given
            // bank count.
            return await Task.Run(async () =>
            {
                return await ConfigureDeviceOperation.Instance.LaunchShuttle(_logger, this, shuttleWrittenBanks);
            });
        }

        public async Task<bool> SetShuttleClock()
        {
            return await Task.Run(async () =>
            {
                // The clock value is UtcNow, read when the task runs.
                return await ConfigureDeviceOperation.Instance.SetShuttleClock(_logger, this, DateTime.UtcNow);
            });
        }
    }
}
