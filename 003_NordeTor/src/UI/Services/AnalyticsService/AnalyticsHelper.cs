/*
 * Builds the string key/value parameters that go with an analytics event, taken from a device's
 * current configuration. GetEventParameters looks up the event name in a static table of handlers.
 * Each handler starts from GetDefaultEventParameters (OS version, plus model and serial number
 * when a device is given) and adds one or more event-specific entries. Event names that are not in
 * the table get only the defaults. Every call returns a new dictionary, so callers may change the
 * result freely.
 */
using System.Data;
using NordeTor.BL.Helpers;
using NordeTor.UI.Converters.PIDConverters;
using NordeTor.UI.Services;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace NordeTor.UI.Services.AnalyticsService
{
    public static class AnalyticsHelper
    {
        /// <summary>
        /// A single shared converter turns the device's model value into the model text reported
        /// under "Model".
        /// </summary>
        static PIDToModelNumberConverter _pIDToModelNumberConverter = new PIDToModelNumberConverter();

        /// <summary>
        /// Keys must match the event names exactly, since lookup uses the default case-sensitive
        /// string comparison. "Water_Detect_Power_Save" uses the handler with the three-way
        /// On/Off/Water Detect mapping.
        /// </summary>
        static Dictionary<string, Func<Device, Dictionary<string, string>>> _eventToEventParametersMapping = new Dictionary<string, Func<Device, Dictionary<string, string>>>
        {
            { "Bluetooth_Power_Save", GetBluetoothPowerSaveEventParameters},
            { "Water_Detect_Power_Save", GetBluetoothPowerSavingEventParameters},
            { "CO2_Altitude_Compensation", GetCO2AltitudeCompensationParameters},
            { "Start_Option", GetStartOptionParameters},
            { "Stats_Mode", GetStatsModeparameters},
            { "Stop_Option",  GetStopOptionParameter},
            { "Time_Zone",  GetTimezoneParameters},
            { "Alarm_Mode", GetAlarmModeProperties }
        };

        private static Dictionary<string, string> GetAlarmModeProperties(Device onsetDevice)
        {
            var parameters = new Dictionary<string, string>(GetDefaultEventParameters(onsetDevice));

            // The counter is shared with the local function, so details are numbered across all
            // channels that qualify. Two alarm channels give AlarmDetail1 and AlarmDetail2.
            int index = 0;
            void AddAlarmParametersForSensor(IChannel channel)
            {
                // Alarm details are recorded only in Fixed logging mode. In any other mode, or
                // when the mode is unset, the result holds only the default parameters.
                if (onsetDevice.Properties.LoggingMode != null && onsetDevice.Properties.LoggingMode.Value == LorraVex.Devices.Configuration.LoggingMode.Fixed)
                {
                    string sensor = UtilityMethods.GetSensorMeasurementTypeAndProductTypeBySID((int)channel.SensorSpec.SID, channel.SensorSpec).Item2;
                    // An unset alarm limit is reported as 0. A channel with only a high alarm of
                    // 25.5 and a consecutive trigger yields "<sensor>,CONSECUTIVE,High Value:25.5,
                    // Low Value: 0".
                    double? high = channel.HighAlarm.HasValue ? channel.HighAlarm : 0;
                    string type = channel.AlarmTrigger == LorraVex.Devices.Configuration.AlarmTriggerType.Cumulative ? "CUMULATIVE" : "CONSECUTIVE";
                    double? low = channel.LowAlarm.HasValue ? channel.LowAlarm : 0;

                    // The prefix increment makes numbering start at 1.
                    parameters.Add("AlarmDetail" + ++index, $"{sensor},{type},High Value:{high}, Low Value: {low}");
                }
            }

            foreach (var channel in onsetDevice.Properties.Channels.Select(c => c.Value).ToList())
            {
                // Only configurable or derived channels are described. All other channels are
                // skipped and do not use up a number.
                if (channel.IsConfigurable || channel.IsDerived)
                    AddAlarmParametersForSensor(channel);
            }

            return parameters;
        }

        private static Dictionary<string, string> GetTimezoneParameters(Device onsetDevice)
        {
            // If the device or its timezone property is null, the chain gives null, and the value
            // is sent as an empty string instead.
            string TimeZone = onsetDevice?.Properties.StartTimezoneId?.Value;
            if (string.IsNullOrEmpty(TimeZone))
            {
                TimeZone = string.Empty;
            }
            return new Dictionary<string, string>(GetDefaultEventParameters(onsetDevice))
            {
                { "Timezone" , TimeZone}
            };
        }

        private static Dictionary<string, string> GetStopOptionParameter(Device onsetDevice)
        {
            var stopType = onsetDevice["StopType"] as IDeviceProperty<byte>;
            string option = string.Empty;
            // Stop type 0 maps to "None", 1 to "AFTER_ELAPSED_TIME" and 2 to "ON_DATE_TIME". Any
            // other value leaves the option empty.
            if (stopType.Value == 0)
            {
                option = "None";
            }
            else if (stopType.Value == 1)
            {
                option = "AFTER_ELAPSED_TIME";
            }
            else if (stopType.Value == 2)
            {
                option = "ON_DATE_TIME";
            }

            return new Dictionary<string, string>(GetDefaultEventParameters(onsetDevice))
            {
                { "Stop_Option_Type" , option}
            };
        }

        private static Dictionary<string, string> GetStatsModeparameters(Device onsetDevice)
        {
            string avg;
            string max;
            string min;
            string stdDev;
            int sampleRate;

            // A stat shows "Enabled" only when its property exists and is true. A missing property
            // counts as "Off".
            avg = onsetDevice.Properties.LogStatsAvg != null && onsetDevice.Properties.LogStatsAvg.Value ? "Enabled" : "Off";

            max = onsetDevice.Properties.LogStatsMax != null && onsetDevice.Properties.LogStatsMax.Value ? "Enabled" : "Off";

            min = onsetDevice.Properties.LogStatsMin != null && onsetDevice.Properties.LogStatsMin.Value ? "Enabled" : "Off";

            stdDev = onsetDevice.Properties.LogStatsStdDev != null && onsetDevice.Properties.LogStatsStdDev.Value ? "Enabled" : "Off";

            sampleRate = GetSamplingRate();

            int GetSamplingRate()
            {
                // An unset logging mode is treated as Fixed.
                var loggingMode = onsetDevice.Properties.LoggingMode == null ? (int)LorraVex.Devices.Configuration.LoggingMode.Fixed : (int)onsetDevice.Properties.LoggingMode.Value;
                if (loggingMode == (int)LorraVex.Devices.Configuration.LoggingMode.Fixed)
                {
                    // Fixed mode reports the stats sample interval and other modes the burst
                    // interval, both in whole seconds with the fraction cut off. An interval of 1
                    // minute 30 seconds gives "90", and a missing interval gives "0".
                    return onsetDevice.Properties.FixedStatsSampleInterval == null ? 0 : (int)onsetDevice.Properties.FixedStatsSampleInterval.Value.TotalSeconds;
                }
                return onsetDevice.Properties.BurstLoggingInterval == null ? 0 : (int)onsetDevice.Properties.BurstLoggingInterval.Value.TotalSeconds;
            }

            return new Dictionary<string, string>(GetDefaultEventParameters(onsetDevice))
            {
                { "SelectedStats", $"Max={max}, Min={min}, Avg={avg}, StdDev={stdDev}" },
                { "Sampling Rate" , sampleRate.ToString()}
            };
        }

        private static Dictionary<string, string> GetStartOptionParameters(Device onsetDevice)
        {
            var startType = onsetDevice.Properties.StartType.Value;
            string name = string.Empty;
            // Now becomes "Start Now". OnDate and AfterDelay both become "Start On Date". Any
            // other start type leaves the name empty.
            if (startType == LorraVex.Devices.Configuration.StartType.Now)
            {
                name = "Start Now";
            }
            if (startType == LorraVex.Devices.Configuration.StartType.NextLoggingInterval)
            {
                name = "Start On Interval";
            }
            else if (startType == LorraVex.Devices.Configuration.StartType.OnButtonPush)
            {
                name = "Start On Button Push";
            }
            else if (startType == LorraVex.Devices.Configuration.StartType.OnDate || startType == LorraVex.Devices.Configuration.StartType.AfterDelay)
            {
                name = "Start On Date";
            } 

            return new Dictionary<string, string>(GetDefaultEventParameters(onsetDevice))
            {
                { "Start_Option_Type" , name}
            };
        }

        private static Dictionary<string, string> GetCO2AltitudeCompensationParameters(Device onsetDevice)
        {
            string useAltitudeComp = "No";
            // Uses the first channel whose value implements ICO2Channel and reads its altitude
            // compensation flag through the concrete CO2Channel type.
            if ((onsetDevice.Properties.Channels.Find(c => c.Value is ICO2Channel).Value as CO2Channel).UseAltituteCompansation)
                useAltitudeComp = "Yes";
            return new Dictionary<string, string>(GetDefaultEventParameters(onsetDevice))
            {
                { "CO2_Altitude_Compensation" , useAltitudeComp}
            };
        }

        public static Dictionary<string, string> GetEventParameters(Device onsetDevice, string eventName)
        {
            // Unknown event names fall back to the default parameters only.
            if (_eventToEventParametersMapping.ContainsKey(eventName))
                return _eventToEventParametersMapping[eventName].Invoke(onsetDevice);
            return GetDefaultEventParameters(onsetDevice);
        }

        public static Dictionary<string, string> GetBluetoothPowerSaveEventParameters(Device onsetDevice)
        {
            // "Selection" is "On" when the device's BLE power-save mode is true and "Off"
            // otherwise.
            return new Dictionary<string, string>(GetDefaultEventParameters(onsetDevice))
            {
                { "Selection", onsetDevice.Properties.PowerSaveBLEMode.Value ? "On" : "Off" },
            };
        }

        public static Dictionary<string, string> GetBluetoothPowerSavingEventParameters(Device onsetDevice)
        {
            var powerSavingParam = (IDeviceProperty<int>)onsetDevice["PowerSavingMode"];
            string isEnabled = string.Empty;
            // Value 0 is reported as "On" and 1 as "Off". Every other value, with no range check,
            // is reported as "Water Detect".
            if (powerSavingParam.Value == 0)
            {
                isEnabled = "On";
            }
            else if (powerSavingParam.Value == 1)
            {
                isEnabled = "Off";
            }
            else
            {
                isEnabled = "Water Detect";
            }

            return new Dictionary<string, string>(GetDefaultEventParameters(onsetDevice))
            {
                { "Selection", isEnabled },
            };
        }

        public static Dictionary<string, string> GetDefaultEventParameters(Device onsetDevice)
        {
            Dictionary<string, string> defaultParameters = new Dictionary<string, string>();
            // OS_Version is always present, even when no device is given.
            defaultParameters.Add("OS_Version", Microsoft.Maui.Devices.DeviceInfo.VersionString);
            // Model and Serial_Number are added only for a non-null device. Handlers that read
            // device properties before this point still need a device.
            if (onsetDevice != null)
            {
                var model = _pIDToModelNumberConverter.Convert(onsetDevice?.Properties.ModelNumber.Value, null, null, null).ToString();
                var serialNo = onsetDevice.Properties.SerialNumber.Value;
                defaultParameters.Add("Model", model);
                defaultParameters.Add("Serial_Number", serialNo);
            }
            return defaultParameters;
        }
    }
}
