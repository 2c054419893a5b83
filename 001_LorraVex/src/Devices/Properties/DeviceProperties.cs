/*
 * Holds all the properties of one device in a concurrent dictionary keyed by name, and exposes the
 * common ones as typed accessors over that same store. Each typed getter looks up its key through
 * the null-returning indexer and casts the entry to the expected IDeviceProperty<T>, so a missing
 * key and a key holding another value type both read as null. Each internal setter, the indexer
 * setter and Add all end in AddOrUpdate, so a write inserts a new entry or replaces the one under
 * that key. SetValue is the generic write path: it creates, replaces or updates entries and
 * refuses to touch read-only ones, while RemoveProperty also detaches a removed DeviceProperty's
 * subscription. Channel and sensor port entries have no fixed keys; they are found by their
 * PropertyValueType and read back sorted by key.
 */
namespace LorraVex.Devices.Properties
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;

    using Common.Devices.Properties;
    using Configuration;
    using HoboTalk;
    using Sensors;
    using States;

    /// <summary>
    /// Inheriting from ConcurrentDictionary makes the entries themselves the state. There are no
    /// backing fields, and every accessor below reads and writes the one dictionary, which other
    /// code can also reach by key. The class declares no constructor, so the base one with the
    /// default string comparer is used, and keys match by ordinal, case-sensitive comparison.
    /// </summary>
    internal class DeviceProperties : ConcurrentDictionary<string, IDeviceProperty>, IDeviceProperties
    {
        /// <summary>
        /// Keys built with nameof follow the property name, so renaming such a property also
        /// changes the key it reads and writes, and any code that uses the old string with the
        /// indexer or SetValue stops finding it. Properties with literal keys keep their key
        /// whatever the property is called.
        /// </summary>
        public IDeviceProperty<string> SerialNumber
        {
            // Reads null when nothing is stored under the key or when the stored entry is not an
            // IDeviceProperty<string>, so a caller has to handle null before touching Value.
            get => this.GetProperty<string>(nameof(this.SerialNumber));
            // Assigning stores the given property object as the entry and replaces whatever object
            // the key held; it does not copy a value into the old property object, and the old
            // object is not changed by this call.
            internal set => this.AddOrReplaceProperty(nameof(this.SerialNumber), value);
        }

        /// <summary>
        /// Variance never applies to value types, so this accessor matches only an
        /// IDeviceProperty&lt;short&gt;. For example, SetValue("ModelNumber", 5) infers T as int
        /// and stores an IDeviceProperty&lt;int&gt;, which this getter then reads as null; pass
        /// (short)5 to keep it readable here.
        /// </summary>
        public IDeviceProperty<short> ModelNumber
        {
            get => this.GetProperty<short>(nameof(this.ModelNumber));
            internal set => this.AddOrReplaceProperty(nameof(this.ModelNumber), value);
        }

        public IDeviceProperty<string> ModelName
        {
            get => this.GetProperty<string>(nameof(this.ModelName));
            internal set => this.AddOrReplaceProperty(nameof(this.ModelName), value);
        }

        public IDeviceProperty<string> Description
        {
            get => this.GetProperty<string>(nameof(this.Description));
            internal set => this.AddOrReplaceProperty(nameof(this.Description), value);
        }

        public IDeviceProperty<string> GroupName
        {
            get => this.GetProperty<string>(nameof(this.GroupName));
            internal set => this.AddOrReplaceProperty(nameof(this.GroupName), value);
        }

        public IDeviceProperty<string> DeviceName
        {
            get => this.GetProperty<string>(nameof(this.DeviceName));
            internal set => this.AddOrReplaceProperty(nameof(this.DeviceName), value);
        }

        /// <summary>
        /// LoggingInterval, BurstLoggingInterval and the multi-rate entry below are three
        /// independent keys; setting one of them leaves the other two as they were.
        /// </summary>
        public IDeviceProperty<TimeSpan> LoggingInterval
        {
            get => this.GetProperty<TimeSpan>(nameof(this.LoggingInterval));
            internal set => this.AddOrReplaceProperty(nameof(this.LoggingInterval), value);
        }

        /// <summary>
        /// This entry lives under "LoggingIntervals", not under the property name, so code that
        /// uses the indexer or SetValue must use that string; "MultiRateLoggingIntervals" would be
        /// a different, unrelated key.
        /// </summary>
        public IDeviceProperty<IMultiRateLoggingIntervalArray> MultiRateLoggingIntervals
        {
            get => this.GetProperty<IMultiRateLoggingIntervalArray>("LoggingIntervals");
            internal set => this.AddOrReplaceProperty("LoggingIntervals", value);
        }

        public IDeviceProperty<LoggingMode> LoggingMode
        {
            get => this.GetProperty<LoggingMode>(nameof(this.LoggingMode));
            internal set => this.AddOrReplaceProperty(nameof(this.LoggingMode), value);
        }

        /// <summary>
        /// The start options use dotted keys, but the dictionary treats them as flat strings with
        /// no nesting. Removing or replacing "StartType" leaves "StartType.AfterDelay",
        /// "StartType.OnButtonAfterDelay" and "StartType.DateTime" in place.
        /// </summary>
        public IDeviceProperty<StartType> StartType
        {
            get => this.GetProperty<StartType>("StartType");
            internal set => this.AddOrReplaceProperty("StartType", value);
        }

        public IDeviceProperty<TimeSpan> StartAfterDelay
        {
            get => this.GetProperty<TimeSpan>("StartType.AfterDelay");
            internal set => this.AddOrReplaceProperty("StartType.AfterDelay", value);
        }

        public IDeviceProperty<TimeSpan> StartOnButtonPushAfterDelay
        {
            get => this.GetProperty<TimeSpan>("StartType.OnButtonAfterDelay");
            internal set => this.AddOrReplaceProperty("StartType.OnButtonAfterDelay", value);
        }

        /// <summary>
        /// StartOnDate and StartTime are separate DateTime entries under different keys; writing
        /// one never updates the other.
        /// </summary>
        public IDeviceProperty<DateTime> StartOnDate
        {
            get => this.GetProperty<DateTime>("StartType.DateTime");
            internal set => this.AddOrReplaceProperty("StartType.DateTime", value);
        }

        public IDeviceProperty<DateTime> StartTime
        {
            get => this.GetProperty<DateTime>(nameof(this.StartTime));
            internal set => this.AddOrReplaceProperty(nameof(this.StartTime), value);
        }

        /// <summary>
        /// The stop options follow the same dotted scheme under the "StopType" prefix; this class
        /// has no accessor for a plain "StopType" key.
        /// </summary>
        public IDeviceProperty<MemoryStopType> StopOnMemoryType
        {
            get => this.GetProperty<MemoryStopType>("StopType.MemoryOption");
            internal set => this.AddOrReplaceProperty("StopType.MemoryOption", value);
        }

        public IDeviceProperty<bool> StopOnButtonPush
        {
            get => this.GetProperty<bool>("StopType.ButtonOption");
            internal set => this.AddOrReplaceProperty("StopType.ButtonOption", value);
        }

        /// <summary>
        /// "StopType.ButtonOption.AllowRestart" and the "ButtonRestart" key used by
        /// IsAllowedButtonRestart are distinct entries, and nothing in this class links their
        /// values.
        /// </summary>
        public IDeviceProperty<bool> RestartOnButtonPush
        {
            get => this.GetProperty<bool>("StopType.ButtonOption.AllowRestart");
            internal set => this.AddOrReplaceProperty("StopType.ButtonOption.AllowRestart", value);
        }

        public IDeviceProperty<TimeStopType> StopOnTimeType
        {
            get => this.GetProperty<TimeStopType>("StopType.TimeOption");
            internal set => this.AddOrReplaceProperty("StopType.TimeOption", value);
        }

        public IDeviceProperty<TimeSpan> StopOnTimeAfterDelay
        {
            get => this.GetProperty<TimeSpan>("StopType.TimeOption.After");
            internal set => this.AddOrReplaceProperty("StopType.TimeOption.After", value);
        }

        public IDeviceProperty<DateTime> StopOnTimeOnDate
        {
            get => this.GetProperty<DateTime>("StopType.TimeOption.DateTime");
            internal set => this.AddOrReplaceProperty("StopType.TimeOption.DateTime", value);
        }

        public IDeviceProperty<bool> PowerSaveBLEMode
        {
            get => this.GetProperty<bool>(nameof(this.PowerSaveBLEMode));
            internal set => this.AddOrReplaceProperty(nameof(this.PowerSaveBLEMode), value);
        }

        /// <summary>
        /// StartOfData, StartOfIndex and DataFilePointer are separate int entries; nothing in this
        /// class keeps them consistent with each other.
        /// </summary>
        public IDeviceProperty<int> StartOfData
        {
            get => this.GetProperty<int>(nameof(this.StartOfData));
            internal set => this.AddOrReplaceProperty(nameof(this.StartOfData), value);
        }

        public IDeviceProperty<int> StartOfIndex
        {
            get => this.GetProperty<int>(nameof(this.StartOfIndex));
            internal set => this.AddOrReplaceProperty(nameof(this.StartOfIndex), value);
        }

        public IDeviceProperty<int> LaunchCount
        {
            get => this.GetProperty<int>(nameof(this.LaunchCount));
            internal set => this.AddOrReplaceProperty(nameof(this.LaunchCount), value);
        }

        /// <summary>
        /// This accessor and the next three use shortened literal keys: "StartTZOffset",
        /// "StartTZIsDST", "StartTZString" and "StartTimeTZ". Those strings, not the longer
        /// property names, are what the indexer and SetValue must be given.
        /// </summary>
        public IDeviceProperty<int> StartTimezoneOffset
        {
            get => this.GetProperty<int>("StartTZOffset");
            internal set => this.AddOrReplaceProperty("StartTZOffset", value);
        }

        public IDeviceProperty<bool> StartTimezoneIsDST
        {
            get => this.GetProperty<bool>("StartTZIsDST");
            internal set => this.AddOrReplaceProperty("StartTZIsDST", value);
        }

        public IDeviceProperty<string> StartTimezoneId
        {
            get => this.GetProperty<string>("StartTZString");
            internal set => this.AddOrReplaceProperty("StartTZString", value);
        }

        public IDeviceProperty<string> StartTimeWithTimeZoneConsidered
        {
            get => this.GetProperty<string>("StartTimeTZ");
            internal set => this.AddOrReplaceProperty("StartTimeTZ", value);
        }

        public IDeviceProperty<int> DeviceSize
        {
            get => this.GetProperty<int>(nameof(this.DeviceSize));
            internal set => this.AddOrReplaceProperty(nameof(this.DeviceSize), value);
        }

        /// <summary>
        /// Stored under "DisplayMetric" rather than the property name.
        /// </summary>
        public IDeviceProperty<bool> DisplayInMetric
        {
            get => this.GetProperty<bool>("DisplayMetric");
            internal set => this.AddOrReplaceProperty("DisplayMetric", value);
        }

        public IDeviceProperty<TimeSpan> BurstLoggingInterval
        {
            get => this.GetProperty<TimeSpan>(nameof(this.BurstLoggingInterval));
            internal set => this.AddOrReplaceProperty(nameof(this.BurstLoggingInterval), value);
        }

        /// <summary>
        /// This list has no fixed key. Every entry whose PropertyValueType is SensorPort is
        /// collected, sorted by key with the default string comparer and cast with as, so an entry
        /// of that value type that is not an IDeviceProperty&lt;ISensorPort&gt; appears as a null
        /// element. Each read walks the whole dictionary and returns a new list, so adding to or
        /// removing from that list does not touch the store.
        /// </summary>
        public List<IDeviceProperty<ISensorPort>> SensorPorts =>
            this?.Where(c => c.Value.PropertyValueType.Equals(PropertyValueType.SensorPort))
                .OrderBy(c => c.Key)
                .Select(c => c.Value as IDeviceProperty<ISensorPort>)
                .ToList();

        /// <summary>
        /// Sorting is by text, not by number: keys "Channel10" and "Channel2" come out with
        /// "Channel10" first, because '1' sorts before '2'. ChannelsFor and both ChannelBy
        /// overloads search this list, so this order decides which match they return first.
        /// </summary>
        public List<IDeviceProperty<IChannel>> Channels =>
            this?.Where(c => c.Value.PropertyValueType.Equals(PropertyValueType.Channel))
                .OrderBy(c => c.Key)
                .Select(c => c.Value as IDeviceProperty<IChannel>)
                .ToList();

        public IDeviceProperty<IpHCalibrationArray> PHCalibrations
        {
            get => this.GetProperty<IpHCalibrationArray>(nameof(this.PHCalibrations));
            internal set => this.AddOrReplaceProperty(nameof(this.PHCalibrations), value);
        }

        public IDeviceProperty<IConductivityCalibrationArray> ConductivityCalibrations
        {
            get => this.GetProperty<IConductivityCalibrationArray>(nameof(this.ConductivityCalibrations));
            internal set => this.AddOrReplaceProperty(nameof(this.ConductivityCalibrations), value);
        }

        /// <summary>
        /// IsCalibrationOld, IsCalibrated, IsCalibrationFactory and CalibrationValidity are each
        /// stored under their own key; writing one does not update any of the others.
        /// </summary>
        public IDeviceProperty<bool> IsCalibrationOld
        {
            get => this.GetProperty<bool>(nameof(this.IsCalibrationOld));
            internal set => this.AddOrReplaceProperty(nameof(this.IsCalibrationOld), value);
        }

        public IDeviceProperty<DeviceType> DeviceType
        {
            get => this.GetProperty<DeviceType>(nameof(this.DeviceType));
            internal set => this.AddOrReplaceProperty(nameof(this.DeviceType), value);
        }

        public IDeviceProperty<DeviceConnectionType> DeviceConnectionType
        {
            get => this.GetProperty<DeviceConnectionType>(nameof(this.DeviceConnectionType));
            internal set => this.AddOrReplaceProperty(nameof(this.DeviceConnectionType), value);
        }

        public IDeviceProperty<string> DeviceMacAddress
        {
            get => this.GetProperty<string>(nameof(this.DeviceMacAddress));
            internal set => this.AddOrReplaceProperty(nameof(this.DeviceMacAddress), value);
        }

        public IDeviceProperty<bool> IsGateway
        {
            get => this.GetProperty<bool>(nameof(this.IsGateway));
            internal set => this.AddOrReplaceProperty(nameof(this.IsGateway), value);
        }

        /// <summary>
        /// Stored under the bare key "Version", while PICFirmwareVersion uses
        /// "InterfaceFirmwareVersion". GatewayVersion, RXFirmwareVersion and
        /// RemoteSensorFirmwareVersion are further keys of their own, and two of them hold strings
        /// rather than shorts.
        /// </summary>
        public IDeviceProperty<short> RadioFirmwareVersion
        {
            get => this.GetProperty<short>("Version");
            internal set => this.AddOrReplaceProperty("Version", value);
        }

        public IDeviceProperty<short> PICFirmwareVersion
        {
            get => this.GetProperty<short>("InterfaceFirmwareVersion");
            internal set => this.AddOrReplaceProperty("InterfaceFirmwareVersion", value);
        }

        /// <summary>
        /// The key is "PresenseState", spelled like the PresenseState type; a lookup with
        /// "PresenceState" finds nothing.
        /// </summary>
        public IDeviceProperty<PresenseState> PresenceState
        {
            get => this.GetProperty<PresenseState>("PresenseState");
            internal set => this.AddOrReplaceProperty("PresenseState", value);
        }

        /// <summary>
        /// The LoggerState enum and the Is* flags that follow are separate entries; this class does
        /// not derive the flags from LoggerState or LoggerState from the flags.
        /// </summary>
        public IDeviceProperty<LoggerState> LoggerState
        {
            get => this.GetProperty<LoggerState>(nameof(this.LoggerState));
            internal set => this.AddOrReplaceProperty(nameof(this.LoggerState), value);
        }

        public IDeviceProperty<bool> IsDataLogged
        {
            get => this.GetProperty<bool>(nameof(this.IsDataLogged));
            internal set => this.AddOrReplaceProperty(nameof(this.IsDataLogged), value);
        }

        public IDeviceProperty<bool> IsLogging
        {
            get => this.GetProperty<bool>(nameof(this.IsLogging));
            internal set => this.AddOrReplaceProperty(nameof(this.IsLogging), value);
        }

        public IDeviceProperty<bool> IsJustPowered
        {
            get => this.GetProperty<bool>(nameof(this.IsJustPowered));
            internal set => this.AddOrReplaceProperty(nameof(this.IsJustPowered), value);
        }

        public IDeviceProperty<bool> IsAwaitingDelayedStart
        {
            get => this.GetProperty<bool>(nameof(this.IsAwaitingDelayedStart));
            internal set => this.AddOrReplaceProperty(nameof(this.IsAwaitingDelayedStart), value);
        }

        public IDeviceProperty<bool> IsAwaitingPushButtonStart
        {
            get => this.GetProperty<bool>(nameof(this.IsAwaitingPushButtonStart));
            internal set => this.AddOrReplaceProperty(nameof(this.IsAwaitingPushButtonStart), value);
        }

        public IDeviceProperty<bool> IsAwaitingButtonRestart
        {
            get => this.GetProperty<bool>(nameof(this.IsAwaitingButtonRestart));
            internal set => this.AddOrReplaceProperty(nameof(this.IsAwaitingButtonRestart), value);
        }

        public IDeviceProperty<bool> IsAlarmed
        {
            get => this.GetProperty<bool>(nameof(this.IsAlarmed));
            internal set => this.AddOrReplaceProperty(nameof(this.IsAlarmed), value);
        }

        public IDeviceProperty<bool> IsConfigured
        {
            get => this.GetProperty<bool>(nameof(this.IsConfigured));
            internal set => this.AddOrReplaceProperty(nameof(this.IsConfigured), value);
        }

        public IDeviceProperty<bool> IsInRecoveryMode
        {
            get => this.GetProperty<bool>(nameof(this.IsInRecoveryMode));
            internal set => this.AddOrReplaceProperty(nameof(this.IsInRecoveryMode), value);
        }

        public IDeviceProperty<bool> IsStoppedWithNoRestart
        {
            get => this.GetProperty<bool>(nameof(this.IsStoppedWithNoRestart));
            internal set => this.AddOrReplaceProperty(nameof(this.IsStoppedWithNoRestart), value);
        }

        public IDeviceProperty<bool> IsPasswordLocked
        {
            get => this.GetProperty<bool>(nameof(this.IsPasswordLocked));
            internal set => this.AddOrReplaceProperty(nameof(this.IsPasswordLocked), value);
        }

        public IDeviceProperty<bool> IsNotReadOut
        {
            get => this.GetProperty<bool>(nameof(this.IsNotReadOut));
            internal set => this.AddOrReplaceProperty(nameof(this.IsNotReadOut), value);
        }

        public IDeviceProperty<bool> IsUSBPowered
        {
            get => this.GetProperty<bool>(nameof(this.IsUSBPowered));
            internal set => this.AddOrReplaceProperty(nameof(this.IsUSBPowered), value);
        }

        public IDeviceProperty<bool> IsUSBControlled
        {
            get => this.GetProperty<bool>(nameof(this.IsUSBControlled));
            internal set => this.AddOrReplaceProperty(nameof(this.IsUSBControlled), value);
        }

        public IDeviceProperty<bool> IsCalibrated
        {
            get => this.GetProperty<bool>(nameof(this.IsCalibrated));
            internal set => this.AddOrReplaceProperty(nameof(this.IsCalibrated), value);
        }

        /// <summary>
        /// Read from "NetworkType", while SelectedNetworkType uses its own name as key. Both hold
        /// GatewayNetworkType values but are separate entries.
        /// </summary>
        public IDeviceProperty<GatewayNetworkType> GatewayNetworkType
        {
            get => this.GetProperty<GatewayNetworkType>("NetworkType");
            internal set => this.AddOrReplaceProperty("NetworkType", value);
        }

        public IDeviceProperty<GatewayNetworkType> SelectedNetworkType
        {
            get => this.GetProperty<GatewayNetworkType>(nameof(this.SelectedNetworkType));
            internal set => this.AddOrReplaceProperty(nameof(this.SelectedNetworkType), value);
        }

        /// <summary>
        /// The key is "WIFIPassword"; because keys compare case-sensitively, "WiFiPassword" would
        /// be a different entry.
        /// </summary>
        public IDeviceProperty<string> WiFiPassword
        {
            get => this.GetProperty<string>("WIFIPassword");
            internal set => this.AddOrReplaceProperty("WIFIPassword", value);
        }

        /// <summary>
        /// Stored under "DHCPEnabled", without the "Is" prefix.
        /// </summary>
        public IDeviceProperty<bool> IsDHCPEnabled
        {
            get => this.GetProperty<bool>("DHCPEnabled");
            internal set => this.AddOrReplaceProperty("DHCPEnabled", value);
        }

        public IDeviceProperty<string> SSID
        {
            get => this.GetProperty<string>(nameof(this.SSID));
            internal set => this.AddOrReplaceProperty(nameof(this.SSID), value);
        }

        /// <summary>
        /// Addresses are kept as plain strings, and the setter stores the property object as given,
        /// without parsing or checking its text.
        /// </summary>
        public IDeviceProperty<string> IPAddress
        {
            get => this.GetProperty<string>(nameof(this.IPAddress));
            internal set => this.AddOrReplaceProperty(nameof(this.IPAddress), value);
        }

        public IDeviceProperty<string> RouterAddress
        {
            get => this.GetProperty<string>(nameof(this.RouterAddress));
            internal set => this.AddOrReplaceProperty(nameof(this.RouterAddress), value);
        }

        public IDeviceProperty<string> MACAddress
        {
            get => this.GetProperty<string>(nameof(this.MACAddress));
            internal set => this.AddOrReplaceProperty(nameof(this.MACAddress), value);
        }

        public IDeviceProperty<string> SubnetMask
        {
            get => this.GetProperty<string>(nameof(this.SubnetMask));
            internal set => this.AddOrReplaceProperty(nameof(this.SubnetMask), value);
        }

        public IDeviceProperty<string> DNSMask1
        {
            get => this.GetProperty<string>(nameof(this.DNSMask1));
            internal set => this.AddOrReplaceProperty(nameof(this.DNSMask1), value);
        }

        public IDeviceProperty<string> DNSMask2
        {
            get => this.GetProperty<string>(nameof(this.DNSMask2));
            internal set => this.AddOrReplaceProperty(nameof(this.DNSMask2), value);
        }

        public IDeviceProperty<string> DNSMask3
        {
            get => this.GetProperty<string>(nameof(this.DNSMask3));
            internal set => this.AddOrReplaceProperty(nameof(this.DNSMask3), value);
        }

        public IDeviceProperty<GatewayMessageCode> MessageCode
        {
            get => this.GetProperty<GatewayMessageCode>(nameof(this.MessageCode));
            internal set => this.AddOrReplaceProperty(nameof(this.MessageCode), value);
        }

        public IDeviceProperty<LoggerCalibrationValidity> CalibrationValidity
        {
            get => this.GetProperty<LoggerCalibrationValidity>(nameof(this.CalibrationValidity));
            internal set => this.AddOrReplaceProperty(nameof(this.CalibrationValidity), value);
        }

        /// <summary>
        /// The daily check pair uses the literal keys "CheckBoxEnabled" and "NumDailyChecks".
        /// </summary>
        public IDeviceProperty<bool> IsDailyCheckEnabled
        {
            get => this.GetProperty<bool>("CheckBoxEnabled");
            internal set => this.AddOrReplaceProperty("CheckBoxEnabled", value);
        }

        public IDeviceProperty<DailyCheckType> NumberOfDailyChecks
        {
            get => this.GetProperty<DailyCheckType>("NumDailyChecks");
            internal set => this.AddOrReplaceProperty("NumDailyChecks", value);
        }

        /// <summary>
        /// The ID entries here hold double. SetValue("UserID", 42) infers T as int and replaces the
        /// entry with an IDeviceProperty&lt;int&gt;, which this getter reads as null; pass 42.0 to
        /// keep the type.
        /// </summary>
        public IDeviceProperty<double> UserID
        {
            get => this.GetProperty<double>(nameof(this.UserID));
            internal set => this.AddOrReplaceProperty(nameof(this.UserID), value);
        }

        public IDeviceProperty<double> AccountID
        {
            get => this.GetProperty<double>(nameof(this.AccountID));
            internal set => this.AddOrReplaceProperty(nameof(this.AccountID), value);
        }

        public IDeviceProperty<string> ConfiguringWebserviceURL
        {
            get => this.GetProperty<string>("ConfiguringWebServiceURL");
            internal set => this.AddOrReplaceProperty("ConfiguringWebServiceURL", value);
        }

        public IDeviceProperty<double> ConfigurationID
        {
            get => this.GetProperty<double>(nameof(this.ConfigurationID));
            internal set => this.AddOrReplaceProperty(nameof(this.ConfigurationID), value);
        }

        /// <summary>
        /// IncludeLocationInEvents and SendLocation are separate flags under separate keys.
        /// </summary>
        public IDeviceProperty<bool> IncludeLocationInEvents
        {
            get => this.GetProperty<bool>(nameof(this.IncludeLocationInEvents));
            internal set => this.AddOrReplaceProperty(nameof(this.IncludeLocationInEvents), value);
        }

        public IDeviceProperty<short> LockoutTime
        {
            get => this.GetProperty<short>(nameof(this.LockoutTime));
            internal set => this.AddOrReplaceProperty(nameof(this.LockoutTime), value);
        }

        public IDeviceProperty<short> LockoutMap
        {
            get => this.GetProperty<short>(nameof(this.LockoutMap));
            internal set => this.AddOrReplaceProperty(nameof(this.LockoutMap), value);
        }

        public IDeviceProperty<List<KwhScalingAssistantModel>> KwhScalingAssistantModelList
        {
            get => this.GetProperty<List<KwhScalingAssistantModel>>(nameof(this.KwhScalingAssistantModelList));
            internal set => this.AddOrReplaceProperty(nameof(this.KwhScalingAssistantModelList), value);
        }

        public IDeviceProperty<List<PulseScalingAssistantModel>> PulseScalingAssistantModelList
        {
            get
            {
                return this.GetProperty<List<PulseScalingAssistantModel>>(nameof(this.PulseScalingAssistantModelList));
            }

            internal set => this.AddOrReplaceProperty(nameof(this.PulseScalingAssistantModelList), value);
        }

        public IDeviceProperty<double> ShipmentConfigurationID
        {
            get => this.GetProperty<double>(nameof(this.ShipmentConfigurationID));
            internal set => this.AddOrReplaceProperty(nameof(this.ShipmentConfigurationID), value);
        }

        public IDeviceProperty<bool> IsInTempConnectUser
        {
            get => this.GetProperty<bool>(nameof(this.IsInTempConnectUser));
            internal set => this.AddOrReplaceProperty(nameof(this.IsInTempConnectUser), value);
        }

        #region Dependent On Data Property Observer

        /// <summary>
        /// Entries in the two regions below are stored and read exactly like every other entry; the
        /// region names do not change how the dictionary treats them.
        /// </summary>
        public IDeviceProperty<byte[]> ChannelCalibration
        {
            get => this.GetProperty<byte[]>(nameof(this.ChannelCalibration));
            internal set => this.AddOrReplaceProperty(nameof(this.ChannelCalibration), value);
        }

        public IDeviceProperty<HeaderState> HeaderState
        {
            get => this.GetProperty<HeaderState>(nameof(this.HeaderState));
            internal set => this.AddOrReplaceProperty(nameof(this.HeaderState), value);
        }

        public IDeviceProperty<bool> IsLowBattery
        {
            get => this.GetProperty<bool>(nameof(this.IsLowBattery));
            internal set => this.AddOrReplaceProperty(nameof(this.IsLowBattery), value);
        }

        public IDeviceProperty<bool> IsAlarmChirping
        {
            get => this.GetProperty<bool>(nameof(this.IsAlarmChirping));
            internal set => this.AddOrReplaceProperty(nameof(this.IsAlarmChirping), value);
        }

        public IDeviceProperty<int> LoggersInRange
        {
            get => this.GetProperty<int>(nameof(this.LoggersInRange));
            internal set => this.AddOrReplaceProperty(nameof(this.LoggersInRange), value);
        }

        public IDeviceProperty<GatewayNetworkStatus> GatewayNetworkStatus
        {
            // Read from "NetworkStatus" rather than the property name.
            get => this.GetProperty<GatewayNetworkStatus>("NetworkStatus");
            internal set => this.AddOrReplaceProperty("NetworkStatus", value);
        }

        #endregion Dependent On Data Property Observer

        #region Real Time Property Observer

        public IDeviceProperty<ISensorReadingArray> SensorReadings
        {
            get => this.GetProperty<ISensorReadingArray>(nameof(this.SensorReadings));
            internal set => this.AddOrReplaceProperty(nameof(this.SensorReadings), value);
        }

        public IDeviceProperty<short> Rssi
        {
            get => this.GetProperty<short>(nameof(this.Rssi));
            internal set => this.AddOrReplaceProperty(nameof(this.Rssi), value);
        }

        public IDeviceProperty<double> Memory
        {
            // Stored under "MemoryStatus".
            get => this.GetProperty<double>("MemoryStatus");
            internal set => this.AddOrReplaceProperty("MemoryStatus", value);
        }

        /// <summary>
        /// Battery, BatteryPercentage and BatteryVoltageAtStart are three separate double entries;
        /// this class does not compute one from another.
        /// </summary>
        public IDeviceProperty<double> Battery
        {
            get => this.GetProperty<double>(nameof(this.Battery));
            internal set => this.AddOrReplaceProperty(nameof(this.Battery), value);
        }

        public IDeviceProperty<bool> IsGatewayConfigured
        {
            get => this.GetProperty<bool>(nameof(this.IsGatewayConfigured));
            internal set => this.AddOrReplaceProperty(nameof(this.IsGatewayConfigured), value);
        }

        public IDeviceProperty<bool> IsGatewayRunning
        {
            get => this.GetProperty<bool>(nameof(this.IsGatewayRunning));
            internal set => this.AddOrReplaceProperty(nameof(this.IsGatewayRunning), value);
        }

        public IDeviceProperty<string> GatewayVersion
        {
            get => this.GetProperty<string>(nameof(this.GatewayVersion));
            internal set => this.AddOrReplaceProperty(nameof(this.GatewayVersion), value);
        }

        public IDeviceProperty<DateTime> LastTimeConnectedToInTemp
        {
            // Stored under "LastTimeConnectedToItc", while LastTimeConnectedToLogger uses
            // "LastTimeConnected". A lookup on one of these keys never returns the other entry.
            get => this.GetProperty<DateTime>("LastTimeConnectedToItc");
            internal set => this.AddOrReplaceProperty("LastTimeConnectedToItc", value);
        }

        public IDeviceProperty<DateTime> LastTimeConnectedToLogger
        {
            get => this.GetProperty<DateTime>("LastTimeConnected");
            internal set => this.AddOrReplaceProperty("LastTimeConnected", value);
        }

        #endregion Real Time Property Observer

        public IDeviceProperty<bool> IsCalibrationFactory
        {
            get => this.GetProperty<bool>(nameof(this.IsCalibrationFactory));
            internal set => this.AddOrReplaceProperty(nameof(this.IsCalibrationFactory), value);
        }

        public IDeviceProperty<short> RemoteSensorPID
        {
            get => this.GetProperty<short>(nameof(this.RemoteSensorPID));
            internal set => this.AddOrReplaceProperty(nameof(this.RemoteSensorPID), value);
        }

        public IDeviceProperty<int> RemoteSensorSerialNumber
        {
            get => this.GetProperty<int>(nameof(this.RemoteSensorSerialNumber));
            internal set => this.AddOrReplaceProperty(nameof(this.RemoteSensorSerialNumber), value);
        }

        public IDeviceProperty<short> RemoteSensorFirmwareVersion
        {
            get => this.GetProperty<short>(nameof(this.RemoteSensorFirmwareVersion));
            internal set => this.AddOrReplaceProperty(nameof(this.RemoteSensorFirmwareVersion), value);
        }

        public IDeviceProperty<int> RemoteSensorCalibrationDateInterval
        {
            // The key is "RemoteSensorCalibrationDate", without "Interval", and the value is an
            // int.
            get => this.GetProperty<int>("RemoteSensorCalibrationDate");
            internal set => this.AddOrReplaceProperty("RemoteSensorCalibrationDate", value);
        }

        public IDeviceProperty<int> DataFilePointer
        {
            get => this.GetProperty<int>(nameof(this.DataFilePointer));
            internal set => this.AddOrReplaceProperty(nameof(this.DataFilePointer), value);
        }

        public IDeviceProperty<double> BatteryVoltageAtStart
        {
            get => this.GetProperty<double>(nameof(this.BatteryVoltageAtStart));
            internal set => this.AddOrReplaceProperty(nameof(this.BatteryVoltageAtStart), value);
        }

        public IDeviceProperty<bool> IsClearingAlarmAllowed
        {
            // Stored under "AllowsClearAlarm".
            get => this.GetProperty<bool>("AllowsClearAlarm");
            internal set => this.AddOrReplaceProperty("AllowsClearAlarm", value);
        }

        public IDeviceProperty<float> ReferenceWaterLevel
        {
            get => this.GetProperty<float>(nameof(this.ReferenceWaterLevel));
            internal set => this.AddOrReplaceProperty(nameof(this.ReferenceWaterLevel), value);
        }

        public IDeviceProperty<bool> IsGatewayLogger
        {
            get => this.GetProperty<bool>(nameof(this.IsGatewayLogger));
            internal set => this.AddOrReplaceProperty(nameof(this.IsGatewayLogger), value);
        }

        public IDeviceProperty<bool> LoggingModeAlarmMode
        {
            // "LoggingMode.AlarmMode" is a flat key separate from "LoggingMode"; it is not nested
            // inside the LoggingMode entry.
            get => this.GetProperty<bool>("LoggingMode.AlarmMode");
            internal set => this.AddOrReplaceProperty("LoggingMode.AlarmMode", value);
        }

        public IDeviceProperty<bool> SupportsDynamicSensors
        {
            get => this.GetProperty<bool>(nameof(this.SupportsDynamicSensors));
            internal set => this.AddOrReplaceProperty(nameof(this.SupportsDynamicSensors), value);
        }

        public IDeviceProperty<TimeSpan> FixedStatsSampleInterval
        {
            // Each fixed-interval statistics setting below owns one full dotted key, so changing
            // the sample interval leaves the Maximum, Minimum, Average and StandardDev flags as
            // they were.
            get => this.GetProperty<TimeSpan>("LoggingMode.FixedInterval.Statistics.SampleInterval");
            internal set =>
                this.AddOrReplaceProperty("LoggingMode.FixedInterval.Statistics.SampleInterval", value);
        }

        public IDeviceProperty<bool> LogNormalDataChannel
        {
            get => this.GetProperty<bool>("LoggingMode.FixedInterval.Normal");
            internal set => this.AddOrReplaceProperty("LoggingMode.FixedInterval.Normal", value);
        }

        public IDeviceProperty<bool> LogStatsMax
        {
            get => this.GetProperty<bool>("LoggingMode.FixedInterval.Statistics.Maximum");
            internal set => this.AddOrReplaceProperty("LoggingMode.FixedInterval.Statistics.Maximum", value);
        }

        public IDeviceProperty<bool> LogStatsMin
        {
            get => this.GetProperty<bool>("LoggingMode.FixedInterval.Statistics.Minimum");
            internal set => this.AddOrReplaceProperty("LoggingMode.FixedInterval.Statistics.Minimum", value);
        }

        public IDeviceProperty<bool> LogStatsAvg
        {
            get => this.GetProperty<bool>("LoggingMode.FixedInterval.Statistics.Average");
            internal set => this.AddOrReplaceProperty("LoggingMode.FixedInterval.Statistics.Average", value);
        }

        public IDeviceProperty<bool> LogStatsStdDev
        {
            get => this.GetProperty<bool>("LoggingMode.FixedInterval.Statistics.StandardDev");
            internal set => this.AddOrReplaceProperty("LoggingMode.FixedInterval.Statistics.StandardDev", value);
        }

        /// <summary>
        /// "LoggingMode.Statistics.Enabled" sits outside the "FixedInterval" prefix. Setting it
        /// does not change the per-statistic flags above, and they do not change it.
        /// </summary>
        public IDeviceProperty<bool> IsStatsLoggingEnabled
        {
            get => this.GetProperty<bool>("LoggingMode.Statistics.Enabled");
            internal set => this.AddOrReplaceProperty("LoggingMode.Statistics.Enabled", value);
        }

        public IDeviceProperty<byte> ReferenceWaterLevelUnits
        {
            get => this.GetProperty<byte>(nameof(this.ReferenceWaterLevelUnits));
            internal set => this.AddOrReplaceProperty(nameof(this.ReferenceWaterLevelUnits), value);
        }

        public IDeviceProperty<byte> WaterDensityUnits
        {
            get => this.GetProperty<byte>(nameof(this.WaterDensityUnits));
            internal set => this.AddOrReplaceProperty(nameof(this.WaterDensityUnits), value);
        }

        public IDeviceProperty<float> WaterDensity
        {
            get => this.GetProperty<float>(nameof(this.WaterDensity));
            internal set => this.AddOrReplaceProperty(nameof(this.WaterDensity), value);
        }

        public IDeviceProperty<int> ReferenceTime
        {
            get => this.GetProperty<int>("ReferenceWaterLevelTime");
            // Stored under "ReferenceWaterLevelTime" as an int.
            internal set => this.AddOrReplaceProperty("ReferenceWaterLevelTime", value);
        }

        public IDeviceProperty<float> CalculatedReferenceWaterLevel
        {
            get => this.GetProperty<float>("CalculateWaterLevel");
            // Stored under "CalculateWaterLevel".
            internal set => this.AddOrReplaceProperty("CalculateWaterLevel", value);
        }

        public IDeviceProperty<bool> IsAllowedButtonRestart
        {
            // Stored under "ButtonRestart"; see the restart flag under the StopType keys, which is
            // a different entry.
            get => this.GetProperty<bool>("ButtonRestart");
            internal set => this.AddOrReplaceProperty("ButtonRestart", value);
        }

        public IDeviceProperty<bool> SupportsIndependentAlarms
        {
            get => this.GetProperty<bool>(nameof(this.SupportsIndependentAlarms));
            internal set => this.AddOrReplaceProperty(nameof(this.SupportsIndependentAlarms), value);
        }

        public IDeviceProperty<string> DefaultPasskey
        {
            get => this.GetProperty<string>("DefaultPasskey");
            internal set => this.AddOrReplaceProperty("DefaultPasskey", value);
        }

        public IDeviceProperty<bool> IsLowBatteryAudibleAlarmEnabled
        {
            get => this.GetProperty<bool>(nameof(this.IsLowBatteryAudibleAlarmEnabled));
            internal set => this.AddOrReplaceProperty(nameof(this.IsLowBatteryAudibleAlarmEnabled), value);
        }

        public IDeviceProperty<string> InTempConnectUserName
        {
            get => this.GetProperty<string>(nameof(this.InTempConnectUserName));
            internal set => this.AddOrReplaceProperty(nameof(this.InTempConnectUserName), value);
        }

        public IDeviceProperty<string> InTempConnectPassword
        {
            get => this.GetProperty<string>(nameof(this.InTempConnectPassword));
            internal set => this.AddOrReplaceProperty(nameof(this.InTempConnectPassword), value);
        }

        public IDeviceProperty<bool> IsFlashMemory
        {
            get => this.GetProperty<bool>("FlashMemory");
            // The key drops the "Is" prefix; the same holds for "PercentFieldCapacityEnabled"
            // below.
            internal set => this.AddOrReplaceProperty("FlashMemory", value);
        }

        public IDeviceProperty<bool> IsPercentFieldCapacityEnabled
        {
            get => this.GetProperty<bool>("PercentFieldCapacityEnabled");
            internal set => this.AddOrReplaceProperty("PercentFieldCapacityEnabled", value);
        }

        public IDeviceProperty<float> FieldCapacity
        {
            get => this.GetProperty<float>(nameof(this.FieldCapacity));
            internal set => this.AddOrReplaceProperty(nameof(this.FieldCapacity), value);
        }

        public IDeviceProperty<SoilType> SoilType
        {
            get => this.GetProperty<SoilType>(nameof(this.SoilType));
            internal set => this.AddOrReplaceProperty(nameof(this.SoilType), value);
        }

        public IDeviceProperty<byte[]> Alarms
        {
            // The key is lowercase "alarms"; with case-sensitive keys, a lookup with "Alarms"
            // misses it.
            get => this.GetProperty<byte[]>("alarms");
            internal set => this.AddOrReplaceProperty("alarms", value);
        }

        public IDeviceProperty<bool> IsSensorFirmwareUpdateInProgress
        {
            get => this.GetProperty<bool>(nameof(this.IsSensorFirmwareUpdateInProgress));
            internal set => this.AddOrReplaceProperty(nameof(this.IsSensorFirmwareUpdateInProgress), value);
        }

        public IDeviceProperty<bool> IsAudibleAlarmSupported
        {
            get => this.GetProperty<bool>(nameof(this.IsAudibleAlarmSupported));
            internal set => this.AddOrReplaceProperty(nameof(this.IsAudibleAlarmSupported), value);
        }

        public IDeviceProperty<string> RXFirmwareVersion
        {
            get => this.GetProperty<string>(nameof(this.RXFirmwareVersion));
            internal set => this.AddOrReplaceProperty(nameof(this.RXFirmwareVersion), value);
        }

        public IDeviceProperty<string> RXHardwareVersion
        {
            get => this.GetProperty<string>(nameof(this.RXHardwareVersion));
            internal set => this.AddOrReplaceProperty(nameof(this.RXHardwareVersion), value);
        }

        public IDeviceProperty<byte> HoboTalkAddress
        {
            get => this.GetProperty<byte>(nameof(this.HoboTalkAddress));
            internal set => this.AddOrReplaceProperty(nameof(this.HoboTalkAddress), value);
        }

        public IDeviceProperty<RXStationType> RXStationType
        {
            get => this.GetProperty<RXStationType>(nameof(this.RXStationType));
            internal set => this.AddOrReplaceProperty(nameof(this.RXStationType), value);
        }

        public IDeviceProperty<string> CellularAPN
        {
            get => this.GetProperty<string>(nameof(this.CellularAPN));
            internal set => this.AddOrReplaceProperty(nameof(this.CellularAPN), value);
        }

        public IDeviceProperty<string> CellularUserName
        {
            get => this.GetProperty<string>(nameof(this.CellularUserName));
            internal set => this.AddOrReplaceProperty(nameof(this.CellularUserName), value);
        }

        public IDeviceProperty<string> CellularPassword
        {
            get => this.GetProperty<string>(nameof(this.CellularPassword));
            internal set => this.AddOrReplaceProperty(nameof(this.CellularPassword), value);
        }

        public IDeviceProperty<string> CellularPhoneNumber
        {
            get => this.GetProperty<string>(nameof(this.CellularPhoneNumber));
            internal set => this.AddOrReplaceProperty(nameof(this.CellularPhoneNumber), value);
        }

        public IDeviceProperty<int> HoboTalkConfigUid
        {
            get => this.GetProperty<int>(nameof(this.HoboTalkConfigUid));
            internal set => this.AddOrReplaceProperty(nameof(this.HoboTalkConfigUid), value);
        }

        public IDeviceProperty<bool> IsConfigLockEnabled
        {
            get => this.GetProperty<bool>(nameof(this.IsConfigLockEnabled));
            internal set => this.AddOrReplaceProperty(nameof(this.IsConfigLockEnabled), value);
        }

        public IDeviceProperty<string> ConfigPassword
        {
            get => this.GetProperty<string>(nameof(this.ConfigPassword));
            internal set => this.AddOrReplaceProperty(nameof(this.ConfigPassword), value);
        }

        public IDeviceProperty<bool> IsUploadDataEnabled
        {
            get => this.GetProperty<bool>(nameof(this.IsUploadDataEnabled));
            internal set => this.AddOrReplaceProperty(nameof(this.IsUploadDataEnabled), value);
        }

        public IDeviceProperty<string> HlOrganizationID
        {
            get => this.GetProperty<string>(nameof(this.HlOrganizationID));
            internal set => this.AddOrReplaceProperty(nameof(this.HlOrganizationID), value);
        }

        public IDeviceProperty<string> HlUserID
        {
            get => this.GetProperty<string>(nameof(this.HlUserID));
            internal set => this.AddOrReplaceProperty(nameof(this.HlUserID), value);
        }

        public IDeviceProperty<double> BatteryPercentage
        {
            get => this.GetProperty<double>(nameof(this.BatteryPercentage));
            internal set => this.AddOrReplaceProperty(nameof(this.BatteryPercentage), value);
        }

        public IDeviceProperty<bool> IsShuttle
        {
            get => this.GetProperty<bool>(nameof(this.IsShuttle));
            internal set => this.AddOrReplaceProperty(nameof(this.IsShuttle), value);
        }

        public IDeviceProperty<int> ShuttleClockDelta
        {
            get => this.GetProperty<int>(nameof(this.ShuttleClockDelta));
            internal set => this.AddOrReplaceProperty(nameof(this.ShuttleClockDelta), value);
        }

        public IDeviceProperty<int> BanksWritten
        {
            get => this.GetProperty<int>(nameof(this.BanksWritten));
            internal set => this.AddOrReplaceProperty(nameof(this.BanksWritten), value);
        }

        public IDeviceProperty<int> MaxClockSyncSeconds
        {
            get => this.GetProperty<int>(nameof(this.MaxClockSyncSeconds));
            internal set => this.AddOrReplaceProperty(nameof(this.MaxClockSyncSeconds), value);
        }

        public IDeviceProperty<int> NumberOfBanks
        {
            get => this.GetProperty<int>(nameof(this.NumberOfBanks));
            internal set => this.AddOrReplaceProperty(nameof(this.NumberOfBanks), value);
        }

        /// <summary>
        /// The cast uses the namespace-qualified IEEPROMData type, and that type decides whether a
        /// stored entry matches.
        /// </summary>
        public IDeviceProperty<Abstractions.Devices.Properties.IEEPROMData> EEPROMData
        {
            get => this.GetProperty<Abstractions.Devices.Properties.IEEPROMData>(nameof(this.EEPROMData));
            internal set => this.AddOrReplaceProperty(nameof(this.EEPROMData), value);
        }

        public IDeviceProperty<byte[]> ShuttleInfo
        {
            get => this.GetProperty<byte[]>(nameof(this.ShuttleInfo));
            internal set => this.AddOrReplaceProperty(nameof(this.ShuttleInfo), value);
        }

        public IDeviceProperty<byte[]> RelaunchCommands
        {
            get => this.GetProperty<byte[]>(nameof(this.RelaunchCommands));
            internal set => this.AddOrReplaceProperty(nameof(this.RelaunchCommands), value);
        }

        public IDeviceProperty<double> LoggerLocationLatitude
        {
            get => this.GetProperty<double>(nameof(this.LoggerLocationLatitude));
            internal set => this.AddOrReplaceProperty(nameof(this.LoggerLocationLatitude), value);
        }

        public IDeviceProperty<double> LoggerLocationLongitude
        {
            get => this.GetProperty<double>(nameof(this.LoggerLocationLongitude));
            internal set => this.AddOrReplaceProperty(nameof(this.LoggerLocationLongitude), value);
        }

        public IDeviceProperty<bool> SendLocation
        {
            get => this.GetProperty<bool>(nameof(this.SendLocation));
            internal set => this.AddOrReplaceProperty(nameof(this.SendLocation), value);
        }

        public IDeviceProperty<DateTime> LoggingTime
        {
            get => this.GetProperty<DateTime>(nameof(this.LoggingTime));
            internal set => this.AddOrReplaceProperty(nameof(this.LoggingTime), value);
        }

        /// <summary>
        /// This is a ushort entry, like MaxBytesToBeWritten. SetValue("FLPSize", 512) builds an
        /// IDeviceProperty&lt;int&gt; that this getter reads as null; pass (ushort)512 instead.
        /// </summary>
        public IDeviceProperty<ushort> FLPSize
        {
            get => this.GetProperty<ushort>(nameof(this.FLPSize));
            internal set => this.AddOrReplaceProperty(nameof(this.FLPSize), value);
        }

        public IDeviceProperty<int> FileSize
        {
            get => this.GetProperty<int>(nameof(this.FileSize));
            internal set => this.AddOrReplaceProperty(nameof(this.FileSize), value);
        }

        public IDeviceProperty<ushort> MaxBytesToBeWritten
        {
            get => this.GetProperty<ushort>(nameof(this.MaxBytesToBeWritten));
            internal set => this.AddOrReplaceProperty(nameof(this.MaxBytesToBeWritten), value);
        }

        public IDeviceProperty<bool> IsWiFiTkConfigured
        {
            get => this.GetProperty<bool>(nameof(this.IsWiFiTkConfigured));
            internal set => this.AddOrReplaceProperty(nameof(this.IsWiFiTkConfigured), value);
        }

        public IDeviceProperty<bool> IsTunnelingCapable
        {
            get => this.GetProperty<bool>(nameof(this.IsTunnelingCapable));
            internal set => this.AddOrReplaceProperty(nameof(this.IsTunnelingCapable), value);
        }

        /// <summary>
        /// This indexer hides the base ConcurrentDictionary indexer. A missing key reads as null
        /// here, whereas the same lookup through a variable typed as ConcurrentDictionary or
        /// IDictionary uses the base indexer and throws KeyNotFoundException. A null key still
        /// throws ArgumentNullException from TryGetValue.
        /// </summary>
        public IDeviceProperty this[string key]
        {
            get => this.TryGetValue(key, out var value) ? value : null;
            // Writing goes through Add, so assigning to a key that already exists overwrites it
            // rather than failing.
            internal set => this.Add(key, value);
        }

        /// <summary>
        /// Unlike IDictionary.Add, a duplicate key does not throw here: AddOrUpdate inserts when
        /// the key is absent and otherwise calls the update delegate, which returns the new
        /// property, so the last write wins.
        /// </summary>
        public void Add(string key, IDeviceProperty property)
        {
            // The replaced property is dropped without RemoveSubscription being called on it; only
            // RemoveProperty calls that.
            this.AddOrUpdate(key, property, (k, o) => property);
        }

        /// <summary>
        /// Reports whether an object came out of the store. It is false when the key was absent,
        /// and also false when the key was present but held null, because RemoveProperty returns
        /// null in both cases.
        /// </summary>
        public bool Remove(string key)
        {
            return this.RemoveProperty(key) != null;
        }

        /// <summary>
        /// Calls Commit on each stored property. ConcurrentDictionary.Values is a copy taken when
        /// it is read, so properties added or removed while the loop runs are not seen by it.
        /// </summary>
        public void Commit()
        {
            foreach (var deviceProperty in this.Values)
            {
                deviceProperty.Commit();
            }
        }

        /// <summary>
        /// Walks the same copy of Values as Commit but calls Revert on each property. The
        /// dictionary itself is not changed, so keys added since the last Commit stay stored.
        /// </summary>
        public void Revert()
        {
            foreach (var deviceProperty in this.Values)
            {
                deviceProperty.Revert();
            }
        }

        /// <summary>
        /// Set a value to an existing IDeviceProperty by its name. If a property with that name does not exist, a new one will be created with the specified value.
        /// </summary>
        /// <typeparam name="T">type of the value of IDeviceProperty</typeparam>
        /// <param name="key">key of IDeviceProperty</param>
        /// <param name="value">IDeviceProperty to be set</param>
        /// <param name="isRealTime">Flag for property type. Set a flag only when it is realtime property</param>
        /// <param name="isMinimal">Flag for minimal property. Set a flag only when it is minimal tag</param>
        /// <param name="type">Property type</param>
        /// <returns></returns>
        public IDeviceProperty SetValue<T>(
            string key,
            T value,
            bool isRealTime = false,
            bool isMinimal = false,
            PropertyType type = PropertyType.Configurable)
        {
            // A missing key leaves deviceProperty null, and the checks below treat that as not
            // stored; a null key throws ArgumentNullException here.
            this.TryGetValue(key, out var deviceProperty);

            // A stored read-only property is never overwritten or replaced by this method,
            // whatever T is, and the null result tells the caller nothing was written. Because
            // isRealTime builds its property as ReadOnly, once a real-time key exists, every later
            // SetValue call for that key returns null at this point.
            if (deviceProperty != null && deviceProperty.PropertyType == PropertyType.ReadOnly)
            {
                return null;
            }

            // A key that is not yet stored, or whose stored property holds a different value
            // type, gets a new property.
            if (deviceProperty == null || !(deviceProperty is IDeviceProperty<T>))
            {
                // isRealTime overrides the type argument: the new property is ReadOnly with the
                // real-time flag passed as true. Otherwise it gets the given type, Configurable by
                // default, with the flag false; isMinimal is passed through in both cases.
                var newProperty = isRealTime
                            ? DevicePropertyBuilder.Build(key, value, PropertyType.ReadOnly, true, isMinimal)
                            : DevicePropertyBuilder.Build(key, value, type, false, isMinimal);

                // Add also replaces a stored property of another value type. For example, with an
                // IDeviceProperty<int> under "LaunchCount", SetValue("LaunchCount", 7L) infers T
                // as long and builds an IDeviceProperty<long>, and the LaunchCount accessor then
                // reads null.
                this.Add(key, newProperty);

                // Returns the object that was just stored, the same one the dictionary now holds.
                return newProperty;
            }

            (deviceProperty as IDeviceProperty<T>).Value = value;

            // This path is reached only when the stored property already holds T and is not
            // read-only. The assignment above writes into the stored object, which stays in place
            // and is returned; for example, SetValue("LaunchCount", 7) on an int entry sets its
            // Value to 7 and adds no new entry.
            return deviceProperty;
        }

        /// <summary>
        /// Removes by key and returns the removed object, or null when the key was absent.
        /// </summary>
        internal IDeviceProperty RemoveProperty(string key)
        {
            // TryRemove leaves value null on a miss, so the next line then does nothing. Only the
            // concrete DeviceProperty type has its subscription removed; other IDeviceProperty
            // implementations are taken out of the store and returned as they are.
            this.TryRemove(key, out var value);
            (value as DeviceProperty)?.RemoveSubscription();
            return value;
        }

        /// <summary>
        /// Typed access by key; null when the key is missing or holds another value type.
        /// </summary>
        public IDeviceProperty<T> Property<T>(string key) => this.GetProperty<T>(key);

        /// <summary>
        /// Every typed getter uses this method. The indexer turns a missing key into null and the
        /// as cast turns a wrong value type into null, so the result cannot tell these two cases
        /// apart.
        /// </summary>
        private IDeviceProperty<T> GetProperty<T>(string key)
        {
            return this[key] as IDeviceProperty<T> ?? null;
        }

        /// <summary>
        /// Every internal setter uses this method. A null value is stored as a null entry under the
        /// key rather than removing it, and the typed getter then reads null.
        /// </summary>
        private void AddOrReplaceProperty<T>(string key, IDeviceProperty<T> value)
        {
            this[key] = value;
        }

        /// <summary>
        /// Looks up the port using the channel's SensorPort text as the key, so a port entry has to
        /// be stored under that name for this to find it; a null channel throws
        /// NullReferenceException.
        /// </summary>
        public IDeviceProperty<ISensorPort> SensorPort(IChannel channel) => this[channel.SensorPort] as IDeviceProperty<ISensorPort>;

        /// <summary>
        /// Uses the argument directly as the key and returns null when nothing is stored there or
        /// when the entry is not a sensor port property.
        /// </summary>
        public IDeviceProperty<ISensorPort> SensorPort(string channelName) => this[channelName] as IDeviceProperty<ISensorPort>;

        /// <summary>
        /// Builds the full Channels list first, then keeps the channels whose SensorPort equals the
        /// name by ordinal, case-sensitive comparison. The result keeps the key order and is empty
        /// when nothing matches.
        /// </summary>
        public IList<IDeviceProperty<IChannel>> ChannelsFor(string sensorPortName)
        {
            return Channels.Where(c => c.Value.SensorPort.Equals(sensorPortName)).ToList();
        }

        /// <summary>
        /// Get a specific channel from channels by its ordinal.
        /// </summary>
        /// <param name="ordinal">ordinal of the channel</param>
        /// <param name="sensorPortName">Empty as default</param>
        /// <returns></returns>
        public IDeviceProperty<IChannel> ChannelBy(byte ordinal, string sensorPortName = "")
        {
            // A null, empty or whitespace port name searches all ports and returns the first match
            // in key order; for example, if two ports each have an ordinal-1 channel, the one
            // whose key sorts first is returned. An integer literal binds to the int overload
            // below, so ChannelBy(1) searches channel IDs; pass a byte such as (byte)1 to search
            // by ordinal.
            return string.IsNullOrWhiteSpace(sensorPortName)
                ? Channels.FirstOrDefault(c => c.Value.Ordinal.Equals(ordinal))
                : Channels.FirstOrDefault(c => c.Value.SensorPort.Equals(sensorPortName) && c.Value.Ordinal.Equals(ordinal));
        }

        /// <summary>
        /// Get a specific channel from channels by its channel id.
        /// </summary>
        /// <param name="channelId">id of the channel</param>
        /// <param name="sensorPortName">Empty as default</param>
        /// <returns></returns>
        public IDeviceProperty<IChannel> ChannelBy(int channelId, string sensorPortName = "")
        {
            // Selects the same way as the ordinal overload but compares ChannelId, and
            // FirstOrDefault returns null when no channel matches, including when Channels is
            // empty.
            return string.IsNullOrWhiteSpace(sensorPortName)
                ? Channels.FirstOrDefault(c => c.Value.ChannelId.Equals(channelId))
                : Channels.FirstOrDefault(c => c.Value.SensorPort.Equals(sensorPortName) && c.Value.ChannelId.Equals(channelId));
        }
    }
}
