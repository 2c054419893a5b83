/*
 * Translates a device's configuration properties in both directions between the legacy
 * launch-header form and the higher-level configuration properties. PostProcessInboundProperties
 * runs the inbound converters in a fixed order, each wrapped in its own try/catch, so a missing
 * property logs an error without stopping the later steps. The outbound converters each take a
 * header and a write index, append tags through AddTagToHeader, and return the advanced index, so
 * callers must pass each returned index into the next call. Both directions read and rewrite the
 * same device property collection in place. Outbound methods also write legacy properties such as
 * StopType, Wrap and AlarmBurstMode back, and these mirror the inbound mappings.
 */
using LorraVex.Common.APIExceptions;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.States;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfer;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorraVex.Devices.Properties
{
    /// <summary>
    /// This class is responsible for the inbound and outbound data conversion(if any) for the properties.
    /// </summary>
    public class PropertyConversions
    {
        /// <summary>
        /// Device whose properties every method reads and rewrites; all conversions change this
        /// object in place instead of returning new values.
        /// </summary>
        Device TelnotroDevice;
        private readonly ILogger _logger;
        /// <summary>
        /// The device's property collection, captured once at construction. ConvertOutboundStopType
        /// removes StopTime through it with a cast to IDictionary&lt;string, IDeviceProperty&gt;,
        /// and that cast throws InvalidCastException if the collection does not implement that
        /// interface.
        /// </summary>
        IDeviceProperties DeviceProperties;

        /// <summary>
        /// Reads telnotroDevice.Properties at once, so a null device fails here with a
        /// NullReferenceException rather than later inside a conversion.
        /// </summary>
        public PropertyConversions(Device telnotroDevice, ILogger logger)
        {
            TelnotroDevice = telnotroDevice;
            _logger = logger;
            DeviceProperties = TelnotroDevice.Properties;
        }

        public PropertyConversions(Device telnotroDevice, ILogger logger, TagHOBOHeader hoboHeader)
        {
            TelnotroDevice = telnotroDevice;
            _logger = logger;
            DeviceProperties = TelnotroDevice.Properties;
        }
       /// <summary>
        /// This method converts all the legacy values to OOT known values and updates the new properties in the TelnotroDevice.
        /// </summary>
        public void PostProcessInboundProperties()
        {
            // Converting all timestamp values to proper UTC DateTime Instances
            try
            {
                // Runs first so StartTime already holds whole-second UTC when the start-type and
                // stop-type steps add Delay and StopTime seconds to it.
                ConvertInboundTimestampProperties();
            }
            catch(Exception e)
            {
                // The exception is only logged, so callers get no signal that a step failed and
                // the device keeps whatever partial values that step had set.
                _logger.Error($"PostProcessProperties: Caught exception \"{e.Message}\" on call to ConvertInboundTimestampProperties");
            }

            // Converting all bool values to proper StartType.
            try
            {
                // Both this step and the stop-type step create Delay with a value of 1 when it is
                // missing, so either one can run when the other has thrown.
                ConvertInboundStartType();
            }
            catch(Exception e)
            {
                _logger.Error($"PostProcessProperties: Caught exception \"{e.Message}\" on call to ConvertInboundStartType");
            }

            // Converting all bool values to proper StopType.
            try
            {
                ConvertInboundStopType();
            }
            catch(Exception e)
            {
                _logger.Error($"PostProcessProperties: Caught exception \"{e.Message}\" on call to ConvertInboundStopType");
            }

            try
            {
                // Logging mode runs before statistics on purpose. In burst mode this step turns
                // LoggingMode.Statistics.Enabled off and sets LoggingMode.FixedInterval.Normal,
                // and the statistics step can overwrite both. The final values therefore come from
                // MinMaxAvgStdDev and LogStatsOnly whenever those exist.
                ConvertInboundLoggingModeOptions();
            }
            catch (Exception e)
            {
                _logger.Error($"PostProcessProperties: Caught exception \"{e.Message}\" on call to ConvertInboundLoggingModeOptions");
            }

            try
            {
                ConvertInboundStatisticsOptions();
            }
            catch(Exception e)
            {
                _logger.Error($"PostProcessProperties: Caught exception \"{e.Message}\" on call to ConvertInboundAlarmOptions");
            }

            try
            {
                ConvertInboundAlarmOptions();
            }
            catch(Exception e)
            {
                _logger.Error($"PostProcessProperties: Caught exception \"{e.Message}\" on call to ConvertInboundStatisticsOptions");
            }

            try
            {
                // Must run before the sensor step, because for soil-moisture models
                // ConvertInboundSensorProperties reads the PercentFieldCapacityEnabled flag that
                // this step sets.
                ConvertInboundSpecialProperties();
            }
            catch(Exception e)
            {
                _logger.Error($"PostProcessProperties: Caught exception \"{e.Message}\" on call to ConvertInboundSpecialProperties");
            }

            // The order of the sensor related properties is very important as we do not know which port the 
            // sensor is conected to. This method should be the last one to run.
            try
            {
                ConvertInboundSensorProperties();
            }
            catch(Exception e)
            {
                _logger.Error($"PostProcessProperties: Caught exception \"{e.Message}\" on call to ConvertInboundSensorProperties");
            }
        }

        /// <summary>
        /// Takes the device as a parameter instead of using the field, so it can stamp a device
        /// other than the one this instance was built for. The serial number becomes the
        /// description, and the host machine's current time zone becomes the start zone.
        /// </summary>
        public void ConvertInboundInvalidHeaderProperties(Device telnotroDevice)
        {
            telnotroDevice.Properties.SetValue("Description", telnotroDevice.Properties.SerialNumber.Value);

            var currentDateTimeOffset = DateTimeOffset.Now;
            // The current local offset is stored in seconds, so a host at UTC-05:00 stores -18000.
            // The same number goes into both StartTimezoneOffset and ConfigurationTZOffsetFromUTC.
            telnotroDevice.Properties.StartTimezoneOffset.Value = (int)currentDateTimeOffset.Offset.TotalSeconds;
            telnotroDevice.ConfigurationTZOffsetFromUTC = (int)currentDateTimeOffset.Offset.TotalSeconds;

            var localTimeZonInfo = TimeZoneInfo.Local;
            // Daylight saving is tested for the current instant only. The result decides which
            // zone name is recorded and the IsDST flags.
            var isDaylight = localTimeZonInfo.IsDaylightSavingTime(currentDateTimeOffset);

            if (isDaylight)
            {
                // While daylight saving is in effect, the configuration zone name is the zone's
                // DaylightName. The other branch uses DisplayName instead.
                telnotroDevice.ConfigurationTZName = localTimeZonInfo.DaylightName;
                telnotroDevice.ConfigurationTZIsDST = true;
                telnotroDevice.Properties.StartTimezoneId.Value = localTimeZonInfo.DaylightName;
                telnotroDevice.Properties.StartTimezoneIsDST.Value = true;
            }
            else
            {
                telnotroDevice.ConfigurationTZName = localTimeZonInfo.DisplayName;
                telnotroDevice.ConfigurationTZIsDST = false;
                telnotroDevice.Properties.StartTimezoneId.Value = localTimeZonInfo.DaylightName;
                telnotroDevice.Properties.StartTimezoneIsDST.Value = false;
            }
        }

        /// <summary>
        /// This method converts the values inside the AlarmChirpProperties to AudibleAlarm property
        /// </summary>
        public void ConvertInboundAlarmOptions()
        {
            _logger.Debug("ConvertInboundAlarmOptions: Processing Alarm-related tags");

            // The direct cast throws InvalidCastException when AlarmChirpProperties exists but
            // holds a type other than byte[]. A missing property shows up as null and is handled
            // below.
            var alarmChirpProperty = (IDeviceProperty<byte[]>)TelnotroDevice["AlarmChirpProperties"];

            if (alarmChirpProperty != null)
            {
                byte[] alarmChirpValue = alarmChirpProperty.Value;
                if ((alarmChirpValue != null) && (alarmChirpValue.Length >= 1))
                {
                    // Only the first byte is read, and only the exact value 1 enables audible
                    // alarms. For example {1, 0} gives true, while {2} or {0} gives false.
                    bool isEnableAudbleAlarm = alarmChirpValue[0] == 1;
                    TelnotroDevice.Properties.SetValue<bool>("AudibleAlarms", isEnableAudbleAlarm);
                    _logger.Debug($"ConvertInboundAlarmOptions: AudibleAlarms set to {isEnableAudbleAlarm}");
                    // The return skips the closing debug message, which is meant only for the
                    // fallback paths.
                    return;
                }
                else
                {
                    // A null or empty array falls back to false, just as a missing property does,
                    // so AudibleAlarms is always set once this method finishes.
                    TelnotroDevice.Properties.SetValue<bool>("AudibleAlarms", false);
                }
            }
            else
            {
                TelnotroDevice.Properties.SetValue<bool>("AudibleAlarms", false);
            }

            _logger.Debug("ConvertInboundAlarmOptions: No or defective AlarmChirpProperties property, AudibleAlarms set to false");
        }

        /// <summary>
        /// This method converts the OOT values to all LoggingMode.FixedInterval.* values
        /// </summary>
        public void ConvertInboundLoggingModeOptions()
        {
            _logger.Debug("ConvertInboundLoggingModeOptions: Processing Interval related tags");
            // Defaults are written before AlarmBurstMode is read. When AlarmBurstMode is missing
            // the result is AlarmMode false and Normal true, and the LoggingMode property is left
            // untouched.
            TelnotroDevice.Properties.SetValue<bool>("LoggingMode.AlarmMode", false);
            TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Normal", true);

            // The legacy byte selects the mode: 1 means fixed interval with alarm mode, 2 means
            // burst, and any other value means plain fixed interval.
            // ConvertOutboundLoggingModeOptions writes back 1 for Fixed and 2 for Burst.
            var _alarmBurstMode = TelnotroDevice.Property<byte>("AlarmBurstMode");

            if (_alarmBurstMode != null)
            {
                switch (_alarmBurstMode.Value)
                {
                    case 1:
                        {
                            // LogStatsOnly true turns off normal-interval logging.
                            // ConvertInboundStatisticsOptions repeats the same test later, so its
                            // result is what remains.
                            var _logStatsOnly = (IDeviceProperty<bool>)TelnotroDevice["LogStatsOnly"];
                            if ((_logStatsOnly != null) && (_logStatsOnly.Value == true))
                            {
                                TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Normal", false);
                            }
                            else
                            {
                                TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Normal", true);
                            }

                            // Alarm mode is a Fixed logging mode with the AlarmMode flag set.
                            // There is no separate LoggingMode value for it.
                            TelnotroDevice.Properties.SetValue<bool>("LoggingMode.AlarmMode", true);
                            TelnotroDevice["LoggingMode"] = DevicePropertyBuilder.Build<Configuration.LoggingMode>("LoggingMode", LoggingMode.Fixed);
                            _logger.Debug($"ConvertInboundLoggingModeOptions: AlarmMode: LoggingMode.FixedInterval.Normal set to {TelnotroDevice.Properties.LogNormalDataChannel.Value}, LoggingMode.AlarmMode set to true");
                        }
                        break;

                    case 2:
                        {
                            // Burst mode clears alarm mode and statistics. A later statistics step
                            // turns statistics back on if MinMaxAvgStdDev is non-zero.
                            TelnotroDevice["LoggingMode"] = DevicePropertyBuilder.Build<Configuration.LoggingMode>("LoggingMode", LoggingMode.Burst);
                            TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Normal", true);
                            TelnotroDevice.Properties.SetValue<bool>("LoggingMode.AlarmMode", false);
                            TelnotroDevice.Properties.SetValue<bool>("LoggingMode.Statistics.Enabled", false);
                            _logger.Debug($"ConvertInboundLoggingModeOptions: BurstMode LoggingMode.FixedInterval.Normal = true, LoggingMode.AlarmMode and LoggingMode.Statistics.Enabled = false");

                            // In burst mode the legacy SampleInterval, counted in seconds, becomes
                            // the burst interval; 5 becomes 00:00:05. Without SampleInterval,
                            // BurstLoggingInterval is left as it was.
                            var _sampleInterval = (IDeviceProperty<int>)TelnotroDevice["SampleInterval"];

                            if (_sampleInterval != null)
                            {
                                TelnotroDevice.Properties.SetValue<TimeSpan>("BurstLoggingInterval", TimeSpan.FromSeconds(_sampleInterval.Value));
                            }
                        }
                        break;

                    default:
                        {
                            // Covers 0 and every value other than 1 and 2. The defaults written at
                            // the top of the method stay in place.
                            TelnotroDevice["LoggingMode"] = DevicePropertyBuilder.Build<Configuration.LoggingMode>("LoggingMode", LoggingMode.Fixed);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Implements conversion of inbound data for StartType.
        /// </summary>
        public void ConvertInboundStartType()
        {
            _logger.Debug("ConvertInboundStartType: Processing StartType tag");

            // Read untyped, because the stored value is later read through its text form rather
            // than through a typed Value.
            var _startType = TelnotroDevice["StartType"];

            if (_startType == null)
            {
                // Error code 1. When called from PostProcessInboundProperties this is caught and
                // logged, and StartType is left unconverted.
                var startTypeNotFoundException = new PROPERTY_EXCEPTION(1, "ConvertInboundStartType: failed to retrieve StartType property");
                throw startTypeNotFoundException;
            }

            var _delay = TelnotroDevice.Property<int>("Delay");

            if (_delay == null)
            {
                // A missing Delay is created as 1 second, so every case below can read
                // _delay.Value. The SetValue result is cast to the typed property so the local
                // variable points at the new entry.
                _delay = (IDeviceProperty<int>)TelnotroDevice.Properties.SetValue<int>("Delay", 1);
                int defaultDelayValue = TelnotroDevice.Property<int>("Delay").Value;
            }

            // The stored value is turned to text, parsed as an int and cast to StartType. A number
            // outside the cases below falls through and leaves StartType unchanged. Text that is
            // not an integer makes int.Parse throw.
            switch ((StartType)(int.Parse(_startType.ToString())))
            {
                case StartType.Now:
                    TelnotroDevice["StartType"] = DevicePropertyBuilder.Build<Configuration.StartType>("StartType", StartType.Now);
                    break;

                case StartType.NextLoggingInterval:
                    TelnotroDevice["StartType"] = DevicePropertyBuilder.Build<Configuration.StartType>("StartType", StartType.NextLoggingInterval);
                    break;

                case StartType.OnButtonPush:
                    TelnotroDevice["StartType"] = DevicePropertyBuilder.Build<Configuration.StartType>("StartType", StartType.OnButtonPush);
                    break;

                case StartType.AfterDelay:
                    TelnotroDevice["StartType"] = DevicePropertyBuilder.Build<Configuration.StartType>("StartType", StartType.AfterDelay);
                    // The delay is stored in seconds; a Delay of 3600 becomes a one-hour
                    // StartType.AfterDelay.
                    TelnotroDevice.Properties.SetValue<TimeSpan>("StartType.AfterDelay", TimeSpan.FromSeconds(_delay.Value));
                    _logger.Debug("ConvertInboundStartType: TODO:  Processing StartAfterElapsedTime option - nothing to be done");
                    break;

                case StartType.OnDate:
                    {
                        TelnotroDevice["StartType"] = DevicePropertyBuilder.Build<Configuration.StartType>("StartType", StartType.OnDate);
                        _logger.Debug("ConvertInboundStartType: Processing StartOnDateTime option, setting StartType and StartType.DateTime");
                        var startTime = TelnotroDevice.Properties.StartTime;
                        if (startTime != null)
                        {
                            // The start moment is StartTime plus Delay seconds. For example,
                            // StartTime 10:00:00 with Delay 90 gives 10:01:30. After the timestamp
                            // step this is UTC.
                            TelnotroDevice.Properties.SetValue<DateTime>("StartType.DateTime", startTime.Value.AddSeconds(_delay.Value));
                        }
                    }
                    break;

                case StartType.OnButtonPushDelay:
                    {
                        TelnotroDevice["StartType"] = DevicePropertyBuilder.Build<Configuration.StartType>("StartType", StartType.OnButtonPushDelay);
                        // Button-then-delay keeps its delay under its own key,
                        // StartType.OnButtonAfterDelay, instead of StartType.AfterDelay.
                        TelnotroDevice.Properties.SetValue<TimeSpan>("StartType.OnButtonAfterDelay", TimeSpan.FromSeconds(_delay.Value));
                        _logger.Debug("ConvertInboundStartType: Processing StartOnButtonAfterElapsedTime option");
                    }
                    break;

                case StartType.StartNowOverride:
                    TelnotroDevice["StartType"] = DevicePropertyBuilder.Build<Configuration.StartType>("StartType", StartType.StartNowOverride);
                    // StartNowOverride keeps its delay under the same StartType.AfterDelay key
                    // that the AfterDelay case uses.
                    TelnotroDevice.Properties.SetValue<TimeSpan>("StartType.AfterDelay", TimeSpan.FromSeconds(_delay.Value));
                    _logger.Debug("ConvertInboundStartType: Processing StartNowOverridePreSetForButtonOrDelayed option");
                    break;
            }

            // Check to avoid logging interval being zero
            var _loggingInterval = TelnotroDevice.Properties.LoggingInterval;
            // A missing LoggingInterval is left alone. A zero or negative interval becomes 60
            // seconds, which keeps a converted configuration within the rule that
            // PerformOutboundValidation enforces.
            if (_loggingInterval != null)
            {
                if (_loggingInterval.Value.TotalSeconds <= 0)
                {
                    TelnotroDevice.Properties.SetValue<TimeSpan>("LoggingInterval", TimeSpan.FromSeconds(60));
                }
            }
        }

        /// <summary>
        /// Implements conversion of inbound data for StopType.
        /// </summary>
        public void ConvertInboundStopType()
        {
            _logger.Debug("ConvertInboundStopType: Processing StopType tag");
            // The as-cast also gives null when StopType is stored as something other than a byte,
            // so a wrongly typed StopType throws the same "failed to retrieve" exception as a
            // missing one.
            var _stopType = TelnotroDevice["StopType"] as IDeviceProperty<byte>;

            if (_stopType == null)
            {
                var startTypeNotFoundException = new PROPERTY_EXCEPTION(1, "ConvertInboundStopType: failed to retrieve StopType property");
                throw startTypeNotFoundException;
            }
            // SET DEFAULT Delay
            var _delay = TelnotroDevice.Property<int>("Delay");
            if (_delay == null)
            {
                // The default Delay of 1 matches the one in ConvertInboundStartType. The on-date
                // case below reads Delay by its text form.
                var setDelay = (IDeviceProperty<int>)TelnotroDevice.Properties.SetValue<int>("Delay", 1);
                int defaultDelayValue = setDelay.Value;
            }

            // The legacy byte maps as 0 → never stop on time, 1 → stop after StopTime seconds, and
            // 2 → stop at a date computed from StopTime. Any other value sets no time option. This
            // is the inverse of the mapping in ConvertOutboundStopType.
            switch (_stopType.Value)
            {
                case 0:
                    TelnotroDevice.Properties.SetValue<TimeStopType>("StopType.TimeOption", TimeStopType.Never);
                    TelnotroDevice.Properties.SetValue<MemoryStopType>("StopType.MemoryOption", MemoryStopType.WhenMemoryFull);
                    break;

                case 1:
                    TelnotroDevice.Properties.SetValue<TimeStopType>("StopType.TimeOption", TimeStopType.AfterDelay);
                    var _stopTime = TelnotroDevice["StopTime"] as IDeviceProperty<int>;
                    if (_stopTime != null)
                    {
                        // StopTime holds seconds, so 86400 becomes a one-day stop-after interval.
                        TimeSpan stopOnTimeAfterDelay = TimeSpan.FromSeconds(_stopTime.Value);
                        TelnotroDevice.Properties.SetValue<TimeSpan>("StopType.TimeOption.After", stopOnTimeAfterDelay);
                    }
                    break;

                case 2:
                    TelnotroDevice.Properties.SetValue<TimeStopType>("StopType.TimeOption", TimeStopType.OnDate);
                    var _timestamp = TelnotroDevice["StopTime"] as IDeviceProperty<int>;
                    if (_timestamp != null)
                    {
                        var _startTime = TelnotroDevice.Properties.StartTime.Value;

                        if (TelnotroDevice.Properties.StartTime != null)
                        {
                            // The stop date is StartTime + (StopTime + Delay) seconds. For
                            // example, StartTime 08:00:00, Delay 60 and StopTime 86400 give
                            // 08:01:00 the next day. This reverses the outbound formula, which
                            // subtracts StartTime + Delay from the stop date.
                            var _stopTimeForCalculation = TimeSpan.FromSeconds(_timestamp.Value + double.Parse(TelnotroDevice["Delay"].ToString()));
                            DateTime stopOnDate = TelnotroDevice.Properties.StartTime.Value.AddSeconds(_stopTimeForCalculation.TotalSeconds);
                            TelnotroDevice.Properties.SetValue<DateTime>("StopType.TimeOption.DateTime", stopOnDate);
                        }
                    }
                    break;
            }

            // Runs after the switch, so Wrap overrides the memory option that case 0 set. A
            // wrapping logger (Wrap true) never stops when memory is full; without wrap it stops
            // when full.
            var wrap = (IDeviceProperty<bool>)TelnotroDevice["Wrap"];
            if (wrap != null)
            {
                if (wrap.Value)
                {
                    TelnotroDevice.Properties.SetValue<MemoryStopType>("StopType.MemoryOption", MemoryStopType.Never);
                }
                else
                {
                    TelnotroDevice.Properties.SetValue<MemoryStopType>("StopType.MemoryOption", MemoryStopType.WhenMemoryFull);
                }
            }

            // Button options are copied only when the legacy flags exist. The direct casts throw
            // if those flags hold a non-bool type.
            var stopButton = (IDeviceProperty<bool>)TelnotroDevice.Properties["StopButton"];
            if (stopButton != null)
            {
                TelnotroDevice.Properties.SetValue<bool>("StopType.ButtonOption", stopButton.Value);
            }

            var buttonRestart = (IDeviceProperty<bool>)TelnotroDevice.Properties["ButtonRestart"];
            if (buttonRestart != null)
            {
                TelnotroDevice.Properties.SetValue<bool>("StopType.ButtonOption.AllowRestart", buttonRestart.Value);
            }
        }

        /// <summary>
        /// Processes the three properties, MinMaxAvgStdDev, LogStatsOnly and SampleInterval.
        /// </summary>
        public void ConvertInboundStatisticsOptions()
        {
            _logger.Debug("ConvertInboundStatisticsOptions: Processing statistics related properties");

            // MinMaxAvgStdDev is a bit set: 8 = minimum, 4 = maximum, 2 = average, 1 = standard
            // deviation. For example 0x0A (8+2) turns on minimum and average and turns off maximum
            // and standard deviation.
            var _minMaxAvgStdDev = (IDeviceProperty<byte>)TelnotroDevice["MinMaxAvgStdDev"];
            if (_minMaxAvgStdDev != null)
            {
                byte bitmapValue = _minMaxAvgStdDev.Value;
                // A zero bitmap only turns statistics off. The four per-statistic flags and the
                // sample interval keep their earlier values.
                if (bitmapValue != 0)
                {
                    if ((bitmapValue & 8) > 0)
                    {
                        TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Statistics.Minimum", true);
                    }
                    else
                    {
                        TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Statistics.Minimum", false);
                    }

                    if ((bitmapValue & 4) > 0)
                    {
                        TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Statistics.Maximum", true);
                    }
                    else
                    {
                        TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Statistics.Maximum", false);
                    }

                    if ((bitmapValue & 2) > 0)
                    {
                        TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Statistics.Average", true);
                    }
                    else
                    {
                        TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Statistics.Average", false);
                    }

                    if ((bitmapValue & 1) > 0)
                    {
                        TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Statistics.StandardDev", true);
                    }
                    else
                    {
                        TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Statistics.StandardDev", false);
                    }

                    // The statistics sample interval comes from the legacy SampleInterval in
                    // seconds, so 10 becomes 00:00:10.
                    var _sampleInterval = (IDeviceProperty<int>)TelnotroDevice["SampleInterval"];
                    if (_sampleInterval != null)
                    {
                        TelnotroDevice.Properties.SetValue<TimeSpan>("LoggingMode.FixedInterval.Statistics.SampleInterval", TimeSpan.FromSeconds(_sampleInterval.Value));
                    }

                    // Setting Enabled true here also undoes the false that burst mode wrote in
                    // ConvertInboundLoggingModeOptions.
                    TelnotroDevice.Properties.SetValue<bool>("LoggingMode.Statistics.Enabled", true);
                    _logger.Debug($"ConvertInboundStatisticsOptions: Statistics bitmap = {bitmapValue.ToString("X")}");
                }
                else
                {
                    TelnotroDevice.Properties.SetValue<bool>("LoggingMode.Statistics.Enabled", false);
                    _logger.Debug($"ConvertInboundStatisticsOptions: LoggingMode.Statistics.Enabled set to false");
                }
            }

            // LogStatsOnly decides LoggingMode.FixedInterval.Normal whether or not MinMaxAvgStdDev
            // exists. A missing flag counts as false and gives Normal = true.
            var _logStatsOnly = (IDeviceProperty<bool>)TelnotroDevice["LogStatsOnly"];
            if ((_logStatsOnly != null) && (_logStatsOnly.Value == true))
            {
                TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Normal", false);
                _logger.Debug($"ConvertInboundStatisticsOptions: LogStatsOnly == true, LoggingMode.FixedInterval.Normal set to false");
            }
            else
            {
                TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Normal", true);
                _logger.Debug($"ConvertInboundStatisticsOptions: LoggingMode.FixedInterval.Normal set to true");
            }
        }

        /// <summary>
        /// Certain loggers support properties that are really a superset of properties then map to multiple tags in a hoboware
        /// launch header. We convert such a superset property here.
        /// </summary>
        public void ConvertInboundSpecialProperties()
        {
            // The PowerSaveBLEMode flag is folded into PowerSavingMode as 1 or 0, but only when
            // PowerSavingMode already exists on the device.
            var _psb = (IDeviceProperty<bool>)TelnotroDevice["PowerSaveBLEMode"];

            if (_psb != null)
            {
                var _psm = (IDeviceProperty<int>)TelnotroDevice["PowerSavingMode"];
                if (_psm != null)
                {
                    TelnotroDevice.Properties.SetValue<int>("PowerSavingMode", _psb.Value == true ? 1 : 0);
                }
                _logger.Debug($"ConvertInboundSpecialProperties: PowerSaveBLEMode property value {_psb.Value}");
            }

            var _wdb = (IDeviceProperty<bool>)TelnotroDevice["WaterDetectBLEMode"];

            // WaterDetectBLEMode true sets PowerSavingMode to 2 even if that property did not
            // exist, and it overrides the 0 or 1 from the step above.
            // ConvertOutboundSpecialProperties splits 0, 1 and 2 back into the two flags.
            if ((_wdb != null) && (_wdb.Value))
            {
                TelnotroDevice.Properties.SetValue<int>("PowerSavingMode", 2);
                _logger.Debug($"ConvertInboundSpecialProperties: WaterDetectBLEMode property value {_wdb.Value}");
            }

            if (UtilityMethods.IsSoilMoisture(TelnotroDevice.Properties.ModelNumber.Value) || UtilityMethods.IsNewSoilMoistureLogger(TelnotroDevice.Properties.ModelNumber.Value))
            {
                // SoilType is read through its text form and converted to a byte. A value of 0 is
                // replaced by SoilType.Mineral before the property is rebuilt as a typed SoilType.
                var soilType = (SoilType)Convert.ToByte(TelnotroDevice["SoilType"].ToString());
                if (soilType == 0)
                {
                    soilType = SoilType.Mineral;
                }

                TelnotroDevice["SoilType"] = DevicePropertyBuilder.Build<SoilType>("SoilType", soilType);
                // Field-capacity handling runs only for a valid header. A NaN capacity is stored
                // as 0, but the local copy stays NaN, so the test below still marks the feature
                // disabled.
                if (TelnotroDevice.Properties.HeaderState.Value == HeaderState.Valid)
                {
                    var fieldCapacity = TelnotroDevice.Properties.FieldCapacity != null ? (float?)TelnotroDevice.Properties.FieldCapacity.Value : null;
                    if (fieldCapacity.HasValue && float.IsNaN(fieldCapacity.Value))
                    {
                        TelnotroDevice["FieldCapacity"] = DevicePropertyBuilder.Build<float>("FieldCapacity", 0);
                    }

                    // Percent field capacity is enabled only for a real non-zero capacity. For
                    // example, 35.5 gives true, while 0, NaN or a missing FieldCapacity gives
                    // false.
                    if (fieldCapacity.HasValue && !float.IsNaN(fieldCapacity.Value) && fieldCapacity != 0)
                    {
                        TelnotroDevice["PercentFieldCapacityEnabled"] = DevicePropertyBuilder.Build<bool>("PercentFieldCapacityEnabled", true);
                    }
                    else
                    {
                        TelnotroDevice["PercentFieldCapacityEnabled"] = DevicePropertyBuilder.Build<bool>("PercentFieldCapacityEnabled", false);
                    }
                }
            }
        }

        /// <summary>
        /// This method assumes that the time received from the inbound stream is LOCAL and not GMT. Otherwise, it is
        /// not possible to convert the time to a valid GMT timestamp using the property StartTimezoneOffset.
        /// </summary>
        public void ConvertInboundTimestampProperties()
        {
            _logger.Debug($"ConvertInboundTimestampProperties: Processing inbound timestamp properties");

            // Error code 1. PostProcessInboundProperties catches it, and the later steps then see
            // StartTime unconverted or missing.
            if (TelnotroDevice.Properties.StartTime == null)
            {
                _logger.Error("ConvertInboundTimestampProperties: Throwing exception to report missing StartTime property");
                throw new PROPERTY_EXCEPTION(1, "ConvertInboundTimestampProperties: failed to retrieve StartTime property");
            }

            // Get a copy of the launch as a UTC datetime
            var startTimeOffset = new DateTimeOffset(TelnotroDevice.Properties.StartTime.Value, TimeSpan.FromSeconds(TelnotroDevice.Properties.StartTimezoneOffset.Value));
            // StartTime is treated as local wall-clock time at StartTimezoneOffset seconds. For
            // example, 14:30:15.700 at -18000 becomes 19:30:15.700 UTC, and the next step trims it
            // to 19:30:15. The DateTimeOffset constructor throws ArgumentException if StartTime's
            // Kind is Utc with a non-zero offset, Local with an offset other than the machine's,
            // or if the offset is not a whole number of minutes.
            var utcEquivalentTime = startTimeOffset.ToUniversalTime();

            // Datetime value in the header uses single byte seconds value, so make sure
            // to normalize the DateTime value to chop off milliseconds.
            DateTimeOffset normalizedTime = utcEquivalentTime.AddTicks(-1 * (utcEquivalentTime.Ticks % TimeSpan.TicksPerSecond));

            // DateTimeOffset.DateTime returns a value with Kind Unspecified, so the stored
            // StartTime is UTC by convention only. ConvertOutboundStartType later treats it as
            // UTC.
            TelnotroDevice.Properties.SetValue<DateTime>("StartTime", normalizedTime.DateTime);

            _logger.Debug($"ConvertInboundTimestampProperties: Start time before adjusting to UTC = {startTimeOffset}, adjusted to UTC = {TelnotroDevice.Properties.StartTime.Value}");
        }

        /// <summary>
        /// This method iterates over all channel properties, extracts the physical port and sensor spec to build complete SensorReading
        /// </summary>
        public void ConvertInboundSensorProperties()
        {
            // A fresh list replaces the old one, so calling this again rebuilds the readings
            // instead of appending duplicates.
            TelnotroDevice.SensorReadings = new List<SensorReading>();  // Covering initial case

            // The channels are copied with ToList, so the loop can replace Channel properties on
            // the device (soil and model-specific branches below) without changing the sequence it
            // is enumerating.
            foreach (Channel channel in TelnotroDevice.Properties.Channels.Select(c => c.Value).ToList())
            {
                ISensorSpec sensorSpec = channel.SensorSpec;
                // The port decides the branch below: interchangeable ports take range and
                // custom-scaling handling, other ports take the external-sensor handling.
                ISensorPort sensorPort = TelnotroDevice.Properties.SensorPort(channel).Value;

                // Channels without a sensor spec produce no SensorReading at all.
                if (sensorSpec != null)
                {
                    SensorReading sensorReading;
                    if (sensorPort.IsInterchangeable)
                    {
                        // ScalingRange is used as an index into the spec's SensorRanges list to
                        // seed the real-unit limits. The custom-scaling values below may then
                        // overwrite those limits.
                        int rangeId = channel.ScalingRange;

                        if ((sensorSpec.SensorRanges != null) && (sensorSpec.SensorRanges.Any()))
                        {
                            channel.UserRealHigh = sensorSpec.SensorRanges[rangeId].RealHigh;
                            channel.UserRealLow = sensorSpec.SensorRanges[rangeId].RealLow;
                        }

                        // Param is a pipe-separated string of
                        // unit|realLow|realHigh|scaledLow|scaledHigh, in the format that
                        // ConvertOutboundSensorPropertiesOption writes. For example,
                        // "kPa|0|5|0|100" gives unit kPa, real range 0–5 and scaled range 0–100.
                        if (sensorSpec.AllowsCustomScaling && channel.Param != null && !string.IsNullOrEmpty(channel.Param))
                        {
                            var parameters = channel.Param.Split('|');
                            // Any field count other than five leaves IsCustomScaling and the
                            // limits as they were, but the parameter is still logged.
                            if (parameters.Length == 5)
                            {
                                channel.IsCustomScaling = true;
                                channel.CustomUnit = parameters[0];
                                channel.UserRealLow = UtilityMethods.GetCorrectDoubleValueForString(parameters[1]);
                                channel.UserRealHigh = UtilityMethods.GetCorrectDoubleValueForString(parameters[2]);
                                channel.UserScaledLow = UtilityMethods.GetCorrectDoubleValueForString(parameters[3]);
                                channel.UserScaledHigh = UtilityMethods.GetCorrectDoubleValueForString(parameters[4]);
                            }
                            _logger.Verbose($"PropertyConversions.ConvertInboundSensorProperties: Found custom scaling parameter for property {channel.ChannelName} parameters : {channel.Param}");
                        }
                        else
                        {
                            //reset flag if no custom scaling is found
                            channel.IsCustomScaling = false;
                            // Param is cleared together with the flag, so a spec without custom
                            // scaling does not keep old parameters that a later outbound pass
                            // could pick up.
                            channel.Param = null;
                        }
                    }
                    else // a sensor plugged to the external port
                    {
                        // External-port channels get model-specific handling only when the model
                        // passes this check. Otherwise nothing changes on them before the reading
                        // is built.
                        if (UtilityMethods.IsMX2001(TelnotroDevice.Properties.ModelNumber.Value))
                        {
                            if (channel.ConfiguredSensorId == 42) //MX2001-X water level
                            {
                                // Water-level alarms are stored as deltas. The absolute thresholds
                                // are rebuilt from the device's reference water level. An enabled
                                // alarm that has no delta is switched off instead of being given a
                                // threshold.
                                float referenceWaterLevel = TelnotroDevice.Properties.ReferenceWaterLevel.Value;
                                if (channel.HighAlarmEnabled)
                                {
                                    if (channel.HighAlarmDelta.HasValue)
                                    {
                                        channel.HighAlarm = LoggerUtilities.WaterLevelAlarmValue(channel.HighAlarmDelta.Value, referenceWaterLevel);
                                    }
                                    else
                                    {
                                        channel.HighAlarmEnabled = false;
                                    }
                                }

                                if (channel.LowAlarmEnabled)
                                {
                                    if (channel.LowAlarmDelta.HasValue)
                                    {
                                        channel.LowAlarm = LoggerUtilities.WaterLevelAlarmValue(channel.LowAlarmDelta.Value, referenceWaterLevel);
                                    }
                                    else
                                    {
                                        channel.LowAlarmEnabled = false;
                                    }
                                }
                            }
                            //assigning spec
                            if (channel.ConfiguredSensorId == 44)
                            {
                                // Sensor ID 44 swaps the local spec for the first catalog entry
                                // with the same name. Only the reading built below uses it;
                                // channel.SensorSpec is not changed. First throws
                                // InvalidOperationException when no entry matches.
                                sensorSpec = SensorSpec.SensorSpecs.First(s => s.SensorName.Equals(channel.SensorSpec.SensorName));
                            }
                        }
                    }

                    // For soil-moisture models, the channel whose spec SID is 87 logs only when
                    // percent field capacity is enabled. A clone of the changed channel is stored
                    // back as the Channel{ChannelId} property.
                    if (UtilityMethods.IsSoilMoisture(TelnotroDevice.Properties.ModelNumber.Value) && channel.SensorSpec.SID == 87)
                    {
                        channel.IsLoggingEnabled = TelnotroDevice.Properties.IsPercentFieldCapacityEnabled.Value;
                        TelnotroDevice[$"Channel{channel.ChannelId}"] = DevicePropertyBuilder.Build<Sensors.IChannel>($"Channel{channel.ChannelId}", (Channel)channel.Clone());
                    }

                    // For model 8709, every non-battery channel property is replaced with the
                    // channel returned by UpdateScalingRangeByOrdinal.
                    if (TelnotroDevice.Properties.ModelNumber.Value == 8709 && channel.SensorSpec.MeasurementType != MeasurementType.Battery)
                        TelnotroDevice[$"Channel{channel.ChannelId}"] = DevicePropertyBuilder.Build<Sensors.IChannel>($"Channel{channel.ChannelId}", UtilityMethods.UpdateScalingRangeByOrdinal(channel));
                    else if (UtilityMethods.IsEqualsToAny<short>(TelnotroDevice.Properties.ModelNumber.Value, 8974, 8972, 8973))
                    {
                        // For models 8974, 8972 and 8973, temperature, conductivity and
                        // soil-temperature channels are forced to scaling range 1, and the Channel
                        // property is committed. Other measurement types are left alone.
                        switch (channel.SensorSpec.MeasurementType)
                        {
                            case MeasurementType.Temperature: //Assigning Low Range Value
                            case MeasurementType.Conductivity:
                            case MeasurementType.SoilTemperature:
                                channel.ScalingRange = 1;
                                TelnotroDevice[$"Channel{channel.ChannelId}"].Commit();
                                break;

                            default:
                                break;
                        }
                    }

                    // The reading uses the local sensorSpec, which may be the catalog replacement
                    // from above, and an empty unit when there is no custom unit. It starts with
                    // the default value and a Valid reading type.
                    sensorReading = new SensorReading(sensorSpec, default, channel.CustomUnit ?? string.Empty, channel.Ordinal, channel.IsDerived,
                        channel.IsConfigurable, channel.Order, channel.DefaultVisible, channel.Type, ReadingValueType.Valid, channel.IsLoggingEnabled, channel.ChannelEnabled, channel.ChannelName);
                    TelnotroDevice.SensorReadings.Add(sensorReading);
                }
            }

            // The readings are copied into a SensorReadingArray and stored as the SensorReadings
            // property, so the device ends up holding both the list and the property.
            ISensorReadingArray sensorReadings = new SensorReadingArray();
            TelnotroDevice.SensorReadings.ForEach(c => { sensorReadings.Add(c); });

            TelnotroDevice.Properties.SetValue<ISensorReadingArray>("SensorReadings", sensorReadings);
        }

        /// <summary>
        /// This method performs a LoggingInterval != 0 sanity check as an important example of what outbound
        /// validation entails.
        /// </summary>
        public bool PerformOutboundValidation()
        {
            // A missing interval or one of zero or fewer seconds throws CONFIGURE_EXCEPTION with
            // code 1. The method never returns false; it either returns true or throws.
            if (TelnotroDevice.Properties.LoggingInterval == null || TelnotroDevice.Properties.LoggingInterval.Value.TotalSeconds <= 0)
            {
                var configEx = new CONFIGURE_EXCEPTION(1, $"Invalid Logging Interval (TotalSeconds) = {TelnotroDevice.Properties.LoggingInterval?.Value.TotalSeconds}");
                throw configEx;
            }

            return true;
        }

        /// <summary>
        /// Writes the custom-scaling and scaling-range tags for one channel. Battery channels and
        /// channels on non-interchangeable ports add nothing and get back the index they passed in.
        /// </summary>
        public int ConvertOutboundSensorPropertiesOption(TagHOBOHeader hoboHeader, IChannel channel,
         int iHeaderIndex,
         bool isInterchangeable
         )
        {
            if (channel.SensorSpec.SensorType == SensorType.Battery)
            {
                return iHeaderIndex;
            }
            //if the sensor port is interchangebale it is either empty or filled with base logger sensor, else an external sensor, done

            if (!isInterchangeable)
            {
                return iHeaderIndex;
            }

            double defaultLowValue = 0;
            double defaultHighValue = 0;
            // The spec is looked up again by ConfiguredSensorId rather than taken from
            // channel.SensorSpec. Its selected range supplies the default real limits; without
            // ranges, the defaults stay at 0.
            var sensorSpec = SensorSpec.BySID(channel.ConfiguredSensorId);

            if ((sensorSpec.SensorRanges != null) && (sensorSpec.SensorRanges.Any()))
            {
                defaultLowValue = sensorSpec.SensorRanges[channel.ScalingRange].RealLow;
                defaultHighValue = sensorSpec.SensorRanges[channel.ScalingRange].RealHigh;
            }

            byte[] customScalingParam;
            string customScalingString = string.Empty;
            if (sensorSpec.AllowsCustomScaling &&
                (channel.IsCustomScaling == true))
            {
                // Each missing user value falls back one step. For example, with range 0–5 and
                // only UserScaledHigh = 100 set, the string becomes "unit|0|5|0|100". String
                // interpolation formats the doubles in the current culture.
                double userLowValue = channel.UserRealLow.HasValue ? channel.UserRealLow.Value : defaultLowValue;
                double userHighValue = channel.UserRealHigh.HasValue ? channel.UserRealHigh.Value : defaultHighValue;
                defaultLowValue = channel.UserScaledLow.HasValue ? channel.UserScaledLow.Value : userLowValue;
                defaultHighValue = channel.UserScaledHigh.HasValue ? channel.UserScaledHigh.Value : userHighValue;
                customScalingString = $"{channel.CustomUnit}|{userLowValue}|{userHighValue}|{defaultLowValue}|{defaultHighValue}";
                customScalingParam = System.Text.Encoding.UTF8.GetBytes(customScalingString);

                // The tag holds the UTF-8 bytes of the string, and the tag length equals that byte
                // count, not the character count.
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TELNOTRO_TAG_CUSTOM_SCALING,
                            (uint)customScalingParam.Length,
                            customScalingParam);
                _logger.Verbose($"PropertyConversions.ConvertOutboundSensorPropertiesOption: added custom scaling parameter  : {customScalingString}");
            }

            // The scaling-range index tag is written for every model except those matched by
            // IsUX90Logger. It is one byte, because ScalingRange is cast to sbyte.
            if(!UtilityMethods.IsUX90Logger(TelnotroDevice.Properties.ModelNumber.Value))
            {
                customScalingParam = UtilityMethods.ConvertByteToBytes((sbyte)channel.ScalingRange);
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TELNOTRO_TAG_SCALING_SPECIFIER_INDEX,
                            (uint)customScalingParam.Length,
                            customScalingParam);
            }

            // The analog transfer object gets the sensor ID, the range and the custom-scaling
            // string, which stays empty when custom scaling is off.
            if (isInterchangeable && channel.Xfer is AnalogSensorXFer)
            {
                (channel.Xfer as AnalogSensorXFer).UpdateSensor(channel.ConfiguredSensorId, (channel.ScalingRange), customScalingString);
            }

            return iHeaderIndex;
        }

        /// <summary>
        /// This method converts all alarm-related properties to Telnotro API properties
        /// </summary>
        public int ConvertOutboundAlarmOptions(TagHOBOHeader hoboHeader, int headerIndex)
        {
            _logger.Debug("ConvertOutboundAlarmOptions: Processing Alarm-related tags");

            int iHeaderIndex = headerIndex;

            if (TelnotroDevice["AudibleAlarms"] != null)
            {
                // AudibleAlarms is read through its text and Boolean.Parse, so it must read "True"
                // or "False". The chirp bytes are the ones ConvertInboundAlarmOptions later reads
                // by their first byte.
                byte[] audibleAlarm = UtilityMethods.GetAlarmChirpProperties(Boolean.Parse(TelnotroDevice["AudibleAlarms"].ToString()));
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_ALARM_CHIRP,
                       (uint)audibleAlarm.Length,
                       audibleAlarm);
            }

            if (TelnotroDevice["MaintainVisualAlarm"] != null)
            {
                // MaintainVisualAlarm becomes a one-byte payload. byte.Parse throws for text that
                // is not numeric or is outside 0–255.
                byte[] maintainAlarm = [byte.Parse(TelnotroDevice["MaintainVisualAlarm"].ToString())];
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_VISUAL_ALARM,
                       (uint)maintainAlarm.Length,
                       maintainAlarm);
            }

            return iHeaderIndex;
        }

        /// <summary>
        /// This method converts all configuration lock-related properties to Telnotro API properties
        /// </summary>
        public int ConvertOutboundConfigLock(
                TagHOBOHeader hoboHeader,
                int headerIndex)
        {
            _logger.Debug("ConvertOutboundConfigLock: Processing Configuration lock related tags");
            int iHeaderIndex = headerIndex;

            // Nothing is written when the lock is off. When it is on, the lock flag tag goes
            // first, then the password tag. A null password becomes a zero-length tag.
            if (TelnotroDevice.Properties.IsConfigLockEnabled.Value)
            {
                byte[] configLock = UtilityMethods.ToByteArray(TelnotroDevice.Properties.IsConfigLockEnabled);
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_CONFIG_LOCK,
                        (uint)configLock.Length,
                        configLock);

                byte[] configLockPassWord = System.Text.Encoding.UTF8.GetBytes(TelnotroDevice.Properties.ConfigPassword.Value != null ? TelnotroDevice.Properties.ConfigPassword.Value : string.Empty);
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_CONFIG_LOCK_PASSWORD,
                        (uint)configLockPassWord.Length,
                        configLockPassWord);
            }

            return iHeaderIndex;
        }

        /// <summary>
        /// This method converts all upload data-related properties to Telnotro API tags
        /// </summary>
        public int ConvertOutboundUploadData(TagHOBOHeader hoboHeader, int headerIndex)
        {
            _logger.Debug("ConvertOutboundUploadData: Processing Upload data related tags");
            int iHeaderIndex = headerIndex;

            // The upload flag is written whenever the property exists, whether it is true or
            // false.
            if (TelnotroDevice.Properties.IsUploadDataEnabled != null)
            {
                byte[] uploadDataFlag = UtilityMethods.ToByteArray(TelnotroDevice.Properties.IsUploadDataEnabled);
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_UPLOAD_DATA,
                        (uint)uploadDataFlag.Length,
                        uploadDataFlag);
            }

            return iHeaderIndex;
        }

        /// <summary>
        /// This method converts all organization data-related properties to Telnotro API tags
        /// </summary>
        public int ConvertOutboundOrganizationData(TagHOBOHeader hoboHeader, int headerIndex)
        {
            _logger.Debug("ConvertOutboundOrganizationData: Processing Organization data related tags");
            int iHeaderIndex = headerIndex;

            // Both IDs must be non-empty. If either is missing, neither tag is written. Otherwise
            // the user tag goes before the organization tag.
            if ((!string.IsNullOrEmpty(TelnotroDevice.Properties.HlUserID.Value)) && (!string.IsNullOrEmpty(TelnotroDevice.Properties.HlOrganizationID.Value)))
            {
                byte[] userID = System.Text.Encoding.UTF8.GetBytes(TelnotroDevice.Properties.HlUserID.Value);
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_USER_ID,
                        (uint)userID.Length,
                        userID);

                byte[] organizationID = System.Text.Encoding.UTF8.GetBytes(TelnotroDevice.Properties.HlOrganizationID.Value);
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_ORGANIZATION_ID,
                        (uint)organizationID.Length,
                        organizationID);
            }

            return iHeaderIndex;
        }

        /// <summary>
        /// This method converts all logging mode options-related properties to Telnotro API tags
        /// </summary>
        public int ConvertOutboundLoggingModeOptions(TagHOBOHeader hoboHeader, int headerIndex)
        {
            _logger.Debug("ConvertOutboundLoggingModeOptions: Processing loggingMode related properties to produce tags");
            int iHeaderIndex = headerIndex;

            if (TelnotroDevice.Properties.LoggingMode != null)
            {
                switch (TelnotroDevice.Properties.LoggingMode.Value)
                {
                    case LoggingMode.Fixed:
                        {
                            // Fixed mode writes legacy properties back rather than tags:
                            // AlarmBurstMode 1 and SampleInterval 0. These match what
                            // ConvertInboundLoggingModeOptions reads.
                            TelnotroDevice.Properties.SetValue<byte>("AlarmBurstMode", 1);
                            TelnotroDevice.Properties.SetValue<int>("SampleInterval", 0);
                            if (TelnotroDevice.Properties.LoggingModeAlarmMode != null && TelnotroDevice.Properties.LoggingModeAlarmMode.Value == true)
                            {
                                // Only alarm mode produces a LOGGING_MODE tag in fixed mode, as a
                                // single byte with value 1. Plain fixed-interval logging writes no
                                // mode tag.
                                byte[] alarmMode = new byte[] { (byte)1 };
                                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_LOGGING_MODE,
                                        (uint)alarmMode.Length,
                                        alarmMode);
                            }
                        }
                        break;

                    case LoggingMode.Burst:
                        {
                            // Burst mode writes AlarmBurstMode 2 back, turns off every statistic
                            // and sets the statistics sample interval to one second before writing
                            // the tags.
                            TelnotroDevice.Properties.SetValue<byte>("AlarmBurstMode", 2);
                            TelnotroDevice.Properties.SetValue<TimeSpan>("LoggingMode.FixedInterval.Statistics.SampleInterval", new TimeSpan(0, 0, 1));
                            TelnotroDevice.Properties.SetValue<bool>("LoggingMode.Statistics.Enabled", false);
                            TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Statistics.Maximum", false);
                            TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Statistics.Minimum", false);
                            TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Statistics.Average", false);
                            TelnotroDevice.Properties.SetValue<bool>("LoggingMode.FixedInterval.Statistics.StandardDev", false);

                            //logging mode 
                            byte[] burstMode = UtilityMethods.ConvertByteToBytes(2);
                            // The burst mode tag carries the value 2. BurstLoggingInterval follows
                            // as a SAMPLE_INTERVAL tag when it is present.
                            iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_LOGGING_MODE,
                                    (uint)burstMode.Length,
                                    burstMode);

                            if (TelnotroDevice["BurstLoggingInterval"] != null)
                            {
                                byte[] burstLoggingInterval = UtilityMethods.ToByteArray(TelnotroDevice["BurstLoggingInterval"]);
                                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_SAMPLE_INTERVAL,
                                        (uint)burstLoggingInterval.Length,
                                        burstLoggingInterval);
                            }
                        }
                        // Burst returns here directly with the advanced index. Every other path
                        // reaches the return below.
                        return iHeaderIndex;

                    default:
                        break;
                }
            }

            return iHeaderIndex;
        }

        /// <summary>
        /// This method converts all start type-related properties to Telnotro API tags
        /// </summary>
        public int ConvertOutboundStartType(TagHOBOHeader hoboHeader, int headerIndex)
        {
            _logger.Debug("ConvertOutboundStartType: Processing properties related to StartType to produce tags");
            // StartType.Value is read at once, so this method requires the StartType property to
            // exist.
            var _startType = TelnotroDevice.Properties.StartType.Value;
            int iHeaderIndex = headerIndex;

            //converting the time to the timezone device is connected to
            DateTime currTime = DateTime.Now;
            // The zone is resolved through the time-zone service from StartTimezoneId. The
            // conversions below all use it, including the one that builds the start timestamp tag.
            TimeZoneInfo userTimeZoneInfo = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(TelnotroDevice.Properties.StartTimezoneId.Value);

            try
            {
                // The current UTC time is converted into the selected zone by system ID. If that
                // fails, the error is logged and currTime stays at the host's local DateTime.Now.
                currTime = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, TelnotroDevice.Properties.StartTimezoneId.Value);
            }
            catch (Exception ex)
            {
                _logger.Error("Error While setting timezone by the selected timezone.!" + ex.StackTrace);
            }

            // An override keeps the StartTime it already has. Every other start type replaces
            // StartTime with a projected launch time.
            if (_startType == StartType.StartNowOverride)
            {
                currTime = TelnotroDevice.Properties.StartTime.Value;
            }
            else
            {
                // We will attempt to project what the time will be once we deliver
                // the properties to the logger. We will attempt to calculate the delay
                // manually to ensure accuracy. We will calculate the projected
                // device time based on adding 1 second to account for intermediate / convert steps that will occur
                currTime = TimeZoneInfo.ConvertTime(currTime.AddSeconds(1), userTimeZoneInfo, TimeZoneInfo.Utc);
                // A trace of the projection: with the zone at UTC+2 and a zone time of
                // 09:15:42.600, adding one second gives 09:15:43.600, which is 07:15:43.600 UTC.
                // Trimming to whole seconds then stores 07:15:43 as StartTime.
                DateTime normalizedTime = currTime.AddTicks(-1 * (currTime.Ticks % TimeSpan.TicksPerSecond));
                _logger.Debug($"ConvertOutboundStartType: Projected time of launch is {normalizedTime}");

                TelnotroDevice.Properties.SetValue<DateTime>("StartTime", normalizedTime);
            }

            _logger.Debug($"ConvertOutboundStartType: StartTime property contains {TelnotroDevice.Properties.StartTime.Value}");

            int delayValue = 0;

            switch (_startType)
            {
                case StartType.Now:
                    // Model 9219 starting now gets StartTime 15 seconds past the projected time.
                    // Like every other immediate start, it gets a Delay of 1.
                    if (TelnotroDevice.Properties.ModelNumber.Value == 9219)
                    {
                        currTime = currTime.AddSeconds(15);
                        TelnotroDevice.Properties.SetValue<DateTime>("StartTime", currTime);
                    }
                    TelnotroDevice.Properties.SetValue<int>("Delay", 1);
                    break;

                case StartType.NextLoggingInterval:
                    {
                        // The interval used for alignment is LoggingInterval, or the first
                        // multi-rate interval when that list has entries.
                        var logIntervalForCalculation = (int)TelnotroDevice.Properties.LoggingInterval.Value.TotalSeconds;

                        if (TelnotroDevice.Properties.MultiRateLoggingIntervals != null &&
                            TelnotroDevice.Properties.MultiRateLoggingIntervals.Value != null &&
                            TelnotroDevice.Properties.MultiRateLoggingIntervals.Value.Any())
                        {
                            logIntervalForCalculation = (int)TelnotroDevice.Properties.MultiRateLoggingIntervals.Value[0].Interval.TotalSeconds;
                        }
                        // The lead time is 15 seconds for model 9219 and 5 for every other model.
                        // CalculateNewDelay gets the interval, the projected time in the selected
                        // zone and this lead, and its result becomes Delay.
                        int launchDelay = TelnotroDevice.Properties.ModelNumber.Value == 9219 ? 15 : 5;
                        var _startTimeForDelay = TimeZoneInfo.ConvertTime(currTime, TimeZoneInfo.Utc, userTimeZoneInfo);

                        delayValue = UtilityMethods.CalculateNewDelay(logIntervalForCalculation, _startTimeForDelay,
                                            launchDelay, _logger);
                        TelnotroDevice.Properties.SetValue<int>("Delay", delayValue);

                        _logger.Debug($"ConvertOutboundStartType: Start-on-next-interval, delay is {delayValue}, first sample time should be {_startTimeForDelay.AddSeconds(delayValue)}");
                    }
                    break;

                case StartType.OnButtonPush:
                    // A button start stores Delay 0.
                    TelnotroDevice.Properties.SetValue<int>("Delay", 0);
                    break;

                case StartType.AfterDelay:
                    // Both delayed start types store StartAfterDelay as whole seconds; 1 h 30 min
                    // becomes 5400.
                    TelnotroDevice.Properties.SetValue<int>("Delay", (int)TelnotroDevice.Properties.StartAfterDelay.Value.TotalSeconds);

                    break;

                case StartType.OnDate:
                    if (TelnotroDevice.Properties.StartOnDate != null)
                    {
                        // currTime is the projected UTC time here, so StartOnDate is subtracted as
                        // UTC, and one second is added before the value is truncated to an int.
                        // For example, a StartOnDate of 12:00:00 with currTime 11:58:29.4 gives
                        // 90.6 + 1 → 91.
                        delayValue = (int)(TelnotroDevice.Properties.StartOnDate.Value.Subtract(currTime).TotalSeconds + 1);

                        // A start date in the past gives a negative delay. It is replaced by 1, so
                        // the logger starts almost at once, and the error is logged.
                        if (delayValue < 0)
                        {
                            TelnotroDevice.Properties.SetValue<int>("Delay", 1);
                            _logger.Error($"ConvertOutboundStartType: Start-on-date/time, start time {TelnotroDevice.Properties.StartOnDate.Value} is in the past, invalid delay to get there is {delayValue}");
                        }
                        else
                        {
                            TelnotroDevice.Properties.SetValue<int>("Delay", delayValue);
                            _logger.Debug($"ConvertOutboundStartType: Start-on-date/time, start time is {TelnotroDevice.Properties.StartOnDate.Value}, delay to get there is {delayValue}");
                        }
                    }
                    else
                    {
                        TelnotroDevice.Properties.SetValue<int>("Delay", 1);
                        _logger.Error("ConvertOutboundStartType: Future start time property missing, defaulting to start now");
                    }
                    break;

                case StartType.OnButtonPushDelay:
                    TelnotroDevice.Properties.SetValue<int>("Delay", (int)TelnotroDevice.Properties.StartAfterDelay.Value.TotalSeconds);
                    break;

                case StartType.StartNowOverride:
                    // For an override, Delay is the number of whole seconds since StartTime in
                    // UTC. For example, StartTime 10:00:00 with the current time 10:02:30 gives
                    // 150.
                    TelnotroDevice.Properties.SetValue<int>("Delay", (int)(DateTime.Now.ToUniversalTime() - TelnotroDevice.Properties.StartTime.Value).TotalSeconds);
                    break;
            }

            _logger.Debug($"ConvertOutboundStartType: StartType property contains {_startType}");

            // The start type becomes a single signed byte holding the enum's number.
            byte[] startType = UtilityMethods.ConvertByteToBytes((sbyte)_startType);

            iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_START_TYPE,
                    (uint)startType.Length,
                    startType);

            // StartTime, held in UTC, is converted back into the selected zone before it is
            // encoded. The header therefore holds local time, which
            // ConvertInboundTimestampProperties turns back into UTC using StartTimezoneOffset.
            var localTimeOfLaunch = TimeZoneInfo.ConvertTime(TelnotroDevice.Properties.StartTime.Value, TimeZoneInfo.Utc, userTimeZoneInfo);
            byte[] timestamp = UtilityMethods.ConvertDateTimeToByteArray(localTimeOfLaunch);
            _logger.Debug($"ConvertOutboundStartType: StartTime property contains {TelnotroDevice.Properties.StartTime.Value} in UTC time ({localTimeOfLaunch} in {userTimeZoneInfo.StandardName}), header will contain {UtilityMethods.ByteArrayToHexString(timestamp)} in selected timezone");
            iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_DATE_TIME,
                    (uint)timestamp.Length,
                    timestamp);
            _logger.Debug($"ConvertOutboundStartType: Delay property contains {TelnotroDevice["Delay"].ToString()}");

            //setting the value of delay to correctly calculated delay based on timezone
            byte[] delay = UtilityMethods.ConvertIntegerToBytes(int.Parse(TelnotroDevice["Delay"].ToString()));

            // Delay is read back through its text and int.Parse, so it picks up whichever case
            // above set it. The three tags go in this order: start type, date/time, delay.
            iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_DELAY,
                    (uint)delay.Length,
                    delay);
            return iHeaderIndex;
        }

        /// <summary>
        /// This method converts all statistics-related properties to Telnotro API tags
        /// </summary>
        public int ConvertOutboundStatisticsOptions(TagHOBOHeader hoboHeader, int headerIndex)
        {
            _logger.Debug("ConvertOutboundStatisticsOptions: Processing statistics related properties to produce tags");
            int iHeaderIndex = headerIndex;

            //reading enable stats flag from the device then going into the loop below
            if (TelnotroDevice.Properties.IsStatsLoggingEnabled != null && TelnotroDevice.Properties.IsStatsLoggingEnabled.Value == true)
            {
                // The bitmap uses the same bits that ConvertInboundStatisticsOptions decodes: 8 =
                // min, 4 = max, 2 = avg, 1 = std dev. For example, min + avg gives 8 + 2 = 10,
                // logged as A.
                byte bitmap = 0;

                if (TelnotroDevice.Properties.LogStatsMin != null && TelnotroDevice.Properties.LogStatsMin.Value)
                {
                    bitmap += 8;
                }

                if (TelnotroDevice.Properties.LogStatsMax != null && TelnotroDevice.Properties.LogStatsMax.Value)
                {
                    bitmap += 4;
                }

                if (TelnotroDevice.Properties.LogStatsAvg != null && TelnotroDevice.Properties.LogStatsAvg.Value)
                {
                    bitmap += 2;
                }

                if (TelnotroDevice.Properties.LogStatsStdDev != null && TelnotroDevice.Properties.LogStatsStdDev.Value)
                {
                    bitmap = (byte)(((int)bitmap) + 1);
                }

                // The bitmap is written as one byte and also stored as the ChannelMask property.
                byte[] minMaxAvgStdDev = UtilityMethods.ConvertByteToBytes((sbyte)bitmap);
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_FIXED_INTERVAL_STATS,
                        (uint)minMaxAvgStdDev.Length,
                        minMaxAvgStdDev);

                _logger.Debug($"ConvertOutboundStatisticsOptions: Statistics bitmap = {bitmap.ToString("X")}");

                TelnotroDevice.Properties.SetValue<byte>("LoggingMode.FixedInterval.Statistics.ChannelMask", bitmap);

                // The statistics sample interval is written as whole seconds under the shared
                // SAMPLE_INTERVAL tag, the same tag burst mode uses for its interval.
                if (TelnotroDevice.Properties.FixedStatsSampleInterval != null)
                {
                    // To facilitate the inbound properties conversion we update the SampleInterval to make it accessible
                    // as a factory. This is a bit of a hack as if and when the customer decides to start the device
                    // we will compare the logginginterval to the sample interval to confirm both valid and logging only stats.
                    minMaxAvgStdDev = UtilityMethods.ConvertIntegerToBytes((int)TelnotroDevice.Properties.FixedStatsSampleInterval.Value.TotalSeconds);
                    iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_SAMPLE_INTERVAL,
                        (uint)minMaxAvgStdDev.Length,
                        minMaxAvgStdDev);
                    _logger.Debug($"ConvertOutboundStatisticsOptions: LogStatsOnly == true, LoggingMode.FixedInterval.Normal set to false");
                }

                // Turning off normal-data logging adds a LOG_STATS_ONLY tag with value 1, which
                // ConvertInboundStatisticsOptions reads back as Normal = false.
                if (TelnotroDevice.Properties.LogNormalDataChannel != null &&
                    TelnotroDevice.Properties.LogNormalDataChannel.Value == false)
                {
                    minMaxAvgStdDev = new byte[] { 1 };
                    iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_LOG_STATS_ONLY,
                            (uint)minMaxAvgStdDev.Length,
                            minMaxAvgStdDev);
                    _logger.Debug($"ConvertOutboundStatisticsOptions: LogStatsOnly == true, LoggingMode.FixedInterval.Normal set to false");
                }
            }
            else
            {
                // With statistics off, no tags are written and ChannelMask is reset to 0.
                byte bitmap = 0;

                TelnotroDevice.Properties.SetValue<byte>("LoggingMode.FixedInterval.Statistics.ChannelMask", bitmap);
            }

            return iHeaderIndex;
        }

        /// <summary>
        /// This method converts all stop type-related properties to Telnotro API tags
        /// </summary>
        public int ConvertOutboundStopType(TagHOBOHeader hoboHeader, uint tagID, int headerIndex)
        {
            _logger.Debug("ConvertOutboundStopType: Processing StopType related properties to produce tags");

            int iHeaderIndex = headerIndex;
            bool stopTimeProperty = false;

            // The time stop option is mapped back to the legacy StopType byte: Never → 0,
            // AfterDelay → 1, OnDate → 2. StopTime is filled only when the matching source
            // property exists.
            if (TelnotroDevice.Properties.StopOnTimeType != null)
            {
                switch (TelnotroDevice.Properties.StopOnTimeType.Value)
                {
                    case TimeStopType.Never:
                        TelnotroDevice["StopType"] = DevicePropertyBuilder.Build<byte>("StopType", 0);
                        break;

                    case TimeStopType.AfterDelay:
                        TelnotroDevice["StopType"] = DevicePropertyBuilder.Build<byte>("StopType", 1);

                        if (TelnotroDevice.Properties.StopOnTimeAfterDelay != null)
                        {
                            // The delay TimeSpan is stored as whole seconds; one day becomes
                            // 86400.
                            TelnotroDevice["StopTime"] = DevicePropertyBuilder.Build<int>("StopTime", (int)TelnotroDevice.Properties.StopOnTimeAfterDelay.Value.TotalSeconds);
                            stopTimeProperty = true;
                        }
                        break;

                    case TimeStopType.OnDate:
                        {
                            TelnotroDevice["StopType"] = DevicePropertyBuilder.Build<byte>("StopType", 2);
                            if (TelnotroDevice.Properties.StopOnTimeOnDate != null)
                            {
                                // For an on-date stop, StopTime is the number of seconds from
                                // (StartTime + Delay) to the stop date. This relies on
                                // ConvertOutboundStartType having already set StartTime and Delay.
                                // For example, StartTime 08:00:00, Delay 60 and a stop at 08:01:00
                                // the next day give 86400.
                                var _startTime = TelnotroDevice.Properties.StartTime.Value.AddSeconds(int.Parse(TelnotroDevice["Delay"].ToString()));
                                int _sampleIntervalInSeconds = (int)TelnotroDevice.Properties.StopOnTimeOnDate.Value.Subtract(_startTime).TotalSeconds;
                                TelnotroDevice["StopTime"] = DevicePropertyBuilder.Build<int>("StopTime", _sampleIntervalInSeconds);
                                stopTimeProperty = true;
                                _logger.Debug($"ConvertOutboundStopType: StartTime = {TelnotroDevice.Properties.StartTime.Value}, StopTime delay value = {_sampleIntervalInSeconds}, target StopTimeStamp = {TelnotroDevice.Properties.StopOnTimeOnDate.Value}");
                            }
                        }
                        break;
                }
            }

            //No StopType Tag for Shuttle
            if (TelnotroDevice.Properties.DeviceType.Value != DeviceType.Shuttle)
            {
                // Shuttle devices get no stop tags at all and the index comes back unchanged,
                // although the StopType and StopTime properties above were still rebuilt.
                _logger.Debug($"ConvertOutboundStopType: StopType property value is {TelnotroDevice["StopType"]}");

                // If StopOnTimeType was missing, the StopType that was already on the device is
                // written as it is.
                byte[] stopType = UtilityMethods.ToByteArray(TelnotroDevice["StopType"]);
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_STOP_TYPE,
                        (uint)stopType.Length,
                        stopType);

                // StopTime is written only when it was computed in this call. Otherwise it is
                // removed from the property collection, so a later inbound pass finds no StopTime
                // for the on-time cases.
                if (stopTimeProperty)
                {
                    if (TelnotroDevice["StopTime"] != null)
                    {
                        stopType = UtilityMethods.ToByteArray(TelnotroDevice["StopTime"]);
                        iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_TIMESTAMP,
                            (uint)stopType.Length,
                            stopType);
                        _logger.Debug($"ConvertOutboundStopType: StopTime value is {TelnotroDevice["StopTime"].ToString()}");
                    }
                }
                else
                {
                    ((IDictionary<string, IDeviceProperty>)DeviceProperties).Remove("StopTime");
                }

                // The button flags are written back to the legacy StopButton and ButtonRestart
                // properties, and each becomes its own tag, but only when its source property
                // exists.
                if (TelnotroDevice.Properties.StopOnButtonPush != null)
                {
                    if (TelnotroDevice.Properties.StopOnButtonPush.Value == true)
                    {
                        TelnotroDevice["StopButton"] = DevicePropertyBuilder.Build<bool>("StopButton", true);
                    }
                    else
                    {
                        TelnotroDevice["StopButton"] = DevicePropertyBuilder.Build<bool>("StopButton", false);
                    }

                    stopType = UtilityMethods.ToByteArray(TelnotroDevice["StopButton"]);
                    iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_BUTTON_STOP,
                        (uint)stopType.Length,
                        stopType);
                    _logger.Debug($"ConvertOutboundStopType: StopButton value is {TelnotroDevice.Properties.StopOnButtonPush.Value}");
                }

                if (TelnotroDevice.Properties.RestartOnButtonPush != null)
                {
                    if (TelnotroDevice.Properties.RestartOnButtonPush.Value == true)
                    {
                        TelnotroDevice["ButtonRestart"] = DevicePropertyBuilder.Build<bool>("ButtonRestart", true);
                    }
                    else
                    {
                        TelnotroDevice["ButtonRestart"] = DevicePropertyBuilder.Build<bool>("ButtonRestart", false);
                    }

                    stopType = UtilityMethods.ToByteArray(TelnotroDevice["ButtonRestart"]);
                    iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_BUTTON_RESTART,
                        (uint)stopType.Length,
                        stopType);
                    _logger.Debug($"ConvertOutboundStopType: ButtonRestart value is {TelnotroDevice["ButtonRestart"].ToString()}");
                }

                // WhenMemoryFull maps to Wrap false, and any other memory option maps to Wrap
                // true. This is the inverse of ConvertInboundStopType.
                if (TelnotroDevice.Properties.StopOnMemoryType != null)
                {
                    if (TelnotroDevice.Properties.StopOnMemoryType.Value == MemoryStopType.WhenMemoryFull)
                    {
                        TelnotroDevice["Wrap"] = DevicePropertyBuilder.Build<bool>("Wrap", false);
                    }
                    else
                    {
                        TelnotroDevice["Wrap"] = DevicePropertyBuilder.Build<bool>("Wrap", true);
                    }

                    stopType = UtilityMethods.ToByteArray(TelnotroDevice["Wrap"]);
                    iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_WRAP,
                        (uint)stopType.Length,
                        stopType);
                    _logger.Debug($"ConvertOutboundStopType: Memory option chosen - Wrap value is {TelnotroDevice["Wrap"].ToString()}");
                }
                else
                {
                    // Without a memory option, Wrap defaults to false and is still written, so
                    // every device that is not a Shuttle gets a WRAP tag.
                    TelnotroDevice["Wrap"] = DevicePropertyBuilder.Build<bool>("Wrap", false);
                    stopType = UtilityMethods.ToByteArray(TelnotroDevice["Wrap"]);
                    iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_WRAP,
                        (uint)stopType.Length,
                        stopType);
                    _logger.Debug($"ConvertOutboundStopType: Memory option not chosen - Wrap value is {TelnotroDevice["Wrap"].ToString()}");
                }
            }

            return iHeaderIndex;
        }

        /// <summary>
        /// This method converts all logger special-properties to Telnotro API tags
        /// </summary>
        public int ConvertOutboundSpecialProperties(TagHOBOHeader hoboHeader, int headerIndex)
        {
            _logger.Debug("ConvertOutboundSpecialProperties: Converting logger model specific properties to tags");

            int iHeaderIndex = headerIndex;

            if (TelnotroDevice["PowerSavingMode"] != null)
            {
                // PowerSavingMode is read through its text and split into the two BLE flags: 0 →
                // both off, 1 → power save only, 2 → water detect only. Other values leave both
                // flags unchanged.
                switch (Int32.Parse(TelnotroDevice["PowerSavingMode"].ToString()))
                {
                    case 0:
                        TelnotroDevice.Properties.SetValue<bool>("PowerSaveBLEMode", false);
                        TelnotroDevice.Properties.SetValue<bool>("WaterDetectBLEMode", false);
                        break;

                    case 1:
                        TelnotroDevice.Properties.SetValue<bool>("PowerSaveBLEMode", true);
                        TelnotroDevice.Properties.SetValue<bool>("WaterDetectBLEMode", false);
                        break;

                    case 2:
                        TelnotroDevice.Properties.SetValue<bool>("PowerSaveBLEMode", false);
                        TelnotroDevice.Properties.SetValue<bool>("WaterDetectBLEMode", true);
                        break;
                }
            }

            // Each BLE flag is written only when its property exists. The flags set just above
            // therefore reach the header in the same call.
            if (TelnotroDevice.Properties.PowerSaveBLEMode != null)
            {
                byte[] powerSaveModeValue = UtilityMethods.ToByteArray(TelnotroDevice.Properties.PowerSaveBLEMode);
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_POWER_SAVE_BLE_MODE,
                    (uint)powerSaveModeValue.Length,
                    powerSaveModeValue);

                _logger.Debug($"ConvertOutboundSpecialProperties: PowerSaveBLEMode tag written with value {TelnotroDevice.Properties.PowerSaveBLEMode.Value}");
            }
            if (TelnotroDevice["WaterDetectBLEMode"] != null)
            {
                byte[] preventBLEValue = UtilityMethods.ToByteArray(TelnotroDevice["WaterDetectBLEMode"]);
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_WATER_DETECT_BLE_MODE,
                    (uint)preventBLEValue.Length,
                    preventBLEValue);

                _logger.Debug($"ConvertOutboundSpecialProperties: WaterDetectBLEMode tag written with value {TelnotroDevice["WaterDetectBLEMode"].ToString()}");
            }

            // Only model 9472 writes pH calibration tags, and only from the last calibration in
            // the list.
            if (TelnotroDevice.Properties.ModelNumber.Value == 9472 && TelnotroDevice.Properties.PHCalibrations != null)
            {
                var calibration = TelnotroDevice.Properties.PHCalibrations.Value.Last();

                // Slope is scaled by 10000 into an unsigned 16-bit value; a slope of 0.9876 gives
                // 9876.
                byte[] slope = UtilityMethods.ConvertUShortToBytes((ushort)(calibration.Slope * 10000));
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_PHCALIBRATION_SLOPE,
                    (uint)slope.Length,
                    slope);
                _logger.Debug($"ConvertOutboundSpecialProperties: PHCalibrations.Slope tag written with value {calibration.Slope * 10000}");
                // Offset is scaled by -1000 into a signed 16-bit value, so the sign flips; an
                // offset of 0.012 gives -12.
                slope = UtilityMethods.ConvertShortToBytes((short)(calibration.Offset * -1000));

                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_PHCALIBRATION_OFFSET,
                    (uint)slope.Length,
                    slope);
                _logger.Debug($"ConvertOutboundSpecialProperties: PHCalibrations.Slope tag written with value {calibration.Offset * -1000}");
                slope = UtilityMethods.ConvertUnsignedIntegerToBytes((uint)calibration.Date);

                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_PHCALIBRATION_DATE,
                    (uint)slope.Length,
                    slope);
                _logger.Debug($"ConvertOutboundSpecialProperties: PHCalibrations.Slope tag written with value {calibration.Date}");
                var buffers = new List<byte[]>();
                // Each enabled buffer adds three floats in the order mV, temperature, pH. Disabled
                // buffers are skipped, so two enabled buffers give six floats joined into one tag.
                foreach (var buffer in calibration.Buffers)
                {
                    if (buffer.IsEnabled)
                    {
                        buffers.Add(UtilityMethods.ConvertFloatToBytes((float)buffer.MV));
                        buffers.Add(UtilityMethods.ConvertFloatToBytes((float)buffer.Temp));
                        buffers.Add(UtilityMethods.ConvertFloatToBytes((float)buffer.pH));
                    }
                }

                slope = UtilityMethods.CombineToByteArray(buffers);
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_PHCALIBRATION_BUFFERS,
                    (uint)slope.Length,
                    slope);
                _logger.Debug($"ConvertOutboundSpecialProperties: PHCalibrations.Buffers tag written");
            }

            if (UtilityMethods.IsSoilMoisture(TelnotroDevice.Properties.ModelNumber.Value) || UtilityMethods.IsNewSoilMoistureLogger(TelnotroDevice.Properties.ModelNumber.Value))
            {
                // With percent field capacity off, the capacity is written as 0, the value the
                // inbound conversion reads as "disabled".
                if (!TelnotroDevice.Properties.IsPercentFieldCapacityEnabled.Value)
                {
                    TelnotroDevice["FieldCapacity"] = DevicePropertyBuilder.Build<float>("FieldCapacity", 0);
                }
                else
                {
                    TelnotroDevice["FieldCapacity"] = DevicePropertyBuilder.Build<float>("FieldCapacity", TelnotroDevice.Properties.FieldCapacity.Value);
                }

                byte[] soilParam = UtilityMethods.ToByteArray(TelnotroDevice.Properties.FieldCapacity);
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_SOIL_FIELD_CAPACITY,
                        (uint)soilParam.Length,
                        soilParam);

                // The soil type is written as a single byte holding its enum number.
                soilParam = [(byte)TelnotroDevice.Properties.SoilType.Value];
                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_SOIL_TYPE,
                        (uint)soilParam.Length,
                        soilParam);
            }

            if (TelnotroDevice.Properties.MultiRateLoggingIntervals != null && TelnotroDevice.Properties.MultiRateLoggingIntervals.Value != null)
            {
                if (UtilityMethods.IsMX2001(TelnotroDevice.Properties.ModelNumber.Value))
                {
                    // Each interval is written as a framed group: an interval marker, RESET, the
                    // interval in seconds, the point count only when it is 1 or more, then EOF.
                    // The two-argument AddTagToHeader calls add marker tags that carry no payload.
                    foreach (var interval in TelnotroDevice.Properties.MultiRateLoggingIntervals.Value)
                    {
                        iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_MULTIRATE_LOGGING_INTERVAL);
                        _logger.Debug($"ConvertOutboundSpecialProperties: New Logging Interval");

                        iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_RESET);
                        byte[] intervalBytes = UtilityMethods.ConvertIntegerToBytes((int)interval.Interval.TotalSeconds);
                        iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_CHANNEL_LOGGING_INTERVAL,
                            (uint)intervalBytes.Length,
                            intervalBytes);
                        _logger.Debug($"ConvertOutboundSpecialProperties: Interval {interval.Interval}");

                        if (interval.Points >= 1)
                        {
                            intervalBytes = UtilityMethods.ConvertIntegerToBytes(interval.Points);
                            iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_MULTIRATE_LOGGING_POINTS,
                                (uint)intervalBytes.Length,
                                intervalBytes);
                            _logger.Debug($"ConvertOutboundSpecialProperties: Points {interval.Points}");
                        }
                        else
                        {
                            _logger.Debug($"ConvertOutboundSpecialProperties: Points 0, not added to header.");
                        }
                        iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_EOF);
                    }
                }
                else if (UtilityMethods.HasMultipleLoggingIntervals(TelnotroDevice))
                {
                    // For other multi-interval devices, each group carries an interval-type byte.
                    // Logging and Pause entries add the interval in seconds, and only Logging
                    // entries add the point count and the sampling interval.
                    foreach (var interval in TelnotroDevice.Properties.MultiRateLoggingIntervals.Value)
                    {
                        MBUSMultiRateLoggingInterval mbusInterval = interval as MBUSMultiRateLoggingInterval;
                        iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_MULTIRATE_LOGGING_INTERVAL);
                        _logger.Debug("ConvertOutboundSpecialProperties: New Logging Interval");

                        iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_RESET);
                        byte[] intervalBytes = UtilityMethods.ConvertByteToBytes((sbyte)(byte)mbusInterval.IntervalType);
                        iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_CHANNEL_INTERVAL_TYPE,
                            (uint)intervalBytes.Length,
                            intervalBytes);
                        _logger.Debug($"ConvertOutboundSpecialProperties: IntervalType {mbusInterval.IntervalType} - {UtilityMethods.ConvertByteToBytes((sbyte)(byte)mbusInterval.IntervalType)}");
                        if (UtilityMethods.IsEqualsToAny<MBUSMultiRateLoggingType>(mbusInterval.IntervalType,
                                MBUSMultiRateLoggingType.Logging, MBUSMultiRateLoggingType.Pause))
                        {
                            intervalBytes = UtilityMethods.ConvertIntegerToBytes((int)mbusInterval.Interval.TotalSeconds);
                            iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_CHANNEL_LOGGING_INTERVAL,
                            (uint)intervalBytes.Length,
                            intervalBytes);
                            _logger.Debug($"ConvertOutboundSpecialProperties: Interval {mbusInterval.Interval}");
                            if (mbusInterval.IntervalType == MBUSMultiRateLoggingType.Logging)
                            {
                                if (mbusInterval.Points >= 1)
                                {
                                    intervalBytes = UtilityMethods.ConvertIntegerToBytes(mbusInterval.Points);
                                    iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_MULTIRATE_LOGGING_POINTS,
                                        (uint)intervalBytes.Length,
                                        intervalBytes);
                                    _logger.Debug($"ConvertOutboundSpecialProperties: Points {mbusInterval.Points}");
                                }
                                else
                                {
                                    _logger.Debug($"ConvertOutboundSpecialProperties: Points 0, not added to header.");
                                }

                                intervalBytes = UtilityMethods.ConvertIntegerToBytes((int)mbusInterval.SamplingInterval.TotalSeconds);
                                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_SAMPLE_INTERVAL,
                                (uint)intervalBytes.Length,
                                intervalBytes);
                                _logger.Debug($"ConvertOutboundSpecialProperties: SamplingInterval Interval {mbusInterval.SamplingInterval}");
                            }
                        }
                        iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_EOF);
                    }
                }
            }

            if (UtilityMethods.IsMX2001(TelnotroDevice.Properties.ModelNumber.Value))
            {
                // The water-level parameters are written first, then the remote sensor PID,
                // firmware version, serial number and calibration interval, each only when its
                // property exists.
                iHeaderIndex = AddWaterParamToHeader(hoboHeader, iHeaderIndex);

                if (TelnotroDevice.Properties.RemoteSensorPID != null)
                {
                    byte[] waterParam = UtilityMethods.ToByteArray((TelnotroDevice.Properties.RemoteSensorPID));

                    iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_LOCAL_SENSOR_PID,
                        (uint)waterParam.Length,
                        waterParam);
                    _logger.Debug($"ConvertOutboundSpecialProperties: RemoteSensorPID tag written with value {TelnotroDevice.Properties.RemoteSensorPID.Value}");
                }

                if (TelnotroDevice.Properties.RemoteSensorFirmwareVersion != null)
                {
                    byte[] waterParam = UtilityMethods.ToByteArray((TelnotroDevice.Properties.RemoteSensorFirmwareVersion));

                    iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_LOCAL_SENSOR_VERSION,
                        (uint)waterParam.Length,
                        waterParam);
                    _logger.Debug($"ConvertOutboundSpecialProperties: RemoteSensorFirmwareVersion tag written with value {TelnotroDevice.Properties.RemoteSensorFirmwareVersion.Value}");
                }

                if (TelnotroDevice.Properties.RemoteSensorSerialNumber != null)
                {
                    byte[] waterParam = UtilityMethods.ToByteArray((TelnotroDevice.Properties.RemoteSensorSerialNumber));

                    iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_LOCAL_SENSOR_UID,
                        (uint)waterParam.Length,
                        waterParam);
                    _logger.Debug($"ConvertOutboundSpecialProperties: RemoteSensorSerialNumber tag written with value {TelnotroDevice.Properties.RemoteSensorSerialNumber.Value}");
                }

                if (TelnotroDevice.Properties.RemoteSensorCalibrationDateInterval != null)
                {
                    byte[] waterParam = UtilityMethods.ToByteArray((TelnotroDevice.Properties.RemoteSensorCalibrationDateInterval));

                    iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_CALIBRATION_DATE_INTERVAL,
                        (uint)waterParam.Length,
                        waterParam);
                    _logger.Debug($"ConvertOutboundSpecialProperties:  tag written with value {TelnotroDevice.Properties.RemoteSensorCalibrationDateInterval.Value}");
                }
            }

            return iHeaderIndex;
        }

        /// <summary>
        /// Writes up to six reference water-level properties in a fixed order: units, level,
        /// density units, density, reference time, calculated level. A missing property is skipped
        /// without leaving a placeholder. Returns the index after the last tag written.
        /// </summary>
        private int AddWaterParamToHeader(TagHOBOHeader hoboHeader, int iHeaderIndex)
        {
            if (TelnotroDevice.Properties.ReferenceWaterLevelUnits != null)
            {
                byte[] waterParam = UtilityMethods.ToByteArray((TelnotroDevice.Properties.ReferenceWaterLevelUnits));

                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_WATER_UNIT,
                    (uint)waterParam.Length,
                    waterParam);
                _logger.Debug($"ConvertOutboundSpecialProperties: ReferenceWaterLevelUnits tag written with value {TelnotroDevice.Properties.ReferenceWaterLevelUnits.Value}");
            }

            if (TelnotroDevice.Properties.ReferenceWaterLevel != null)
            {
                byte[] waterParam = UtilityMethods.ToByteArray((TelnotroDevice.Properties.ReferenceWaterLevel));

                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_WATER_LEVEL,
                    (uint)waterParam.Length,
                    waterParam);

                _logger.Debug($"ConvertOutboundSpecialProperties: ReferenceWaterLevel tag written with value {TelnotroDevice.Properties.ReferenceWaterLevel.Value}");
            }

            if (TelnotroDevice.Properties.WaterDensityUnits != null)
            {
                byte[] waterParam = UtilityMethods.ToByteArray((TelnotroDevice.Properties.WaterDensityUnits));

                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_WATER_DENSITY_UNIT,
                    (uint)waterParam.Length,
                    waterParam);
                _logger.Debug($"ConvertOutboundSpecialProperties: WaterDensityUnits tag written with value {TelnotroDevice.Properties.WaterDensityUnits.Value}");
            }

            if (TelnotroDevice.Properties.WaterDensity != null)
            {
                byte[] waterParam = UtilityMethods.ToByteArray((TelnotroDevice.Properties.WaterDensity));

                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_SPECIFIC_WEIGHT,
                    (uint)waterParam.Length,
                    waterParam);
                _logger.Debug($"ConvertOutboundSpecialProperties: WaterDensity tag written with value {TelnotroDevice.Properties.WaterDensity.Value}");
            }

            if (TelnotroDevice.Properties.ReferenceTime != null)
            {
                byte[] waterParam = UtilityMethods.ToByteArray((TelnotroDevice.Properties.ReferenceTime));

                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_WATER_LEVEL_TIME,
                    (uint)waterParam.Length,
                    waterParam);
                _logger.Debug($"ConvertOutboundSpecialProperties: ReferenceWaterLevelTime tag written with value {TelnotroDevice.Properties.ReferenceTime.Value}");
            }

            if (TelnotroDevice.Properties.CalculatedReferenceWaterLevel != null)
            {
                byte[] waterParam = UtilityMethods.ToByteArray((TelnotroDevice.Properties.CalculatedReferenceWaterLevel));

                iHeaderIndex = hoboHeader.AddTagToHeader(iHeaderIndex, (uint)ReservedLaunchTags.HTML_TAG_CALCULATED_WATER_LEVEL,
                    (uint)waterParam.Length,
                    waterParam);
                _logger.Debug($"ConvertOutboundSpecialProperties: CalculateWaterLevel tag written with value {TelnotroDevice.Properties.CalculatedReferenceWaterLevel.Value}");
            }

            return iHeaderIndex;
        }
    }
}
