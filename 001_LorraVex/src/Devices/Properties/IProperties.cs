/*
 * Lists the well-known properties of a device as typed IDeviceProperty<T> members. Callers read
 * and write each value through Value, Commited and Edited, and commit, revert or subscribe one
 * property at a time instead of looking it up by key. IDeviceProperties inherits this interface,
 * so the same members sit beside its dictionary entries. The members cover identity, start and
 * stop setup, status flags, readings, calibration, water-level and soil settings, shuttle data and
 * gateway network data.
 */
using LorraVex.Devices.Configuration;
using LorraVex.Devices.States;
using LorraVex.Sensors;

namespace LorraVex.Devices.Properties;

/// <summary>
/// Represents the well known properties of a device.
/// </summary>
public interface IProperties
{
    /// <summary>
    /// The serial number is a string, while ModelNumber below is a numeric short.
    /// </summary>
    IDeviceProperty<string> SerialNumber { get; }

    IDeviceProperty<short> ModelNumber { get; }

    IDeviceProperty<string> ModelName { get; }

    IDeviceProperty<string> Description { get; }

    IDeviceProperty<string> GroupName { get; }

    IDeviceProperty<string> DeviceName { get; }

    /// <summary>
    /// The TimeSpan members, such as this one and StartAfterDelay, carry durations; the DateTime
    /// members, such as StartOnDate, carry points in time.
    /// </summary>
    IDeviceProperty<TimeSpan> LoggingInterval { get; }

    /// <summary>
    /// Every multi-rate interval sits in one property holding the whole
    /// IMultiRateLoggingIntervalArray, not in one property per interval.
    /// </summary>
    IDeviceProperty<IMultiRateLoggingIntervalArray> MultiRateLoggingIntervals { get; }

    /// <summary>
    /// LoggingMode is backed by sbyte and its values start at Fixed = 1, so default(LoggingMode),
    /// which is 0, matches no named member. Check for it before switching on the mode.
    /// </summary>
    IDeviceProperty<LoggingMode> LoggingMode { get; }

    /// <summary>
    /// default(StartType) is Now, its first member, with value 0.
    /// </summary>
    IDeviceProperty<StartType> StartType { get; }

    IDeviceProperty<TimeSpan> StartAfterDelay { get; }

    IDeviceProperty<TimeSpan> StartOnButtonPushAfterDelay { get; }

    IDeviceProperty<DateTime> StartOnDate { get; }

    IDeviceProperty<DateTime> StartTime { get; }

    /// <summary>
    /// default(MemoryStopType) is WhenMemoryFull, value 0; Never is 1.
    /// </summary>
    IDeviceProperty<MemoryStopType> StopOnMemoryType { get; }

    IDeviceProperty<bool> StopOnButtonPush { get; }

    IDeviceProperty<bool> RestartOnButtonPush { get; }

    /// <summary>
    /// default(TimeStopType) is Never, value 0.
    /// </summary>
    IDeviceProperty<TimeStopType> StopOnTimeType { get; }

    IDeviceProperty<TimeSpan> StopOnTimeAfterDelay { get; }

    IDeviceProperty<DateTime> StopOnTimeOnDate { get; }

    IDeviceProperty<bool> PowerSaveBLEMode { get; }

    IDeviceProperty<int> StartOfData { get; }

    IDeviceProperty<int> StartOfIndex { get; }

    IDeviceProperty<int> LaunchCount { get; }

    /// <summary>
    /// The start time zone is held three ways: an int offset, a DST flag and a string id.
    /// StartTimeWithTimeZoneConsidered below is a string, not a DateTime.
    /// </summary>
    IDeviceProperty<int> StartTimezoneOffset { get; }

    IDeviceProperty<bool> StartTimezoneIsDST { get; }

    IDeviceProperty<string> StartTimezoneId { get; }

    IDeviceProperty<string> StartTimeWithTimeZoneConsidered { get; }

    IDeviceProperty<int> DeviceSize { get; }

    IDeviceProperty<bool> DisplayInMetric { get; }

    IDeviceProperty<TimeSpan> BurstLoggingInterval { get; }

