/*
 * Defines the shapes of a device configuration upload that Newtonsoft.Json serializes, along with
 * the small adapters that fill those shapes from a device. The settings classes mark their
 * properties with a PropertyDictName attribute. The attribute gives either a property path string
 * or an IGetPropertyValue type whose GetValue(Device) computes the value. Several setters then
 * turn raw codes such as "0", "1" or "Now" into upper-case option names. The calibration,
 * water-level and sensor-pack classes instead build themselves in their constructors from a
 * device, channel or calibration record, and they pass Unix-second dates through the shared date
 * formatter. Sensor gathers these per-channel pieces, and JsonIgnore keeps helper fields out of
 * the JSON.
 */
using Newtonsoft.Json;
using LorraVex.Constants;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;
using LorraVex.Utilities.LookupCodes;
using CalibrationType = LorraVex.Utilities.ParameterInfo.CalibrationType;

namespace LorraVex.Cloud.Upload.Configuration
{
    #region LoggingSettings
    /// <summary>
    /// Logging section of the upload. The interval list, the mode string and the sampling interval
    /// are computed by the nested IGetPropertyValue classes below. The four is_log_* flags read the
    /// fixed-interval statistics property paths directly.
    /// </summary>
    public class LoggingSettings
    {
        private string _logging_mode;

        [PropertyDictName(GetPropertyValue = typeof(LoggingIntervalValue))]
        public List<LoggingInterval> logging_intervals { get; set; }

        [PropertyDictName(GetPropertyValue = typeof(LoggingMode))]
        public string logging_mode
        {
            get => _logging_mode;
            set => _logging_mode = value; // This is to gracefully receive the HLPropertyValue
        }

        [PropertyDictName(GetPropertyValue=typeof(SampleIntervalValue))]
        public int sampling_interval { get; set; }

        [PropertyDictName(PropertyName = "LoggingMode.FixedInterval.Statistics.Average")]
        public bool is_log_avg { get; set; }

        [PropertyDictName(PropertyName = "LoggingMode.FixedInterval.Statistics.Maximum")]
        public bool is_log_max { get; set; }

        [PropertyDictName(PropertyName = "LoggingMode.FixedInterval.Statistics.Minimum")]
        public bool is_log_min { get; set; }

        [PropertyDictName(PropertyName = "LoggingMode.FixedInterval.Statistics.StandardDev")]
        public bool is_log_std_dev { get; set; }

        /// <summary>
        /// Chooses where the sampling interval comes from based on the logging mode, and returns
        /// whole seconds as an int.
        /// </summary>
        private class SampleIntervalValue: IGetPropertyValue
        {
            public object GetValue(Devices.Device device)
            {
                // The full namespace is needed here because the nested LoggingMode class below
                // hides the enum name inside LoggingSettings. A missing mode is treated the same
                // as Fixed.
                if (device.Properties.LoggingMode == null || device.Properties.LoggingMode.Value == Devices.Configuration.LoggingMode.Fixed)
                {
                    // The int cast truncates rather than rounds, so 90.7 seconds becomes 90. A
                    // missing interval property gives 0.
                    return (int)((device.Properties.FixedStatsSampleInterval != null) ? device.Properties.FixedStatsSampleInterval.Value.TotalSeconds : 0);
                }

                // Every mode other than Fixed reads the burst interval instead.
                return (int)((device.Properties.BurstLoggingInterval != null) ? device.Properties.BurstLoggingInterval.Value.TotalSeconds : 0);
            }
        }

