/*
 * Holds the string keys that name configuration settings, as public const strings on a class with
 * no other members. Plain keys such as "LoggingInterval" stand alone. Keys that begin with
 * ".Sensor." start with a dot, so they can follow some other text, and dotted paths such as
 * "StopType.TimeOption.DateTime" extend shorter keys in this same class. Because every member is
 * const, the compiler copies each value into the code that uses it, so a changed value reaches
 * other assemblies only after they are rebuilt. Several keys share their text with each other or
 * with JSONKeys.
 */
using System;
using TimeZoneNames;

namespace NordeTor.UI.Constants
{
    /// <summary>
    /// The class is not static, so it can be instantiated, but every member is const and is reached
    /// through the type name.
    /// </summary>
    public class ConfigKeys
    {
        public const string ConfigLogging = "Logging";
        public const string ConfigLaunchCount = "LaunchCount";
        /// <summary>
        /// The value "StartTimeTZ" differs from ConfigStartTime ("StartTime") and
        /// ConfigStartTZString ("StartTZString"), so these are three distinct keys.
        /// </summary>
        public const string ConfigDeploymentDate = "StartTimeTZ";
        public const string ConfigLoggingMode = "LoggingMode";
        /// <summary>
        /// Both StartType keys extend ConfigStartTypePropertyName with a dot, so a prefix test for
        /// "StartType." matches "StartType.AfterDelay" and "StartType.DateTime" but not "StartType"
        /// itself.
        /// </summary>
        public const string ConfigStartTypeAfterDelayTime = "StartType.AfterDelay";
        public const string ConfigStartTypeDateTime = "StartType.DateTime";
        public const string ConfigStartTypePropertyName = "StartType";
        public const string ConfigPowerSaveBLEMode = "PowerSaveBLEMode";
        public const string ConfigPowerSavingMode = "PowerSavingMode";
        public const string ConfigIsAlarmChirping = "IsAlarmChirping";
        public const string ConfigIsUsbPowered = "USBPowered";
        public const string ConfigIsUsbControlled = "USBControlled";
        public const string ConfigMemoryStatus = "MemoryStatus";
        public const string ConfigSerialNumber = "SerialNumber";
        public const string ConfigSoilType = "SoilType";
        public const string ConfigPercentFieldCapacityEnabled = "PercentFieldCapacityEnabled";
        public const string ConfigFieldCapacity = "FieldCapacity";
        public const string ConfigDeviceChannelDielectricPermittivity = "DeviceChannelDielectricPermittivity";
        public const string ConfigDeviceChannelWaterContent1 = "DeviceChannelWaterContent1";
        /// <summary>
        /// Same text as ConfigNetworkTypeKey further down, so either constant reads or writes the
        /// same setting.
        /// </summary>
        public const string ConfigNetworkType = "NetworkType";
        public const string SelectedNetworkType = "SelectedNetworkType";
        public const string ConfigUpdateSavedConfig = "UpdateSavedConfig";
        public const string ConfigLoggerLocation = "SendLocation";
        public const string ConfigInternalLoggingType = "InternalLoggingType";


        /// <summary>
        /// Each ".Sensor." key starts with a dot, so placing it after another string forms a dotted
        /// path; for example "2" + this key gives "2.Sensor.UseCO2ManualCalibration".
        /// </summary>
        public const string ConfigSensorManualCalibrationEnabledKey = ".Sensor.UseCO2ManualCalibration";
        public const string ConfigSensorAutoCalibrationEnabledKey = ".Sensor.UseCO2AutoCalibration";
        public const string ConfigSensorUseCO2AltitudeCompensationKey = ".Sensor.UseCO2AltitudeCompensation";
        public const string ConfigSensorAltitudeValueKey = ".Sensor.AltitudeValue";
        public const string ConfigSensorAltitudeInEnglishKey = ".Sensor.AltitudeUnitsInEnglish";

        // Logging Setup
        public const string ConfigLoggingInterval = "LoggingInterval";
        public const string ConfigSampleInterval = "SampleInterval";