    /// <summary>
    /// SensorPorts and Channels are the only members that are lists of properties rather than one
    /// property. Each entry is its own IDeviceProperty with its own Commit and Revert.
    /// </summary>
    List<IDeviceProperty<ISensorPort>> SensorPorts { get; }

    List<IDeviceProperty<IChannel>> Channels { get; }

    /// <summary>
    /// The whole pH calibration set is a single property; each IpHCalibration inside it holds a
    /// slope, an offset, an int date and its buffers.
    /// </summary>
    IDeviceProperty<IpHCalibrationArray> PHCalibrations { get; }

    IDeviceProperty<IConductivityCalibrationArray> ConductivityCalibrations { get; }

    IDeviceProperty<bool> IsCalibrationOld { get; }

    /// <summary>
    /// default(DeviceType) is MX and default(DeviceConnectionType) is BLE, both with value 0.
    /// </summary>
    IDeviceProperty<DeviceType> DeviceType { get; }

    IDeviceProperty<DeviceConnectionType> DeviceConnectionType { get; }

    IDeviceProperty<string> DeviceMacAddress { get; }

    IDeviceProperty<bool> IsGateway { get; }

    IDeviceProperty<short> RadioFirmwareVersion { get; }

    IDeviceProperty<short> PICFirmwareVersion { get; }

    /// <summary>
    /// Typed by the PresenseState enum as spelled; its default, value 0, is GONE.
    /// </summary>
    IDeviceProperty<PresenseState> PresenceState { get; }

    /// <summary>
    /// default(LoggerState) is NORMAL, value 0; ALARMED and RECOVERY follow as 1 and 2.
    /// </summary>
    IDeviceProperty<LoggerState> LoggerState { get; }

    /// <summary>
    /// The flags from here to IsAlarmChirping are separate bool properties, so several of them can
    /// be true at once and no single one gives the overall state.
    /// </summary>
    IDeviceProperty<bool> IsDataLogged { get; }

    IDeviceProperty<bool> IsLogging { get; }

    IDeviceProperty<bool> IsJustPowered { get; }

    IDeviceProperty<bool> IsAwaitingDelayedStart { get; }

    IDeviceProperty<bool> IsAwaitingPushButtonStart { get; }

    IDeviceProperty<bool> IsAwaitingButtonRestart { get; }

    IDeviceProperty<bool> IsAlarmed { get; }

    IDeviceProperty<bool> IsConfigured { get; }

    IDeviceProperty<bool> IsInRecoveryMode { get; }

    IDeviceProperty<bool> IsStoppedWithNoRestart { get; }

    IDeviceProperty<bool> IsPasswordLocked { get; }

    IDeviceProperty<bool> IsNotReadOut { get; }

    IDeviceProperty<bool> IsUSBPowered { get; }

    IDeviceProperty<bool> IsUSBControlled { get; }

    IDeviceProperty<bool> IsCalibrated { get; }

    IDeviceProperty<bool> IsLowBattery { get; }

    IDeviceProperty<bool> IsAlarmChirping { get; }

    /// <summary>
    /// The latest readings arrive as one ISensorReadingArray property, not as one property per
    /// channel.
    /// </summary>
    IDeviceProperty<ISensorReadingArray> SensorReadings { get; }

    IDeviceProperty<short> Rssi { get; }

    IDeviceProperty<double> Memory { get; }

    IDeviceProperty<double> Battery { get; }

    IDeviceProperty<bool> IsCalibrationFactory { get; }

    IDeviceProperty<short> RemoteSensorPID { get; }

    IDeviceProperty<int> RemoteSensorSerialNumber { get; }

    IDeviceProperty<short> RemoteSensorFirmwareVersion { get; }

    /// <summary>
    /// The remote sensor's calibration date is an int here, while IPARCalibration and
    /// IConductivityCalibration hold their dates as uint.
    /// </summary>
    IDeviceProperty<int> RemoteSensorCalibrationDateInterval { get; }

    /// <summary>
    /// ChannelCalibration, Alarms, ShuttleInfo and RelaunchCommands are raw byte arrays; this
    /// interface gives them no layout.
    /// </summary>
    IDeviceProperty<byte[]> ChannelCalibration { get; }

