/*
 * Builds a request body that carries a device's configuration as flat, snake_case properties. Each
 * PropertyDictName attribute names either a device property key or a nested IGetPropertyValue
 * class whose GetValue(Device) computes the value from the device. Some setters change what they
 * are given: deployment_number turns 0 into 1, config_date is reformatted, and empty dates or time
 * zones are ignored. SensorsValue walks the device's channels and builds one Sensor per reported
 * channel, using GetProductAndMeasurement to resolve the product code.
 */
using Newtonsoft.Json;
using LorraVex.Devices.Properties;
using LorraVex.Devices;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfer;
using LorraVex.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace LorraVex.Cloud.Upload.Configuration;

public class ConfigurationPostRequest
{
    /// <summary>
    /// Written only with a non-empty value, so assigning null or "" keeps whatever was stored
    /// before.
    /// </summary>
    private string _config_timezone;
    /// <summary>
    /// Reads 0 only until the setter first runs, because the setter stores 0 as 1.
    /// </summary>
    private int _deployment_number;
    /// <summary>
    /// Holds the date already converted by UtilityMethods.FormatToHOBOLinkDate, not the raw input.
    /// </summary>
    private string _configDate;

    /// <summary>
    /// Both fields start with the same fixed text; data_source_name also has a DataSourceName
    /// mapping, while launch_agent has none.
    /// </summary>
    public ConfigurationPostRequest()
    {
        launch_agent = "HOBOconnect";
        data_source_name = "HOBOconnect";
    }

    [PropertyDictName(PropertyName = "IsGatewayLogger")]
    public bool is_gateway_logger { get; set; }

    [PropertyDictName(GetPropertyValue = typeof(LabelValue))]
    public string label { get; set; }

    [PropertyDictName(PropertyName = "SerialNumber")]
    public string serial_number { get; set; }

    [PropertyDictName(PropertyName = "LaunchCount")]
    /// <summary>
    /// 1-based. e.g in the first deployment it will be 1. HobolinkV3 may not like 0 as an incremented value.
    /// </summary>
    public int deployment_number
    {
        get { return _deployment_number; }
        // Only 0 is remapped: 0 is stored as 1, 3 stays 3, and negative values pass through
        // unchanged.
        set { _deployment_number = value == 0 ? 1 : value; }
    }

    [PropertyDictName(PropertyName = "DisplayMetric")]
    public bool is_display_metric { get; set; }

    [PropertyDictName(PropertyName = "StealthMode")]
    public bool is_lcd_off { get; set; }
    public double starting_battery_voltage { get; set; }

    [PropertyDictName(PropertyName = "LoggerLocationLatitude")]
    public double? latitude { get; set; }

    [PropertyDictName(PropertyName = "LoggerLocationLongitude")]
    public double? longitude { get; set; }

    [PropertyDictName(PropertyName = "StartTime")]
    public string config_date
    {
        get { return _configDate; }
        set
        {
            // A null or empty value leaves the earlier date in place instead of clearing it.
            if(string.IsNullOrEmpty(value))
            {
                return;
            }
            // The getter therefore returns the formatted text, which can differ from the string
            // that was assigned.
            _configDate = UtilityMethods.FormatToHOBOLinkDate(value);
        }
    }

    [PropertyDictName(PropertyName = "StartTZString")]
    public string config_timezone {
        get
        {
            return _config_timezone;
        }
        set
        {
            // Same rule as config_date: empty input keeps the previous time zone string.
            if(string.IsNullOrEmpty(value))
            {
                return;
            }
            _config_timezone = value;
        }
    }

    [PropertyDictName(PropertyName = "StartTZOffset")]
    public int config_timezone_offset { get; set; }

    [PropertyDictName(PropertyName = "StartTZIsDST")]
    public bool is_timezone_dst_at_config_time { get; set; }
    /// <summary>
    /// It has no PropertyDictName attribute, so it keeps the constructor value unless it is
    /// assigned directly.
    /// </summary>
    public string launch_agent { get; set; }

    [PropertyDictName(PropertyName = "DataSourceName")]
    public string data_source_name { get; set; }

    [PropertyDictName(PropertyName = "GroupName")]
    public string group { get; set; }
    /// <summary>
    /// These four settings objects carry no PropertyDictName attribute, so they have no device key
    /// or value class attached.
    /// </summary>
    public LoggingSettings logging_settings { get; set; }
    public AlarmSettings alarm_settings { get; set; }
    public StopSettings stop_settings { get; set; }
    public StartSettings start_settings { get; set; }