        // Logging Cap
        public const string ConfigSensorAlarmRaiseTimeKey = ".Sensor.Alarm.RaiseTime";
        /// <summary>
        /// The cumulative key differs from ConfigSensorAlarmRaiseTimeKey only by its "Cumulative"
        /// suffix, so a starts-with test on ".Sensor.Alarm.RaiseTime" matches both keys.
        /// </summary>
        public const string ConfigSensorAlarmRaiseTimeCumulativeKey = ".Sensor.Alarm.RaiseTimeCumulative";
        public const string ConfigStopTypeMemoryOption = "StopType.MemoryOption";
        public const string ConfigStoppedWithNoRestart = "StoppedWithNoRestart";

        // Dep Info
        public const string ConfigDeviceName = "DeviceName";
        public const string ConfigGatewayVersion = "GatewayVersion";
        public const string ConfigTYPE_Battery = "TYPE_Battery";
        public const string ConfigDescription = "Description";
        public const string ConfigGroup = "Group";
        public const string ConfigButtonRestart = "ButtonRestart";
        public const string ConfigIsGatewayLogger = "IsGatewayLogger";
        /// <summary>
        /// The value is lower case, unlike the other keys, and an ordinal comparison treats
        /// "alarms" and "Alarms" as different.
        /// </summary>
        public const string ConfigButtonAlarms = "alarms";
        public const string ConfigFlashMemory = "FlashMemory";

        /// <summary>
        /// The ".hobo" ending is written out here and not taken from
        /// AppConstants.FILE_EXTENSION, so changing one leaves the other as it is.
        /// </summary>
        public const string ConfigForcedHeaderReadout = "ForcedHeaderReadout.hobo";


        public const string ConfigAwaitingPushButtonStart = "AwaitingPushButtonStart";
        public const string ConfigAwaitingButtonRestart = "AwaitingButtonRestart";
        public const string ConfigAwaitingDelayedStart = "AwaitingDelayedStart";
        /// <summary>
        /// These stop keys nest under ConfigStopTypeTimeOption ("StopType.TimeOption") and
        /// ConfigStopButtonOptionPropertyName ("StopType.ButtonOption"), and each adds one more
        /// dotted segment.
        /// </summary>
        public const string ConfigStopTimeOnDatePropertyName = "StopType.TimeOption.DateTime";
        public const string ConfigStopTimeAfterPropertyName = "StopType.TimeOption.After";
        public const string ConfigStopButtonOptionAllowRestartPropertyName = "StopType.ButtonOption.AllowRestart";
        public const string ConfigStopButtonOptionPropertyName = "StopType.ButtonOption";
        public const string ConfigStopTypeTimeOption = "StopType.TimeOption";
        /// <summary>
        /// Most fixed-interval keys begin "LoggingMode.FixedInterval.", but
        /// ConfigFixedLoggingIsNormalKey has no Statistics segment and
        /// ConfigFixedLoggingStatisticsEnabledKey is "LoggingMode.Statistics.Enabled", so a prefix
        /// test on "LoggingMode.FixedInterval.Statistics." misses both. This key ends in
        /// ".SampleInterval" and is a different key from ConfigSampleInterval's plain
        /// "SampleInterval".
        /// </summary>
        public const string ConfigFixedLoggingIntervalKey = "LoggingMode.FixedInterval.Statistics.SampleInterval";
        public const string ConfigFixedLoggingIsNormalKey = "LoggingMode.FixedInterval.Normal";
        public const string ConfigFixedLoggingStatisticsEnabledKey = "LoggingMode.Statistics.Enabled";
        public const string ConfigFixedLoggingStatisticsMaxKey = "LoggingMode.FixedInterval.Statistics.Maximum";
        public const string ConfigFixedLoggingStatisticsMinKey = "LoggingMode.FixedInterval.Statistics.Minimum";
        public const string ConfigFixedLoggingStatisticsAvgKey = "LoggingMode.FixedInterval.Statistics.Average";
        /// <summary>
        /// The standard-deviation key sits one level below the average key, so
        /// "LoggingMode.FixedInterval.Statistics.Average" is a prefix of it.
        /// </summary>
        public const string ConfigFixedLoggingStatisticsStdDevKey = "LoggingMode.FixedInterval.Statistics.Average.StandardDev";
        /// <summary>
        /// Extends ConfigLoggingMode ("LoggingMode") by one segment; the same "LoggingMode" text is
        /// also JSONKeys.ConfigLoggingMode and JSONKeys.TypeLoggingMode.
        /// </summary>
        public const string ConfigLoggingModeAlarmMode = "LoggingMode.AlarmMode";
        public const string ConfigDisplayMetric = "DisplayMetric";
        public const string ConfigAudibleAlarm = "AudibleAlarms";
        public const string ConfigStartTZString = "StartTZString";