    IDeviceProperty<int> DataFilePointer { get; }

    IDeviceProperty<double> BatteryVoltageAtStart { get; }

    /// <summary>
    /// default(HeaderState) is Valid, value 0.
    /// </summary>
    IDeviceProperty<HeaderState> HeaderState { get; }

    IDeviceProperty<bool> IsClearingAlarmAllowed { get; }

    IDeviceProperty<float> ReferenceWaterLevel { get; }

    IDeviceProperty<bool> IsGatewayLogger { get; }

    IDeviceProperty<bool> LoggingModeAlarmMode { get; }

    IDeviceProperty<bool> SupportsDynamicSensors { get; }

    IDeviceProperty<TimeSpan> FixedStatsSampleInterval { get; }

    IDeviceProperty<bool> LogNormalDataChannel { get; }

    IDeviceProperty<bool> LogStatsMax { get; }

    IDeviceProperty<bool> LogStatsMin { get; }

    IDeviceProperty<bool> LogStatsAvg { get; }

    IDeviceProperty<bool> LogStatsStdDev { get; }

    IDeviceProperty<bool> IsStatsLoggingEnabled { get; }

    /// <summary>
    /// The units for reference water level and water density come as plain bytes, with no enum to
    /// name their values.
    /// </summary>
    IDeviceProperty<byte> ReferenceWaterLevelUnits { get; }

    IDeviceProperty<byte> WaterDensityUnits { get; }

    IDeviceProperty<float> WaterDensity { get; }

    /// <summary>
    /// ReferenceTime is an int, unlike the DateTime members above.
    /// </summary>
    IDeviceProperty<int> ReferenceTime { get; }

    IDeviceProperty<float> CalculatedReferenceWaterLevel { get; }

    IDeviceProperty<bool> IsAllowedButtonRestart { get; }

    IDeviceProperty<bool> IsFlashMemory { get; }

    IDeviceProperty<bool> IsPercentFieldCapacityEnabled { get; }

    IDeviceProperty<float> FieldCapacity { get; }

    IDeviceProperty<SoilType> SoilType { get; }

    IDeviceProperty<byte[]> Alarms { get; }

    IDeviceProperty<bool> IsAudibleAlarmSupported { get; }

    IDeviceProperty<string> RXFirmwareVersion { get; }

    IDeviceProperty<string> RXHardwareVersion { get; }

    /// <summary>
    /// A byte, so the address lies between 0 and 255.
    /// </summary>
    IDeviceProperty<byte> HoboTalkAddress { get; }

    /// <summary>
    /// The type is named in full because LorraVex.HoboTalk is not among this file's using
    /// directives; the same holds for EEPROMData and the scaling assistant lists.
    /// </summary>
    IDeviceProperty<LorraVex.HoboTalk.RXStationType> RXStationType { get; }

    IDeviceProperty<string> CellularAPN { get; }

    IDeviceProperty<string> CellularUserName { get; }

    IDeviceProperty<string> CellularPassword { get; }

    IDeviceProperty<string> CellularPhoneNumber { get; }

    IDeviceProperty<int> HoboTalkConfigUid { get; }

    IDeviceProperty<bool> IsConfigLockEnabled { get; }

    IDeviceProperty<string> ConfigPassword { get; }

    IDeviceProperty<bool> IsUploadDataEnabled { get; }

    IDeviceProperty<string> HlOrganizationID { get; }

    IDeviceProperty<string> HlUserID { get; }

    IDeviceProperty<double> BatteryPercentage { get; }

    IDeviceProperty<DateTime> LoggingTime { get; }

    IDeviceProperty<bool> IsShuttle { get; }

    IDeviceProperty<int> ShuttleClockDelta { get; }

    IDeviceProperty<int> BanksWritten { get; }

    IDeviceProperty<int> NumberOfBanks { get; }

    IDeviceProperty<int> MaxClockSyncSeconds { get; }

    IDeviceProperty<LorraVex.Abstractions.Devices.Properties.IEEPROMData> EEPROMData { get; }

    IDeviceProperty<byte[]> ShuttleInfo { get; }

    IDeviceProperty<byte[]> RelaunchCommands { get; }

    IDeviceProperty<bool> SendLocation { get; }