        /// <summary>
        /// Builds the logging_intervals list through three cases: model 9222, devices that
        /// UtilityMethods reports as multi-interval, and a single-interval fallback. Every entry
        /// gets sort_order 0.
        /// </summary>
        private class LoggingIntervalValue : IGetPropertyValue
        {
            public object GetValue(Devices.Device device)
            {
                if (device.Properties.ModelNumber.Value == 9222)
                {
                    List<LoggingInterval> loggingIntervals = new List<LoggingInterval>();
                    var intervals = device.Properties.MultiRateLoggingIntervals ?? null;

                    // A missing or empty interval property yields an empty list rather than null,
                    // so the JSON always carries an array.
                    if(intervals == null || !intervals.Value.Any())
                    {
                        return loggingIntervals;
                    }

                    // totalSampleCount is a running sum that includes the current entry before its
                    // sample_count is chosen. For Points 100, 200, 0 the totals run 100, 300, 300,
                    // so the third entry gets 35592 - 300 = 35292 and the first two keep 100 and
                    // 200. Each of these entries is labelled with the LOGGING interval type.
                    float totalSampleCount = 0;
                    foreach (var i in intervals.Value)
                    {
                        totalSampleCount = totalSampleCount + i.Points;
                        loggingIntervals.Add(new LoggingInterval()
                        {
                            interval = (int)i.Interval.TotalSeconds,
                            interval_type = LOGGING_INTERVAL_TYPE.LOGGING.ToString(),
                            sample_count = (i.Points == 0) ? (35592d - totalSampleCount) : i.Points,
                            sort_order = 0
                        });
                    }
                    return loggingIntervals;
                }
                else if(UtilityMethods.HasMultipleLoggingIntervals(device))
                {
                    // This branch handles every other device with multiple intervals and takes the
                    // interval type from each entry instead of fixing it to LOGGING.
                    List<LoggingInterval> loggingIntervals = new List<LoggingInterval>();
                    var intervals = device.Properties.MultiRateLoggingIntervals ?? null;

                    if (intervals == null || !intervals.Value.Any())
                    {
                        return loggingIntervals;
                    }

                    // The foreach casts each element to MBUSMultiRateLoggingInterval, so every
                    // element in this branch must be that type or the loop throws
                    // InvalidCastException.
                    foreach (MBUSMultiRateLoggingInterval i in intervals.Value)
                    {
                        // The interval type's name is upper-cased so it matches the all-caps enum
                        // names used in the other branches.
                        loggingIntervals.Add(new LoggingInterval()
                        {
                            interval = (int)i.Interval.TotalSeconds,
                            interval_type = i.IntervalType.ToString().ToUpper(),
                            sample_count = i.Points,
                            sort_order = 0
                        });
                    }
                    return loggingIntervals;
                }
                else
                {
                    // Devices with a single interval report one entry with sample_count 1. If
                    // LoggingInterval is missing, the interval is 0.
                    return new List<LoggingInterval>() 
                    {
                        new LoggingInterval()
                        {
                            interval = (device.Properties.LoggingInterval != null) ? (int)device.Properties.LoggingInterval.Value.TotalSeconds : 0,
                            interval_type = LOGGING_INTERVAL_TYPE.LOGGING.ToString(),
                            sample_count = 1,
                            sort_order = 0
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Turns the device's logging mode and two channel flags into one mode string.
        /// </summary>
        private class LoggingMode : IGetPropertyValue
        {
            public object GetValue(Devices.Device device)
            {
                // A missing mode becomes 0, and missing flags become false, so a device with none
                // of these properties falls through to CURRENT_AND_BURST.
                var mode = (device.Properties.LoggingMode != null) ? (sbyte)device.Properties.LoggingMode.Value : 0;
                var stats = (device.Properties.IsStatsLoggingEnabled != null) ? device.Properties.IsStatsLoggingEnabled.Value : false;
                var logNormal = (device.Properties.LogNormalDataChannel != null) ? device.Properties.LogNormalDataChannel.Value : false;
                // With mode 1, logNormal and stats both true give CURRENT_AND_STATS, and logNormal
                // true with stats false gives CURRENT_ONLY. logNormal false gives STATS_ONLY
                // whatever stats is.
                if (mode == 1)
                {
                    return logNormal ? (stats ? "CURRENT_AND_STATS" : "CURRENT_ONLY") : "STATS_ONLY";
                }
                // Every mode value other than 1 maps here, including 0 from a missing property.
                return "CURRENT_AND_BURST";
            }
        }
    }
    #endregion

    /// <summary>
    /// Alarm section of the upload. Its values come from the AudibleAlarms and MaintainVisualAlarm
    /// property paths.
    /// </summary>
    public class AlarmSettings
    {
        private string _maintain_alarms_until;
        [PropertyDictName(PropertyName = "AudibleAlarms")]
        public bool chirp_on_alarm { get; set; }

        [PropertyDictName(PropertyName = "MaintainVisualAlarm")]
        public string maintain_alarms_until
        {
            get => _maintain_alarms_until;
            // Maps the raw codes "0", "1" and "2" to RECURRING_ALARM_BEHAVIOR names.
            // Already-converted names fall through unchanged, so setting the same value twice is
            // harmless.
            set 
            {
                if(value == "0")
                {
                    _maintain_alarms_until = RECURRING_ALARM_BEHAVIOR.SENSOR_WITHIN_LIMITS.ToString();
                }
                else if (value == "1")
                {
                    _maintain_alarms_until = RECURRING_ALARM_BEHAVIOR.BUTTON_PUSH.ToString();
                }
                else if (value == "2")
                {
                    _maintain_alarms_until = RECURRING_ALARM_BEHAVIOR.RECONFIGURE.ToString();
                }
                else
                {
                    // Any other value, null included, is stored as given.
                    _maintain_alarms_until = value;
                }
            }
        }
    }

    /// <summary>
    /// Stop section of the upload: the stop option, wrap flag, elapsed stop time, stop date and
    /// button option.
    /// </summary>
    public class StopSettings
    {
        private string _stop_logging_option;
        [PropertyDictName(PropertyName = "StopType")]
        public string stop_logging_option
        {
            get => _stop_logging_option;
            // Raw "0" maps to NONE, "1" to AFTER_ELAPSED_TIME and "2" to ON_DATE_TIME. Anything
            // else, including an already-mapped name, is stored unchanged.
            set
            {
                if (value == "0")
                {
                    _stop_logging_option = STOP_OPTION.NONE.ToString();
                }
                else if (value == "2")
                {
                    _stop_logging_option = STOP_OPTION.ON_DATE_TIME.ToString();
                }
                else if (value == "1")
                {
                    _stop_logging_option = STOP_OPTION.AFTER_ELAPSED_TIME.ToString();
                }
                else
                {
                    _stop_logging_option = value;
                }
            }
        }

        [PropertyDictName(PropertyName = "Wrap")]
        public bool wrap_enabled { get; set; }

        [PropertyDictName(PropertyName = "StopTime")]
        public int stop_after_seconds { get; set; }

        private string _stop_date;

        [PropertyDictName(PropertyName = "StopType.TimeOption.DateTime")]
        public string stop_date 
        { 
            get => _stop_date;
            set
            {
                // A null or empty value is ignored, so the field keeps whatever it held before
                // (null on a new object) instead of being reformatted.
                if (String.IsNullOrEmpty(value)) return;
                _stop_date = UtilityMethods.FormatToHOBOLinkDate(value);
            }        
        }

        [PropertyDictName(PropertyName = "StopType.ButtonOption")]
        public bool allow_stop_with_button { get; set; }
    }

    /// <summary>
    /// Start section of the upload. Raw start-type names are translated to START_OPTION names, and
    /// the start date is reformatted.
    /// </summary>
    public class StartSettings
    {
        private string _start_logging_option;
        [PropertyDictName(PropertyName = "StartType")]
        public string start_logging_option
        {
            get => _start_logging_option;
            set
            {
                if (value == "Now")
                {
                    _start_logging_option = START_OPTION.NOW.ToString();
                }
                else if (value == "OnButtonPush")
                {
                    _start_logging_option = START_OPTION.BUTTON_PUSH.ToString();
                }
                else if (value == "NextLoggingInterval")
                {
                    _start_logging_option = START_OPTION.ON_INTERVAL.ToString();
                }
                else if (value == "AfterDelay" || value == "OnDate")
                {
                    // Both AfterDelay and OnDate collapse to ON_DATE_TIME, so the distinction
                    // between them is not kept in this field.
                    _start_logging_option = START_OPTION.ON_DATE_TIME.ToString();
                }
                else
                {
                    _start_logging_option = value;
                }
            }
        }
        private string _start_date;

        [PropertyDictName(PropertyName = "StartType.DateTime")]
        public string start_date
        {
            get => _start_date;
            set
            {
                // As with stop_date, an empty input leaves the previous value in place.
                if (String.IsNullOrEmpty(value)) return;

                _start_date = UtilityMethods.FormatToHOBOLinkDate(value);
            }
        }
        /// <summary>
        /// Has no PropertyDictName attribute and is not assigned anywhere in this file, so it
        /// serializes as 0 unless a caller sets it.
        /// </summary>
        public int start_after_seconds { get; set; }

        [PropertyDictName(PropertyName = "StopType.ButtonOption.AllowRestart")]
        public bool allow_button_restart { get; set; }
    }

    /// <summary>
    /// One remote sensor head as SensorHeadValue reports it. Because product is JsonIgnore, it
    /// never reaches the JSON.
    /// </summary>
    public class SensorHead
    {
        [JsonIgnore]
        public string product { get; set; }
        public string serial_number { get; set; }
        public string firmware_version { get; set; }
        public string sensor_range { get; set; }
        public string calibration_timestamp { get; set; }
    }

    /// <summary>
    /// Burst-logging thresholds for one channel. The flags say whether each limit applies.
    /// </summary>
    public class Burst
    {
        public bool burst_low_enabled { get; set; }
        public bool burst_high_enabled { get; set; }
        public double burst_low_limit { get; set; }
        public double burst_high_limit { get; set; }
    }

    /// <summary>
    /// Per-channel alarm limits and trip behaviour, with a separate low-alarm count and action
    /// alongside the shared ones.
    /// </summary>
    public class Alarms
    {
        public bool low_alarm_enabled { get; set; }
        public bool high_alarm_enabled { get; set; }
        public double low_alarm_value { get; set; }
        public double high_alarm_value { get; set; }
        public int samples_before_alarm { get; set; }
        public string trip_action { get; set; }

        //MX2001 Specific low alarm
        public int samples_before_low_alarm { get; set; }
        public string low_alarm_trip_action { get; set; }

        public bool is_applicable { get; set; }
    }

    public class AltitudeCalibration
    {
        public bool altitude_comp_enabled { get; set; }
        public double altitude { get; set; }
        public string altitude_units { get; set; }
        public string calibration_option { get; set; }
    }

    /// <summary>
    /// Water-level reference settings for one channel. The integer unit codes and the start time
    /// are helpers, and only their string and time results are serialized.
    /// </summary>
    public class WaterLevel
    {
        [PropertyDictName(PropertyName = "ReferenceWaterLevel")]
        public double reference_water_level { get; set; }

        /// <summary>
        /// Defaults to the UTC time at construction, so an object whose ReferenceWaterLevelTime is
        /// never applied still reports a time.
        /// </summary>
        private string _reference_water_level_time = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
        public string reference_water_level_time 
        { 
            get => _reference_water_level_time;
            set => _reference_water_level_time = value;
        }

        [PropertyDictName(PropertyName = "WaterDensity")]
        public double water_density { get; set; }

        /// <summary>
        /// Unit code 0 (WL_Meters) means meters. The serialized text form is
        /// reference_water_level_units, set at the end of the device constructor.
        /// </summary>
        [PropertyDictName(PropertyName = "ReferenceWaterLevelUnits")]
        [JsonIgnore]
        public int reference_water_level_unit { get; set; }

        [PropertyDictName(PropertyName = "WaterDensityUnits")]
        [JsonIgnore]
        public int water_density_unit { get; set; }

        /// <summary>
        /// ConfigDate holds the start time as text and must be set before ReferenceWaterLevelTime,
        /// because that setter reads it.
        /// </summary>
        [PropertyDictName(PropertyName = "StartTime")]
        [JsonIgnore]
        public string ConfigDate { get; set; }

        /// <summary>
        /// The value is a seconds offset from ConfigDate. Setting it recomputes
        /// reference_water_level_time as start plus offset.
        /// </summary>
        [PropertyDictName(PropertyName = "ReferenceWaterLevelTime")]
        [JsonIgnore]
        public int ReferenceWaterLevelTime { 
            get => _referenceWaterLevelTime; 
            set 
            { 
                _referenceWaterLevelTime = value;
                // If ConfigDate is null or fails to parse, only the offset is stored and
                // reference_water_level_time keeps its previous value.
                if (DateTime.TryParse(ConfigDate, out DateTime configDate))
                {
                    // For example, an offset of 3600 yields a reference time one hour after the
                    // configured start.
                    var refTime = configDate.AddSeconds(_referenceWaterLevelTime);
                    reference_water_level_time = UtilityMethods.FormatToHOBOLinkDate(refTime.ToString());
                }
            }
        }

        public string reference_water_level_units { get; set; }

        public string water_density_units { get; set; }

        private int _referenceWaterLevelTime;

        public WaterLevel() { }
        /// <summary>
        /// Fills the fields from the device. The IsMX2001 model reads device-level water
        /// properties, and all other models read the WaterLevelChannel at the given ordinal.
        /// </summary>
        public WaterLevel(Devices.Device device, byte ordinal)
        {
            //Special case for MX2001
            if (UtilityMethods.IsMX2001(device.Properties.ModelNumber.Value))
            {
                var sensor = new WaterDepth2ESensor();
                reference_water_level_unit = device.Properties.ReferenceWaterLevelUnits.Value;
                // Values stored in units other than meters are converted through the sensor
                // helper, so reference_water_level is in the unit that reference_water_level_unit
                // names.
                reference_water_level = (reference_water_level_unit == ConversionConstants.WL_Meters) ?
                                         device.Properties.ReferenceWaterLevel.Value :
                                         sensor.GetReferenceWaterLevelInFeets(device.Properties.ReferenceWaterLevel.Value);

                water_density_unit = device.Properties.WaterDensityUnits.Value;
                water_density = (water_density_unit == 0) ?
                                         device.Properties.WaterDensity.Value :
                                         sensor.GetWaterDensityInLbft3(device.Properties.WaterDensity.Value);

                // ConfigDate is truncated to whole seconds here and parsed back in the
                // ReferenceWaterLevelTime setter. That is why this line must come before the next
                // one.
                ConfigDate = device.Properties.StartTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                ReferenceWaterLevelTime = device.Properties.ReferenceTime.Value;
            }
            else
            {
                // ChannelBy must return a WaterLevelChannel for this ordinal, or the cast throws.
                var sensor = (WaterLevelChannel)device.Properties.ChannelBy(ordinal, "").Value;
                reference_water_level = sensor.ReferenceWaterLevel;
                reference_water_level_unit = ConversionConstants.WL_Meters; //WL_Meters is='0' and WL_Feet='1"
                water_density = sensor.WaterDensity;
                water_density_unit = 0;
                ConfigDate = device.Properties.StartTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                // An offset of 0 makes the reference time equal to the device start time.
                ReferenceWaterLevelTime = 0;
            }
            // Turns the integer codes into the serialized unit names. Any code other than 0 counts
            // as FEET or LBFT3.
            reference_water_level_units = (reference_water_level_unit == ConversionConstants.WL_Meters) ? "METERS" : "FEET";
            water_density_units = (water_density_unit == 0) ? "KGM3" : "LBFT3";
        }
    }

    /// <summary>
    /// Electrical conductivity calibration for one channel: its date plus one entry per stored
    /// calibration point.
    /// </summary>
    public class ConductivityCalibrationUpload
    {
        public string? time { get; set; }
        public List<ConductivityCalibrationPoints>? points { get; set; }
        public ConductivityCalibrationUpload() { }

        public ConductivityCalibrationUpload(ElectricalConductivityChannel conductivityChannel)
        {
            var calibration = conductivityChannel.ConductivityCalbration;
            // CalibrationDate is Unix seconds. DateTimeOffset.FromUnixTimeSeconds gives UTC, and
            // .DateTime drops the offset before the text goes to the formatter.
            time = UtilityMethods.FormatToHOBOLinkDate(DateTimeOffset.FromUnixTimeSeconds(calibration.CalibrationDate).DateTime.ToString());
            points = new List<ConductivityCalibrationPoints>();
            for (int i = 0; i < calibration.Points.Count; i++)
            {
                // If a point does not implement IConductivityCalibrationPoint, the as-cast yields
                // null and the property access on the next line throws NullReferenceException.
                var point = calibration.Points[i] as IConductivityCalibrationPoint;
                // Points are labelled from 1, so three points become POINT_1, POINT_2 and POINT_3,
                // each with the fixed status STABLE.
                var calibrationpoints = new ConductivityCalibrationPoints($"POINT_{i+1}", "STABLE", point!.Temperature, point.SCReferenceConductivity, point.SCMeasuredConductivity);
                points.Add(calibrationpoints);
            }
        }
    }
    public class ConductivityCalibrationPoints
    {
        public string type { get; set; }
        public string status { get; set; }
        public double temperature { get; set; }
        public double expected_sc { get; set; }
        public double measured_sc { get; set; }
        public ConductivityCalibrationPoints() { }
        public ConductivityCalibrationPoints(string type, string status, double temperature, double expected_sc, double measured_sc)
        {
            this.type = type;
            this.status = status;
            this.temperature = temperature;
            this.expected_sc = expected_sc;
            this.measured_sc = measured_sc;
        }
    }

    /// <summary>
    /// User calibration factor for a channel, with its date converted from Unix seconds.
    /// </summary>
    public class UserCalibration
    {
        public string? calibration_date { get; set; }
        public float calibration_factor { get; set; }

        public UserCalibration() { }
        public UserCalibration(PARCalibration calib)
        {
            calibration_date = UtilityMethods.FormatToHOBOLinkDate(DateTimeOffset.FromUnixTimeSeconds(calib.CalibrationDate).DateTime.ToString());
            calibration_factor = calib.CalibrationValue;
        }
    }

    /// <summary>
    /// Factory calibration constant, with a serial number built from a per-model prefix and the
    /// calibration serial.
    /// </summary>
    public class FactoryCalibration
    {
        public string? calibration_date { get; set; }
        public string? calibration_serial_number { get; set; }
        public float calibration_constant { get; set; }

        public FactoryCalibration() { }

        //Velravik Only Calibration
        public FactoryCalibration(PARCalibration calib, Devices.Device device)
        {
            string licorserialnumber;
            string serialNumberSuffix = calib.SerialNumber.ToString();
            // Pads to at least seven digits, so serial 12345 becomes "0012345". Longer serials are
            // left as they are.
            serialNumberSuffix = serialNumberSuffix.PadLeft(7, '0'); //license prefix calibration serial number are padded to 7
            // Model 8970 and 8972 share one prefix, 8971 and 8973 share another, and 2502 has its
            // own.
            switch (device.Properties.ModelNumber.Value)
            {
                case 8970:
                case 8972:
                    licorserialnumber = GlobalConstants.PARVelravikCalibConstantSerialNumberPredecessor + serialNumberSuffix;
                    break;
                case 8971:
                case 8973:
                    licorserialnumber = GlobalConstants.SRVelravikCalibConstantSerialNumberPredecessor + serialNumberSuffix;
                    break;
                case 2502:
                    licorserialnumber = GlobalConstants.UWPARVelravikCalibConstantSerialNumberPredecessor + serialNumberSuffix;
                    break;
                // Any other model gets an empty serial number, while the date and constant are
                // still filled.
                default:
                    licorserialnumber = "";
                    break;
            }
            calibration_date = UtilityMethods.FormatToHOBOLinkDate(DateTimeOffset.FromUnixTimeSeconds(calib.CalibrationDate).DateTime.ToString());
            calibration_serial_number = licorserialnumber;
            calibration_constant = calib.CalibrationValue;
        }
    }

    /// <summary>
    /// Dissolved-oxygen calibration. Exactly one of DO_CONCENTRATION or PERCENT_SATURATION is
    /// filled, chosen by the channel's calibration type.
    /// </summary>
    public class DOCalibration
    {
        public string? time { get; set; }
        public DOConcentrationCalibration? DO_CONCENTRATION { get; set; }
        public DOPercentSaturationCalibration? PERCENT_SATURATION { get; set; }

        public DOCalibration() { }
        public DOCalibration(DOChannel channel)
        {
            time = UtilityMethods.FormatToHOBOLinkDate(DateTimeOffset.FromUnixTimeSeconds(channel.RDOCalDate).DateTime.ToString());
            // If the type matches neither group, both sections stay null and only time is sent.
            if (UtilityMethods.IsEqualsToAny(channel.RDOCalType, new[] {CalibrationType.ONE_POINT_DO_CONCENTRATION, CalibrationType.TWO_POINT_DO_CONCENTRATION }))
            {
                var points = new List<Dictionary<string, object>>();
                // Points are plain dictionaries so each calibration kind can carry its own key
                // set. This first point is the non-zero one, built from the first reference and
                // measurement.
                var point = new Dictionary<string, object>()
                {
                    { "type", "NON_ZERO" },
                    { "reference_do", channel.RDOCalRef1 },
                    { "measured_temperature", channel.RDOCalTemp1 },
                    { "measured_do", channel.RDOCalMeasured1 },
                };
                points.Add(point);
                // A two-point calibration appends a ZERO point built from the second set of
                // readings, so the list holds one or two entries.
                if (channel.RDOCalType == CalibrationType.TWO_POINT_DO_CONCENTRATION)
                {
                    point = new Dictionary<string, object>()
                    {
                        { "type", "ZERO"},
                        { "reference_do", channel.RDOCalRef2 },
                        { "measured_temperature", channel.RDOCalTemp2 },
                        { "measured_do", channel.RDOCalMeasured2 },
                    };
                    points.Add(point);
                }

                // Slope and offset are cast to double before the section is built.
                DO_CONCENTRATION = new DOConcentrationCalibration((double)channel.ConcentrationSlope, (double)channel.ConcentrationOffset, points);
            }
            else if (UtilityMethods.IsEqualsToAny(channel.RDOCalType, new[] { CalibrationType.ONE_POINT_DO_PCT_SATURATION, CalibrationType.TWO_POINT_DO_PCT_SATURATION }))
            {
                var points = new List<Dictionary<string, object>>();
                // The first saturation point is labelled "100" and carries a barometric pressure
                // reference instead of a reference DO value.
                var point = new Dictionary<string, object>()
                {
                    { "type", "100" },
                    { "reference_baro_pressure", channel.RDOCal100Baro },
                    { "measured_temperature", channel.RDOCalTemp1 },
                    { "measured_do", channel.RDOCalMeasured1 },
                };
                points.Add(point);
                if (channel.RDOCalType == CalibrationType.TWO_POINT_DO_PCT_SATURATION)
                {
                    // The ZERO saturation point has no reference key, only temperature and
                    // measured DO.
                    point = new Dictionary<string, object>()
                    {
                        { "type", "ZERO"},
                        { "measured_temperature", channel.RDOCalTemp2 },
                        { "measured_do", channel.RDOCalMeasured2 },
                    };
                    points.Add(point);
                }

                PERCENT_SATURATION = new DOPercentSaturationCalibration(channel.GainAdjustment, channel.OffsetAdjustment, points);
            }
        }
    }
    /// <summary>
    /// Concentration calibration result: slope, offset and the point dictionaries built in
    /// DOCalibration.
    /// </summary>
    public class DOConcentrationCalibration
    {
        public double slope { get; set; }
        public double offset { get; set; }
        public List<Dictionary<string, object>>? points { get; set; }
        public DOConcentrationCalibration() { }
        public DOConcentrationCalibration(double slope, double offset, List<Dictionary<string, object>> points)
        {
            this.slope = slope;
            this.offset = offset;
            this.points = points;
        }
    }

    /// <summary>
    /// Percent-saturation calibration result: gain, offset and the point dictionaries built in
    /// DOCalibration.
    /// </summary>
    public class DOPercentSaturationCalibration
    {
        public double gain { get; set; }
        public double offset { get; set; }
        public List<Dictionary<string, object>>? points { get; set; }
        public DOPercentSaturationCalibration() { }
        public DOPercentSaturationCalibration(double gain, double offset, List<Dictionary<string, object>> points)
        {
            this.gain = gain;
            this.offset = offset;
            this.points = points;
        }
    }

    /// <summary>
    /// Temperature compensation for a specific conductance channel, either non-linear or linear.
    /// </summary>
    public class SCTempCompensation
    {
        public string type { get; set; }
        public double? linear_compensation_value { get; set; }
        public string non_linear_type { get; set; }
        public SCTempCompensation() { }
        public SCTempCompensation(SpecficConductivityChannel channel)
        {
            if(channel.TempCompensationMode == Devices.Configuration.TempCompensationMode.NonLinear)
            {
                // In non-linear mode the linear value is null and the type text is a fixed
                // description.
                type = Constants.TempCompensationMode.NON_LINEAR;
                linear_compensation_value = null;
                non_linear_type = "Non-Linear, Freshwater Compensation per EN27888";
            }
            else
            {
                // Linear mode sends the channel's compensation value and leaves non_linear_type
                // null.
                type = Constants.TempCompensationMode.LINEAR;
                linear_compensation_value = channel.CompensationLinearValue;
            }
        }
    }

    /// <summary>
    /// A sensor pack attached to the device, built from an ISensor.
    /// </summary>
    public class ConnectedSensor { //Sensor Pack
        public string serial_number { get; set; }
        public string product { get; set; }
        public string? variant { get; set; }
        public string firmware_version { get; set; }
        public string hardware_version { get; set; }

        public ConnectedSensor() { }
        public ConnectedSensor(ISensor sp)
        {
            serial_number = sp.SerialNumber.ToString();
            // The model number is turned into a product name by UtilityMethods.
            product = UtilityMethods.ModelNameFromNumber(sp.ModelNumber);
            // Only models 12288 and 12289 get a variant, and a SensorPID of 0 is reported as "1".
            // All other models leave variant null.
            if (sp.ModelNumber == 12288 || sp.ModelNumber == 12289)
                this.variant = sp.SensorPID == 0 ? "1" : sp.SensorPID.ToString();
            firmware_version = sp.FWVersion.ToString();
            hardware_version = sp.HWRevision.ToString();
        }
    }

    /// <summary>
    /// Upload record for one channel. The nullable sections are filled only for the channel kinds
    /// that use them.
    /// </summary>
    public class Sensor
    {
        public int channel_number { get; set; }
        public string? channel_name { get; set; }
        public int sid { get; set; }
        public string serial_number { get; set; }
        public string measurement_type { get; set; }
        public string product { get; set; }
        public bool derived { get; set; }
        public bool enabled { get; set; }
        public string scaled_series { get; set; }
        public string scaled_units { get; set; }
        public string scaling_json { get; set; }
        public double? real_low { get; set; }
        public double? real_high { get; set; }
        public double? scaled_low { get; set; }
        public double? scaled_high { get; set; }
        public Burst burst { get; set; }
        public Alarms alarms { get; set; }
        public AltitudeCalibration? altitude_calibration { get; set; }
        public WaterLevel? water_level { get; set; }
        /// <summary>
        /// Typed as object, so Newtonsoft serializes each entry by its runtime type. A
        /// CustomNumericConfigField therefore writes numeric_value, and a CustomStringConfigField
        /// writes string_value.
        /// </summary>
        public List<object>? custom_config_fields { get; set; }
        /// <summary>
        /// Kept for lookups in code, such as the ordinal the WaterLevel constructor takes, but left
        /// out of the JSON.
        /// </summary>
        [JsonIgnore]
        public int ordinal { get; set; }

        //Specfic Conductance properties
        public double? tds_constant { get; set; }
        public double? salinity_constant { get; set; }
        public ConductivityCalibrationUpload? calibration_electrical_conductivity { get; set; }

        //DO Specific Properties
        public DOCalibration? calibration_do { get; set; }

        //Specific Conductance Temp Compensation
        public SCTempCompensation? temperature_compensation { get; set; }

        //PAR specific properties
        public UserCalibration? user_calibration { get; set; }
        public FactoryCalibration? factory_calibration { get; set; }
    }

    /// <summary>
    /// Base of the custom config entries. The subclasses add either a numeric or a string value
    /// beside the lookup code.
    /// </summary>
    public class CustomConfigFields
    {
        public string lookup_code { get; set; }
    }

    public class CustomNumericConfigField : CustomConfigFields
    {
        public decimal numeric_value { get; set; }
    }

    public class CustomStringConfigField : CustomConfigFields
    {
        public string string_value { get; set; }
    }

    public class ScalingJson
    {
        public double[] revCoefficients { get; set; }
        public double[] fwdCoefficients { get; set; }
    }

    /// <summary>
    /// Supplies the sensor_heads value from the device. It returns one SensorHead for the IsMX2001
    /// model and null for every other model.
    /// </summary>
    public class SensorHeadValue : IGetPropertyValue
    {
        public object GetValue(Devices.Device device)
        {
            if (!UtilityMethods.IsMX2001(device.Properties.ModelNumber.Value)) return null;
            // A missing calibration interval becomes 0, which FromUnixTimeSeconds turns into the
            // Unix epoch.
            var sensorCalInterval = (device.Properties.RemoteSensorCalibrationDateInterval != null) ? device.Properties.RemoteSensorCalibrationDateInterval.Value : 0;
            var deviceCalibrationDate = DateTimeOffset.FromUnixTimeSeconds(sensorCalInterval);
            return new List<SensorHead>()
            {
                new SensorHead()
                {
                    // Each missing remote-sensor property becomes an empty string rather than
                    // null. sensor_range is filled from RemoteSensorPID.
                    serial_number = (device.Properties.RemoteSensorSerialNumber != null) ? device.Properties.RemoteSensorSerialNumber.Value.ToString() : string.Empty,
                    sensor_range = (device.Properties.RemoteSensorPID != null) ? device.Properties.RemoteSensorPID.Value.ToString(): string.Empty,
                    firmware_version = (device.Properties.RemoteSensorFirmwareVersion != null) ? device.Properties.RemoteSensorFirmwareVersion.Value.ToString(): string.Empty,
                    calibration_timestamp = UtilityMethods.FormatToHOBOLinkDate(deviceCalibrationDate.UtcDateTime.ToString())
                }
            };
        }
    }
}
