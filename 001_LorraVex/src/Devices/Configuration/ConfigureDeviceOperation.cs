/*
 * Reconfigures and relaunches a logger and writes a freshly built header into its memory, with one
 * general path (ConfigureDevice), one USB path (ConfigureUSBDevice) and one shuttle path
 * (LaunchShuttle). Each configure method stops the device's keep-alive and sensor-info tasks and
 * builds a header from the device properties. It then queues device commands as (command, status)
 * tuples and runs them one after another, stopping at the first response whose status is not OK.
 * Afterwards it reads the header back for comparison, commits the properties and publishes a valid
 * header state, and its finally block restarts the background tasks. Progress travels through one
 * shared ConfigurationProgressStatus that all three NotifyConfigurationStatus overloads end up
 * mutating and publishing, plus a cancel flag that CancelOperation sets and each configure call
 * clears on exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Cloud;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Common.APIExceptions;
using static LorraVex.Common.Definitions;
using LorraVex.Common.HOBO;
using LorraVex.Common.Sensors;
using LorraVex.Devices.Properties;
using LorraVex.Devices.States;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;
using Microsoft.Maui.Devices;
using LorraVex.Abstractions.Sensors;
using SENSOR_VALUE_UNITS = LorraVex.Common.Definitions.SENSOR_VALUE_UNITS;
using DeviceType = LorraVex.Devices.Properties.DeviceType;
using USBCommands = LorraVex.Commands.USBCommands;

namespace LorraVex.Devices.Configuration
{
    /// <summary>
    ///     Implements IOperation
    /// </summary>
    public class ConfigureDeviceOperation : Common.Operation
    {
        /// <summary>
        ///     Configuration status
        /// </summary>
        private readonly ConfigurationProgressStatus
            _configurationStatus = new ConfigurationProgressStatus();

        /// <summary>
        ///     Cloud manager
        /// </summary>
        private readonly ICloudManager _cloudManager;

        /// <summary>
        ///     bool indicating whether in debug mode
        /// </summary>
        private readonly bool _bDebug;

        /// <summary>
        ///     Private static singleton
        /// </summary>
        private static ConfigureDeviceOperation _instance;

        /// <summary>
        ///     String variable for current Time Zone ID
        /// </summary>
        public string ConfigurationTimeZoneID;

        /// <summary>
        ///     Private logger
        /// </summary>
        private ILogger _logger;

        /// <summary>
        ///     Device
        /// </summary>
        private Device OnsetDevice;

        /// <summary>
        ///     Device Properties
        /// </summary>
        private IDeviceProperties Properties;

        /// <summary>
        ///     True if operation is cancelled else false
        /// </summary>
        private bool IsCanceled;

        /// <summary>
        ///     Constructor
        /// </summary>
        public ConfigureDeviceOperation()
        {
            // ConfigurationTimeZoneID starts as the local zone's ID and is public, so a caller can
            // replace it before configuring. Both configure methods resolve it with
            // FindSystemTimeZoneById inside their outer try, so an ID the system doesn't know ends
            // the run as an UNKNOWN_ERROR status.
            ConfigurationTimeZoneID = TimeZoneInfo.Local.Id;
            // Logger and cloud manager are taken from NorsaFen.Current. The logger field is
            // overwritten by the logger passed to ConfigureDevice or ConfigureUSBDevice, and every
            // notification logs through that field.
            _logger = NorsaFen.Current.GetInstance<ILogger>();
            _cloudManager = NorsaFen.Current.GetInstance<ICloudManager>();
        }

        /// <summary>
        ///     Instance of singleton reference
        /// </summary>
        public static ConfigureDeviceOperation Instance {
            get {
                // Created on first access and then reused. Every caller going through Instance
                // therefore shares one status object, one cancel flag and one device field. The
                // public constructor can still create separate instances that share none of that
                // state.
                if (_instance == null) _instance = new ConfigureDeviceOperation();

                return _instance;
            }
        }

        /// <summary>
        ///     Cancels the operation
        /// </summary>
        public void CancelOperation()
        {
            // Only sets a flag. ConfigureDevice checks it before the header is built and again
            // after the first two commands are queued, while ConfigureUSBDevice checks it at the
            // start and on its non-Phoenix path. No check runs while commands are being sent. Each
            // configure call clears the flag in its finally block, so a cancel requested while
            // nothing runs makes the next configure call return CANCELLED straight away.
            IsCanceled = true;
        }

        /// <summary>
        ///     Asynchronous task for configuring device
        /// </summary>
        /// <param name="logger">logger object</param>
        /// <param name="onsetDevice">Device</param>
        /// <param name="properties">Device Properties</param>
        /// <returns>ConfigurationProgressStatus</returns>
        public async Task<ConfigurationProgressStatus> ConfigureDevice(ILogger logger, Device onsetDevice
            , IDeviceProperties properties)
        {
            // Declared outside the try so the catch block can report which command was running
            // when an exception escaped. It is cleared after the command loop, so later failures
            // report an empty name.
            var commandName = string.Empty;
            try {
                var currentPercentage = 0f;
                // Every device command is queued here with a status tag, and nothing is sent until
                // the execution loop near the end. Returns taken before that loop therefore send
                // no command to the device.
                var commandsList = new List<Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>>();

                // Resets the shared status object for this run. Because every notification returns
                // and publishes this same instance, a status object a caller kept from an earlier
                // run changes as well.
                OnsetDevice = onsetDevice;
                _configurationStatus.OnsetDevice = OnsetDevice;
                _configurationStatus.ProgressState = ConfigurationProgressStatus.PROGRESS_STATE.STARTED;
                _configurationStatus.ProgressError = ConfigurationProgressStatus.PROGRESS_ERROR.NONE;
                _configurationStatus.ProgressPercentage = 0;
                // Putting the progress error before the header state selects the
                // NotifyConfigurationStatus overload that sets every field directly. This return
                // happens before the background tasks are stopped, yet the finally block still
                // starts them.
                if (IsCanceled)
                    return NotifyConfigurationStatus(string.Empty, ConfigurationProgressStatus.PROGRESS_STATE.CANCELLED,
                        ConfigurationProgressStatus.CONFIGURE_STATUS.CANCELLED,
                        ConfigurationProgressStatus.PROGRESS_ERROR.NONE, OnsetDevice.HeaderState);

                _logger = logger;

                // Adjusts channel logging flags for particular models before anything reads them,
                // so both the header and the channel commands below see the changed flags.
                HandleExceptions();

                // Resolved outside the inner try, so an unknown ID throws to the outer catch.
                // Failures in the time zone service or in the three property updates below are
                // only logged, and configuration continues with whatever values those properties
                // already had.
                var currentTimeZone = TimeZoneInfo.FindSystemTimeZoneById(ConfigurationTimeZoneID);
                try {
                    var tzService = NorsaFen.Current.GetInstance<Utilities.ITimeZoneService>();
                    string stzId = tzService.GetTimeZoneId(currentTimeZone.Id);
                    // The DST flag is taken for the current instant converted into the configured
                    // zone. Example: a zone at UTC−5 in standard time gives IsDST false, and the
                    // line below gives a StartTimezoneOffset of −18000 seconds.
                    bool IsDST = currentTimeZone.IsDaylightSavingTime(TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, ConfigurationTimeZoneID));
                    // ToOffset keeps the same instant and only attaches the zone's current offset.
                    // Only utcOffset.Offset is used afterwards, not the clock value.
                    DateTimeOffset utcOffset = new DateTimeOffset(DateTime.UtcNow, TimeSpan.Zero).ToOffset(currentTimeZone.GetUtcOffset(new DateTimeOffset(DateTime.UtcNow, TimeSpan.Zero)));

                    ((DeviceProperty)OnsetDevice.Properties.StartTimezoneIsDST).UpdateValueInternally(IsDST);
                    ((DeviceProperty)OnsetDevice.Properties.StartTimezoneId).UpdateValueInternally(stzId);
                    ((DeviceProperty)OnsetDevice.Properties.StartTimezoneOffset).UpdateValueInternally((int)utcOffset.Offset.TotalSeconds);
                }
                catch(Exception ex) {
                    _logger.Error("Exception while setting Timezone related settings.! " + ex.StackTrace);
                }

                // A separate properties object can be supplied so it is committed at the end
                // together with the device's own properties. When it is null, the field falls back
                // to the device properties, and both Commit calls at the end target the same
                // object.
                if (properties != null)
                    Properties = properties;
                else
                    Properties = OnsetDevice.Properties;

                _logger.Debug($"ConfigureDevice: Started");

                // First notification of the run. Its result is not kept, since later returns hand
                // back the same shared status object anyway.
                NotifyConfigurationStatus(string.Empty, ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                    ConfigurationProgressStatus.CONFIGURE_STATUS.STARTED, ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                    OnsetDevice.HeaderState);

                // Both background tasks are awaited until they stop. They are restarted only from
                // the finally block, which runs on every exit, including the returns taken before
                // this point.
                if (OnsetDevice.KeepAliveOperation != null) await OnsetDevice.KeepAliveOperation.StopTask();
                if (OnsetDevice.SensorInfoOperation != null)
                    await OnsetDevice.SensorInfoOperation.StopTask();

                NotifyConfigurationStatus(string.Empty, ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONSTRUCTING_HEADER,
                    ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                    OnsetDevice.HeaderState);

                // For models matching IsMX2001, the logging flag of the channel whose sensor SID
                // is 34 is copied onto a clone of channel 2. The clone then replaces channel 2
                // through ChannelBy. First throws when no channel has SID 34, and the outer catch
                // reports that as UNKNOWN_ERROR.
                if (UtilityMethods.IsMX2001(OnsetDevice.Properties.ModelNumber.Value)) {
                    IDeviceProperty<IChannel> channel36 =
                        OnsetDevice.Properties.Channels.First(c => c.Value.SensorSpec.SID == 34);
                    Channel clone = (Channel)OnsetDevice.Properties.ChannelBy(2).Value.Clone();
                    clone.IsLoggingEnabled = channel36.Value.IsLoggingEnabled;
                    OnsetDevice.Properties.ChannelBy(clone.ChannelId).Value = clone;
                }
                // The header builder receives the device as it stands after the time zone,
                // HandleExceptions and IsMX2001 adjustments above. The properties argument is not
                // passed to it.
                var headerBuilder = TagHOBOHeaderFactory.Create(OnsetDevice, null, _logger);

                byte[] newHeader;

                try {
                    // Only APIExceptions become HEADER_CONSTRUCTION_FAILED here, and that return
                    // keeps the current header state. Any other exception from the builder reaches
                    // the outer catch, which marks the header Corrupt.
                    newHeader = headerBuilder.BuildHOBOHeader();
                }
                catch (APIExceptions ex) {
                    return NotifyConfigurationStatus(string.Empty,
                        ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                        ConfigurationProgressStatus.CONFIGURE_STATUS.HEADER_CONSTRUCTION_FAILED,
                        ConfigurationProgressStatus.PROGRESS_ERROR.EXCEPTIONCAUGHT,
                        OnsetDevice.HeaderState,exceptionMessage:ex.Message);
                }

                // Publishes a new status object rather than the shared one. Subscribers therefore
                // see SENDING_COMMANDS while the command list is still being built and before any
                // command has gone out.
                Messenger.Current.Publish(new ConfigurationProgressStatus
                {
                    OnsetDevice = OnsetDevice,
                    ProgressState = ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                    ConfigureState = ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS
                });
              
                // The queue opens with STOPLGR and an LCD launch flag of 1. The matching LCDLAUNCH
                // with 0 is the last command queued, after the header body and tag.
                commandsList.Add(
                    new
                        Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(new CommandSTOPLGR(_logger),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                commandsList.Add(
                    new
                        Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandLCDLAUNCH(_logger, 1), ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                // Second cancel check. Only STOPLGR and LCDLAUNCH are queued at this point and
                // neither has been sent, so returning here sends nothing.
                if (IsCanceled)
                    return NotifyConfigurationStatus(string.Empty, ConfigurationProgressStatus.PROGRESS_STATE.CANCELLED,
                        ConfigurationProgressStatus.CONFIGURE_STATUS.CANCELLED,
                        ConfigurationProgressStatus.PROGRESS_ERROR.NONE, OnsetDevice.HeaderState);

                commandsList.Add(
                    new
                        Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandEVENTST(_logger), ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                // A four-byte marker goes to address 0 first. Address 0 is written twice more
                // further down the list: once right after LAUNCH, and finally with the tag after
                // every header chunk. The device's first four bytes therefore end up holding the
                // tag only if all earlier writes were accepted.
                commandsList.Add(
                    new
                        Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandWRITE(_logger, 0, new byte[] { (byte)'L', (byte)'O', (byte)'A', (byte)'D' })
                    , ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                // Marks the header Partial while the list is still being built and before anything
                // is sent. A failure return or the final success later overwrites this through
                // NotifyConfigurationStatus.
                OnsetDevice.HeaderState = HeaderState.Partial;
                // Four 0xFF bytes are written at StartOfData, which is also the address later
                // passed to LAUNCH.
                commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new CommandWRITE(_logger, (short)OnsetDevice.Properties.StartOfData.Value,
                        new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }), ConfigurationProgressStatus.CONFIGURE_STATUS
                        .SENDING_COMMANDS));

                // Holds one byte per channel slot for SETCHAN. On non-dynamic models the same
                // variable is refilled with bit sizes for SETBITS further down.
                var channelConfigurationCommands = new byte[0];
                var index = 0;
                // Dynamic-channel models size the array by the highest ordinal among non-derived
                // channels and set slot Ordinal−1. Example: non-derived ordinals 1, 2 and 4, all
                // logging, give {1,1,0,1}; slot 2 stays 0 because no channel has ordinal 3. With
                // no non-derived channels, Last throws and the outer catch reports it.
                if (UtilityMethods.HasDynamicChannels(OnsetDevice)) {
                    var sensorsWithOrdinal = OnsetDevice.Properties.Channels
                        .Where(x => !x.Value.IsDerived)
                        .Select(x => x.Value)
                        .OrderBy(x => x.Ordinal).ToList();

                    channelConfigurationCommands = new byte[sensorsWithOrdinal.Last().Ordinal];

                    foreach (var channel in sensorsWithOrdinal) {
                        _logger.Debug($"DynamicSetChan Logging Set ForChannel => position_{channel.Ordinal - 1}, type: {channel.SensorSpec.SensorType}, Enabled? {channel.IsLoggingEnabled}");


                        // Daily light integral, daily solar integral and underwater DLI channels
                        // always get 0 here, even with logging on. Every other channel needs both
                        // its logging flag and its enabled flag to get 1.
                        if (!UtilityMethods.IsEqualsToAny(channel.SensorSpec.SensorType, SensorType.DailyLightIntegral, SensorType.DailySolarIntegral, SensorType.UnderwaterDLI)
                            && channel.IsLoggingEnabled && channel.ChannelEnabled)
                            channelConfigurationCommands[channel.Ordinal - 1] = 1;
                    }
                    commandsList.Add(
                        new
                            Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandDYNAMICSETCHAN(_logger, channelConfigurationCommands),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                }
                else {
                    // Fixed-channel models fill one slot per channel, derived ones included, in
                    // ordinal order. index counts the slots written so far.
                    channelConfigurationCommands = new byte[OnsetDevice.Properties.Channels.Count];
                    foreach (var channel in OnsetDevice.Properties.Channels.GetOrderedChannelsByOrdinal()) {
                        // A configurable derived channel follows the statistics mask rather than
                        // its own flags: a non-zero ChannelMask gives 1, and a missing or zero
                        // mask gives 0. The mask is parsed from its string form, so a non-numeric
                        // value throws.
                        if (channel.IsConfigurable && channel.IsDerived) {
                            if (OnsetDevice["LoggingMode.FixedInterval.Statistics.ChannelMask"] != null &&
                                byte.Parse(OnsetDevice["LoggingMode.FixedInterval.Statistics.ChannelMask"].ToString()) !=
                                0)
                                channelConfigurationCommands[index++] = 1;
                            else
                                channelConfigurationCommands[index++] = 0;
                        }
                        else if (channel.ChannelEnabled && channel.IsLoggingEnabled) {
                            // On models matching IsSoilMoisture, the channel with sensor SID 87 is
                            // sent as off even when logging is enabled.
                            if (UtilityMethods.IsSoilMoisture(OnsetDevice.Properties.ModelNumber.Value) && channel.SensorSpec.SID == 87)
                                channelConfigurationCommands[index++] = 0;
                            else
                                channelConfigurationCommands[index++] = 1;
                        }
                        else {
                            channelConfigurationCommands[index++] = 0;
                        }
                    }

                    commandsList.Add(
                        new
                            Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandSETCHAN(_logger, channelConfigurationCommands),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                }

                // Models 4356, 4357 and 9222 also send SETSENS, with one byte per non-derived
                // channel in the Channels collection's own order. A logging channel sends its
                // configured sensor ID. A non-logging channel sends 127 if that is its configured
                // ID, and 254 otherwise. The byte cast keeps only the low eight bits of the ID.
                if (OnsetDevice.Properties.ModelNumber.Value == 4356 ||
                    OnsetDevice.Properties.ModelNumber.Value == 4357 ||
                    OnsetDevice.Properties.ModelNumber.Value == 9222) {
                    var sensorIdBytes = new List<byte>();
                    sensorIdBytes.Clear();
                    foreach (var channel in
                        OnsetDevice.Properties.Channels.Select(c => c.Value).ToList())
                        if (!channel.IsDerived) {
                            if (channel.IsLoggingEnabled)
                                sensorIdBytes.Add((byte)channel.ConfiguredSensorId);
                            else if (channel.ConfiguredSensorId == 127)
                                sensorIdBytes.Add(127);
                            else
                                sensorIdBytes.Add(254);
                        }

                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandSETSENS(_logger, sensorIdBytes.ToArray()),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                }

                // Adds commands only for model numbers matching IsAnalogLogger. For every other
                // model the list is left unchanged.
                ConfigureMXAnalog(commandsList);

                // DisplayInMetric chooses between SI and US units for SETTEMPUNITS.
                var displayUnits = OnsetDevice.Properties.DisplayInMetric.Value
                    ? SENSOR_VALUE_UNITS.UNITS_SI
                    : SENSOR_VALUE_UNITS.UNITS_US;
                commandsList.Add(
                    new
                        Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandSETTEMPUNITS(_logger, displayUnits),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                // Wrap is read through the string indexer and parsed as a boolean. A missing
                // property or a value other than true or false throws, and the outer catch ends
                // the run.
                var wrapByte = bool.Parse(OnsetDevice["Wrap"].ToString()) ? (byte)1 : (byte)0;
                commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new CommandWRAP(_logger, wrapByte),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                // SETBITS is sent only for models that are neither dynamic-channel nor
                // soil-moisture models, and it refills channelConfigurationCommands with each
                // channel's DataBitSize. For most models, a channel that is not both logging and
                // enabled gets 0. For models matching IsUberLogger, every enabled channel gets its
                // bit size regardless of its logging flag, and a disabled channel writes nothing
                // and does not advance index.
                if (!UtilityMethods.HasDynamicChannels(OnsetDevice) && !UtilityMethods.IsSoilMoisture(OnsetDevice.Properties.ModelNumber.Value)) {
                    index = 0;
                    foreach (var channel in
                        OnsetDevice.Properties.Channels.GetOrderedChannelsByOrdinal()) {
                        if (!UtilityMethods.IsUberLogger(OnsetDevice.Properties.ModelNumber.Value))
                            if (channel.IsLoggingEnabled && channel.ChannelEnabled)
                                channelConfigurationCommands[index++] = channel.ChannelSpec.DataBitSize;
                            else
                                channelConfigurationCommands[index++] = 0;
                        else if (channel.ChannelEnabled)
                            channelConfigurationCommands[index++] = channel.ChannelSpec.DataBitSize;
                    }

                    commandsList.Add(
                        new
                            Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandSETBITS(_logger, channelConfigurationCommands),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                }

                // Model 8193 sends one SETPARAMS built from four named properties with channel
                // index −1. Soil moisture models send SoilType unless it is
                // ApparentDielectricPermittivity. Loggers for which IsMBusLogger holds send
                // parameters per matching sensor type, and all other models send no SETPARAMS.
                if (OnsetDevice.Properties.ModelNumber.Value == 8193) {
                    var parameterBytes = ParameterSerializer.Serialize(OnsetDevice,
                    new[] { "ParkPosition1"
                    , "ParkPosition2"
                    , "WiperOptions",
                    "BatteryType" }, -1
                    );
                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandSETPARAMS(_logger, parameterBytes),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                }
                else if (UtilityMethods.IsSoilMoisture(OnsetDevice.Properties.ModelNumber.Value) && OnsetDevice.Properties.SoilType.Value != SoilType.ApparentDielectricPermittivity) {
                    var parameterBytes = ParameterSerializer.Serialize(OnsetDevice, new[] { "SoilType" }, -1);
                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandSETPARAMS(_logger, parameterBytes),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                }
                else if (OnsetDevice.IsMBusLogger()) {
                    // One SETPARAMS per specific conductivity channel, passing the zero-based
                    // channel index Ordinal−1 to the serializer. The TDS and water depth loops
                    // below follow the same pattern with their own property names.
                    foreach (var channel in from c in OnsetDevice.Properties.Channels
                                            where c.Value.SensorSpec.SensorType == SensorType.SpecificConductivity
                                            select c) {
                        var parameterBytes = ParameterSerializer.Serialize(OnsetDevice, new[] { "TempCompensationLinear",
                            "TempCompensationMode" }, channel.Value.Ordinal - 1);
                        commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandSETPARAMS(_logger, parameterBytes),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    }

                    foreach (var channel in from c in OnsetDevice.Properties.Channels
                                            where c.Value.SensorSpec.SensorType == SensorType.TotalDissolvableSolids
                                            select c) {
                        var parameterBytes = ParameterSerializer.Serialize(OnsetDevice, new[] { "TDSConstant" },
                            channel.Value.Ordinal - 1);
                        commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandSETPARAMS(_logger, parameterBytes),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    }

                    foreach (var channel in from c in OnsetDevice.Properties.Channels
                                            where c.Value.SensorSpec.SensorType == SensorType.DissolvedOxygen
                                            select c) {
                        // Dissolved oxygen channels send Salinity with index −1 instead of their
                        // own index, one command per such channel found.
                        var parameterBytes = ParameterSerializer.Serialize(OnsetDevice, new[] { "Salinity" }, -1);
                        commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandSETPARAMS(_logger, parameterBytes),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    }

                    foreach (var channel in from c in OnsetDevice.Properties.Channels
                                            where c.Value.SensorSpec.SensorType == SensorType.WaterDepth
                                            select c) {
                        var parameterBytes = ParameterSerializer.Serialize(OnsetDevice, new[] { "ReferenceWaterLevel",
                            "WaterLevelReferenceOffset", "WaterDensity" }, channel.Value.Ordinal - 1);
                        commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandSETPARAMS(_logger, parameterBytes),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    }
                }
                //==================================================================================================
                var stopOnButtonPush = OnsetDevice.Properties.StopOnButtonPush.Value ? (byte)1 : (byte)0;
                // StopOnButtonPush, RestartOnButtonPush and StealthMode each become a single 0 or
                // 1 byte. StealthMode is parsed from its string form, like Wrap, so a missing
                // value throws.
                commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new CommandSTOPBTN(_logger, stopOnButtonPush),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                var buttonRestart = OnsetDevice.Properties.RestartOnButtonPush.Value ? (byte)1 : (byte)0;
                commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new CommandRESTARTBTN(_logger, buttonRestart),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                var stealthModeOn =
                    bool.Parse(OnsetDevice["StealthMode"].ToString()) ? (byte)1 : (byte)0;
                commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new CommandSETSTLH(_logger, stealthModeOn),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                // On this path lockout is always sent with both arguments set to 0.
                commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new CommandSETLCKO(_logger, 0, 0),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                // startType is read once here and reused both for the button-delay flag and for
                // the LAUNCH delay below.
                var startType = OnsetDevice.Properties.StartType.Value;
                // Sent only when AllowsButtonPushAfterDelay exists and is true.
                // SETBUTTONSTARTDELAY gets a flag that is true only for OnButtonPushDelay, plus
                // the Delay property parsed from text and passed as an unsigned count.
                if (OnsetDevice["AllowsButtonPushAfterDelay"] != null &&
                    bool.Parse(OnsetDevice["AllowsButtonPushAfterDelay"].ToString()))
                {
                    int delayValue = int.Parse(OnsetDevice["Delay"].ToString());
                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandSETBUTTONSTARTDELAY(_logger,
                            startType == StartType.OnButtonPushDelay, (uint)delayValue),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                }

                // The statistics channel mask is used only if the property is an
                // IDeviceProperty<byte>. When it is absent or of another type it counts as 0,
                // which also suppresses SETSAMP below.
                var statsProp =
                    OnsetDevice["LoggingMode.FixedInterval.Statistics.ChannelMask"] as
                        IDeviceProperty<byte>;
                var statsMask = statsProp != null ? statsProp.Value : (byte)0;

                byte stats = 0;

                //Power save mode for normal-logging channel
                if (OnsetDevice.Properties.LogNormalDataChannel != null && !OnsetDevice.Properties.LogNormalDataChannel.Value)
                {
                    // stats is the one-byte flag passed to every SETLOGGINGOPTIONS command below.
                    stats = 0x01;
                }

                // With IndependentStats, one SETLOGGINGOPTIONS is sent per non-battery channel
                // that is non-derived or configurable, addressed by its ordinal. stats is not
                // reset between channels, so once a derived configurable channel sets it to 1,
                // every later channel in the loop also gets 1. Without IndependentStats, MX
                // devices get one command for all channels with ordinal 0xFF, and other device
                // types get none.
                if (OnsetDevice["IndependentStats"] != null &&
                    bool.Parse(OnsetDevice["IndependentStats"].ToString())) {
                    foreach (var ch in OnsetDevice.Properties.Channels.Select(c => c.Value).ToList())
                        if (ch.SensorSpec.SensorType != SensorType.Battery)
                            if (!ch.IsDerived || ch.IsConfigurable) {
                                stats = ch.IsDerived && ch.IsConfigurable ? (byte)0x01 : stats;

                                commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                    new CommandSETLOGGINGOPTIONS(_logger, ch.Ordinal, statsMask, stats),
                                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                            }
                }
                else
                    if (OnsetDevice.Properties.DeviceType.Value == DeviceType.MX)
                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandSETLOGGINGOPTIONS(_logger, 0xFF, statsMask, stats),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                // The statistics sample interval is sent as whole seconds cast to short, and only
                // when the mask is non-zero and the property exists. Example: an interval of
                // 00:00:05 sends 5.
                if (statsMask > 0 && OnsetDevice["LoggingMode.FixedInterval.Statistics.SampleInterval"] != null) {
                    var statSampleInterval =
                        (OnsetDevice["LoggingMode.FixedInterval.Statistics.SampleInterval"] as
                            IDeviceProperty<TimeSpan>).Value;
                    var commandPeriod = (short)statSampleInterval.TotalSeconds;
                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandSETSAMP(_logger, commandPeriod),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                }

                // For multi-rate intervals, models matching IsMX2001 first send NEWINTVL 0,0,0 and
                // then one NEWINTVL per entry with its position, point count and seconds. Other
                // models with multiple logging intervals use MULTIRATELOGGING, and models matching
                // neither send nothing.
                if (OnsetDevice.Properties.MultiRateLoggingIntervals != null &&
                    OnsetDevice.Properties.MultiRateLoggingIntervals.Value.Any()) {
                    //Reset the logging interval
                    if (UtilityMethods.IsMX2001(OnsetDevice.Properties.ModelNumber.Value)) {
                        commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandNEWINTVL(_logger, 0x00, 0x00, 0x00),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                        for (var i = 0; i < OnsetDevice.Properties.MultiRateLoggingIntervals.Value.Count; i++) {
                            var interval = OnsetDevice.Properties.MultiRateLoggingIntervals.Value[i];
                            var timeInterval = interval.Interval;
                            var nofPoints = interval.Points;
                            // A point count of 1 is sent as 2, and any other count is sent
                            // unchanged. Example: Points 1 with a 60-second interval at position 0
                            // gives NEWINTVL(0, 2, 60).
                            nofPoints = (nofPoints == 1 ? nofPoints + 1 : nofPoints);

                            commandsList.Add(
                                new
                                    Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                    new CommandNEWINTVL(_logger, (byte)i, (ushort)nofPoints,
                                        (ushort)timeInterval.TotalSeconds),
                                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                        }
                    }
                    else
                        // Set the MBus Multirate logging interval
                        if (UtilityMethods.HasMultipleLoggingIntervals(OnsetDevice)) {
                        commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandMULTIRATELOGGING(_logger, (byte)0x00, (byte)0x00), ConfigurationProgressStatus
                                .CONFIGURE_STATUS.SENDING_COMMANDS));
                        // Each entry is cast with as to MBUSMultiRateLoggingInterval. An entry of
                        // another type becomes null, and its property reads throw into the outer
                        // catch. The byte loop counter is also the entry's position.
                        for (byte i = 0; i < OnsetDevice.Properties.MultiRateLoggingIntervals.Value.Count; i++) {
                            var interval =
                                OnsetDevice.Properties.MultiRateLoggingIntervals.Value[i] as
                                    MBUSMultiRateLoggingInterval;
                            var timeInterval = interval.Interval.TotalSeconds;
                            var sampleInterval = interval.SamplingInterval.TotalSeconds;
                            
                            // Logging entries send points, interval and sampling interval. Pause
                            // entries send only the interval as a 32-bit value, and Repeat entries
                            // send the 0x03 condition with the entry's position. Any other type
                            // adds no command.
                            switch (interval.IntervalType) {
                                case MBUSMultiRateLoggingType.Logging:
                                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                    new CommandMULTIRATELOGGING(_logger, i, (ushort)interval.Points, (ushort)timeInterval, (ushort)sampleInterval),
                                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                                    break;
                                case MBUSMultiRateLoggingType.Pause:
                                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                    new CommandMULTIRATELOGGING(_logger, i, (uint)timeInterval),
                                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                                    break;
                                case MBUSMultiRateLoggingType.Repeat:
                                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                    new CommandMULTIRATELOGGING(_logger, /*0x03 repeat condition*/ (byte)0x03, i),
                                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                                    break;
                            }
                        }
                    }
                }

                // Models matching IsMX2001 send the reference water level and water density, with
                // the last argument fixed at 0.
                if (UtilityMethods.IsMX2001(OnsetDevice.Properties.ModelNumber.Value)) {
                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandSETWATERPARAMS(_logger, OnsetDevice.Properties.ReferenceWaterLevel.Value,
                            OnsetDevice.Properties.WaterDensity.Value, 0),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                }

                //Configure the trigger for the alarms
                var intervalValue = (int)OnsetDevice.Properties.LoggingInterval.Value.TotalSeconds;
                // Alarm triggers use the logging interval in whole seconds. When the model
                // supports several intervals and the list exists, the first multi-rate interval is
                // used instead, and First throws on an empty list.
                if (UtilityMethods.HasMultipleLoggingIntervals(OnsetDevice.Properties.ModelNumber.Value) && OnsetDevice.Properties.MultiRateLoggingIntervals != null)
                    intervalValue = (int)OnsetDevice.Properties.MultiRateLoggingIntervals.Value.First().Interval.TotalSeconds;

                // Burst mode and alarm mode exclude each other. Burst wins when LoggingMode is
                // Burst, and HandleAlarmMode runs only when it is not.
                if (OnsetDevice.Properties.LoggingMode != null &&
                    OnsetDevice.Properties.LoggingMode.Value == LoggingMode.Burst)
                    HandleBurstMode(intervalValue, commandsList);

                else if (OnsetDevice.Properties.LoggingModeAlarmMode != null &&
                         OnsetDevice.Properties.LoggingModeAlarmMode.Value)
                    HandleAlarmMode(intervalValue, commandsList);

                // Power-save BLE mode and water-detect mode are each sent only when their property
                // exists, as 0x01 or 0x00.
                if (onsetDevice.Properties.PowerSaveBLEMode != null)
                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandADVSTEALTH(_logger, OnsetDevice.Properties.PowerSaveBLEMode.Value ? (byte)0x01 : (byte)0x00),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                if (OnsetDevice["WaterDetectBLEMode"] != null) {
                    var wdBLEMode = bool.Parse(OnsetDevice["WaterDetectBLEMode"].ToString());

                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandSETWATERDETECT(_logger, wdBLEMode ? (byte)0x01 : (byte)0x00),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                }

                // StopTime is parsed as an unsigned count of seconds and defaults to 0 when
                // missing. SETSTOP is sent in both cases.
                var stopSeconds = 0u;
                if (OnsetDevice["StopTime"] != null)
                    stopSeconds = uint.Parse(OnsetDevice["StopTime"].ToString());

                commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new CommandSETSTOP(_logger, stopSeconds),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                // Model 9219 only: each channel named CO2Sensor28 that implements ICO2Channel
                // sends its auto and manual calibration flags and then an altitude compensation
                // value.
                if (OnsetDevice.Properties.ModelNumber.Value == 9219) {
                    foreach (var channel in OnsetDevice.Properties.Channels.GetOrderedChannelsByOrdinal())
                        if (channel.SensorSpec.SensorName == "CO2Sensor28" && channel is ICO2Channel) {
                            var ch = (ICO2Channel)channel;

                            commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                new CommandENABLEAUTOCAL(_logger, ch.UseAutoCalibration),
                                ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                            commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                new CommandENABLEMANUALCAL(_logger, ch.UseManualCalibration),
                                ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                            var altitude = ch.UseAltituteCompansation ? ch.AltitudeValue : 0.0;
                            // Altitude counts only when compensation is on. A metric value is
                            // converted from metres to feet, a value already in feet passes
                            // through, and anything else becomes 0. Example: 100 m becomes 328.084
                            // ft, which AltitudeToCompensation turns into 8309.
                            altitude = ch.UseAltituteCompansation ? ch.AltitudeUnitsInMetric ? altitude * 3.28084 : altitude : 0;
                            //% elevation_factor = 1.33856994e-5 * ( altitude_in_feet ^ 2 ) + 0.248236975 * altitude_in_feet + 8226.35872
                            var altitudeBytes = AltitudeToCompensation(altitude);
                            commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                new CommandSETALTITUDE(_logger, altitudeBytes),
                                ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                        }
                }

                // Launch Command
                //==================================================================================================
                var startOfData = (short)OnsetDevice.Properties.StartOfData.Value;
                // LAUNCH takes StartOfData and the logging interval in seconds as a ushort. A
                // non-empty multi-rate list replaces the interval with its first entry. Example: a
                // 15-minute interval gives 900.
                var loggingIntervalSeconds =
                    (ushort)OnsetDevice.Properties.LoggingInterval.Value.TotalSeconds;

                if (OnsetDevice.Properties.MultiRateLoggingIntervals != null && OnsetDevice.Properties.MultiRateLoggingIntervals.Value.Any()) {
                    loggingIntervalSeconds =
                        (ushort)OnsetDevice.Properties.MultiRateLoggingIntervals.Value.First().Interval.TotalSeconds;
                }

                // Models 8970, 8971, 2502, 8972 and 8973 get SETLOCALTIME. ToUnixTimeSeconds
                // counts from the UTC instant whatever the offset, so adding the zone's offset
                // gives local wall-clock seconds. Example: S UTC seconds in a UTC−5 zone give S −
                // 18000.
                if (UtilityMethods.IsEqualsToAny(OnsetDevice.Properties.ModelNumber.Value, new short[] { 8970, 8971, 2502, 8972, 8973 })) {
                    var localNow = TimeZoneInfo.ConvertTime(DateTimeOffset.UtcNow, currentTimeZone);
                    var localSeconds = (uint)localNow.ToUnixTimeSeconds();
                    var offsetSeconds = (int)currentTimeZone.GetUtcOffset(DateTimeOffset.UtcNow).TotalSeconds;
                    localSeconds = (uint)(localSeconds + offsetSeconds);
                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandSETLOCALTIME(_logger, localSeconds),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                }

                // delayed is 0 for button starts and 1 for the two start-now types. Every other
                // start type reads the Delay property, which must exist as an IDeviceProperty<int>
                // or the cast throws into the outer catch.
                var delayed = 0;
                if (startType == StartType.OnButtonPush ||
                    startType == StartType.OnButtonPushDelay)
                    delayed = 0;
                else if (startType == StartType.StartNowOverride || startType == StartType.Now)
                    delayed = 1;
                else
                    delayed = ((IDeviceProperty<int>)OnsetDevice["Delay"]).Value;

                commandsList.Add(
                    new
                        Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandLAUNCH(_logger, startOfData, loggingIntervalSeconds, delayed),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                // Progress is reset to 0 while the list is still being built. The execution loop
                // then drives the reported percentage.
                _configurationStatus.ProgressPercentage = 0;

                //Fire value at low address to let the device know it can start using data now 
                //==================================================================================================
                commandsList.Add(
                    new
                        Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandWRITE(_logger, 0x0000, new byte[] { (byte)'H', 0xFF, (byte)'B', 0xFF })
                    , ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                //Write the properties to the header
                //==================================================================================================
                var headerLength = ( newHeader.Length - 4 ) / 12;
                // The header after its four-byte tag is written in 12-byte WRITE12 chunks starting
                // at address 4. Example: a 124-byte header gives (124−4)/12 = 10 chunks at
                // addresses 4, 16, …, 112.
                var address = (short)4;
                var tempBuf = new byte[12];
                for (int i = 0; i < headerLength; i++) {
                    Array.ConstrainedCopy(newHeader, address, tempBuf, 0, 12);
                    var commandWRITE12 = new CommandWRITE12(_logger, address, tempBuf);
                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        commandWRITE12,
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    _logger.Debug($"ConfigureDevice: CommandWRITE12 address = {address}, length = {commandWRITE12.CommandBytes.Length}, data = " + UtilityMethods.ByteArrayToHexString(commandWRITE12.CommandBytes));
                    address += 12;
                    if (i % 5 > 0) _configurationStatus.ProgressPercentage = i / headerLength;
                }
                // The tag is the last write to address 0. It is also copied into newHeader after
                // the loop, so the stored copy and the read-back comparison both start with it.
                var hoboTag = new byte[] { (byte)'H', (byte)'O', (byte)'B', (byte)'O' };
                commandsList.Add(
                    new
                        Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandWRITE(_logger, 0, hoboTag)
                    , ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                _configurationStatus.ProgressPercentage = 100;
                // LCDLAUNCH with 0 closes the sequence that LCDLAUNCH with 1 opened at the start.
                commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new CommandLCDLAUNCH(_logger, 0x00),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                //==================================================================================================

                var progressState = ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC;
                // Each command advances progress by an equal share. Example: 40 queued commands
                // give 2.5 percent per command.
                var percentageStep = 100f / commandsList.Count;
                _logger.Information("Starting Executing commands.");
      
                foreach (var command in commandsList) {
                    // On iOS each CommandWRITE waits 25 ms before it is sent. The check is an
                    // exact type match, so WRITE12 chunks go out without the wait.
                    if (DeviceInfo.Current.Platform == DevicePlatform.iOS && command.Item1.GetType() == typeof(CommandWRITE))
                        await Task.Delay(25);

                    commandName = command.Item1.CommandName;
                    // ExecuteCommand blocks on the task's Result, so commands are sent strictly
                    // one after another.
                    var status = ExecuteCommand(command.Item1);
                    
                    // A null response counts as success. Any non-OK status stops the run at once,
                    // marks the header Corrupt and reports the failing command's name through the
                    // overload that takes the header state before the error.
                    if (status != null && status.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        return NotifyConfigurationStatus(command.Item1.CommandName,
                            ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                            ConfigurationProgressStatus.CONFIGURE_STATUS.COMMAND_FAILED,
                            HeaderState.Corrupt,
                            ConfigurationProgressStatus.PROGRESS_ERROR.COMMAND_FAILED);
                    }

                    // From LAUNCH onward, progress is reported as DETERMINISTIC. The Writing
                    // Header name appears only in the LAUNCH step's own notification, because
                    // commandName is reassigned at the top of every iteration.
                    if (command.Item1.GetType() == typeof(CommandLAUNCH)) {
                        progressState = ConfigurationProgressStatus.PROGRESS_STATE.DETERMINISTIC;
                        commandName = @"Writing Header";
                    }

                    currentPercentage += percentageStep;

                    // This overload always reports COMMAND_COMPLETE with no error, together with
                    // the running percentage.
                    NotifyConfigurationStatus(commandName, progressState,
                        OnsetDevice.Properties.HeaderState.Value, currentPercentage);
                }

                _logger.Information("Done Executing commands.");

                commandName = string.Empty;

                // The tag overwrites the first four bytes of the built header in memory, so the
                // stored copy matches what the last tag write put at address 0.
                Array.ConstrainedCopy(hoboTag, 0, newHeader, 0, hoboTag.Length);
                onsetDevice.DeviceMemory.StoreNewHeader(newHeader);

                // The header is read back from the device and compared byte by byte. On a
                // mismatch, STOPLGR is sent synchronously and the run fails with a corrupt header.
                if ( IsInMemoryAndDeviceHeaderDifferent(newHeader, onsetDevice)) {

                    var _ = onsetDevice.ExecuteCommand(new CommandSTOPLGR(_logger), CancellationToken.None).Result;
                    return NotifyConfigurationStatus(String.Empty, 
                        ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                        ConfigurationProgressStatus.CONFIGURE_STATUS.COMMAND_FAILED,
                        HeaderState.Corrupt,
                        ConfigurationProgressStatus.PROGRESS_ERROR.COMMAND_FAILED);
                }

                // StartTime is treated as UTC and converted into the configuration zone.
                // StartTimeTZ is that local time formatted as MM/dd/yyyy HH:mm:ss, followed by the
                // daylight or standard abbreviation of the StartTimezoneId zone, chosen by
                // IsDaylightSavingTime.
                var myStartDate = TimeZoneInfo.ConvertTime(OnsetDevice.Properties.StartTime.Value, TimeZoneInfo.Utc, currentTimeZone);
                OnsetDevice["StartTimeInTZ"] = DevicePropertyBuilder.Build("StartTimeInTZ", myStartDate);
                var zone = NorsaFen.Current.GetInstance<Utilities.ITimeZoneService>().GetTimeZoneInfoById(OnsetDevice.Properties.StartTimezoneId.Value);
                var abbreviations = UtilityMethods.GetAbbrevationForTimeZone(OnsetDevice.Properties.StartTimezoneId.Value);
                var startTimeTZ = zone.IsDaylightSavingTime(myStartDate) ?
                    abbreviations.dayLightSavingAbbreviation : abbreviations.standardTimeAbbreviation;
                OnsetDevice["StartTimeTZ"] = DevicePropertyBuilder.Build("StartTimeTZ",
                    myStartDate.ToString("MM/dd/yyyy HH:mm:ss") + " " + startTimeTZ);

                // HeaderState Valid is set before both Commit calls so that it is part of the
                // committed values. HeaderStateMessage is published only after committing.
                OnsetDevice.Properties.SetValue("HeaderState", HeaderState.Valid);
                Properties.Commit();
                OnsetDevice.Properties.Commit();

                Messenger.Current.Publish(
                    new HeaderStateMessage
                    {
                        State = HeaderState.Valid
                    });
  
                _logger.Debug($"ConfigureDevice: Exiting");
                // Reports FINISHED with percentage 0 through the overload that takes the header
                // state before the error.
                return NotifyConfigurationStatus(@"Configuration Complete", ConfigurationProgressStatus.PROGRESS_STATE.FINISHED,
                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURATION_COMPLETED,
                    HeaderState.Valid, 0);
            }
            catch (Exception ex) {
                // Any exception not handled earlier ends here. The header is marked Corrupt, and
                // the status carries the last command name and the exception message.
                _logger.Debug($"ConfigureDevice: Caught exception " + ex.Message + " configuring device " + ex.StackTrace);
                OnsetDevice.HeaderState = HeaderState.Corrupt;
                return NotifyConfigurationStatus(commandName, ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                    ConfigurationProgressStatus.CONFIGURE_STATUS.UNKNOWN_ERROR,
                    HeaderState.Corrupt, ConfigurationProgressStatus.PROGRESS_ERROR.EXCEPTIONCAUGHT, ex.Message);
            }
            finally {
                //the finally block executes whether the function returns early or hits an exception. It does  not execute in a panic / assertion fail.
                //the finally block starts the keep alive operation whether the operation was successful or not
                IsCanceled = false;
                // The restart is queued on the thread pool without awaiting, so the status is
                // returned before the tasks are running again.
                Task.Run(async () => {
                    if (OnsetDevice.KeepAliveOperation != null) await OnsetDevice.KeepAliveOperation.StartTask();
                    if (OnsetDevice.SensorInfoOperation != null)
                        await OnsetDevice.SensorInfoOperation.StartTask();
                });
            }
        }


        /// <summary>
        /// Configures a device i.e. sends all of the properties on the device to the device
        /// </summary>
        /// <param name="logger">Logger</param>
        /// <param name="onsetDevice">Device</param>
        /// <param name="properties">IDevice properties</param>
        /// <returns>ConfigurationProgressstatus</returns>
        public async Task<ConfigurationProgressStatus> ConfigureUSBDevice(ILogger logger, Device onsetDevice
            , IDeviceProperties properties)
        {
            // Uses the same frame as ConfigureDevice: it resets status, checks cancel, sets time
            // zone properties, stops tasks, builds the header, queues and runs commands, reads the
            // header back and commits. It differs in using the USB command classes and in
            // splitting into a Phoenix path and a generic path.
            var commandName = string.Empty;
            try {
                var currentPercentage = 0f;
                var commandsList = new List<Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>>();
                // Whether the model is a Phoenix USB logger selects the command path below. The
                // same value is passed to most USB commands as their mode flag.
                bool IsUSBPhoenixLogger = UtilityMethods.IsUSBPhoenixLogger(onsetDevice.Properties.ModelNumber.Value);

                OnsetDevice = onsetDevice;
                _configurationStatus.OnsetDevice = OnsetDevice;
                _configurationStatus.ProgressState = ConfigurationProgressStatus.PROGRESS_STATE.STARTED;
                _configurationStatus.ProgressError = ConfigurationProgressStatus.PROGRESS_ERROR.NONE;
                _configurationStatus.ProgressPercentage = 0;
                if (IsCanceled)
                    return NotifyConfigurationStatus(string.Empty, ConfigurationProgressStatus.PROGRESS_STATE.CANCELLED,
                        ConfigurationProgressStatus.CONFIGURE_STATUS.CANCELLED,
                        ConfigurationProgressStatus.PROGRESS_ERROR.NONE, OnsetDevice.HeaderState);

                _logger = logger;

                HandleExceptions();

                var currentTimeZone = TimeZoneInfo.FindSystemTimeZoneById(ConfigurationTimeZoneID);
                try {
                    var tzService = NorsaFen.Current.GetInstance<Utilities.ITimeZoneService>();
                    string stzId = tzService.GetTimeZoneId(currentTimeZone.Id);
                    bool IsDST = currentTimeZone.IsDaylightSavingTime(TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, ConfigurationTimeZoneID));
                    DateTimeOffset utcOffset = new DateTimeOffset(DateTime.UtcNow, TimeSpan.Zero).ToOffset(currentTimeZone.GetUtcOffset(new DateTimeOffset(DateTime.UtcNow, TimeSpan.Zero)));

                    ((DeviceProperty)OnsetDevice.Properties.StartTimezoneIsDST).UpdateValueInternally(IsDST);
                    ((DeviceProperty)OnsetDevice.Properties.StartTimezoneId).UpdateValueInternally(stzId);
                    ((DeviceProperty)OnsetDevice.Properties.StartTimezoneOffset).UpdateValueInternally((int)utcOffset.Offset.TotalSeconds);
                }
                catch(Exception ex) {
                    _logger.Error("Exception while setting Timezone related settings.! " + ex.StackTrace);
                }

                if (properties != null)
                    Properties = properties;
                else
                    Properties = OnsetDevice.Properties;

                _logger.Debug($"ConfigureDevice: Started");

                NotifyConfigurationStatus(string.Empty, ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                    ConfigurationProgressStatus.CONFIGURE_STATUS.STARTED, ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                    OnsetDevice.HeaderState);

                if (OnsetDevice.KeepAliveOperation != null) await OnsetDevice.KeepAliveOperation.StopTask();
                if (OnsetDevice.SensorInfoOperation != null)
                    await OnsetDevice.SensorInfoOperation.StopTask();


                // Stays empty for other models. On Phoenix models it receives the commands whose
                // concatenated bytes GetUSBPhoenixCommandList also stores in RelaunchCommands.
                List<Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> relaunchCommands = new();

                NotifyConfigurationStatus(string.Empty, ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONSTRUCTING_HEADER,
                    ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                    OnsetDevice.HeaderState);

                // On Phoenix models, the start time, delay, stop, button and wrap properties are
                // written before the header builder runs and before the relaunch list reads Wrap,
                // StopTime and the button settings.
                if(UtilityMethods.IsUSBPhoenixLogger(OnsetDevice.Properties.ModelNumber.Value))
                {
                    UpdateDeviceOutboundProperties();
                    relaunchCommands = GetUSBPhoenixCommandList();
                }

                var headerBuilder = TagHOBOHeaderFactory.Create(OnsetDevice, null, _logger);

                byte[] newHeader = null;

                try {
                    // Models 4359 and 4391 remove every derived channel from the properties before
                    // the header is built, so neither the header nor the channel commands include
                    // those channels.
                    if (UtilityMethods.IsEqualsToAny(OnsetDevice.Properties.ModelNumber.Value, new short[] { 4359, 4391 })) {
                        var oldChannelList = OnsetDevice.Properties.Channels.Where(x => x.Value.IsDerived)
                                                          .ToList();
                        if (oldChannelList != null && oldChannelList.Count > 0) {
                            foreach(var channel in oldChannelList)
                                OnsetDevice.Properties.Remove(channel.PropertyName);
                        }

                    }

                    // UX120 models read a calibration value for each UX120 channel, using that
                    // channel's register gain, and store it as the channel's multiplier before the
                    // header is built. These reads are sent immediately, unlike the queued
                    // commands.
                    if (UtilityMethods.IsUX120Logger(OnsetDevice.Properties.ModelNumber.Value)) {
                        foreach (var channel in OnsetDevice.Properties.Channels.GetOrderedChannelsByOrdinal()) {
                            if (channel is LorraVex.Common.Sensors.UX120Channel colorChannel) {
                                var readCalCmd = new USBCommands.CommandREADPLUGLOADCAL(_logger, colorChannel.RegisterGain);
                                await OnsetDevice.ExecuteCommand(readCalCmd, CancellationToken.None);
                                colorChannel.CalibMultiplier = readCalCmd.CalibrationValue;
                            }
                        }
                    }

                    newHeader = headerBuilder.BuildHOBOHeader();
                }
                catch (APIExceptions ex) {
                    // Only APIExceptions raised inside this try return HEADER_CONSTRUCTION_FAILED.
                    // Other exceptions from channel removal or the calibration reads reach the
                    // outer catch.
                    _logger.Debug($"Header building for configure failed with exception: " + ex.Message);
                    return NotifyConfigurationStatus(string.Empty,
                        ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                        ConfigurationProgressStatus.CONFIGURE_STATUS.HEADER_CONSTRUCTION_FAILED,
                        ConfigurationProgressStatus.PROGRESS_ERROR.EXCEPTIONCAUGHT,
                        OnsetDevice.HeaderState, exceptionMessage: ex.Message);
                }

                Messenger.Current.Publish(new ConfigurationProgressStatus
                {
                    OnsetDevice = OnsetDevice,
                    ProgressState = ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                    ConfigureState = ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS
                });




                // channelIndex starts at −1 so the first non-derived channel gets bit 0.
                // sensorIdBytes stays seven zero bytes and is sent as-is by SETSENS on the generic
                // path.
                var channelIndex = -1;
                short channelConfigurationCommand = 0;
                short channelFlag;
                var sensorIdBytes = new byte[7];
                // Phoenix path order: stop, then (except on UX90 models) an in-progress LCD launch
                // and EVENTST64. Next come the four-byte marker at address 0, 0xFF bytes at
                // StartOfData, the relaunch commands, and LAUNCH with the plain logging interval.
                if(IsUSBPhoenixLogger) {
                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(new USBCommands.CommandSTOPLGR(_logger, IsUSBPhoenixLogger), ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                    if (!UtilityMethods.IsUX90Logger(onsetDevice.Properties.ModelNumber.Value))
                    {
                        commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new USBCommands.CommandLCDLAUNCH(_logger, USBCommands.LaunchState.InProgress, IsUSBPhoenixLogger),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                        commandsList.Add(
                        new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(new USBCommands.CommandEVENTST64(_logger),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    }
                    
                    commandsList.Add(
                   new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                       new USBCommands.CommandWRITE(_logger, 0, new byte[] { (byte)'H', 0xFF, (byte)'B', 0xFF }, 0, 4, IsUSBPhoenixLogger),
                       ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new USBCommands.CommandWRITE(_logger, (short)OnsetDevice.Properties.StartOfData.Value,
                            new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, 0, 4, IsUSBPhoenixLogger), ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                    // The relaunch commands sit between the StartOfData write and LAUNCH. They
                    // carry the channel, sensor, wrap, bit size, button, stealth, stop, lockout
                    // and LCD settings built from the device properties.
                    commandsList.AddRange(relaunchCommands);

                    var startOfData = (short)OnsetDevice.Properties.StartOfData.Value;
                    var loggingIntervalSeconds = (ushort)OnsetDevice.Properties.LoggingInterval.Value.TotalSeconds;

                    var delayed = 0;
                    var startType = OnsetDevice.Properties.StartType.Value;
                    if (startType == StartType.OnButtonPush ||
                        startType == StartType.OnButtonPushDelay)
                        delayed = 0;
                    else if (startType == StartType.StartNowOverride || startType == StartType.Now)
                        delayed = 1;
                    else
                        delayed = ((IDeviceProperty<int>)OnsetDevice["Delay"]).Value;

                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new USBCommands.CommandLAUNCH(_logger, startOfData, loggingIntervalSeconds, delayed, IsUSBPhoenixLogger),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    _configurationStatus.ProgressPercentage = 0;
                }
                else {
                    // Generic path: STOPLGR is queued twice and then cancel is checked. Nothing
                    // has been sent yet, so a cancel here sends no command.
                    commandsList.Add(
                   new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(new USBCommands.CommandSTOPLGR(_logger, IsUSBPhoenixLogger),
                   ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    commandsList.Add(
                   new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(new USBCommands.CommandSTOPLGR(_logger, IsUSBPhoenixLogger),
                   ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));


                    if (IsCanceled)
                        return NotifyConfigurationStatus(string.Empty, ConfigurationProgressStatus.PROGRESS_STATE.CANCELLED,
                            ConfigurationProgressStatus.CONFIGURE_STATUS.CANCELLED,
                            ConfigurationProgressStatus.PROGRESS_ERROR.NONE, OnsetDevice.HeaderState);

                    commandsList.Add(
                        new
                            Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new USBCommands.CommandEVENTST(_logger), ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    commandsList.Add(
                        new
                            Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new USBCommands.CommandWRITE(_logger, 0, new byte[] { 0x4C, 0x4F, 0x41, 0x44 }, 0, 4, IsUSBPhoenixLogger)
                        , ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    OnsetDevice.HeaderState = HeaderState.Partial;
                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new USBCommands.CommandWRITE(_logger, (short)OnsetDevice.Properties.StartOfData.Value,
                            new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, 0, 4, IsUSBPhoenixLogger), ConfigurationProgressStatus.CONFIGURE_STATUS
                            .SENDING_COMMANDS));

                    // Builds a 16-bit enable mask in which each non-derived channel advances
                    // channelIndex, and a channel that is enabled and logging sets bit
                    // channelIndex. Example: non-derived channels 1 to 3 with only the first and
                    // third logging give 0b101 = 5. A derived channel does not advance the index,
                    // so it sets the same bit as the channel before it.
                    foreach (var channel in
                        OnsetDevice.Properties.Channels.GetOrderedChannelsByOrdinal()) {
                        if (!channel.IsDerived)
                            channelIndex++; //Existence of dynamic channels throws off the ordinal index
                        if (channel.ChannelEnabled && channel.IsLoggingEnabled) {
                            channelFlag = 0;
                            channelFlag = (short)((channelFlag | 0x01) << channelIndex);
                            channelConfigurationCommand |= channelFlag;
                        }
                    }
                    commandsList.Add(
                        new
                            Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new USBCommands.CommandSETCHAN(_logger, channelConfigurationCommand, IsUSBPhoenixLogger), ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                       new USBCommands.CommandSETSENS(_logger, sensorIdBytes, IsUSBPhoenixLogger), ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    
                    var startType = OnsetDevice.Properties.StartType.Value;

                    //Reset the Logg interval
                    if (OnsetDevice.Properties.MultiRateLoggingIntervals != null &&
                        OnsetDevice.Properties.MultiRateLoggingIntervals.Value.Any()) {
                        // Multi-rate entries are sent as NEWINTVL with position, points and
                        // seconds after a 0,0,0 reset. Unlike the IsMX2001 branch of
                        // ConfigureDevice, a point count of 1 is sent unchanged here.
                        commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new USBCommands.CommandNEWINTVL(_logger, 0x00, 0x00, 0x00, IsUSBPhoenixLogger),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                        for (var i = 0; i < OnsetDevice.Properties.MultiRateLoggingIntervals.Value.Count; i++) {
                            var interval = OnsetDevice.Properties.MultiRateLoggingIntervals.Value[i];
                            var timeInterval = interval.Interval;
                            var nofPoints = interval.Points;
                            commandsList.Add(
                                new
                                    Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                    new USBCommands.CommandNEWINTVL(_logger, (ushort)i, (ushort)nofPoints,
                                        (ushort)timeInterval.TotalSeconds, IsUSBPhoenixLogger), ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                        }
                    }

                    var intervalValue = (int)OnsetDevice.Properties.LoggingInterval.Value.TotalSeconds;

                    if (UtilityMethods.HasMultipleLoggingIntervals(OnsetDevice.Properties.ModelNumber.Value) && OnsetDevice.Properties.MultiRateLoggingIntervals != null)
                        intervalValue = (int)OnsetDevice.Properties.MultiRateLoggingIntervals.Value.First().Interval.TotalSeconds;


                    if(OnsetDevice["LockoutType"] != null) {
                        var lockoutOnButtonPush = byte.Parse(OnsetDevice["LockoutType"].ToString());
                    }

                    // LAUNCH on this path uses the first multi-rate interval when one exists and
                    // is built with the Phoenix flag false. The delay rule is the same as in
                    // ConfigureDevice.
                    var startOfData = (short)OnsetDevice.Properties.StartOfData.Value;
                    var loggingIntervalSeconds = (ushort)OnsetDevice.Properties.LoggingInterval.Value.TotalSeconds;

                    if (OnsetDevice.Properties.MultiRateLoggingIntervals != null && OnsetDevice.Properties.MultiRateLoggingIntervals.Value.Any()) 
                        loggingIntervalSeconds = (ushort)OnsetDevice.Properties.MultiRateLoggingIntervals.Value.First().Interval.TotalSeconds;
                    

                    var delayed = 0;
                    if (startType == StartType.OnButtonPush ||
                        startType == StartType.OnButtonPushDelay)
                        delayed = 0;
                    else if (startType == StartType.StartNowOverride || startType == StartType.Now)
                        delayed = 1;
                    else
                        delayed = ((IDeviceProperty<int>)OnsetDevice["Delay"]).Value;

                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new USBCommands.CommandLAUNCH(_logger, startOfData, loggingIntervalSeconds, delayed, false),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    _configurationStatus.ProgressPercentage = 0;

                    // After LAUNCH the marker goes to address 0 again. The header body and finally
                    // the tag follow below.
                    commandsList.Add(
                        new
                            Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new USBCommands.CommandWRITE(_logger, 0, new byte[] { (byte)'H', 0xFF, (byte)'B', 0xFF }, 0, 4, false)
                        , ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                }
                // Both USB paths write the header body in four-byte WRITE commands starting at
                // address 4. Example: a 516-byte header gives (516−4)/4 = 128 writes at addresses
                // 4, 8, …, 512.
                var maxBytesToTransfer = 4;
                var headerLength = (newHeader.Length - 4) / maxBytesToTransfer;
                logger.Information($"Number OF Writes: {headerLength}");
                var address = 4;
                var tempBuf = new byte[maxBytesToTransfer];
                for (var i = 0; i < headerLength; i++) {
                    maxBytesToTransfer = Math.Min(maxBytesToTransfer, newHeader.Length - address);
                    Array.ConstrainedCopy(newHeader, address, tempBuf, 0, maxBytesToTransfer);
                    var commandWRITE = new USBCommands.CommandWRITE(_logger, address, tempBuf, 0, maxBytesToTransfer, IsUSBPhoenixLogger);
                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        commandWRITE,
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    _logger.Debug($"ConfigureDevice: CommandWRITE address = {address}, length = {commandWRITE.CommandBytes.Length}, data = " + UtilityMethods.ByteArrayToHexString(commandWRITE.CommandBytes));
                    address += maxBytesToTransfer;
                    if (i % 5 > 0) _configurationStatus.ProgressPercentage = i / headerLength;
                }
                var hoboTag = new byte[] { (byte)'H', (byte)'O', (byte)'B', (byte)'O' };
                commandsList.Add(
                    new
                        Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new USBCommands.CommandWRITE(_logger, 0, hoboTag, 0, 4, IsUSBPhoenixLogger)
                    , ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                // The closing LCD launch Complete is skipped for UX90 and U-series models. UX90
                // models also skip the in-progress launch on the Phoenix path.
                if (!UtilityMethods.IsUX90Logger(onsetDevice.Properties.ModelNumber.Value) && !UtilityMethods.IsUSeriesLogger(onsetDevice.Properties.ModelNumber.Value))
                {
                    commandsList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandLCDLAUNCH(_logger, USBCommands.LaunchState.Complete, IsUSBPhoenixLogger),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                }
                
                _configurationStatus.ProgressPercentage = 100;

                var progressState = ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC;
                var percentageStep = 100f / commandsList.Count;
                _logger.Information("Starting Executing commands.");
                // The same equal-share progress as ConfigureDevice, but without the iOS pause
                // before write commands.
                foreach (var command in commandsList) {

                    commandName = command.Item1.CommandName;
                    var status = ExecuteCommand(command.Item1);
                    // A null response passes. A non-OK status is logged and ends the run with a
                    // corrupt header.
                    if (status != null && status.CommandStatus != STATUS_CODES.STATUS_OK) {
                        _logger.Debug("Configure command execution failed for the command: " + command.Item1.CommandName);
                        return NotifyConfigurationStatus(command.Item1.CommandName,
                            ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                            ConfigurationProgressStatus.CONFIGURE_STATUS.COMMAND_FAILED,
                            HeaderState.Corrupt,
                            ConfigurationProgressStatus.PROGRESS_ERROR.COMMAND_FAILED);
                    }

                    if (command.Item1.GetType() == typeof(USBCommands.CommandLAUNCH) || command.Item1.GetType() == typeof(USBCommands.CommandLAUNCH)) {
                        progressState = ConfigurationProgressStatus.PROGRESS_STATE.DETERMINISTIC;
                        commandName = @"Writing Header";
                    }

                    currentPercentage += percentageStep;

                    NotifyConfigurationStatus(commandName, progressState,
                        OnsetDevice.Properties.HeaderState.Value, currentPercentage);
                }
                _logger.Information("Done Executing commands.");
                commandName = string.Empty;

                Array.ConstrainedCopy(hoboTag, 0, newHeader, 0, hoboTag.Length);
                onsetDevice.DeviceMemory.StoreNewHeader(newHeader);

                // Compares the device memory read over USB with the stored header. On a mismatch,
                // STOPLGR is awaited twice before the run fails.
                if (IsInUSBMemoryAndDeviceHeaderDifferent(newHeader, onsetDevice)) {

                    var stopCommand = new USBCommands.CommandSTOPLGR(_logger, IsUSBPhoenixLogger);
                    await onsetDevice.ExecuteCommand(stopCommand, System.Threading.CancellationToken.None);
                    await onsetDevice.ExecuteCommand(stopCommand, System.Threading.CancellationToken.None);
                    return NotifyConfigurationStatus(String.Empty, 
                        ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                        ConfigurationProgressStatus.CONFIGURE_STATUS.COMMAND_FAILED,
                        HeaderState.Corrupt,
                        ConfigurationProgressStatus.PROGRESS_ERROR.COMMAND_FAILED);
                }

                // Uses the same start-time conversion and StartTimeTZ formatting as
                // ConfigureDevice.
                var myStartDate = TimeZoneInfo.ConvertTime(OnsetDevice.Properties.StartTime.Value, TimeZoneInfo.Utc, currentTimeZone);
                OnsetDevice["StartTimeInTZ"] = DevicePropertyBuilder.Build("StartTimeInTZ", myStartDate);
                var zone = NorsaFen.Current.GetInstance<Utilities.ITimeZoneService>().GetTimeZoneInfoById(OnsetDevice.Properties.StartTimezoneId.Value);
                var abbreviations = UtilityMethods.GetAbbrevationForTimeZone(OnsetDevice.Properties.StartTimezoneId.Value);
                var startTimeTZ = zone.IsDaylightSavingTime(myStartDate) ?
                    abbreviations.dayLightSavingAbbreviation : abbreviations.standardTimeAbbreviation;
                OnsetDevice["StartTimeTZ"] = DevicePropertyBuilder.Build("StartTimeTZ",
                    myStartDate.ToString("MM/dd/yyyy HH:mm:ss") + " " + startTimeTZ);

                OnsetDevice.Properties.SetValue("HeaderState", HeaderState.Valid);

                // UX90 models run ConvertInboundSensorProperties after the header is marked valid
                // and before committing. A failure there is only logged and does not change the
                // result.
                if(UtilityMethods.IsUX90Logger(this.Properties.ModelNumber.Value))
                {
                    var conversions = new PropertyConversions(onsetDevice, _logger);
                    try {
                        conversions.ConvertInboundSensorProperties();
                    }
                    catch (Exception ex) {
                        _logger.Error("PopulateDeviceWithPropertiesAndHeaderTags: PropertyConversions.PostProcessProperties threw exception " + ex.Message);
                    }
                }

                // Both property sets are committed after HeaderState Valid and any UX90
                // conversion.
                Properties.Commit();
                OnsetDevice.Properties.Commit();

                Messenger.Current.Publish(
                    new HeaderStateMessage
                    {
                        State = HeaderState.Valid
                    });

                _logger.Debug($"ConfigureDevice: Exiting");
                return NotifyConfigurationStatus(@"Configuration Complete", ConfigurationProgressStatus.PROGRESS_STATE.FINISHED,
                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURATION_COMPLETED,
                    HeaderState.Valid, 0);
            }
            catch (Exception ex) {
                _logger.Debug($"ConfigureDevice: Caught exception " + ex.Message + " configuring device " + ex.StackTrace);
                OnsetDevice.HeaderState = HeaderState.Corrupt;
                return NotifyConfigurationStatus(commandName, ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                    ConfigurationProgressStatus.CONFIGURE_STATUS.UNKNOWN_ERROR,
                    HeaderState.Corrupt, ConfigurationProgressStatus.PROGRESS_ERROR.EXCEPTIONCAUGHT, ex.Message);
            }
            finally {
                //the finally block executes whether the function returns early or hits an exception. It does  not execute in a panic / assertion fail.
                //the finally block starts the keep alive operation whether the operation was successful or not
                IsCanceled = false;
                // Same unawaited restart as ConfigureDevice. IsCanceled is cleared just before it.
                Task.Run(async () => {
                    if (OnsetDevice.KeepAliveOperation != null) await OnsetDevice.KeepAliveOperation.StartTask();
                    if (OnsetDevice.SensorInfoOperation != null)
                        await OnsetDevice.SensorInfoOperation.StartTask();
                });
            }
        }

        /// <summary>
        /// Prepares the start, delay, stop and wrap properties before a Phoenix USB header is
        /// built. It projects the launch time in UTC, derives Delay from the start type, then sets
        /// StopType, StopTime, StopButton, ButtonRestart and Wrap. Later steps depend on earlier
        /// ones: the OnDate stop uses the Delay the start-type switch just wrote.
        /// </summary>
        private void UpdateDeviceOutboundProperties()
        {
            var startType = OnsetDevice.Properties.StartType.Value;
            var myStartDate = DateTime.Now;
            var timeZone = NorsaFen.Current.GetInstance<Utilities.ITimeZoneService>().GetTimeZoneInfoById(OnsetDevice.Properties.StartTimezoneId.Value);

            try {
                // Converts the current UTC time into the start time zone. If the zone ID fails,
                // the error is logged and the local time from DateTime.Now is kept.
                myStartDate = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, OnsetDevice.Properties.StartTimezoneId.Value);
            }
            catch(Exception ex) {
                _logger.Error("Error While setting timezone by the selected timezone.!" + ex.StackTrace);
            }

            // StartNowOverride keeps the stored StartTime: it is copied into myStartDate but not
            // written back.
            if (startType == StartType.StartNowOverride) {
                myStartDate = OnsetDevice.Properties.StartTime.Value;
            }
            else {
                //The 1 second delay is based on the LGR DLL.
                //It says that the formula for time of launch is based on the
                //number of seconds determined prior to the start of 1 second after now will equal the start of logged data.
                //The 1 second delay allows updating seconds at the same time.

                myStartDate = TimeZoneInfo.ConvertTime(myStartDate.AddSeconds(1), timeZone, TimeZoneInfo.Utc);
                // The projected launch time is stored in UTC as StartTime. The switch below may
                // move it further for model 9219 or trim it to whole seconds for OnDate.
                _logger.Debug($"ConvertOutboundStartType: Projected time of launch is {myStartDate}");
                OnsetDevice.Properties.SetValue("StartTime", myStartDate);
            }
            _logger.Debug($"ConvertOutboundStartType: StartTime property contains " +
                                   OnsetDevice.Properties.StartTime.Value);

            var delayValue = 0;
            switch (startType) {
                default:
                    break;
                case StartType.Now: {
                    if (OnsetDevice.Properties.ModelNumber.Value == 9219) {
                        // Model 9219 starting now moves StartTime 15 seconds later. Delay is 1 for
                        // every Now start.
                        myStartDate = myStartDate.AddSeconds(15);
                        OnsetDevice.Properties.SetValue("StartTime", myStartDate);
                    }
                    OnsetDevice.Properties.SetValue("Delay", 1); //Delay is now just 1 value in HOBOware
                    break;
                }
                case StartType.NextLoggingInterval: {
                    // For NextLoggingInterval, CalculateNewDelay gets the logging interval (or the
                    // first multi-rate interval), the projected UTC start, and a clock offset of
                    // 15 seconds for model 9219 or 5 seconds otherwise.
                    var loggingIntervalSeconds = (int)OnsetDevice.Properties.LoggingInterval.Value.TotalSeconds;
                    if (OnsetDevice.Properties.MultiRateLoggingIntervals != null && OnsetDevice.Properties.MultiRateLoggingIntervals.Value != null && OnsetDevice.Properties.MultiRateLoggingIntervals.Value.Any()) // Overriding the Logging interval with MuliRateLoggingInterval
                        loggingIntervalSeconds = (int)OnsetDevice.Properties.MultiRateLoggingIntervals.Value.First().Interval.TotalSeconds;

                    var clockOffset = OnsetDevice.Properties.ModelNumber.Value == 9219 ? 15 : 5;
                    delayValue = UtilityMethods.CalculateNewDelay(loggingIntervalSeconds, myStartDate, clockOffset, _logger);
                    OnsetDevice.Properties.SetValue("Delay", delayValue);
                    break;
                }
                case StartType.OnButtonPush: {
                    OnsetDevice.Properties.SetValue("Delay", 0);
                    break;
                }
                case StartType.AfterDelay: {
                    // AfterDelay and OnButtonPushDelay both copy StartAfterDelay, in whole
                    // seconds, into Delay. OnButtonPush uses 0.
                    OnsetDevice.Properties.SetValue("Delay",
                        (int)OnsetDevice.Properties.StartAfterDelay.Value.TotalSeconds);
                    break;
                }
                case StartType.OnDate: {
                    if (OnsetDevice.Properties.StartOnDate != null) {
                        // OnDate trims the projected start to whole seconds before storing it.
                        // Delay is the seconds from the untrimmed start to StartOnDate plus one,
                        // truncated. Example: StartOnDate 90.4 s ahead gives (int)91.4 = 91. A
                        // date in the past gives a negative value, and Delay becomes 1.
                        var trimMyStartDate = myStartDate.AddTicks(-(myStartDate.Ticks % TimeSpan.TicksPerSecond));
                        OnsetDevice.Properties.SetValue("StartTime", trimMyStartDate);
                        delayValue = (int)(OnsetDevice.Properties.StartOnDate.Value
                            .Subtract(myStartDate).TotalSeconds + 1);
                        if (delayValue < 0) {
                            OnsetDevice.Properties.SetValue("Delay", 1);
                            _logger.Error($"ConvertOutboundStartType: Start-on-date/time, " +
                                                   $"start time {OnsetDevice.Properties.StartOnDate.Value} is in the past, invalid delay to get there is " +
                                                   delayValue);
                        }
                        else {
                            OnsetDevice.Properties.SetValue("Delay", delayValue);
                            _logger.Debug($"ConvertOutboundStartType: Start-on-date/time, start time is " +
                                                   OnsetDevice.Properties.StartOnDate.Value + ", delay to get there is " +
                                                   delayValue);
                        }
                    }
                    else {
                        // Without a StartOnDate property, Delay falls back to 1.
                        OnsetDevice.Properties.SetValue("Delay", 1);
                        _logger.Error($"ConvertOutboundStartType: Future start time property missing, " +
                                               "defaulting to start now");
                    }
                    break;
                }
                case StartType.OnButtonPushDelay: {
                    OnsetDevice.Properties.SetValue("Delay",
                        (int)OnsetDevice.Properties.StartAfterDelay.Value.TotalSeconds);
                    break;
                }
                case StartType.StartNowOverride: {
                    // StartNowOverride sets Delay to the seconds elapsed from the stored StartTime
                    // to now in UTC. Example: a StartTime 30 seconds in the past gives 30.
                    OnsetDevice.Properties.SetValue("Delay",
                        (int)((DateTime.Now.ToUniversalTime() - OnsetDevice.Properties.StartTime.Value).TotalSeconds));
                    break;
                }
            }

            // StopType is 0 for Never, 1 for AfterDelay and 2 for OnDate. stopTimeAfterDelay
            // records whether StopTime was set, which decides below whether StopTime is kept or
            // removed.
            var stopTimeAfterDelay = false;
            if (OnsetDevice.Properties.StopOnTimeType != null)
                switch (OnsetDevice.Properties.StopOnTimeType.Value) {
                    case TimeStopType.Never:
                        OnsetDevice["StopType"] = DevicePropertyBuilder.Build("StopType", (byte)0);
                        break;

                    case TimeStopType.AfterDelay: {
                        OnsetDevice["StopType"] = DevicePropertyBuilder.Build("StopType", (byte)1);
                        if (OnsetDevice.Properties.StopOnTimeAfterDelay != null) {
                            OnsetDevice["StopTime"] =
                                DevicePropertyBuilder.Build("StopTime",
                                    (int)OnsetDevice.Properties.StopOnTimeAfterDelay.Value.TotalSeconds);
                            stopTimeAfterDelay = true;
                        }

                        break;
                    }

                    case TimeStopType.OnDate: {
                        OnsetDevice["StopType"] = DevicePropertyBuilder.Build("StopType", (byte)2);
                        if (OnsetDevice.Properties.StopOnTimeOnDate != null) {
                            var startTimePlusDelay = OnsetDevice.Properties.StartTime.Value.AddSeconds(
                                int.Parse(OnsetDevice["Delay"].ToString()));
                            var delay = (int)OnsetDevice.Properties.StopOnTimeOnDate.Value
                                .Subtract(startTimePlusDelay).TotalSeconds;
                            OnsetDevice["StopTime"] = DevicePropertyBuilder.Build("StopTime",
                                delay);
                            stopTimeAfterDelay = true;
                        }

                        break;
                    }
                }

            // Shuttle devices skip the rest of this method. For other devices, StopTime is removed
            // when no stop delay was set, so GetUSBPhoenixCommandList then finds it missing and
            // sends 0.
            if (OnsetDevice.Properties.DeviceType.Value != DeviceType.Shuttle) {
                UtilityMethods.ToByteArray(OnsetDevice["StopType"]); //The header builder can now handle all this.

                if (stopTimeAfterDelay) {
                    if (OnsetDevice["StopTime"] != null) UtilityMethods.ToByteArray(OnsetDevice["StopTime"]);
                }
                else {
                    OnsetDevice.Properties.Remove("StopTime");
                }

                // StopButton and ButtonRestart mirror their boolean properties, and only when
                // those properties exist.
                if (OnsetDevice.Properties.StopOnButtonPush != null) {
                    if (OnsetDevice.Properties.StopOnButtonPush.Value)
                        OnsetDevice["StopButton"] = DevicePropertyBuilder.Build("StopButton", true);
                    else
                        OnsetDevice["StopButton"] = DevicePropertyBuilder.Build("StopButton", false);
                    UtilityMethods.ToByteArray(OnsetDevice["StopButton"]);
                }

                if (OnsetDevice.Properties.RestartOnButtonPush != null) {
                    if (OnsetDevice.Properties.RestartOnButtonPush.Value)
                        OnsetDevice["ButtonRestart"] = DevicePropertyBuilder.Build("ButtonRestart", true);
                    else
                        OnsetDevice["ButtonRestart"] = DevicePropertyBuilder.Build("ButtonRestart", false);
                    UtilityMethods.ToByteArray(OnsetDevice["ButtonRestart"]);
                }

                if (OnsetDevice.Properties.StopOnMemoryType != null) {
                    // Only WhenMemoryFull turns wrapping off. When there is no memory-stop property,
                    // Wrap is false.
                    if (OnsetDevice.Properties.StopOnMemoryType.Value == MemoryStopType.WhenMemoryFull)
                        OnsetDevice["Wrap"] = DevicePropertyBuilder.Build("Wrap", false);
                    else
                        OnsetDevice["Wrap"] = DevicePropertyBuilder.Build("Wrap", true);
                    UtilityMethods.ToByteArray(OnsetDevice["Wrap"]);
                }
                else {
                    OnsetDevice["Wrap"] = DevicePropertyBuilder.Build("Wrap", false);
                    UtilityMethods.ToByteArray(OnsetDevice["Wrap"]);
                }
            }
        }

        /// <summary>
        ///     Executes a command asynchronously
        /// </summary>
        /// <param name="command">Command to execute</param>
        /// <returns>CommandResponse</returns>
        private CommandResponse
            ExecuteCommand(DeviceCommand command)
        {
            // Blocks on the device's asynchronous ExecuteCommand with no cancellation. An
            // exception from the task surfaces wrapped in an AggregateException.
            return OnsetDevice.ExecuteCommand(command, CancellationToken.None).Result;
        }

        /// <summary>
        ///     Determines whether is in memory and device header is different
        /// </summary>
        /// <param name="newHeader">New Header</param>
        /// <param name="onsetDevice">Device</param>
        /// <returns>boolean value vased on comparison</returns>
        private bool IsInMemoryAndDeviceHeaderDifferent(byte[] newHeader, Device onsetDevice)
        {
            // Returns true when the header bytes on the device differ from newHeader. It also
            // returns true when any exception is raised while reading or comparing.
            try {
                CommandResponse commandResponse;
                // USB logger models read 64-byte blocks by block number j into a 512-byte buffer.
                // A non-OK read stops reading, and the unread part of the buffer stays zero for
                // the comparison.
                if (OnsetDevice.Properties.ModelNumber.Value.IsUSBLogger()) {
                    Byte[] readByteArray = new byte[512];
                    for (int i = 0, j = 0; i < newHeader.Length; i = i+64, j++) {
                        var commandRead = new USBCommands.CommandREAD(_logger, j);
                        commandResponse = onsetDevice.ExecuteCommand(commandRead, System.Threading.CancellationToken.None).Result;
                        if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                            break;

                        var commandData = commandResponse.ResponseData;
                        Array.ConstrainedCopy(commandData, i, readByteArray, i, commandData.Length);
                    }
                    for (var index = 0; index < newHeader.Length; index++)
                        if (!newHeader[index].Equals(readByteArray[index]))
                            return true;
                }
                else {
                    // Other models read the whole header in one DATAREAD from address 0. Only a
                    // non-null OK response is compared; otherwise the method falls through to
                    // false.
                    var commandRead = new CommandDATAREAD(_logger, 0, newHeader.Length);

                    commandResponse = onsetDevice.ExecuteCommand(commandRead, CancellationToken.None).Result;
                    if (commandResponse != null && commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
                    {
                        var commandData = commandResponse.ResponseData;

                        for (var index = 0; index < newHeader.Length; index++)
                            if (!newHeader[index].Equals(commandData[index]))
                                return true;
                    }
                }


                return false;
            }
            catch (Exception ex) {
                _logger.Error($"Exception on IsInMemoryAndDeviceHeaderDifferent() {ex.Message}.{Environment.NewLine}{ex.StackTrace}");
                return true;
            }
            
        }


        /// <summary>
        /// Reads the header back through USB READ commands and returns true at the first byte that
        /// differs from newHeader. An exception is logged and yields false.
        /// </summary>
        private bool IsInUSBMemoryAndDeviceHeaderDifferent(byte[] newHeader, Device onsetDevice)
        {
            try {
                CommandResponse commandResponse;
                byte[] readByteArray = new byte[newHeader.Length+64];
                // One read is made at each byte address i, and each response is copied in there;
                // the buffer is 64 bytes longer than the header so a full last block still fits.
                for (int i = 0, j = 0; i < newHeader.Length; i = i + 63, j++) {
                    var commandRead = new USBCommands.CommandREAD(_logger, i);
                    commandResponse = onsetDevice.ExecuteCommand(commandRead, System.Threading.CancellationToken.None).Result;
                    // A non-OK read ends reading. Bytes never read stay zero and are then compared
                    // against the header like any others.
                    if (commandResponse.CommandStatus != STATUS_CODES.STATUS_OK)
                        break;

                    var commandData = commandResponse.ResponseData;
                    Array.ConstrainedCopy(commandData, 0, readByteArray, i, commandData.Length);
                }
                // Only the first newHeader.Length bytes are compared. The extra tail of the buffer
                // is ignored.
                for (var index = 0; index < newHeader.Length; index++)
                    if (!newHeader[index].Equals(readByteArray[index]))
                        return true;

                return false;
            }
            catch (Exception ex) {
                _logger.Error($"Exception on IsInUSBMemoryAndDeviceHeaderDifferent() {ex.Message}.{Environment.NewLine}{ex.StackTrace}");
                return false;
            }

        }
        /// <summary>
        ///     Configures MX analog device
        /// </summary>
        /// <param name="commandList">List of commands to configure the device</param>
        private void ConfigureMXAnalog(
            List<Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> commandList)
        {
            // For analog models, this first clears the compatible sensor lists. It then handles
            // each configurable non-battery channel whose configured sensor ID is valid, sending
            // its compatible sensors, SI and US LCD units, and low and high conversion factors.
            // When such a channel is logging on an interchangeable port, it also sends the
            // transfer coefficients.
            if (OnsetDevice.Properties.ModelNumber.Value.IsAnalogLogger()) {
                // This writes the Logging Calibration file for MX Analogs
                _logger.Debug($"ConfigureMXAnalog: Started");

                commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new CommandCLRCOMPASID(_logger),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                foreach (var channel in from c in OnsetDevice.Properties.Channels
                                        select c.Value)
                {
                    var portId = OnsetDevice.Properties.SensorPort(channel).Value;
                    // The spec comes from the channel's configured sensor ID, not from
                    // channel.SensorSpec, so the battery check and the SID test follow the
                    // configured sensor.
                    var sensorSpec = SensorSpec.BySID(channel.ConfiguredSensorId);
                    if (sensorSpec.SensorType != SensorType.Battery && channel.IsConfigurable && UtilityMethods.IsValidSensor(channel.ConfiguredSensorId))
                    {
                        commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandSETCOMPASID(_logger, channel.Ordinal - 1,
                                UtilityMethods.CompatibleSensorList(channel.ConfiguredSensorId)),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                        var lcdSiUnits = "";
                        var lcdUsUnits = "";
                        // A custom unit is shown only when the port is interchangeable, the
                        // channel uses custom scaling and the sensor allows it. Otherwise the
                        // unit's LCD strings are used, except that SID 143 forces mA for both
                        // systems.
                        if (portId.IsInterchangeable && channel.IsCustomScaling && sensorSpec.AllowsCustomScaling)
                            lcdSiUnits = lcdUsUnits = channel.CustomUnit;
                        else {
                            lcdSiUnits = channel.Unit.LCDSIUnit;
                            lcdUsUnits = channel.Unit.LCDUSUnit;
                            if (sensorSpec.SID == 143) {
                                lcdSiUnits = lcdUsUnits = "mA";
                            }    
                        }
                   
                        commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandSETLCDUNITS(_logger, channel.Ordinal - 1, lcdSiUnits),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                        commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandSETLCDUNITSUS(_logger, channel.Ordinal - 1, lcdUsUnits),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                        // Conversion factors go out as two commands per channel: the low factor
                        // with selector 0 and the high factor with selector 1.
                        commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandSETCONVERPARAM(_logger, channel.Ordinal - 1,
                                sensorSpec.Unit.LowConversionFactor, 0),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                        commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandSETCONVERPARAM(_logger, channel.Ordinal - 1,
                                sensorSpec.Unit.HighConversionFactor, 1),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

                        if (portId.IsInterchangeable && channel.IsLoggingEnabled) {
                            var index = 0;
                            // The transfer object is cast with as. A channel whose Xfer is not an
                            // AnalogSensorXFer gives null, and the foreach throws into the outer
                            // catch.
                            var xfer = channel.Xfer as Sensors.Xfer.AnalogSensorXFer;
                            // Forward coefficients are numbered from 0 with direction 0 and the
                            // channel spec's real-alarm flag. Reverse coefficients, when present,
                            // restart numbering at 0 with direction 1 and the flag true. Example:
                            // three forward and two reverse coefficients give indexes 0, 1, 2,
                            // then 0, 1.
                            foreach (var coefficient in xfer.ForwardCoeffients) {
                                commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                    new CommandSETXFERPARAM(_logger, sensorSpec.SID, channel.Ordinal - 1,
                                        xfer.TransferType, channel.ChannelSpec.IsAlarmsUseReal, 0, coefficient, index),
                                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                                index++;
                            }

                            if (xfer.ReverseCoeffients != null) {
                                index = 0;

                                foreach (var coefficient in xfer.ReverseCoeffients) {
                                    commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS
                                    >(
                                        new CommandSETXFERPARAM(_logger, sensorSpec.SID, channel.Ordinal - 1,
                                            xfer.TransferType,
                                            true, 1, coefficient, index),
                                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                                    index++;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts an altitude to a compensation value
        /// </summary>
        /// <param name="altitude"></param>
        /// <returns></returns>
        private int AltitudeToCompensation(double altitude)
        {
            // Evaluates the quadratic on altitude in feet and truncates toward zero. Example: 0 ft
            // gives 8226, and 328.084 ft gives about 8309.24, so 8309.
            var x2 = 1.33856994e-5;
            var x = 0.248236975;
            var b = 8226.35872;
            //% elevation_factor = 1.33856994e-5 * ( altitude_in_feet ^ 2 ) + 0.248236975 * altitude_in_feet + 8226.35872
            var comp = (int)(x2 * altitude * altitude + x * altitude + b);

            return comp;
        }

        /// <summary>
        ///     Updates the device with configuration progress status
        /// </summary>
        /// <param name="commandName">Name of the command</param>
        /// <param name="progressState">Progress state</param>
        /// <param name="returnedStatus">Configure return status</param>
        /// <param name="headerState">Header state</param>
        /// <param name="progressError">Pogress error</param>
        /// <param name="exceptionMessage">Exception message</param>
        /// <returns>Configuration progress status</returns>
        private ConfigurationProgressStatus NotifyConfigurationStatus(string commandName,
            ConfigurationProgressStatus.PROGRESS_STATE progressState,
            ConfigurationProgressStatus.CONFIGURE_STATUS returnedStatus, HeaderState headerState,
            ConfigurationProgressStatus.PROGRESS_ERROR progressError = ConfigurationProgressStatus.PROGRESS_ERROR.NONE
            , string exceptionMessage = "")
        {
            // Reorders its arguments into the main overload with percentage 0. Call sites pick
            // this overload by passing the header state before the progress error.
            _logger.Debug($"ConfigureDevice: Command " + commandName);
            return NotifyConfigurationStatus(commandName, progressState, returnedStatus, progressError, headerState,
                0, exceptionMessage);
        }

        /// <summary>
        ///     Notifies configuration by updating the progress state, progress percentage, configure state and header state
        /// </summary>
        /// <param name="commandName">Name of the command</param>
        /// <param name="progressState">Progress state</param>
        /// <param name="headerState">Header state</param>
        /// <param name="progressPercentage">Progress percentage</param>
        /// <returns>Configuration progress status</returns>
        private ConfigurationProgressStatus NotifyConfigurationStatus(string commandName,
            ConfigurationProgressStatus.PROGRESS_STATE progressState, HeaderState headerState,
            float progressPercentage = 0)
        {
            // Used for per-command progress. It always reports COMMAND_COMPLETE with no error.
            _logger.Debug($"ConfigureDevice: Command " + commandName);
            return NotifyConfigurationStatus(commandName, progressState,
                ConfigurationProgressStatus.CONFIGURE_STATUS.COMMAND_COMPLETE,
                ConfigurationProgressStatus.PROGRESS_ERROR.NONE, headerState, progressPercentage);
        }

        /// <summary>
        ///     Updates the device with configuration progress status
        /// </summary>
        /// <param name="commandName">Name of the command</param>
        /// <param name="progressState">Progress state</param>
        /// <param name="returnedStatus">Configure return status</param>
        /// <param name="headerState">Header state</param>
        /// <param name="progressError">Progress error</param>
        /// <param name="progressPercentage">Progress percentage</param>
        /// <param name="exceptionMessage"></param>
        /// <returns>Configuration progress status</returns>
        private ConfigurationProgressStatus NotifyConfigurationStatus(string commandName,
            ConfigurationProgressStatus.PROGRESS_STATE progressState,
            ConfigurationProgressStatus.CONFIGURE_STATUS returnedStatus,
            ConfigurationProgressStatus.PROGRESS_ERROR progressError,
            HeaderState headerState, float progressPercentage = 0, string exceptionMessage = "")
        {
            // Every overload ends here. It sets the device's HeaderState, overwrites the fields of
            // the shared status object, publishes that same object and returns it, so the object a
            // caller receives keeps changing with later notifications.
            _logger.Debug(
                $"ConfigureDevice: Command {commandName}, Progress State {progressState}, Process Percentage {progressPercentage}, Configure State {returnedStatus} ");
            OnsetDevice.HeaderState = headerState;
            _configurationStatus.CommandName = commandName;
            _configurationStatus.ProgressState = progressState;
            _configurationStatus.ProgressError = progressError;
            _configurationStatus.ConfigureState = returnedStatus;
            _configurationStatus.ExceptionMessage = exceptionMessage;
            _configurationStatus.ProgressPercentage = progressPercentage;
            Messenger.Current.Publish(_configurationStatus);
            return _configurationStatus;
        }




        /// <summary>
        ///     Configures burst mode
        /// </summary>
        /// <param name="intervalValue">Int type interval value</param>
        /// <param name="commandList">List of commands for configuring the device</param>
        private void HandleBurstMode(int intervalValue,
            List<Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> commandList)
        {
            // Burst mode turns the audible chirp off and makes the burst interval the sample
            // period. Each configurable channel that logs, or is derived, gets its enabled low and
            // high limits and a type-2 trigger, and the list ends with ALARMBUTTON 0.
            _logger.Debug($"HandleBurstMode: Started");

            commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                new CommandALARMCHIRP(_logger,
                    UtilityMethods.GetAlarmChirpProperties(false)),
                ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

            // The burst interval's TotalSeconds is turned into text and parsed as Int16. A whole
            // number such as 30 works, while a fractional value such as 1.5 throws FormatException
            // into the outer catch.
            if (OnsetDevice.Properties.BurstLoggingInterval != null)
                commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new CommandSETSAMP(_logger,
                        Int16.Parse(OnsetDevice.Properties.BurstLoggingInterval.Value.TotalSeconds.ToString())),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));

            foreach (var channel in from c in OnsetDevice.Properties.Channels
                                    select c.Value)
            {
                if (channel.IsConfigurable)
                    if ((channel.IsLoggingEnabled && channel.ChannelEnabled) || channel.IsDerived)
                    {
                        var ordinal = (byte)(channel.Ordinal - 1);
                        if (channel.LowAlarmEnabled) {
                            // Channels whose alarms use real values send a float limit. The others
                            // convert the real limit to a raw value through the channel's transfer
                            // object and send that instead.
                            if (channel.ChannelSpec.IsAlarmsUseReal)
                            {
                                var target = (float) channel.LowAlarm.Value;
                                // On IsMX2001 models, sensor 42 takes its limit from
                                // PressureAlarmValue, using the alarm delta, water density and
                                // calculated reference water level instead of the stored alarm
                                // value.
                                if (channel.ConfiguredSensorId == 42 && UtilityMethods.IsMX2001(OnsetDevice.Properties.ModelNumber.Value))
                                    target = (float)LoggerUtilities.PressureAlarmValue(channel.LowAlarmDelta.Value, OnsetDevice.Properties.WaterDensity.Value, OnsetDevice.Properties.CalculatedReferenceWaterLevel.Value);

                                // MBus and MX20-series loggers convert absolute, barometric and
                                // differential pressure limits to US units before sending.
                                if (OnsetDevice.IsMBusLogger() || OnsetDevice.Properties.ModelNumber.Value.IsMX20Series()) {
                                    if (channel.SensorSpec.SensorType.IsEqualsToAny(SensorType.AbsolutePressure, SensorType.BarometricPressure, SensorType.DifferentialPressure)) {
                                        target = (float)Units.Pressure.ToUS(target, true);
                                    }
                                }    

                                commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                    new CommandSETREALLIMIT(_logger, 26/* low alarm command */, ordinal,
                                        target),
                                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                            }
                            else
                            {
                                var target =
                                    channel.Xfer.DataRealToRaw(channel.LowAlarm.Value);
                                commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                    new CommandSETRAWLIMIT(_logger, 23/* raw low limit */, ordinal,
                                        target),
                                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                            }
                        }

                    if (channel.HighAlarmEnabled) {
                        if (channel.ChannelSpec.IsAlarmsUseReal)
                        {
                            var target = (float) channel.HighAlarm.Value;

                            if (channel.ConfiguredSensorId == 42 && UtilityMethods.IsMX2001(OnsetDevice.Properties.ModelNumber.Value))
                                target = (float)LoggerUtilities.PressureAlarmValue(channel.HighAlarmDelta.Value, OnsetDevice.Properties.WaterDensity.Value, OnsetDevice.Properties.CalculatedReferenceWaterLevel.Value);

                            if (OnsetDevice.IsMBusLogger() || OnsetDevice.Properties.ModelNumber.Value.IsMX20Series()) {
                                if (channel.SensorSpec.SensorType.IsEqualsToAny(SensorType.AbsolutePressure, SensorType.BarometricPressure, SensorType.DifferentialPressure)) {
                                    target = (float)Units.Pressure.ToUS(target, true);
                                }
                            }    

                            commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                new CommandSETREALLIMIT(_logger, 27/* high alarm command */, ordinal,
                                    target),
                                ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                        }
                        else
                        {
                            var target =
                                channel.Xfer.DataRealToRaw(channel.HighAlarm.Value);
                            commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                new CommandSETRAWLIMIT(_logger, 24/* raw high limit */, ordinal,
                                    target),
                                ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                        }
                    }

                // One trigger per channel with either alarm enabled, using type 2 and the interval
                // the caller worked out.
                if (channel.LowAlarmEnabled || channel.HighAlarmEnabled) {
                        commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandSETTRIGGER(_logger, 2, intervalValue, channel),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                    }
                    }
            }

            commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                new CommandALARMBUTTON(_logger, 0), ConfigurationProgressStatus.CONFIGURE_STATUS
                    .SENDING_COMMANDS));
        }

        /// <summary>
        ///     Configures the mode for the alarms
        /// </summary>
        /// <param name="intervalValue">Interval value in int type</param>
        /// <param name="commandList">List of commands</param>
        private void HandleAlarmMode(int intervalValue,
            List<Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> commandList)
        {
            // Sends the same low and high limits as burst mode, then type-1 triggers, optional
            // per-channel chirp settings and the visual alarm setting. After the channel loop, one
            // chirp command follows when the device does not allow per-channel audible alarms.
            _logger.Debug($"HandleAlarmMode: Started");

            // Becomes true when any channel has an alarm enabled. It gates the single audible
            // alarm sent at the end.
            var hasAlarm = false;
            if (OnsetDevice.Properties.LoggingModeAlarmMode != null &&
                OnsetDevice.Properties.LoggingModeAlarmMode.Value)
            {
                foreach (var channel in from c in OnsetDevice.Properties.Channels
                                        select c.Value)
                {
                    if (channel.IsConfigurable)
                        if ((channel.IsLoggingEnabled && channel.ChannelEnabled) || channel.IsDerived)
                        {
                            var ordinal = (byte)(channel.Ordinal - 1);
                            if (channel.LowAlarmEnabled) {
                                if (channel.ChannelSpec.IsAlarmsUseReal)
                                {
                                    var target = (float) channel.LowAlarm.Value;

                                    if (channel.ConfiguredSensorId == 42 && UtilityMethods.IsMX2001(OnsetDevice.Properties.ModelNumber.Value))
                                        target = (float)LoggerUtilities.PressureAlarmValue(channel.LowAlarmDelta.Value, OnsetDevice.Properties.WaterDensity.Value, OnsetDevice.Properties.CalculatedReferenceWaterLevel.Value);

                                    if (OnsetDevice.IsMBusLogger() || OnsetDevice.Properties.ModelNumber.Value.IsMX20Series()) {
                                        if (channel.SensorSpec.SensorType.IsEqualsToAny(SensorType.AbsolutePressure, SensorType.BarometricPressure, SensorType.DifferentialPressure)) {
                                            target = (float)Units.Pressure.ToUS(target, true);
                                        }
                                    }                                    

                                    commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                        new CommandSETREALLIMIT(_logger, 26/* low alarm command */, ordinal,
                                            target),
                                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                                }
                                else
                                {
                                    var target =
                                        channel.Xfer.DataRealToRaw(channel.LowAlarm
                                            .Value);
                                    commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                        new CommandSETRAWLIMIT(_logger, 23/* raw low limit */, ordinal,
                                            target),
                                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                                }
                            }

            if (channel.HighAlarmEnabled) {
                                if (channel.ChannelSpec.IsAlarmsUseReal)
                                {
                                    var target = (float) channel.HighAlarm.Value;

                                    if (channel.ConfiguredSensorId == 42 && UtilityMethods.IsMX2001(OnsetDevice.Properties.ModelNumber.Value))
                                        target = (float)LoggerUtilities.PressureAlarmValue(channel.HighAlarmDelta.Value, OnsetDevice.Properties.WaterDensity.Value, OnsetDevice.Properties.CalculatedReferenceWaterLevel.Value);

                                    if (OnsetDevice.IsMBusLogger() || OnsetDevice.Properties.ModelNumber.Value.IsMX20Series()) {
                                        if (channel.SensorSpec.SensorType.IsEqualsToAny(SensorType.AbsolutePressure, SensorType.BarometricPressure, SensorType.DifferentialPressure)) {
                                            target = (float)Units.Pressure.ToUS(target, true);
                                        }
                                    }                                    

                                    commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                        new CommandSETREALLIMIT(_logger, 27/* high alarm command */, ordinal,
                                            target),
                                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                                }
                                else
                                {
                                    var target =
                                        channel.Xfer.DataRealToRaw(channel.HighAlarm.Value);
                                    commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                        new CommandSETRAWLIMIT(_logger, 24/* raw high limit */, ordinal,
                                            target),
                                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                                }
                            }

                            if (channel.LowAlarmEnabled || channel.HighAlarmEnabled) {
                                hasAlarm = true;

                                // Independent alarm times for low and high alarms
                                if (OnsetDevice.Properties.SupportsIndependentAlarms.Value) {
                                    if (channel.LowAlarmEnabled) {
                                        commandList.Add(
                                            new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                                new CommandSETTRIGGER(_logger, 1, intervalValue, channel, false),
                                                ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                                    }

                                    if (channel.HighAlarmEnabled) {
                                        commandList.Add(
                                            new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                                new CommandSETTRIGGER(_logger, 1, intervalValue, channel, true),
                                                ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                                    }
                                }
                    else {
                        // Otherwise one trigger per channel. A LockoutType of 1 sets its interval
                        // to 15 instead of the logging interval. Example: LockoutType 1 with a
                        // 600-second interval sends 15.
                        var lockoutOnButtonPush = 0;
                        if(OnsetDevice["LockoutType"] != null) {
                            lockoutOnButtonPush = byte.Parse(OnsetDevice["LockoutType"].ToString());
                    }
                        var intervalToUse = lockoutOnButtonPush == 1 ? 15 : intervalValue;
                        commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new CommandSETTRIGGER(_logger, 1, intervalToUse, channel),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                                }
                            }

                            // AllowsMultiChannelAudibleAlarm is read by a direct cast, so it must
                            // exist as a boolean property. When it is true, each qualifying
                            // channel sends its own audible flag and the single chirp at the end
                            // is skipped.
                            if (((IDeviceProperty<bool>)OnsetDevice["AllowsMultiChannelAudibleAlarm"]).Value)
                                commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                                    new CommandALARMCHIRPCHANNEL(_logger,
                                        CommandALARMCHIRPCHANNEL.CommandAction.Configure,
                                        channel.IsAudibleAlarmEnabled,
                                        ordinal),
                                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
                        }
                }

                // MaintainVisualAlarm is parsed as a byte and sent only when it exists.
                if (OnsetDevice["MaintainVisualAlarm"] != null)
                    commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                        new CommandALARMBUTTON(_logger,
                            byte.Parse(OnsetDevice["MaintainVisualAlarm"].ToString())),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
            }

            if (!((IDeviceProperty<bool>)OnsetDevice["AllowsMultiChannelAudibleAlarm"]).Value)
            {
                var audibleAlarm = false;
                if (OnsetDevice["AudibleAlarms"] != null)
                    audibleAlarm = ((IDeviceProperty<bool>)OnsetDevice["AudibleAlarms"]).Value & hasAlarm;
                commandList.Add(new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new CommandALARMCHIRP(_logger,
                        UtilityMethods.GetAlarmChirpProperties(audibleAlarm)),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS));
            }
        }

        /// <summary>
        /// Disables logging on channels the device cannot log
        /// </summary>
        private void HandleExceptions()
        {
            // Model 9472 turns off logging on every channel with SID 64 by replacing it with a
            // modified clone. Analog loggers turn off logging on non-battery channels whose
            // configured sensor ID is 254 by changing the channel in place.
            if (OnsetDevice.Properties.ModelNumber.Value == 9472) {
                foreach (var channel in OnsetDevice.Properties.Channels.Select(c => c.Value).ToList())
                    if (channel.SensorSpec.SID == 64)
                    {
                        var clone = (Channel)channel.Clone();
                        clone.IsLoggingEnabled = false;
                        OnsetDevice.Properties.ChannelBy(clone.ChannelId).Value = clone;
                    }
            }
            else if (OnsetDevice.IsAnalogLogger()) {
                foreach (var channel in OnsetDevice.Properties.Channels.Select(c => c.Value).ToList())
                    if (channel.SensorSpec.SensorType != SensorType.Battery)
                        if (channel.ConfiguredSensorId == 254)
                            ((Channel) channel).IsLoggingEnabled = false;
            }
        }

        /// <summary>
        /// Launches a shuttle over USB. It pauses the background tasks, deletes written banks if
        /// any, sets the clock and records start-time properties in the configuration zone. It then
        /// builds a header and writes it four bytes at a time from address 0, resets the page
        /// mapping, sets the clock again and commits a valid header state. Write and delete
        /// failures are only logged, exceptions become COMMAND_FAILED, and the background tasks
        /// restart on every exit.
        /// </summary>
        public async Task<ConfigurationProgressStatus> LaunchShuttle(ILogger logger, Device onsetDevice, int shuttleWrittenBanks)
        {
            try {

                OnsetDevice = onsetDevice;
                _configurationStatus.OnsetDevice = onsetDevice;
                _configurationStatus.ProgressState = ConfigurationProgressStatus.PROGRESS_STATE.STARTED;
                _configurationStatus.ProgressError = ConfigurationProgressStatus.PROGRESS_ERROR.NONE;
                _configurationStatus.ProgressPercentage = 0;

                NotifyConfigurationStatus(String.Empty, ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC, ConfigurationProgressStatus.CONFIGURE_STATUS.STARTED,
                    ConfigurationProgressStatus.PROGRESS_ERROR.NONE, onsetDevice.HeaderState);

                if (onsetDevice.KeepAliveOperation != null) await onsetDevice.KeepAliveOperation.StopTask();
                if (onsetDevice.SensorInfoOperation != null)
                    await onsetDevice.SensorInfoOperation.StopTask();

                // Banks are deleted only when the caller reports some written. On success
                // BanksWritten is reset to 0; on failure the launch goes on.
                if(shuttleWrittenBanks > 0) {
                    NotifyConfigurationStatus(String.Empty, ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC, ConfigurationProgressStatus.CONFIGURE_STATUS.DELETE_BANKS, ConfigurationProgressStatus.PROGRESS_ERROR.NONE, onsetDevice.HeaderState);
                    var deleteShuttleCommand = new USBCommands.CommandSHUTTLEDELETEBANKS(logger);

                    var deleteCommand = await onsetDevice.ExecuteCommand(deleteShuttleCommand, CancellationToken.None);

                    if(deleteCommand.CommandStatus != STATUS_CODES.STATUS_OK) {
                        logger.Error("Shuttle Banks Deletion Failed");
                    }
                    else {
                        onsetDevice.Properties.SetValue("BanksWritten", 0);
                        logger.Debug($"Deleted {shuttleWrittenBanks} banks from the shuttle");
                    }
                }

                var myStartDate = DateTime.UtcNow;

                // The clock result is not checked here; the clock is set again just before
                // finishing.
                var set = await SetShuttleClock(logger, onsetDevice, myStartDate);

                // The zone comes from ConfigurationTimeZoneID through the time zone service, not
                // from FindSystemTimeZoneById as in the configure methods.
                var timeZone = NorsaFen.Current.GetInstance<Utilities.ITimeZoneService>().GetTimeZoneInfoById(ConfigurationTimeZoneID);
                var abbreviations = UtilityMethods.GetAbbrevationForTimeZone(ConfigurationTimeZoneID);
                var startTimeInTZ = TimeZoneInfo.ConvertTime(myStartDate, TimeZoneInfo.Utc, timeZone);
                var startTimeTZ = timeZone.IsDaylightSavingTime(startTimeInTZ) ?
                    abbreviations.dayLightSavingAbbreviation : abbreviations.standardTimeAbbreviation;
                onsetDevice.Properties.SetValue("StartTimeInTZ", startTimeInTZ);

                onsetDevice.Properties.SetValue("StartTZString", ConfigurationTimeZoneID);
                
                onsetDevice.Properties.SetValue("StartTimeTZ",
                        startTimeInTZ.ToString("MM/dd/yyyy HH:mm:ss") + " " + startTimeTZ);
                var us = new System.Globalization.CultureInfo("en-US");
                var initDate = myStartDate.ToString("g", us);
                logger.Debug("Initialization time = " + initDate);
                var calLaunchDate = myStartDate.ToString("F", us);
                logger.Debug("calLaunchDate launch time = " + calLaunchDate);

                logger.Debug("Launch time after launch-type adjustment = " + initDate);

                var offSetInSeconds = (int)timeZone.GetUtcOffset(myStartDate).TotalSeconds;
                var isInDST = timeZone.IsDaylightSavingTime(startTimeInTZ);

                // StartTime is stored as local time in the configuration zone, together with its
                // DST flag and its UTC offset in seconds. Example: 14:00 UTC in a zone at UTC+1 in
                // standard time stores 15:00, false and 3600.
                onsetDevice.Properties.SetValue("StartTime", startTimeInTZ);
                onsetDevice.Properties.SetValue("StartTZIsDST", isInDST);
                onsetDevice.Properties.SetValue("StartTZOffset", offSetInSeconds);

                var headerBuilder = TagHOBOHeaderFactory.Create(onsetDevice, null, logger);

                byte[] newHeader = null;

                try {
                    var isUSBPhoenixLogger = UtilityMethods.IsUSBPhoenixLogger(onsetDevice.Properties.ModelNumber.Value);
                    // Header construction is reported at 10 percent, and the write loop raises the
                    // figure from there.
                    NotifyConfigurationStatus(String.Empty, ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC, ConfigurationProgressStatus.CONFIGURE_STATUS.CONSTRUCTING_HEADER,
                    ConfigurationProgressStatus.PROGRESS_ERROR.NONE, onsetDevice.HeaderState, 10);

                    newHeader = headerBuilder.BuildHOBOHeader();

                    // A fixed four-byte marker replaces the first bytes of the built header before
                    // writing, so address 0 receives it with the very first write.
                    Array.Copy(new byte[] { 0x48, 0x4F, 0x42, 0x4F }, 0, newHeader, 0, 4);

                    // The LCD launch Complete is sent before the header writes here, whereas both
                    // configure paths send it last.
                    var reEnableLogging = new USBCommands.CommandLCDLAUNCH(logger, USBCommands.LaunchState.Complete, isUSBPhoenixLogger);
                    await onsetDevice.ExecuteCommand(reEnableLogging, System.Threading.CancellationToken.None);

                    var max = newHeader.Length;

                    // Writes four-byte slices from address 0. The loop runs max/4 + 1 times, and
                    // the bounds check skips any slice past the end. Example: a 512-byte header
                    // gives 129 iterations and 128 writes, the last at 508. Progress is 10 + 1.25
                    // × iLoop, reaching 95 at iLoop 68.
                    for (int iLoop = 0, iDtfp = 0, iEnd = (max / 4); iLoop <= iEnd; iLoop++, iDtfp += 4) {
                        if (iDtfp >= 0 && iDtfp + 4 <= newHeader.Length) {
                            var commandWrite = new USBCommands.CommandWRITE(logger, iDtfp, newHeader, iDtfp, 4, false);
                            var writeSet = await onsetDevice.ExecuteCommand(commandWrite, System.Threading.CancellationToken.None);
                            if(writeSet.CommandStatus == STATUS_CODES.STATUS_OK)
                                logger.Debug("Write Header Succeeded");
                            else
                                logger.Error("Write Header Failed");
                            NotifyConfigurationStatus(String.Empty, ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC, ConfigurationProgressStatus.CONFIGURE_STATUS.CONSTRUCTING_HEADER,
                            ConfigurationProgressStatus.PROGRESS_ERROR.NONE, onsetDevice.HeaderState, (float)(1.25d * iLoop + 10));
		                }
	                }
                }
                catch (APIExceptions ex) {
                    logger.Error($"{ConfigurationProgressStatus.PROGRESS_STATE.ERROR} {ConfigurationProgressStatus.CONFIGURE_STATUS.HEADER_CONSTRUCTION_FAILED}, {ConfigurationProgressStatus.PROGRESS_ERROR.EXCEPTIONCAUGHT}, {ex.Message}");
                    return NotifyConfigurationStatus(string.Empty,
                        ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                        ConfigurationProgressStatus.CONFIGURE_STATUS.HEADER_CONSTRUCTION_FAILED,
                        ConfigurationProgressStatus.PROGRESS_ERROR.EXCEPTIONCAUGHT,
                        onsetDevice.HeaderState, exceptionMessage: ex.Message);
                }

                // The header is stored in memory whether or not the individual writes succeeded.
                onsetDevice.DeviceMemory.StoreNewHeader(newHeader);

                //Reset the memory mapping so that pages will be written on next start
                var shuttleMappingCommand = new USBCommands.CommandWRITEPAGE(logger, 0);
                await onsetDevice.ExecuteCommand(shuttleMappingCommand, System.Threading.CancellationToken.None);

                NotifyConfigurationStatus(String.Empty, ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC, ConfigurationProgressStatus.CONFIGURE_STATUS.SYNCING_SHUTTLE_CLOCK,
                    ConfigurationProgressStatus.PROGRESS_ERROR.NONE, onsetDevice.HeaderState, 95);

                //We set the shuttle's clock here because the process of launching the device has
                //a slight delay and we don't want that delay to be factored into the equation.
                //Also, a launched shuttle re-syncs its internal clock to its real time clock automatically.

                var hasSetShuttleClock = await SetShuttleClock(logger, onsetDevice, DateTime.UtcNow);

                onsetDevice.Properties.SetValue("HeaderState", HeaderState.Valid);

                onsetDevice.Properties.Commit();

                Messenger.Current.Publish(
                    new HeaderStateMessage
                    {
                        State = HeaderState.Valid
                    });

                logger.Debug($"LaunchShuttle: Exiting");
                return NotifyConfigurationStatus(@"", ConfigurationProgressStatus.PROGRESS_STATE.FINISHED,
                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURATION_COMPLETED,
                    HeaderState.Valid);
            }
            catch (Exception ex) {
                // Exceptions here keep the device's current header state rather than marking it
                // corrupt. This method neither checks nor clears IsCanceled.
                return NotifyConfigurationStatus(@"", ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                    ConfigurationProgressStatus.CONFIGURE_STATUS.COMMAND_FAILED,
                    ConfigurationProgressStatus.PROGRESS_ERROR.EXCEPTIONCAUGHT, onsetDevice.HeaderState, exceptionMessage: ex.Message);
            }
            finally {
                //the finally block executes whether the function returns early or hits an exception. It does  not execute in a panic / assertion fail.
                //the finally block starts the keep alive operation whether the operation was successful or not
                Task.Run(async () => {
                    if (onsetDevice.KeepAliveOperation != null) await onsetDevice.KeepAliveOperation.StartTask();
                    if (onsetDevice.SensorInfoOperation != null)
                        await onsetDevice.SensorInfoOperation.StartTask();
                });
            }
        }



        /// <summary>
        /// Sets the shuttle clock through a six-byte USB SETBITS command holding year minus 2000,
        /// month, day, hour, minute and second. newTime is first converted to the GMT zone, and
        /// each field goes through SetCalBCDValue. Callers pass a UTC time. Returns true only when
        /// the response status is OK.
        /// </summary>
        public async Task<bool> SetShuttleClock(ILogger logger, Device onsetDevice, DateTime newTime)
        {
            //As the interface doesn't really allow any other time zone but GMT to be selected, it is not directly part of the HeaderDTO.
            var gMtZone = TimeZoneInfo.FindSystemTimeZoneById("GMT");
            var gmtTime = TimeZoneInfo.ConvertTime(newTime, gMtZone);

            var bNewTime = new byte[6];
            bNewTime[0] = UtilityMethods.SetCalBCDValue(gmtTime.Year - 2000);
            bNewTime[1] = UtilityMethods.SetCalBCDValue(gmtTime.Month);
            bNewTime[2] = UtilityMethods.SetCalBCDValue(gmtTime.Day);
            bNewTime[3] = UtilityMethods.SetCalBCDValue(gmtTime.Hour);
            bNewTime[4] = UtilityMethods.SetCalBCDValue(gmtTime.Minute);
            bNewTime[5] = UtilityMethods.SetCalBCDValue(gmtTime.Second);

            var setShuttleClock = new USBCommands.CommandSETBITS(logger, bNewTime, false);
            var writeResult =
                await onsetDevice.ExecuteCommand(setShuttleClock, CancellationToken.None);
            return writeResult.CommandStatus == STATUS_CODES.STATUS_OK;
        }

        /// <summary>
        ///     Get List of command used for the configuration of device.
        /// </summary>
        /// <returns>Commands</returns>
        private List<Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> GetUSBPhoenixCommandList()
        {
            // Builds the Phoenix configuration commands and also joins their raw bytes into the
            // RelaunchCommands property, which is committed before returning. One pass over the
            // channels in ordinal order collects the enable mask, UX90 channel types and ports,
            // per-port bit sizes, and the LCD and calibration values. The commands then follow in
            // a fixed order, some only for particular models.
            List<Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> commandsList = new();
            List<byte[]> commandsListByte = new();
            byte index = 0;
            byte portNumber = 0;
            var portList = new List<byte>();
            byte channelFlag = 0;
            var sampleOption = 0;
            short flagSetter = 0;
            short enabledChannels = 0;
            var holder = -1;
            short shockThreshold = 0;
            byte[] UX90SensorIDs = new byte[7];
            byte lengthBitSize = 0;
            var sensorCommandOptions = "";
            var portCalibrationBytes = new byte[6];
            var portCalibrationBytes2 = new byte[6];
            LorraVex.Abstractions.Sensors.UX90ChannelType channelType = LorraVex.Abstractions.Sensors.UX90ChannelType.State;
            
            foreach (var channel in
                        OnsetDevice.Properties.Channels.GetOrderedChannelsByOrdinal()) { 
                // holder counts non-derived channels starting from −1, so the first non-derived
                // channel is bit 0 of enabledChannels. Only channels that are enabled, logging and
                // non-derived set a bit. Example: ordinals 1 to 3 with 1 and 3 logging give 0b101
                // = 5.
                if (!channel.IsDerived) {
                    holder++;
                }
                if (channel.ChannelEnabled && channel.IsLoggingEnabled && !channel.IsDerived) {
                    flagSetter = 0;
                    flagSetter = (short)(((flagSetter | 0x01) << holder));
                    enabledChannels |= flagSetter;

                    // For UX90 channels, the channel type is recorded at slot Ordinal−1 of the
                    // seven SETSENS bytes, and the port index is added to the list used for
                    // SETLCDSCALE.
                    if (channel is UX90Channel ux90Channel) {
                        channelType = ux90Channel.UX90ChannelType;
                    UX90SensorIDs[ux90Channel.Ordinal - 1] = (byte)channelType;

                        index = (byte)(ux90Channel.Ordinal - 1);
                        portList.Add(index);
                        // portNumber, sampleOption, sensorCommandOptions, shockThreshold and
                        // channelFlag are single variables shared by all channels. Each UX90
                        // channel overwrites them, so the commands after the loop use whatever the
                        // last channel to set them left behind.
                        portNumber = 0x02;

                        lengthBitSize = (byte)ux90Channel.ChannelBitSize;
                        portCalibrationBytes[index] = lengthBitSize;

                        if (channelType == LorraVex.Abstractions.Sensors.UX90ChannelType.State
                            || channelType == LorraVex.Abstractions.Sensors.UX90ChannelType.Runtime) {
                            // State and runtime channels send their LCD mode as the option byte,
                            // with a gain of 1.0 sent as its float bit pattern, 1065353216. Event
                            // channels send EventValue and pulse channels send LCDScale, each
                            // reinterpreted as the 32-bit pattern of the float.
                            portNumber = (byte)ux90Channel.LCDTouMode.Value; //LCD Options for State
                            sampleOption = BitConverter.SingleToInt32Bits(1.0f); //LCD Gain

                            // Any calibration other than Disabled is mapped to a threshold level
                            // by GetCalibrationLevel and sets channelFlag to 1 for SETTHRESHOLD.
                            if (ux90Channel.CalibrationOption != (int)CalibrationType.Disabled) {
                                shockThreshold =
                                    GetCalibrationLevel(ux90Channel.CalibrationOption, OnsetDevice.Properties.ModelNumber.Value);
                                channelFlag = 1;
                            }
                        }
                        else if (channelType == LorraVex.Abstractions.Sensors.UX90ChannelType.Event) {
                            sampleOption = BitConverter.SingleToInt32Bits(ux90Channel.EventValue);
                        }
                        else if (channelType == LorraVex.Abstractions.Sensors.UX90ChannelType.Pulse) {
                            sampleOption = BitConverter.SingleToInt32Bits(ux90Channel.LCDScale);
                        }

                        sensorCommandOptions = ux90Channel.LCDUnit;
                    }
                    else {
                        // Non-UX90 channels only store their data bit size: ordinals 1 to 6 go
                        // into portCalibrationBytes, and later ordinals go into the second array
                        // at index Ordinal−7.
                        index = (byte)(channel.Ordinal - 1);

                        if (channel.Ordinal <= 6) {
                            portCalibrationBytes[index] = channel.ChannelSpec.DataBitSize;
                        }
                        else {
                            portCalibrationBytes2[index - 6] = channel.ChannelSpec.DataBitSize;
                        }
                    }
                }
            }

            var commandSETCHAN = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandSETCHAN(_logger, enabledChannels, true),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

            commandsList.Add(commandSETCHAN);
            commandsListByte.Add(commandSETCHAN.Item1.CommandBytes);

            //READ BYTE 18 in 'SetSens' command. III here for 3 sensors
            var commandSetSense = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandSETSENS(_logger, UX90SensorIDs, true),
                ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

            commandsList.Add(commandSetSense);
            commandsListByte.Add(commandSetSense.Item1.CommandBytes);

            // Wrap, StealthMode and StopType.ButtonOption are read through the string indexer and
            // parsed as booleans. Each must exist with a true or false value, or the exception
            // ends the configure run.
            var wrapByte = bool.Parse(OnsetDevice["Wrap"].ToString()) ? (byte)1 : (byte)0;
            var commandWrap = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandWRAP(_logger, wrapByte, true),
                ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

            commandsList.Add(commandWrap);
            commandsListByte.Add(commandWrap.Item1.CommandBytes);

            var commandSetBits = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandSETBITS(_logger, portCalibrationBytes, true),
                ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

            commandsList.Add(commandSetBits);
            commandsListByte.Add(commandSetBits.Item1.CommandBytes);

            var stopOnButtonPush = bool.Parse(OnsetDevice["StopType.ButtonOption"].ToString()) ? (byte)1 : (byte)0;
            var commandStopButton = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandSTOPBTN(_logger, stopOnButtonPush, true),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

            commandsList.Add(commandStopButton);
            commandsListByte.Add(commandStopButton.Item1.CommandBytes);

            // Model 4102 adds RESTARTBTN here and, further down, SETLOGGINGOPTIONS with the
            // statistics of each logging UX120 channel.
            if (OnsetDevice.Properties.ModelNumber.Value.Equals((short)4102)) {
                var buttonRestart = OnsetDevice.Properties.RestartOnButtonPush.Value ? (byte)1 : (byte)0;
                var commandRestarbtn = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandRESTARTBTN(_logger, buttonRestart, true),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

                commandsList.Add(commandRestarbtn);
                commandsListByte.Add(commandRestarbtn.Item1.CommandBytes);
            }

            var stealthModeOn =
                bool.Parse(OnsetDevice["StealthMode"].ToString()) ? (byte)1 : (byte)0;
            
            var commandSetStealthMode = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandSETSTLH(_logger, stealthModeOn, true),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

            commandsList.Add(commandSetStealthMode);
            commandsListByte.Add(commandSetStealthMode.Item1.CommandBytes);

            var stopSeconds = 0u;
            if (OnsetDevice["StopTime"] != null)
                stopSeconds = uint.Parse(OnsetDevice["StopTime"].ToString());

            var commandSetStop = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandSETSTOP(_logger, stopSeconds, true),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

            commandsList.Add(commandSetStop);
            commandsListByte.Add(commandSetStop.Item1.CommandBytes);

            // Models 4359 and 4391 send SETLCKO with LockoutTime and LockoutMap, and models 4099
            // and 4131 send LOCKOUT with LockoutTime32 and 1. Missing properties count as 0, and
            // other models send no lockout.
            if (UtilityMethods.IsEqualsToAny(OnsetDevice.Properties.ModelNumber.Value, new short[] { 4359, 4391 })) {
                var lockOutTime = (OnsetDevice["LockoutTime"] != null) ? uint.Parse(OnsetDevice["LockoutTime"].ToString()) : 0;
                var lockoutMap = (OnsetDevice["LockoutMap"] != null) ? uint.Parse(OnsetDevice["LockoutMap"].ToString()) : 0;
                var commandSetLockout = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandSETLCKO(_logger, (int)lockOutTime, (int)lockoutMap, true),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

                commandsList.Add(commandSetLockout);
                commandsListByte.Add(commandSetLockout.Item1.CommandBytes);
            }
            else if (UtilityMethods.IsEqualsToAny(OnsetDevice.Properties.ModelNumber.Value, new short[] { 4099, 4131 })) {
                var lockoutTime32 = (OnsetDevice["LockoutTime32"] != null) ? (int)uint.Parse(OnsetDevice["LockoutTime32"].ToString()) : 0;
                var commandSetLockout = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandLOCKOUT(lockoutTime32, 1, _logger),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

                commandsList.Add(commandSetLockout);
                commandsListByte.Add(commandSetLockout.Item1.CommandBytes);
            }

            if (OnsetDevice.Properties.ModelNumber.Value.Equals((short)4102)) {
                foreach (var channel in
                        OnsetDevice.Properties.Channels.GetOrderedChannelsByOrdinal()) {
                    if (channel.IsLoggingEnabled) {
                        if (channel is UX120Channel analogChannel) {
                            var commandSetLoggingOptions = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                            new USBCommands.CommandSETLOGGINGOPTIONS(_logger, (byte)(channel.Ordinal - 1), analogChannel.Statistics, true),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

                            commandsList.Add(commandSetLoggingOptions);
                            commandsListByte.Add(commandSetLoggingOptions.Item1.CommandBytes);
                        }
                    }
                }
            }

            // One SETLCDSCALE per UX90 port collected above, in channel order.
            foreach (var port in portList) {
                var commandSetLcdScale = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandSETLCDSCALE(_logger, port, portNumber, sampleOption, true),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

                commandsList.Add(commandSetLcdScale);
                commandsListByte.Add(commandSetLcdScale.Item1.CommandBytes);
            }

            // index holds the port of the last enabled, logging, non-derived channel processed.
            // SETLCDUNITS for models 4359 and 4391 is sent only when that port is 1, and it uses
            // the LCD unit left by the last UX90 channel.
            if (index == 1 && UtilityMethods.IsEqualsToAny(OnsetDevice.Properties.ModelNumber.Value, new short[] { 4359, 4391 })) {
                var port = index;
                var commandSetLcdUnits = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandSETLCDUNITS(_logger, port, sensorCommandOptions, true),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

                commandsList.Add(commandSetLcdUnits);
                commandsListByte.Add(commandSetLcdUnits.Item1.CommandBytes);
            }

            // On the listed models, SETTHRESHOLD for port 0 is sent only when port 0 is in the
            // UX90 port list. channelFlag and shockThreshold stay 0 when no channel enabled
            // calibration.
            if (UtilityMethods.IsEqualsToAny(OnsetDevice.Properties.ModelNumber.Value, new short[] { 4360, 4392, 4361, 4393, 4099, 4131 }) && portList.Contains(0)) {
                var commandSetLcdThreshold = new Tuple<DeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>(
                    new USBCommands.CommandSETTHRESHOLD(_logger, 0, channelFlag, shockThreshold, true),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.SENDING_COMMANDS);

                commandsList.Add(commandSetLcdThreshold);
                commandsListByte.Add(commandSetLcdThreshold.Item1.CommandBytes);
            }

            // The command byte arrays are joined in list order into one array, stored through the
            // property's internal update, and then committed on their own.
            var relaunchCommand = commandsListByte.SelectMany(b => b).ToArray();
            ((DeviceProperty)OnsetDevice.Properties.RelaunchCommands).UpdateValueInternally(relaunchCommand, true);
            OnsetDevice.Properties.RelaunchCommands.Commit();
            return commandsList;
        }

        /// <summary>
        /// Maps a calibration option to a threshold level by model. Absolute gives 47 for models
        /// 4360, 4392, 4099 and 4131, and 614 for 4361 and 4393. Relative gives 190 and 529 for the
        /// same two groups. Any other model or option returns the option value itself. Example:
        /// Relative on model 4393 gives 529.
        /// </summary>
        private short GetCalibrationLevel(int calibrationOption, short modelNumber)
        {
            if(calibrationOption == (int)CalibrationType.Absolute) {
                return (UtilityMethods.IsEqualsToAny(modelNumber, new short[] { 4360, 4392 })) ? (short)47 :
                        (UtilityMethods.IsEqualsToAny(modelNumber, new short[] { 4361, 4393 })) ? (short)614 :
                        (UtilityMethods.IsEqualsToAny(modelNumber, new short[] { 4099, 4131 })) ? (short)47 : (short)calibrationOption;

            }
            else if(calibrationOption == (int)CalibrationType.Relative) {
                return UtilityMethods.IsEqualsToAny(modelNumber, new short[] { 4360, 4392 }) ? (short)190 :
                       UtilityMethods.IsEqualsToAny(modelNumber, new short[] { 4361, 4393 }) ? (short)529 : 
                       UtilityMethods.IsEqualsToAny(modelNumber, new short[] { 4099, 4131 }) ? (short)190 : (short)calibrationOption;
            }
            return (short)calibrationOption;
        }
    }
}