    IDeviceProperty<short> LockoutTime { get; }

    IDeviceProperty<short> LockoutMap { get; }

    IDeviceProperty<List<LorraVex.Common.Devices.Properties.KwhScalingAssistantModel>> KwhScalingAssistantModelList { get; }

    IDeviceProperty<List<LorraVex.Common.Devices.Properties.PulseScalingAssistantModel>> PulseScalingAssistantModelList { get; }

    IDeviceProperty<GatewayNetworkType> GatewayNetworkType { get; }

    /// <summary>
    /// Shares the GatewayNetworkType enum with the member above, so the two compare directly; the
    /// enum's default, value 0, is Ethernet.
    /// </summary>
    IDeviceProperty<GatewayNetworkType> SelectedNetworkType { get; }

    IDeviceProperty<int> LoggersInRange { get; }

    /// <summary>
    /// default(GatewayNetworkStatus) is NoInternet, value 0.
    /// </summary>
    IDeviceProperty<GatewayNetworkStatus> GatewayNetworkStatus { get; }

    IDeviceProperty<bool> IsGatewayConfigured { get; }

    IDeviceProperty<bool> IsGatewayRunning { get; }

    IDeviceProperty<string> GatewayVersion { get; }

    IDeviceProperty<string> WiFiPassword { get; }

    IDeviceProperty<bool> IsDHCPEnabled { get; }

    IDeviceProperty<string> SSID { get; }

    IDeviceProperty<string> IPAddress { get; }

    IDeviceProperty<string> RouterAddress { get; }

    IDeviceProperty<string> MACAddress { get; }

    IDeviceProperty<string> SubnetMask { get; }

    IDeviceProperty<string> DNSMask1 { get; }

    IDeviceProperty<string> DNSMask2 { get; }

    IDeviceProperty<string> DNSMask3 { get; }

    /// <summary>
    /// default(GatewayMessageCode) is Ok, value 0.
    /// </summary>
    IDeviceProperty<GatewayMessageCode> MessageCode { get; }

    IDeviceProperty<bool> IsSensorFirmwareUpdateInProgress { get; }

    /// <summary>
    /// default(LoggerCalibrationValidity) is Valid, value 0, so a default value reads as Valid
    /// rather than Default or Corrupt.
    /// </summary>
    IDeviceProperty<LoggerCalibrationValidity> CalibrationValidity { get; }

    /// <summary>
    /// UserID, AccountID and ConfigurationID are doubles, not integer types.
    /// </summary>
    IDeviceProperty<double> UserID { get; }

    IDeviceProperty<double> AccountID { get; }

    IDeviceProperty<string> ConfiguringWebserviceURL { get; }

    /// <summary>
    /// GATEWAY_RESPONSE_CODE documents CONFIG_ID_INVALID for a configuration id of 0 or less.
    /// </summary>
    IDeviceProperty<double> ConfigurationID { get; }

    IDeviceProperty<bool> IncludeLocationInEvents { get; }

    IDeviceProperty<DateTime> LastTimeConnectedToInTemp { get; }

    IDeviceProperty<DateTime> LastTimeConnectedToLogger { get; }

    IDeviceProperty<bool> SupportsIndependentAlarms { get; }

    IDeviceProperty<string> DefaultPasskey { get; }

    IDeviceProperty<bool> IsLowBatteryAudibleAlarmEnabled { get; }

    IDeviceProperty<string> InTempConnectUserName { get; }

    IDeviceProperty<string> InTempConnectPassword { get; }

    IDeviceProperty<double> LoggerLocationLatitude { get; }

    IDeviceProperty<double> LoggerLocationLongitude { get; }

    /// <summary>
    /// FLPSize and MaxBytesToBeWritten are ushort, so they range from 0 to 65535, while FileSize
    /// between them is an int.
    /// </summary>
    IDeviceProperty<ushort> FLPSize { get; }

    IDeviceProperty<int> FileSize { get; }

    IDeviceProperty<ushort> MaxBytesToBeWritten { get; }

    IDeviceProperty<bool> IsWiFiTkConfigured { get; }

    IDeviceProperty<bool> IsTunnelingCapable { get; }
}