        //LCD SETTINGS
        public const string ConfigWrap = "Wrap";
        public const string ConfigLoggingIntervals = "LoggingIntervals";


        //WATER LEVEL
        public const string ConfigReferenceWaterLevelUnits = "ReferenceWaterLevelUnits";
        public const string ConfigWaterDensityUnits = "WaterDensityUnits";
        public const string ConfigReferenceWaterLevel = "ReferenceWaterLevel";
        /// <summary>
        /// The stored key is "CalculateWaterLevel", and only that value, not the constant's name,
        /// matters when a setting is looked up.
        /// </summary>
        public const string ConfigCalculatedReferenceWaterLevel = "CalculateWaterLevel";
        /// <summary>
        /// Stored as "ReferenceWaterLevelTime", which is separate from ConfigStartTime
        /// ("StartTime").
        /// </summary>
        public const string ConfigReferenceTime = "ReferenceWaterLevelTime";
        public const string ConfigWaterDensity = "WaterDensity";
        public const string ConfigStartTime = "StartTime";

        public const string ConfigSensorUnplugged = "SensorUnplugged";
        public const string ConfigIsLowBatteryAudibleAlarmEnabled = "IsLowBatteryAudibleAlarmEnabled";
        /// <summary>
        /// Same text as JSONKeys.TypeWiperSettings.
        /// </summary>
        public const string ConfigWiperSettings = "WiperSettings";




        //SensorConfigWithStats
        public const string ConfigSensorNameKey = ".Sensor.SensorName";
        public const string ConfigSensorEnabledKey = ".Sensor.Enabled";

        /// <summary>
        /// The burst keys follow the same
        /// ".Sensor.&lt;group&gt;.&lt;High|Low&gt;.&lt;Enabled|Value&gt;" shape as the alarm keys
        /// below, differing only in "Burst" versus "Alarm".
        /// </summary>
        public const string ConfigSensorBurstHighEnabledKey = ".Sensor.Burst.High.Enabled";
        public const string ConfigSensorBurstLowEnabledKey = ".Sensor.Burst.Low.Enabled";
        public const string ConfigSensorBurstHighValueKey = ".Sensor.Burst.High.Value";
        public const string ConfigSensorBurstLowValueKey = ".Sensor.Burst.Low.Value";
        //SensorConfig
        public const string ConfigGroupName = "GroupName";
        public const string ConfigSensorAudibleAlarmKey = ".Sensor.Alarm.AudibleAlarm";



        public const string ConfigSensorAlarmHighEnabledKey = ".Sensor.Alarm.High.Enabled";
        public const string ConfigSensorAlarmLowEnabledKey = ".Sensor.Alarm.Low.Enabled";
        public const string ConfigSensorAlarmHighValueKey = ".Sensor.Alarm.High.Value";
        public const string ConfigSensorAlarmLowValueKey = ".Sensor.Alarm.Low.Value";
        public const string ConfigSensorAlarmHighDeltaValueKey = ".Sensor.Alarm.High.Delta";
        public const string ConfigSensorAlarmLowDeltaValueKey = ".Sensor.Alarm.Low.Delta";
        public const string ConfigSensorAlarmHighRaiseTimeValueKey = ".Sensor.Alarm.High.RaiseTime";
        public const string ConfigSensorAlarmLowRaiseTimeValueKey = ".Sensor.Alarm.Low.RaiseTime";        
        /// <summary>
        /// Unlike the other alarm keys, the two cumulative raise-time keys repeat High or Low in
        /// their last segment, so ".Sensor.Alarm.High." + "RaiseTimeCumulative" does not produce
        /// this key, and the constant has to be used as written.
        /// </summary>
        public const string ConfigSensorAlarmHighRaiseTimeCumulativeValueKey = ".Sensor.Alarm.High.HighRaiseTimeCumulative";
        public const string ConfigSensorAlarmLowRaiseTimeCumulativeValueKey = ".Sensor.Alarm.Low.LowRaiseTimeCumulative";