    [PropertyDictName(GetPropertyValue = typeof(SensorHeadValue))]
    public List<SensorHead> sensor_heads { get; set; }

    [PropertyDictName(GetPropertyValue = typeof(ConnectedSensorsValue))]
    public List<ConnectedSensor> physical_sensors { get; set; }

    [PropertyDictName(GetPropertyValue = typeof(SensorsValue))]
    public List<Sensor> sensors { get; set; }

    [PropertyDictName(GetPropertyValue = typeof(FirmwareVersionValue))]
    public string firmware_version { get; set; }

    /// <summary>
    /// Yields a list only for M-Bus loggers that have at least one MBUS port; every other device
    /// gets null rather than an empty list.
    /// </summary>
    public class ConnectedSensorsValue : IGetPropertyValue
    {
        public object GetValue(Device device)
        {
            if (UtilityMethods.IsMBusLogger(device) &&
                device.Properties.SensorPorts.Any(x => x.Value.PortType == Sensors.SensorPortType.MBUS))
            {
                var physical_sensors = new List<ConnectedSensor>();
                // Adds one ConnectedSensor per MBUS port, in the order the SensorPorts dictionary
                // enumerates them.
                foreach (var p in device.Properties.SensorPorts.Where(x => x.Value.PortType == Sensors.SensorPortType.MBUS).Select(x => x.Value.ConnectedSensor))
                {
                    physical_sensors.Add(new ConnectedSensor(p));
                }
                return physical_sensors;
            }
            return null;
        }
    }

    public class SensorsValue : IGetPropertyValue
    {
        /// <summary>
        /// Keeps only sensors with both product and measurement_type set; for example, a channel
        /// whose SID lookup returns no product is dropped. The method is virtual so derived classes
        /// can apply a different filter.
        /// </summary>
        public virtual object GetValue(Device device)
        {
            return GetSensorInfo(device).Where(sensor => !string.IsNullOrEmpty(sensor.product) && !string.IsNullOrEmpty(sensor.measurement_type)).ToList();
        }

