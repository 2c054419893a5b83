/*
 * Defines the string keys that name device properties, as one class holding nothing but public
 * string constants, with no methods and no state. Code refers to a key through the member name,
 * but the string value is the key itself, and many values differ from their member names in
 * spelling, case, prefix or abbreviation. Some values use dots, which puts their text under
 * another key's text, such as StopType.TimeOption under StopType. A few members carry the same
 * value and so address the same entry. Because the members are const, their values are copied into
 * every assembly that references them when it is compiled, so a changed value reaches those
 * assemblies only after they are rebuilt.
 */
namespace LorraVex.Devices.Properties {
  /// <summary>
  /// The class is not static, so it can be instantiated, but a const is implicitly static, so an
  /// instance carries nothing; members are reached as PropertyKeys.Name.
  /// </summary>
  public class PropertyKeys {
    public const string StopButton = "StopButton";
    public const string Delay = "Delay";
    /// <summary>
    /// Separate from RemoteSensorSerialNumber and from CAL_SERIAL_NUMBER_FROM_CERT, whose value is
    /// SensorSerialNumber; the three texts differ, so they never address the same entry.
    /// </summary>
    public const string SerialNumber = "SerialNumber";
    public const string ModelNumber = "ModelNumber";
    public const string ModelName = "ModelName";
    public const string LaunchCount = "LaunchCount";
    public const string LoggingMode = "LoggingMode";
    /// <summary>
    /// The full dotted text is the key; the StartType prefix it shares with StartOnButtonAfterDelay
    /// and StartOnDateTime does not make them one entry, and the bare StartType key is yet another
    /// entry.
    /// </summary>
    public const string StartAfterDelay = "StartType.AfterDelay";
    /// <summary>
    /// StartOfData, StartOfIndex and StartOfUserArea are three separate keys, and EndOfData and
    /// EndOfDataBits form a further two.
    /// </summary>
    public const string StartOfData = "StartOfData";
    public const string StartOfIndex = "StartOfIndex";
    public const string DeviceSize = "DeviceSize";
    public const string DeviceType = "DeviceType";
    /// <summary>
    /// The value is Version, the same text as the Version member further down, so both names
    /// address one entry; editing only one of the two values would split them into two keys.
    /// </summary>
    public const string RadioVersion = "Version";
    /// <summary>
    /// The member name and the value differ: the key is InterfaceFirmwareVersion. Renaming the
    /// member changes nothing stored, while editing the string makes it a different key. It is also
    /// separate from the FirmwareVersion, RXFirmwareVersion and RemoteSensorFirmwareVersion keys.
    /// </summary>
    public const string PICVersion = "InterfaceFirmwareVersion";
    public const string PresenseState = "PresenseState";
    public const string LoggerState = "LoggerState";
    public const string IsDataLogged = "IsDataLogged";
    public const string IsLogging = "IsLogging";
    public const string IsJustPowered = "IsJustPowered";
    public const string IsAwaitingDelayedStart = "IsAwaitingDelayedStart";
    public const string IsAwaitingPushButtonStart = "IsAwaitingPushButtonStart";
    public const string IsAwaitingButtonRestart = "IsAwaitingButtonRestart";
    public const string IsAlarmed = "IsAlarmed";
    public const string IsConfigured = "IsConfigured";
    public const string IsInRecoveryMode = "IsInRecoveryMode";
    public const string IsStoppedWithNoRestart = "IsStoppedWithNoRestart";
    public const string IsPasswordLocked = "IsPasswordLocked";
    public const string IsNotReadOut = "IsNotReadOut";
    /// <summary>
    /// IsUSBPowered and IsUSBControlled differ from IsUsbPowered and IsUsbControlled further down
    /// only in letter case. C# is case-sensitive, so these are four members, and their values also
    /// differ (IsUSBPowered against USBPowered), so they name four separate keys.
    /// </summary>
    public const string IsUSBPowered = "IsUSBPowered";
    public const string IsUSBControlled = "IsUSBControlled";
    public const string IsCalibrated = "IsCalibrated";
    public const string DeviceConnectionType = "DeviceConnectionType";
    public const string DeviceMacAddress = "DeviceMacAddress";
    /// <summary>
    /// IsGateway, IsGatewayLogger, IsGatewayConfigured and IsGatewayRunning all have different text
    /// and are four separate keys.
    /// </summary>
    public const string IsGateway = "IsGateway";
    /// <summary>
    /// The three start-time-zone values shorten TimeZone to TZ and use String where the member says
    /// ID, so searching for a key by its text needs the short forms.
    /// </summary>
    public const string StartTimezoneOffset = "StartTZOffset";
    public const string StartTimezoneID = "StartTZString";
    public const string StartTimezoneIsDST = "StartTZIsDST";
    public const string StartOnButtonAfterDelay = "StartType.OnButtonAfterDelay";
    public const string StartOnDateTime = "StartType.DateTime";
    /// <summary>
    /// This is the bare text under which the three StartType.* keys above sit. As a constant of its
    /// own it is a different key from each of them.
    /// </summary>
    public const string StartType = "StartType";
    public const string PowerSaveBLEMode = "PowerSaveBLEMode";
    public const string PowerSavingMode = "PowerSavingMode";
    public const string IsAlarmChirping = "IsAlarmChirping";
    /// <summary>
    /// The value drops the Is that begins the member name: USBPowered here and USBControlled on the
    /// next line.
    /// </summary>
    public const string IsUsbPowered = "USBPowered";
    public const string IsUsbControlled = "USBControlled";
    public const string MemoryStatus = "MemoryStatus";
    public const string LoggingInterval = "LoggingInterval";
    public const string BurstLoggingInterval = "BurstLoggingInterval";
    public const string DeviceName = "DeviceName";
    public const string Description = "Description";
    public const string ButtonRestart = "ButtonRestart";
    public const string IsGatewayLogger = "IsGatewayLogger";
    /// <summary>
    /// Unlike the member name and every other value around it, the value is the lower-case word
    /// alarms, so code that matches keys by exact text must use that spelling.
    /// </summary>
    public const string ButtonAlarms = "alarms";
    public const string FlashMemory = "FlashMemory";
    /// <summary>
    /// The StopType keys form a tree by their text. StopType sits at the top, StopType.TimeOption,
    /// StopType.ButtonOption and StopType.MemoryOption sit below it, and DateTime, After and
    /// AllowRestart sit one level lower. Each level is still its own constant and its own key.
    /// </summary>
    public const string StopOnTimeOnDate = "StopType.TimeOption.DateTime";
    public const string StopOnTimeAfterDelay = "StopType.TimeOption.After";
    public const string AllowRestartOnButtonPush = "StopType.ButtonOption.AllowRestart";
    public const string StopOnButtonPush = "StopType.ButtonOption";
    public const string StopOnMemoryType = "StopType.MemoryOption";
    public const string StopOnTimeType = "StopType.TimeOption";
    public const string FixedLoggingMode = "FixedLoggingMode";
    /// <summary>
    /// The LoggingMode keys branch by dotted text into AlarmMode, FixedInterval.Normal,
    /// FixedInterval.Statistics.* and Statistics.Enabled, each a separate key from the bare
    /// LoggingMode.
    /// </summary>
    public const string LoggingModeAlarmMode = "LoggingMode.AlarmMode";
    public const string DisplayMetric = "DisplayMetric";
    /// <summary>
    /// The value is plural, AudibleAlarms, while the member name is singular.
    /// </summary>
    public const string AudibleAlarm = "AudibleAlarms";
    public const string Wrap = "Wrap";
    /// <summary>
    /// This key differs from LoggingInterval only by the trailing s, so one dropped or added letter
    /// addresses the other entry.
    /// </summary>
    public const string LoggingIntervals = "LoggingIntervals";
    public const string ReferenceWaterLevelUnits = "ReferenceWaterLevelUnits";
    public const string WaterDensityUnits = "WaterDensityUnits";
    public const string ReferenceWaterLevel = "ReferenceWaterLevel";
    /// <summary>
    /// The value is CalculateWaterLevel, which does not begin with ReferenceWaterLevel like the
    /// keys on either side of it, although the member name does.
    /// </summary>
    public const string CalculatedReferenceWaterLevel = "CalculateWaterLevel";
    public const string ReferenceWaterLevelTime = "ReferenceWaterLevelTime";
    public const string WaterDensity = "WaterDensity";
    public const string StartTime = "StartTime";
    public const string IsSensorPluggedIn = "IsSensorPluggedIn";
    public const string IsLowBatteryAudibleAlarmEnabled = "IsLowBatteryAudibleAlarmEnabled";
    public const string GroupName = "GroupName";
    public const string PHCalibrations = "PHCalibrations";
    public const string ConductivityCalibrations = "ConductivityCalibrations";
    public const string StartTimeInLocalTZ = "StartTimeInLocalTZ";
    public const string LogNormalDataChannel = "LoggingMode.FixedInterval.Normal";
    public const string AlarmBurstMode = "AlarmBurstMode";
    public const string LogStatsOnly = "LogStatsOnly";
    /// <summary>
    /// This statistics key sits under LoggingMode.Statistics, not under
    /// LoggingMode.FixedInterval.Statistics like the four minimum, maximum, average and
    /// standard-deviation keys below it.
    /// </summary>
    public const string IsStatsLoggingEnabled = "LoggingMode.Statistics.Enabled";
    /// <summary>
    /// The plain SampleInterval key is separate from the dotted
    /// LoggingMode.FixedInterval.Statistics.SampleInterval value of FixedStatsSampleInterval.
    /// </summary>
    public const string SampleInterval = "SampleInterval";
    public const string MinMaxAvgStdDev = "MinMaxAvgStdDev";
    public const string LogStatsMin = "LoggingMode.FixedInterval.Statistics.Minimum";
    public const string LogStatsMax = "LoggingMode.FixedInterval.Statistics.Maximum";
    public const string LogStatsAvg = "LoggingMode.FixedInterval.Statistics.Average";
    public const string LogStatsStdDev = "LoggingMode.FixedInterval.Statistics.StandardDev";
    public const string FixedStatsSampleInterval = "LoggingMode.FixedInterval.Statistics.SampleInterval";
    public const string FixedStatsChannelMask = "LoggingMode.FixedInterval.Statistics.ChannelMask";
    public const string WaterDetectBLEMode = "WaterDetectBLEMode";
    public const string AlarmChirpProperties = "AlarmChirpProperties";
    public const string HeaderState = "HeaderState";
    /// <summary>
    /// StartTimeInLocalTZ, StartTimeInTZ and StartTimeTZ are three separate keys;
    /// StartTimeWithTimeZone maps to StartTimeInTZ and StartTimeWithTimeZoneConsidered maps to
    /// StartTimeTZ.
    /// </summary>
    public const string StartTimeWithTimeZone = "StartTimeInTZ";
    public const string StartTimeWithTimeZoneConsidered = "StartTimeTZ";
    public const string StopType = "StopType";
    public const string RemoteSensorPID = "RemoteSensorPID";
    public const string RemoteSensorSerialNumber = "RemoteSensorSerialNumber";
    public const string RemoteSensorFirmwareVersion =  "RemoteSensorFirmwareVersion";
    /// <summary>
    /// The member name ends in Interval but the value does not; the key is
    /// RemoteSensorCalibrationDate.
    /// </summary>
    public const string RemoteSensorCalibrationDateInterval = "RemoteSensorCalibrationDate";
    public const string DataFilePointer = "DataFilePointer";
    public const string IsLowBattery = "IsLowBattery";
    public const string BatteryVoltageAtStart = "BatteryVoltageAtStart";
    public const string Rssi = "Rssi";
    public const string Battery = "Battery";
    public const string BatteryPercentage = "BatteryPercentage";
    public const string IsCalibrationOld = "IsCalibrationOld";
    public const string IsCalibrationFactory = "IsCalibrationFactory";
    public const string SensorReadings = "SensorReadings";
    /// <summary>
    /// The value, AllowsClearAlarm, puts its words in a different order from the member name.
    /// </summary>
    public const string IsClearingAlarmAllowed = "AllowsClearAlarm";
    /// <summary>
    /// Same text as RadioVersion above, so either name reaches the same entry.
    /// </summary>
    public const string Version = "Version";
    public const string Launcher = "Launcher";
    public const string UserName = "UserName";
    public const string MaintainVisualAlarm = "MaintainVisualAlarm";
    public const string LockoutType = "LockoutType";
    public const string SupportsIndependentAlarms = "SupportsIndependentAlarms";
    public const string StealthMode = "StealthMode";
    public const string AllowsButtonPushAfterDelay = "AllowsButtonPushAfterDelay";
    public const string IndependentStats = "IndependentStats";
    public const string StopTime = "StopTime";
    public const string AllowsMultiChannelAudibleAlarm = "AllowsMultiChannelAudibleAlarm";
    public const string HOBOLinkUserName = "HOBOLinkUserName";
    public const string HOBOLinkPassword = "HOBOLinkPassword";
    public const string MaxRecords = "MaxRecords";
    public const string MaxLoggingTime = "MaxLoggingTime";
    /// <summary>
    /// The value drops the Is that begins the member name.
    /// </summary>
    public const string IsPercentFieldCapacityEnabled = "PercentFieldCapacityEnabled";
    public const string FieldCapacity = "FieldCapacity";
    public const string SoilType = "SoilType";
    public const string SupportsDynamicSensors = "SupportsDynamicSensors";
    public const string IsSensorFirmwareUpdateInProgress = "IsSensorFirmwareUpdateInProgress";
    public const string IsAudibleAlarmSupported = "IsAudibleAlarmSupported";
    public const string RXFirmwareVersion = "RXFirmwareVersion";
    public const string RXHardwareVersion = "RXHardwareVersion";
    public const string HoboTalkAddress = "HoboTalkAddress";
    public const string RXStationType = "RXStationType";
    public const string CellularAPN = "CellularAPN";
    public const string CellularUserName = "CellularUserName";
    public const string CellularPassword = "CellularPassword";
    public const string CellularPhoneNumber = "CellularPhoneNumber";
    public const string HoboTalkConfigUid = "HoboTalkConfigUid";
    public const string HostURL = "HostURL";
    public const string TcpPort = "TcpPort";
    public const string UdpPort = "UdpPort";
    public const string IsConfigLockEnabled = "IsConfigLockEnabled";
    public const string ConfigPassword = "ConfigPassword";
    public const string IsUploadDataEnabled = "IsUploadDataEnabled";
    public const string HlOrganizationID = "HlOrganizationID";
    public const string HlUserID = "HlUserID";
    public const string IsShuttle = "IsShuttle";
    public const string ShuttleClockDelta = "ShuttleClockDelta";
    public const string BanksWritten = "BanksWritten";
    public const string NumberOfBanks = "NumberOfBanks";
    public const string MaxClockSyncSeconds = "MaxClockSyncSeconds";
    public const string EEPROMData = "EEPROMData";
    public const string ShuttleInfo = "ShuttleInfo";
    public const string RelaunchCommands = "RelaunchCommands";
    public const string LoggerLocationLatitude = "LoggerLocationLatitude";
    public const string LoggerLocationLongitude = "LoggerLocationLongitude";
    public const string SendLocation = "SendLocation";
    public const string RequiredChannels = "RequiredChannels";
    /// <summary>
    /// UserPARCalibrationFactor and UserSRCalibrationFactor are separate from PAR_USER_FACTOR and
    /// SR_USER_FACTOR further down, whose values are PARUserFactor and SRUserFactor, so the two
    /// pairs never address the same entry.
    /// </summary>
    public const string UserPARCalibrationFactor = "UserPARCalibrationFactor";
    public const string VelravikCalibrationConstant = "VelravikCalibrationConstant";
    public const string UserSRCalibrationFactor = "UserSRCalibrationFactor";
    public const string Measurement = "Measurement";
    public const string Label = "Label";
    public const string InternalLoggingType = "InternalLoggingType";
    public const string ExternalLoggingType = "ExternalLoggingType";
    public const string RMSVoltageChannel = "RMSVoltageChannel";
    public const string RMSCurrentChannel = "RMSCurrentChannel";
    public const string ActivePowerChannel = "ActivePowerChannel";
    public const string ActiveEnergyChannel = "ActiveEnergyChannel";
    public const string ApparentPowerChannel = "ApparentPowerChannel";
    public const string PowerFactorChannel = "PowerFactorChannel";
    public const string TempCompensationMode = "TempCompensationMode";
    public const string TempCompensationLinear = "TempCompensationLinear";
    public const string TDSConstant = "TDSConstant";
    public const string Salinity = "Salinity";
    public const string CapExpirationEpochDateTime = "CapExpirationEpochDateTime";
    public const string WaterLevelRefOffset = "WaterLevelReferenceOffset";
    /// <summary>
    /// The measured and expected pairs run from index 0 to index 7, one constant each, so there are
    /// eight pairs. No key exists for an index 8, and a ninth point would need two new constants.
    /// </summary>
    public const string EC_Measured_Point0 = "ECMeasuredPoint0";
    public const string EC_Expected_Point0 = "ECExpectedPoint0";
    public const string EC_Measured_Point1 = "ECMeasuredPoint1";
    public const string EC_Expected_Point1 = "ECExpectedPoint1";
    public const string EC_Measured_Point2 = "ECMeasuredPoint2";
    public const string EC_Expected_Point2 = "ECExpectedPoint2";
    public const string EC_Measured_Point3 = "ECMeasuredPoint3";
    public const string EC_Expected_Point3 = "ECExpectedPoint3";
    public const string EC_Measured_Point4 = "ECMeasuredPoint4";
    public const string EC_Expected_Point4 = "ECExpectedPoint4";
    public const string EC_Measured_Point5 = "ECMeasuredPoint5";
    public const string EC_Expected_Point5 = "ECExpectedPoint5";
    public const string EC_Measured_Point6 = "ECMeasuredPoint6";
    public const string EC_Expected_Point6 = "ECExpectedPoint6";
    public const string EC_Measured_Point7 = "ECMeasuredPoint7";
    public const string EC_Expected_Point7 = "ECExpectedPoint7";
    public const string CalibrationEpochTime = "CalibrationEpochTime";
    /// <summary>
    /// Each SC index has three keys, for temperature, measured and expected. The expected keys are
    /// declared after all the temperature and measured pairs, but declaration order of constants
    /// has no effect on their values.
    /// </summary>
    public const string SC_Temperature_Point0 = "SCTemperaturePoint0";
    public const string SC_Measured_Point0 = "SCMeasuredPoint0";
    public const string SC_Temperature_Point1 = "SCTemperaturePoint1";
    public const string SC_Measured_Point1 = "SCMeasuredPoint1";
    public const string SC_Temperature_Point2 = "SCTemperaturePoint2";
    public const string SC_Measured_Point2 = "SCMeasuredPoint2";
    public const string SC_Temperature_Point3 = "SCTemperaturePoint3";
    public const string SC_Measured_Point3 = "SCMeasuredPoint3";
    public const string SC_Temperature_Point4 = "SCTemperaturePoint4";
    public const string SC_Measured_Point4 = "SCMeasuredPoint4";
    public const string SC_Temperature_Point5 = "SCTemperaturePoint5";
    public const string SC_Measured_Point5 = "SCMeasuredPoint5";
    public const string SC_Temperature_Point6 = "SCTemperaturePoint6";
    public const string SC_Measured_Point6 = "SCMeasuredPoint6";
    public const string SC_Temperature_Point7 = "SCTemperaturePoint7";
    public const string SC_Measured_Point7 = "SCMeasuredPoint7";
    public const string SC_Expected_Point0 = "SCExpectedPoint0";
    public const string SC_Expected_Point1 = "SCExpectedPoint1";
    public const string SC_Expected_Point2 = "SCExpectedPoint2";
    public const string SC_Expected_Point3 = "SCExpectedPoint3";
    public const string SC_Expected_Point4 = "SCExpectedPoint4";
    public const string SC_Expected_Point5 = "SCExpectedPoint5";
    public const string SC_Expected_Point6 = "SCExpectedPoint6";
    public const string SC_Expected_Point7 = "SCExpectedPoint7";
    /// <summary>
    /// The member names mix all-capital and mixed-case forms, yet every RDO value begins with
    /// RDOCal followed by mixed-case words.
    /// </summary>
    public const string RDO_CAL_STATE = "RDOCalState";
    public const string RDO_Cal_Salinity = "RDOCalSalinity";
    public const string RDO_Cal_Baro = "RDOCalBaro";
    public const string RDO_Cal_Pct_100_DO2_Reg = "RDOCalPct100DO2Reg";
    /// <summary>
    /// This value reads Pc100 where its neighbours read Pct100. The string is the key, so altering
    /// it to match them would produce a different key.
    /// </summary>
    public const string RDO_Cal_Pct_100_TEMP_Reg = "RDOCalPc100TEMPReg";
    public const string RDO_Cal_Pct_100_Salinity_Reg = "RDOCalPct100SalinityReg";
    public const string RDO_Cal_Pct_100_Baro_Reg = "RDOCalPct100BaroReg";
    public const string RDO_Cal_Pct_0_DO2_Reg = "RDOCalPct0DO2Reg";
    public const string RDO_Cal_Pct_0_TEMP_Reg = "RDOCalPct0TEMPReg";
    public const string RDO_CAL_CONC_SLOPE_REG = "RDOCalConcSlopeReg";
    public const string RDO_CAL_CONC_OFFSET_REG = "RDOCalConcOffsetReg";
    public const string RDO_CAL_MODE_REG = "RDOCalModeReg";
    public const string RDO_CAL_DATE = "RDOCalDate";
    public const string RDO_CAL_TYPE = "RDOCalType";
    public const string RDO_CAL_REF_1 = "RDOCalRef1";
    public const string RDO_CAL_MEASURED_1 = "RDOCalMeasured1";
    public const string RDO_CAL_TEMP_1 = "RDOCalTemp1";
    public const string RDO_CAL_REF_2 = "RDOCalRef2";
    public const string RDO_CAL_MEASURED_2 = "RDOCalMeasured2";
    public const string RDO_CAL_TEMP_2 = "RDOCalTemp2";
    /// <summary>
    /// RDOCal100Baro is a separate key from RDOCalPct100BaroReg above, even though both member
    /// names mention 100 and Baro.
    /// </summary>
    public const string RDO_CAL_100_BARO = "RDOCal100Baro";
    public const string PAR_USER_FACTOR = "PARUserFactor";
    public const string SR_USER_FACTOR = "SRUserFactor";
    public const string PAR_CAL_CONSTANT = "PARCalConstant";
    public const string SR_CAL_CONSTANT = "SRCalConstant";
    /// <summary>
    /// The member name refers to a certificate, but the value is SensorSerialNumber; the key is
    /// that value.
    /// </summary>
    public const string CAL_SERIAL_NUMBER_FROM_CERT = "SensorSerialNumber";
    public const string UW_PAR_CAL_CONSTANT = "UWPARCalConstant";
    public const string UW_PAR_USER_FACTOR = "UWPARUserFactor";
    /// <summary>
    /// WIPER_PARK_SPOT_1 and WIPER_PARK_SPOT_2 carry the same values as ParkPosition1 and
    /// ParkPosition2 further down, so each pair of names addresses one entry.
    /// </summary>
    public const string WIPER_PARK_SPOT_1 = "ParkPosition1";
    public const string WIPER_PARK_SPOT_2 = "ParkPosition2";
    /// <summary>
    /// The key is WiperOptions; the BitField suffix appears only in the member name.
    /// </summary>
    public const string WiperOptionsBitField = "WiperOptions";
    /// <summary>
    /// This carries the same value as the BatteryType member further down, so the two names address
    /// one entry.
    /// </summary>
    public const string DEVICE_BATTERY_TYPE = "BatteryType";
    public const string ChannelEventName = "ChannelEventName";
    public const string ChannelClosedName = "ChannelClosedName";
    public const string ChannelOpenName = "ChannelOpenName";
    public const string ChannelType = "ChannelType";
    public const string Offset = "Offset";
    public const string LockoutTime = "LockoutTime";
    public const string LockoutTime32 = "LockoutTime32";
    public const string LockoutMap = "LockoutMap";
    public const string PulseScalingAssistantModelList = "PulseScalingAssistantModelList";
    public const string KwhScalingAssistantModelList = "KwhScalingAssistantModelList";
    /// <summary>
    /// The member name adds Gateway but the value is plain NetworkType, which is a separate key
    /// from SelectedNetworkType.
    /// </summary>
    public const string GatewayNetworkType = "NetworkType";
    public const string SelectedNetworkType = "SelectedNetworkType";
    /// <summary>
    /// The value capitalises the prefix as WIFI, unlike the member name, and that spelling is what
    /// forms the key.
    /// </summary>
    public const string WiFiPassword = "WIFIPassword";
    public const string IsDHCPEnabled = "DHCPEnabled";
    public const string SSID = "SSID";
    public const string IPAddress = "IPAddress";
    public const string RouterAddress = "RouterAddress";
    /// <summary>
    /// The key is MACAddress, which is separate from the DeviceMacAddress key.
    /// </summary>
    public const string MacAddress = "MACAddress";
    public const string SubnetMask = "SubnetMask";
    public const string DNSMask1 = "DNSMask1";
    public const string DNSMask2 = "DNSMask2";
    public const string DNSMask3 = "DNSMask3";
    public const string MessageCode = "MessageCode";
    public const string IsGatewayConfigured = "IsGatewayConfigured";
    public const string IsGatewayRunning = "IsGatewayRunning";
    public const string NetworkStatus = "NetworkStatus";
    public const string WebserviceUrl = "WebserviceUrl";
    public const string LoggersInRange = "LoggersInRange";
    public const string GatewayVersion = "GatewayVersion";
    public const string LastTimeConnectedToInTemp = "LastTimeConnectedToItc";
    public const string LastTimeConnectedToLogger = "LastTimeConnected";
    /// <summary>
    /// Same text as WIPER_PARK_SPOT_1 and WIPER_PARK_SPOT_2 above, so the new and old names reach
    /// the same two entries.
    /// </summary>
    public const string ParkPosition1 = "ParkPosition1";
    public const string ParkPosition2 = "ParkPosition2";
    public const string IsSinglePass = "IsSinglePass";
    public const string IsCompleteWipe = "IsCompleteWipe";
    public const string CurrentWiperPosition = "CurrentWiperPosition";
    public const string IsObstructed = "IsObstructed";
    public const string IsTestInProgress = "IsTestInProgress";
    /// <summary>
    /// The member name and the value differ: the key here is CheckBoxEnabled, and the one on the
    /// next line is NumDailyChecks.
    /// </summary>
    public const string IsDailyCheckEnabled = "CheckBoxEnabled";
    public const string NumberOfDailyChecks = "NumDailyChecks";
    public const string AlarmHysteresisLow = "AlarmHysteresisLow";
    public const string AlarmHysteresisHigh = "AlarmHysteresisHigh";
    public const string UserID = "UserID";
    public const string AccountID = "AccountID";
    public const string ConfiguringWebserviceURL = "ConfiguringWebServiceURL";
    public const string ConfigurationID = "ConfigurationID";
    public const string IncludeLocationInEvents = "IncludeLocationInEvents";
    public const string ShipmentConfigurationID = "ShipmentConfigurationID";
    public const string CloudConfigID = "CloudConfigID";
    public const string IsInTempConnectUser = "IsInTempConnectUser";
    public const string InTempConnectPassword = "InTempConnectPassword";
    public const string InTempConnectUserName = "InTempConnectUserName";
    public const string DefaultPasskey = "DefaultPasskey";
    public const string CalibrationValidity = "CalibrationValidity";
    public const string InTempConnectAccountId = "InTempConnectAccountId";
    public const string ChannelCalibration = "ChannelCalibration";
    public const string LoadTime = "LoadTime";
    public const string LoggingTime = "LoggingTime";
    public const string TriggeredEnable = "TriggeredEnable";
    public const string SubInterval = "SubInterval";
    /// <summary>
    /// Same value as DEVICE_BATTERY_TYPE above, so both names address one entry.
    /// </summary>
    public const string BatteryType = "BatteryType";
    public const string SensorStart = "SensorStart";
    public const string EndOfData = "EndOfData";
    public const string EndOfDataBits = "EndOfDataBits";
    public const string WrapCount = "WrapCount";
    public const string UnitDegDisplay = "UnitDegDisplay";
    public const string DtfBehavior = "DtfBehavior";
    public const string FirmwareProgram = "FirmwareProgram";
    /// <summary>
    /// This plain FirmwareVersion key is separate from the InterfaceFirmwareVersion value held by
    /// PICVersion.
    /// </summary>
    public const string FirmwareVersion = "FirmwareVersion";
    public const string HeaderRevision = "HeaderRevision";
    public const string MemorySize = "MemorySize";
    public const string Interface = "Interface";
    public const string StartOfUserArea = "StartOfUserArea";
    public const string CreationDate = "CreationDate";
    public const string ProductName = "ProductName";
    public const string ProductPart = "ProductPart";
    public const string LaunchingUser = "LaunchingUser";
    public const string LoggerLocation = "LoggerLocation";
    /// <summary>
    /// This is the only sensor-port key in the class, so the class holds no key for any other port
    /// number.
    /// </summary>
    public const string SensorPort1 = "SensorPort1";
  }
}