        public const string ConfigLoggersInRangeKey = "LoggersInRange";
        public const string ConfigSelectedSensorSidKey = ".Sensor.Selected";
        public const string ConfigConnectedSensorSidKey = ".Sensor.Connected";


        public const string ConfigIsCustomScalingKey = ".Sensor.IsCustomScaling";
        public const string ConfigSeriesNameKey = ".Sensor.SeriesName";
        public const string ConfigCustomUnitsKey = ".Sensor.CustomUnits";
        public const string ConfigScaledHighKey = ".Sensor.ScaledHigh";
        public const string ConfigScaledLowKey = ".Sensor.ScaledLow";
        public const string ConfigRawHighKey = ".Sensor.RawHigh";
        public const string ConfigRawLowKey = ".Sensor.RawLow";
        public const string ConfigScalingSelectorKey = ".Sensor.ScalingSelector";

        public const string ConfigPHCalibrations = "PHCalibrations";

        //Network settings
        public const string ConfigNetworkTypeKey = "NetworkType";
        /// <summary>
        /// The stored key text is "WIFIPassword", not "NetworkPassword".
        /// </summary>
        public const string ConfigNetworkPassword = "WIFIPassword";
        public const string ConfigDHCPEnabled = "DHCPEnabled";
        public const string ConfigSSIDKey = "SSID";
        public const string ConfigIPAddressKey = "IPAddress";
        public const string ConfigRouterAddressKey = "RouterAddress";
        public const string ConfigMacAddressKey = "MACAddress";
        public const string ConfigSubnetMaskKey = "SubnetMask";
        public const string ConfigDNSMask1Key = "DNSMask1";
        public const string ConfigDNSMask2Key = "DNSMask2";
        public const string ConfigDNSMask3Key = "DNSMask3";

        public const string IsCalibrationOld = "IsCalibrationOld";
        /// <summary>
        /// The key text is "CheckBoxEnabled", so a stored setting must use that text rather than
        /// the constant's name.
        /// </summary>
        public const string ConfigDailyChecksEnabledKey = "CheckBoxEnabled";
        public const string ConfigNumDailyChecksKey = "NumDailyChecks";

        //Common calibration
        public const string ConfigAlarmHysteresisLow = "AlarmHysteresisLow";
        public const string ConfigAlarmHysteresisHigh = "AlarmHysteresisHigh";




        /// <summary>
        /// These account and user keys are plain words with no leading dot, so they stand on their
        /// own rather than after a prefix.
        /// </summary>
        public const string ConfigUserID = "UserID";
        public const string ConfigAccountID = "AccountID";
        public const string ConfigConfiguringWebServiceURL = "ConfiguringWebServiceURL";
        public const string ConfigConfigurationID = "ConfigurationID";
        public const string ConfigIncludeLocationInEvents = "IncludeLocationInEvents";
        public const string ConfigCloudConfigID = "CloudConfigID";
        public const string ConfigIsInTempConnectUser = "IsInTempConnectUser";
        public const string ConfigDefaultPasskey = "DefaultPasskey";
        public const string ConfigCalibrationValidity = "CalibrationValidity";


        public const string ConfigMessageCode = "MessageCode";
        public const string ConfigInTempConnectAccountId = "InTempConnectAccountId";
    }
}
