/*
 * Builds the attribute command that sets an alarm or burst trigger for one sensor channel. Both
 * constructors write the zero-based channel index at offset 5, a trigger type at 6, a 16-bit
 * sample count high byte first at 7 and 8, and an action code at 9. The first constructor covers
 * both alarm directions in one frame and also handles burst mode. The second handles one
 * direction, picked by isHighAlarm, and fills offsets 6 to 9 only when alarmBurstMode is 0x01. In
 * alarm mode, both constructors derive the sample count from a raise-after time divided by the
 * logging interval.
 */
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETTRIGGER : BleCommand
    {
        public CommandSETTRIGGER(Logs.ILogger logger, byte alarmBurstMode, int intervalValue, IChannel channel) :
            base(logger, 5, BtleCommandTypes.AttributeSubCommandByte.SET_TRIGGER)
        {
            CommandName = "CommandSETTRIGGER";

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // The channel's Ordinal counts from one and the index sent counts from zero, so
            // ordinal 1 is sent as 0.
            CommandBytes[5] = (byte)(channel.Ordinal - 1);

            // The trigger type starts at 1 and becomes 3 when both alarms are enabled, or 2 when
            // only the high alarm is; if only the low alarm or neither alarm is enabled, it stays
            // 1.
            byte trigType = 1;
            if (channel.LowAlarmEnabled && channel.HighAlarmEnabled)
            {
                trigType = 0x03;
            }
            else if (channel.HighAlarmEnabled)
            {
                trigType = 0x02;
            }

            CommandBytes[6] = trigType;
            string modeName = "Alarm";
            string actionRequested;
            ushort numSamples = 0;
            // Burst mode (0x02) sends a sample count of zero and action code 3, and any other mode
            // value takes the alarm path.
            if (alarmBurstMode == 0x02)
            {
                modeName = "Burst";
                CommandBytes[7] = (byte)((numSamples >> 8) & 0xFF);
                CommandBytes[8] = (byte)(numSamples & 0xFF);
                CommandBytes[9] = 3;
                actionRequested = "BURST_CONSECUTIVE";
            }
            else
            {
                TimeSpan raiseAlarmTimeInSec = channel.AlarmRaiseAfterTime;
                // Whole seconds of AlarmRaiseAfterTime are divided by the interval with integer
                // truncation: 300 seconds at a 60-second interval gives 5, and 90 seconds gives 1;
                // an intervalValue of 0 throws DivideByZeroException.
                numSamples = (ushort)(raiseAlarmTimeInSec.TotalSeconds);
                numSamples = (ushort)(numSamples / intervalValue);
                logger.Debug($"{CommandName}: Setting Alarms for {channel.ChannelId} -> {channel.SensorSpec.SensorName}, sampling time : {raiseAlarmTimeInSec.TotalSeconds}, Interval :{intervalValue}, hysteresis: {numSamples}");
                CommandBytes[7] = (byte)((numSamples >> 8) & 0xFF);
                CommandBytes[8] = (byte)(numSamples & 0xFF);
                // A cumulative trigger sends action code 2, and every other trigger type sends 1.
                if (channel.AlarmTrigger == Devices.Configuration.AlarmTriggerType.Cumulative)
                {
                    CommandBytes[9] = 2;
                    actionRequested = "ALARM_CUMULATIVE";
                }
                else
                {
                    CommandBytes[9] = 1;
                    actionRequested = "ALARM_CONSECUTIVE";
                }
            }

            _logger.Debug($"{CommandName}: Mode = {modeName}, Interval = {intervalValue}, Trigger type = {CommandBytes[6]}, Action = {actionRequested}, Hysteresis value = {numSamples}");
        }

        /// <summary>
        /// Configures a single alarm direction per frame, using that direction's own enabled flag,
        /// raise-after time and trigger type from the channel.
        /// </summary>
        public CommandSETTRIGGER(Logs.ILogger logger, byte alarmBurstMode, int intervalValue, IChannel sensor, bool isHighAlarm) :
            base(logger, 5, BtleCommandTypes.AttributeSubCommandByte.SET_TRIGGER)
        {
            CommandName = "CommandSETTRIGGER";

            CommandBytes = InitializeCommandBytes(11);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = (byte)(sensor.Ordinal - 1);

            // The trigger type stays 0 unless the chosen direction's alarm is enabled; it becomes
            // 2 for an enabled high alarm and 1 for an enabled low alarm.
            byte trigType = 0;
            string modeName = "Alarm";
            string actionRequested = string.Empty;
            ushort numSamples = 0;
            // When alarmBurstMode is not 0x01, offsets 6 to 9 keep whatever InitializeCommandBytes
            // left there, and the log shows an empty action with a count of 0.
            if (alarmBurstMode == 0x01)
            {
                if (isHighAlarm)
                {
                    if (sensor.HighAlarmEnabled)
                    {
                        trigType = 0x02;
                    }
                }
                else
                {
                    if (sensor.LowAlarmEnabled)
                    {
                        trigType = 0x01;
                    }
                }

                // Adds one to the quotient before truncating, unlike the first constructor: 300
                // seconds at a 60-second interval gives 6, 90 seconds gives 2, and a raise time of
                // zero gives 1.
                int GetNumberOfSamples(double raiseTimeInSeconds, Int32 loggingInterval)
                {
                    var retVal = raiseTimeInSeconds / loggingInterval + 1;
                    return (int)retVal;
                }
                CommandBytes[6] = trigType;
                numSamples = (ushort)(isHighAlarm ? GetNumberOfSamples(sensor.HighAlarmRaiseAfterTime.TotalSeconds, intervalValue) : GetNumberOfSamples(sensor.LowAlarmRaiseAfterTime.TotalSeconds, intervalValue));

                // A raise time shorter than one interval produces a count of 1, and that count is
                // sent as 0.
                if (numSamples == 1)
                {
                    numSamples = 0;
                }

                CommandBytes[7] = (byte)((numSamples >> 8) & 0xFF);
                CommandBytes[8] = (byte)(numSamples & 0xFF);
                // The action code follows the chosen direction's trigger setting: 2 for
                // cumulative, 1 otherwise.
                if (isHighAlarm)
                {
                    if (sensor.HighAlarmTrigger == Devices.Configuration.AlarmTriggerType.Cumulative)
                    {
                        CommandBytes[9] = 2;
                        actionRequested = "HIGH_ALARM_CUMULATIVE";
                    }
                    else
                    {
                        CommandBytes[9] = 1;
                        actionRequested = "HIGH_ALARM_CONSECUTIVE";
                    }
                }
                else
                {
                    if (sensor.LowAlarmTrigger == Devices.Configuration.AlarmTriggerType.Cumulative)
                    {
                        CommandBytes[9] = 2;
                        actionRequested = "LOW_ALARM_CUMULATIVE";
                    }
                    else
                    {
                        CommandBytes[9] = 1;
                        actionRequested = "LOW_ALARM_CONSECUTIVE";
                    }
                }
            }

            _logger.Debug($"{CommandName}: Mode = {modeName}, Interval = {intervalValue}, Trigger type = {CommandBytes[6]}, Action = {actionRequested}, Hysteresis value = {numSamples}");
        }

        /// <summary>
        /// Returns a newline-separated list of parameter names, each with its type description from
        /// UtilityMethods.
        /// </summary>
        public static string ParameterInfo()
        {
            return $"alarmBurstMode : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.SByte)}]\n" +
                    $"intervalValue : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32)}]\n" +
                    $"sensorOrdinal : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Byte)}]\n" +
                    $"highAlarmEnabled : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Boolean)}]\n" +
                    $"lowAlarmEnabled : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Boolean)}]\n" +
                    $"highAlarmRaisedAfterTime : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float64)}]\n" +
                    $"lowAlarmRaisedAfterTime : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float64)}]\n" +
                    $"isHighAlarm : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Boolean)}]\n" +
                    $"isCumulative : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Boolean)}]";
        }
    }
}