        /// <summary>
        /// Builds one Sensor per channel in Channels order, skipping battery channels and some
        /// derived ones, before any product or measurement filtering.
        /// </summary>
        protected List<Sensor>  GetSensorInfo(Device device)
        {
            var sensors = new List<Sensor>();
            var channels = device.Properties.Channels.Select(c => c.Value).ToList();
            // When true, every SID-specific block below (altitude, water level, TDS, salinity,
            // calibrations) is left null.
            bool isRxM = UtilityMethods.IsRxManagerDevice(device.Properties.ModelNumber.Value);

            // Unknown soil types fall through to MINERAL_SOIL, the same as Mineral.
            string GetSoilType()
            {
                switch (device.Properties.SoilType.Value)
                {
                    case SoilType.ApparentDielectricPermittivity:
                        return "DIELECTRIC_PERMITTIVITY";
                    case SoilType.Soilless:
                        return "SOILLESS_MEDIA";
                    case SoilType.Mineral:
                    default:
                        return "MINERAL_SOIL";
                }
            }
            // SID 0x57 yields a numeric FIELD_CAPACITY field; any other SID, such as 0x55, 0x56,
            // 0x116 or 0x117, yields the SOIL_MEDIA_TYPE string.
            object GetCustomConfigField(short sid)
            {
                if(sid == 0x57)
                {
                    return new CustomNumericConfigField()
                    {
                        lookup_code = "FIELD_CAPACITY",
                        numeric_value = (decimal)device.Properties.FieldCapacity.Value
                    };
                }
                else
                {
                    return new CustomStringConfigField()
                    {
                        lookup_code = "SOIL_MEDIA_TYPE",
                        string_value = GetSoilType()
                    };
                }
            }

            foreach (var channel in channels)
            {
                if (channel.SensorSpec.SensorType == Sensors.SensorType.Battery)
                {
                    continue;
                }
                var sensorType = channel.SensorSpec.SensorType;
                // Logging enabled always wins. Otherwise a derived channel counts as enabled, but
                // on devices with dynamic channels it also needs ChannelEnabled. For example, a
                // derived channel that is not logging, on a dynamic device with ChannelEnabled
                // false, gives false.
                bool isEnabled = channel.IsLoggingEnabled || (UtilityMethods.HasDynamicChannels(device) ? channel.IsDerived && channel.ChannelEnabled : channel.IsDerived);
                // Gates every custom-scaling field below; IsCustomScaling alone is not enough
                // without an analog transfer and a non-empty Param.
                bool isSensorConfigurable = channel.Xfer is AnalogSensorXFer && !string.IsNullOrEmpty(channel.Param);
                // Skips non-configurable derived channels only when normal-data logging is
                // explicitly off and stats logging is explicitly on; a null property on either
                // side means no skip.
                if (channel.IsDerived && !channel.IsConfigurable && device.Properties.LogNormalDataChannel != null && !device.Properties.LogNormalDataChannel.Value && device.Properties.IsStatsLoggingEnabled != null && device.Properties.IsStatsLoggingEnabled.Value)
                {
                    continue;
                }
                // On soil moisture models, SID 0x57 ignores the derived-channel rule and follows
                // only its own logging flag.
                if(channel.SensorSpec.SID == 0x57 && UtilityMethods.IsSoilMoisture(device.Properties.ModelNumber.Value))
                {
                    isEnabled = channel.IsLoggingEnabled;

                }
                string scaling_json = null;
                // The JSON may be built here and still be sent as null below if Param is empty,
                // because the Sensor fields also require isSensorConfigurable.
                if (channel.Xfer is AnalogSensorXFer && channel.IsCustomScaling)
                {
                    scaling_json = JsonConvert.SerializeObject(
                        new ScalingJson
                        {
                            fwdCoefficients = (channel.Xfer as AnalogSensorXFer).CalculatForwardCoefficients(),
                            revCoefficients = (channel.Xfer as AnalogSensorXFer).CalculatReverseCoefficients()
                        });
                }
                // channel_num also forms the sensor serial number; for example, device serial
                // 20012 and channel 3 give "20012-3".
                short sid = channel.SensorSpec.SID;
                int channel_num = channel.ChannelId;
                (string measurementType, string product) = GetProductAndMeasurement(channel, device);

                // Dew point takes its product from the channel named by the first DependentOn
                // ordinal. First throws if no channel has that ordinal, so that channel must be in
                // the list.
                if(channel.IsDerived && !channel.IsConfigurable && sensorType == Sensors.SensorType.DewPoint)
                {
                    // Keep dependent ordinal and product type in sync for dew point.
                    var dependentChannel = channels.First(s => s.Ordinal == channel.DependentOn.First());
                    product = UtilityMethods.GetSensorMeasurementTypeAndProductTypeBySID(
                        dependentChannel.ConfiguredSensorId).Item2;
                }

                string series_name = null;
                // An empty SeriesName is sent as null, not "".
                if (isSensorConfigurable && channel.IsCustomScaling)
                {
                    series_name = !string.IsNullOrEmpty(channel.SeriesName) ? channel.SeriesName : null;
                }

                // Stay empty for non-CO2 channels; for CO2 they are filled below and used only
                // when the SID is 0x28.
                string altitude_units = string.Empty;
                string calibration_option = string.Empty;
                if (channel is ICO2Channel)
                {
                    var c = (CO2Channel)channel;
                    // Maps AltitudeUnitsInMetric true to "METERS" and false to "FEET".
                    altitude_units = c.AltitudeUnitsInMetric ? "METERS" : "FEET";
                    // Both flags give AUTOMANUAL, and neither flag leaves calibration_option
                    // empty.
                    if (c.UseAutoCalibration && c.UseManualCalibration)
                    {
                        calibration_option = "AUTOMANUAL";
                    }
                    else if (c.UseManualCalibration)
                    {
                        calibration_option = "MANUAL";
                    }
                    else if (c.UseAutoCalibration)
                    {
                        calibration_option = "AUTO";
                    }
                }
                // Alarms are built only in Fixed logging mode and burst only in Burst mode, so at
                // most one is non-null; a disabled or missing alarm value is sent as 0. Each
                // SID-specific block casts the channel to the concrete type that SID implies, so
                // that type must match. user_calibration reads UserPARCalibrationFactor for 0x10A
                // and 0x111, and UserSRCalibrationFactor for 0x10C. custom_config_fields appears
                // only on soil moisture loggers.
                sensors.Add(new Sensor
                {
                    ordinal = channel.Ordinal,
                    channel_number = channel_num,
                    channel_name = string.IsNullOrEmpty(channel.ChannelName) ? null : channel.ChannelName,
                    sid = sid,
                    scaled_series = series_name,
                    scaled_units = isSensorConfigurable && channel.IsCustomScaling ? channel.CustomUnit : null,
                    scaling_json = isSensorConfigurable && channel.IsCustomScaling ? scaling_json : null,
                    real_high = isSensorConfigurable && channel.IsCustomScaling ? channel.UserRealHigh : null,
                    real_low = isSensorConfigurable && channel.IsCustomScaling ? channel.UserRealLow : null,
                    scaled_high = isSensorConfigurable && channel.IsCustomScaling ? channel.UserScaledHigh : null,
                    scaled_low = isSensorConfigurable && channel.IsCustomScaling ? channel.UserScaledLow : null,
                    serial_number = device.Properties.SerialNumber.Value + "-" + channel_num,
                    derived = channel.IsDerived && !channel.IsConfigurable,
                    measurement_type = measurementType,
                    enabled = isEnabled,
                    product = product,
                    alarms = device.Properties.LoggingMode != null && device.Properties.LoggingMode.Value == Devices.Configuration.LoggingMode.Fixed
                        ? new Alarms
                        {
                            high_alarm_enabled = channel.HighAlarmEnabled,
                            high_alarm_value = channel.HighAlarmEnabled && channel.HighAlarm != null
                                ? channel.HighAlarm.Value
                                : 0,
                            low_alarm_enabled = channel.LowAlarmEnabled,
                            low_alarm_value = channel.LowAlarmEnabled && channel.LowAlarm != null
                                ? channel.LowAlarm.Value
                                : 0,
                            trip_action = channel.AlarmTrigger == Devices.Configuration.AlarmTriggerType.Cumulative ? "CUMULATIVE" : "CONSECUTIVE",
                            is_applicable = channel.IsConfigurable && channel.SensorSpec?.SensorRanges?.Any() == true,
                        } : null,
                    burst = device.Properties.LoggingMode != null && device.Properties.LoggingMode.Value == Devices.Configuration.LoggingMode.Burst ? new Burst
                    {
                        burst_high_enabled = channel.HighAlarmEnabled,
                        burst_low_enabled = channel.LowAlarmEnabled,
                        burst_high_limit = channel.HighAlarm != null ? channel.HighAlarm.Value : 0,
                        burst_low_limit = channel.LowAlarm != null ? channel.LowAlarm.Value : 0,
                    } : null,
                    altitude_calibration = isRxM || sid != 0x28 ? null : new AltitudeCalibration()
                    {
                        altitude = ((CO2Channel)channel).AltitudeValue,
                        altitude_comp_enabled = ((CO2Channel)channel).UseAltituteCompansation,
                        altitude_units = altitude_units,
                        calibration_option = calibration_option
                    },
                    water_level = isRxM || sid != 0x2E ? null : new WaterLevel(device, channel.Ordinal),
                    custom_config_fields = UtilityMethods.IsAnySoilMoistureLogger(device.Properties.ModelNumber.Value) &&
                        UtilityMethods.IsEqualsToAny(sid, 0x55, 0x56, 0x116, 0x117, 0x57)
                        ? new List<object>()
                        {
                            GetCustomConfigField(sid)
                        }
                        : null,
                    tds_constant = isRxM || sid != 0x0104 ? null : (double?)((TDSChannel)channel).TDSConstant,
                    salinity_constant = isRxM || sid != 0x105 ? null : (double?)((DOChannel)channel).Salinity,
                    calibration_electrical_conductivity = !isRxM && sid == 0x101 && ((ElectricalConductivityChannel)channel).ConductivityCalbration?.Points?.Any() == true ?
                        new ConductivityCalibrationUpload((ElectricalConductivityChannel)channel) : null,
                    calibration_do = isRxM || sid != 0x107 || ((DOChannel)channel).RDOCalDate == 0 ? null
                        : new DOCalibration((DOChannel)channel),
                    temperature_compensation = isRxM || sid != 0x102 ? null : new SCTempCompensation((SpecficConductivityChannel)channel),
                    user_calibration = !isRxM && (UtilityMethods.IsEqualsToAny(sid, 0x10A, 0x111) && device.Properties.TryGetValue("UserPARCalibrationFactor", out var val) || sid == 0x10C && device.Properties.TryGetValue("UserSRCalibrationFactor", out val)) ? new UserCalibration(((IDeviceProperty<PARCalibration>)val).Value) : null,
                    factory_calibration = !isRxM && UtilityMethods.IsEqualsToAny(sid, 0x10A, 0x10C, 0x111) && device.Properties.TryGetValue("VelravikCalibrationConstant", out var valft) ? new FactoryCalibration(((IDeviceProperty<PARCalibration>)valft).Value, device) : null
                });
            }
            return sensors;
        }
        /// <summary>
        /// Starts from the SID lookup. On M-Bus loggers and on models that IsMX20Series accepts,
        /// the product is then overridden for selected SIDs by logger family and connected sensor
        /// PID. The measurement type is never changed.
        /// </summary>
        private (string measurementType, string product) GetProductAndMeasurement(IChannel channel, Device device)
        {
            short sid = channel.SensorSpec.SID;
            (string measurementType, string product) = UtilityMethods.GetSensorMeasurementTypeAndProductTypeBySID(sid, channel.SensorSpec);
            if (UtilityMethods.IsMBusLogger(device) || UtilityMethods.IsMX20Series(device.Properties.ModelNumber.Value))
            {
                bool isMX20Logger = UtilityMethods.IsMX20Series(device.Properties.ModelNumber.Value);
                // The MX20 series reads the PID from RemoteSensorPID; other loggers read it from
                // the sensor on the channel's port, and a missing sensor gives 0, which hits the
                // default branches.
                var connectedSensorPID = isMX20Logger ? device.Properties.RemoteSensorPID.Value : (short)(device.Properties.SensorPort(channel).Value.ConnectedSensor?.SensorPID ?? 0);
                // SIDs not listed keep the product from the lookup.
                switch (sid)
                {
                    case 0x100:
                        product = isMX20Logger ? "MX20L-BATT-PCT" : "MX800-BATT-PCT";
                        break;
                    case 0x108:
                        product = isMX20Logger ? "MX20L-BATT-V" : "MX800-BATT-V";
                        break;
                    case 0x22:
                        product = isMX20Logger ? "MX20L-WT" : "MX800-WT";
                        break;
                    // This case is written in decimal, not hex, and takes the product code
                    // straight from the sensor spec.
                    case 44:
                        product = channel.SensorSpec.ProductCode;
                        break;
                    case 0x2B:
                        // For example, PID 4 gives "MX20L-AP-4M" on the MX20 series and "W-AP-4M"
                        // otherwise; an unlisted PID such as 0 gives the 9M variant.
                        if (isMX20Logger)
                        {
                            switch (connectedSensorPID)
                            {
                                case 0x02:
                                    product = "MX20L-AP-30M";
                                    break;
                                case 0x04:
                                    product = "MX20L-AP-4M";
                                    break;
                                case 0x03:
                                    product = "MX20-AP-76M";
                                    break;
                                case 0x01:
                                default:
                                    product = "MX20L-AP-9M";
                                    break;

                            }
                        }
                        else
                        {
                            switch (connectedSensorPID)
                            {
                                case 2:
                                    product = "W-AP-30M";
                                    break;
                                case 3:
                                    product = "W-AP-76M";
                                    break;
                                case 4:
                                    product = "W-AP-4M";
                                    break;
                                case 1:
                                default:
                                    product = "W-AP-9M";
                                    break;
                            }
                        }
                        break;
                    case 0x2A:
                        // Unlike 0x2B, this mapping and the one for SID 46 are the same for both
                        // logger families.
                        switch (connectedSensorPID)
                        {
                            case 2:
                                product = "W-DP-30M";
                                break;
                            case 3:
                                product = "W-DP-76M";
                                break;
                            case 4:
                                product = "W-DP-4M";
                                break;
                            case 1:
                            default:
                                product = "W-DP-9M";
                                break;
                        }
                        break;
                    case 46:
                        switch (connectedSensorPID)
                        {
                            case 2:
                                product = "W-WL-30M";
                                break;
                            case 3:
                                product = "W-WL-76M";
                                break;
                            case 4:
                                product = "W-WL-4M";
                                break;
                            case 1:
                            default:
                                product = "W-WL-9M";
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            return (measurementType, product);
        }
    }

    /// <summary>
    /// Supplies firmware_version from the device's formatted revision string.
    /// </summary>
    private class FirmwareVersionValue : IGetPropertyValue
    {
        public object GetValue(Device device)
        {
            return device.FormattedRevision();
        }
    }

    private class LabelValue : IGetPropertyValue
    {
        public object GetValue(Device device)
        {
            // Falls back to the serial number when the description is missing or empty; for
            // example, description "" and serial "20012" give "20012".
            return string.IsNullOrEmpty(device.Properties.Description?.Value) ? device.Properties.SerialNumber.Value : device.Properties.Description?.Value;
        }
    }
}
