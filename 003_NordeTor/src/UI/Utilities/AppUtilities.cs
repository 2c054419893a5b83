/*
 * Static helpers that turn device and sensor data into values the UI can show. They cover
 * capability checks and glyph choices keyed on model number, resource keys and section headers,
 * size and duration text, unit conversion and data-plan warnings. Several helpers read the
 * connected device through GalraLio.Session, so they need an active session. The ordinal lookups
 * catch failures and return nulls instead. GetSectionHeaderTextFromKey builds sensor names by
 * combining the ordinal lookup, the dumb-sensor check and sensor-spec lookups.
 */
using LightInject;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Converters.PIDConverters;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using LorraVex;
using LorraVex.Abstractions.Sensors;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using LorraVex.Common.Sensors;

namespace NordeTor.UI.Utilities
{
    public static class AppUtilities
    {
        /// <summary>
        /// True only for the four listed model numbers; any other value returns false.
        /// </summary>
        public static bool IsBeepSupported(short modelnumber)
        {
            if (modelnumber == (short)ModelNumbers.HOBO_UA002_08 || modelnumber == (short)ModelNumbers.HOBO_UA002_64 || modelnumber == (short)ModelNumbers.HOBO_UX90_001 || modelnumber == (short)ModelNumbers.HOBO_UX90_003)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works as an allow-list through switch fall-through: every listed case shares the single
        /// return true, and any model number not named here gets false.
        /// </summary>
        public static bool IsIlluminationSupported(short modelnumber)
        {
            switch (modelnumber)
            {
                case (short)ModelNumbers.HOBO_MX2202:
                case (short)ModelNumbers.HOBO_UX120_006M:
                case (short)ModelNumbers.HOBO_UX120_014M:
                case (short)ModelNumbers.HOBO_UX120_006S:
                case (short)ModelNumbers.HOBO_UX120_014S:
                case (short)ModelNumbers.HOBO_MX2306:
                case (short)ModelNumbers.HOBO_U30_GSM:
                case (short)ModelNumbers.HOBO_U30_NRC:
                case (short)ModelNumbers.HOBO_U30_REP:
                case (short)ModelNumbers.HOBO_U30_RSN:
                case (short)ModelNumbers.HOBO_U30_WEA:
                case (short)ModelNumbers.HOBO_U30_WIF:
                case (short)ModelNumbers.HOBO_U30_6MX:
                case (short)ModelNumbers.HOBO_U30_6CX:
                case (short)ModelNumbers.HOBO_U30_6XX:
                case (short)ModelNumbers.HOBO_U30_8MX:
                case (short)ModelNumbers.HOBO_U30_8CX:
                case (short)ModelNumbers.HOBO_U30_8XX:
                case (short)ModelNumbers.HOBO_U30_ETH:
                case (short)ModelNumbers.HOBO_U30_CEL:
                case (short)ModelNumbers.HOBO_MX2711:
                case (short)ModelNumbers.HOBO_MX2712:
                case (short)ModelNumbers.HOBO_UX121_001M:
                case (short)ModelNumbers.HOBO_MX2743:
                case (short)ModelNumbers.HOBO_MX2302G:
                case (short)ModelNumbers.HOBO_MX2302A:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Only the Logging state yields the stop glyph and stop label. AwaitingDelayedStart,
        /// Stopped and any other state all yield the same start pair as startIconValue, so a
        /// delayed-start logger still offers Start. The labels switch to the wiper wording when the
        /// model number matches the one checked on the first line.
        /// </summary>
        public static (string iconFile, string buttonText) GetImageBasedOnLoggerStatus(LoggerLoggingState currentState, IDevice device)
        {
            bool isWiper = device.Properties.ModelNumber.Value == (short)ModelNumbers.HOBO_MX4001;
            var startIconValue = ("\ue065", isWiper ? AppResources.StartWiperLabel : AppResources.StartLoggerLabel);
            if (currentState == LoggerLoggingState.Logging)
            {
                return ("\ue02d", isWiper ? AppResources.StopWiperLabel : AppResources.StopLoggerLabel);
            }
            else if (currentState == LoggerLoggingState.AwaitingDelayedStart)
            {
                return ("\ue065", isWiper ? AppResources.StartWiperLabel : AppResources.StartLoggerLabel);
            }
            else if (currentState == LoggerLoggingState.Stopped || currentState == LoggerLoggingState.Stopped)
            {
                return ("\ue065", isWiper ? AppResources.StartWiperLabel : AppResources.StartLoggerLabel);
            }
            return startIconValue;
        }

        /// <summary>
        /// The two AC voltage sensor IDs always get AbbvrACVoltage. Otherwise "TYPE_Temp" and
        /// "Temp" both become "AbbvrTemp". Replace acts on every occurrence of TYPE_, not just a
        /// prefix, and a null resourceKey throws at Contains.
        /// </summary>
        public static string GetResourceKeyForSensorType(short sensorID, string resourceKey)
        {
            if (sensorID == (short)SensorPID.ULT_AC_VOLTAGE || sensorID == (short)SensorPID.HOBODOT_AC_VOLTAGE)
            {
                return "AbbvrACVoltage";
            }
            if (resourceKey.Contains("TYPE_"))
            {
                resourceKey = resourceKey.Replace("TYPE_", "Abbvr");
                return resourceKey;
            }
            resourceKey = "Abbvr" + resourceKey;

            return resourceKey;
        }

        /// <summary>
        /// Models that share a case list share a glyph string; any model not listed gets the
        /// default glyph at the end.
        /// </summary>
        public static string GetFontIconForDevice(short modelNumber)
        {
            switch (modelNumber)
            {
                case (short)ModelNumbers.HOBO_MX2743:
                    return "\ue053";
                case (short)ModelNumbers.HOBO_UX90_001:
                    return "\ue055";
                case (short)ModelNumbers.HOBO_UX90_003:
                    return "\ue056";
                case (short)ModelNumbers.HOBO_UX90_006:
                    return "\ue058";
                case (short)ModelNumbers.HOBO_UX120_006M:
                case (short)ModelNumbers.HOBO_UX120_014M:
                    return "\ue059";
                case (short)ModelNumbers.HOBO_UX120_006S:
                case (short)ModelNumbers.HOBO_UX120_014S:
                    return "\ue05a";
                case (short)ModelNumbers.HOBO_UX121_001M:
                    return "\ue05b";
                case (short)ModelNumbers.HOBO_U30_GSM:
                case (short)ModelNumbers.HOBO_U30_NRC:
                case (short)ModelNumbers.HOBO_U30_REP:
                case (short)ModelNumbers.HOBO_U30_RSN:
                case (short)ModelNumbers.HOBO_U30_WEA:
                case (short)ModelNumbers.HOBO_U30_WIF:
                case (short)ModelNumbers.HOBO_U30_6MX:
                case (short)ModelNumbers.HOBO_U30_6CX:
                case (short)ModelNumbers.HOBO_U30_6XX:
                case (short)ModelNumbers.HOBO_U30_8MX:
                case (short)ModelNumbers.HOBO_U30_8CX:
                case (short)ModelNumbers.HOBO_U30_8XX:
                case (short)ModelNumbers.HOBO_U30_ETH:
                case (short)ModelNumbers.HOBO_U30_CEL:
                    return "\ue054";
                case (short)ModelNumbers.HOBO_UA002_08:
                case (short)ModelNumbers.HOBO_UA002_64:
                    return "\ue057";
                case (short)ModelNumbers.RXW_100:
                    return "\ue05c";
                case (short)ModelNumbers.HOBO_MX1104:
                    return "\ue05f";
                case (short)ModelNumbers.HOBO_MX1101:
                    return "\ue05e";
                case (short)ModelNumbers.HOBO_MX2302A:
                    return "\ue060";
                case (short)ModelNumbers.HOBO_MX2302G:
                    return "\ue061";
                case (short)ModelNumbers.HOBO_MX2306:
                    return "\ue062";
                case (short)ModelNumbers.HOBO_MX2508:
                    return "\ue067";
                case (short)ModelNumbers.HOBO_MX2711:
                    return "\ue06c";
                case (short)ModelNumbers.HOBO_MX2314:
                case (short)ModelNumbers.HOBO_MX2315:
                case (short)ModelNumbers.HOBO_MX2318:
                case (short)ModelNumbers.HOBO_MX2712:
                    return "\ue06e";
                case (short)ModelNumbers.HOBO_MX2346:
                case (short)ModelNumbers.HOBO_MX2347:
                case (short)ModelNumbers.HOBO_MX2348:
                    return "\ue070";
                case (short)ModelNumbers.HOBO_MX2317:
                    return "\ue06d";
                case (short)ModelNumbers.HOBO_MX2341:
                    return "\ue06f";
                case (short)ModelNumbers.HOBO_MX2342:
                case (short)ModelNumbers.HOBO_MX2344:
                    return "\ue071";
                case (short)ModelNumbers.HOBO_MX2345:
                    return "\ue072";
                case (short)ModelNumbers.HOBO_U30_4001:
                case (short)ModelNumbers.HOBO_U30_4031:
                    return "\ue074";
                case (short)ModelNumbers.HOBO_U30_4002:
                case (short)ModelNumbers.HOBO_U30_4032:
                    return "\ue075";
                case (short)ModelNumbers.HOBO_U30_4003:
                case (short)ModelNumbers.HOBO_U30_4033:
                    return "\ue076";
                case (short)ModelNumbers.HOBO_U30_4011:
                case (short)ModelNumbers.HOBO_U30_4012:
                    return "\ue077";
                case (short)ModelNumbers.HOBO_MX2202:
                    return "\ue07c";
                case (short)ModelNumbers.HOBO_UX120_018_DM:
                    return "\ue07d";
                case (short)ModelNumbers.HOBO_UX120_034:
                    return "\ue07e";
                default:
                    return "\ue05d";
            }
        }

        /// <summary>
        /// Divides by 1024 while the rounded quotient is at least 1, counting steps into suffixes.
        /// Example: 1536 gives 1.5, which rounds to 2, so one step is taken and the result is
        /// "1.5KB". Negative sizes never enter the loop and print as Bytes.
        /// </summary>
        public static string FormatSize(long bytes)
        {
            int suffixIndex = 0;

            decimal size = bytes;

            // Math.Round on decimal rounds midpoints to even. Exactly 512 bytes (0.5) rounds to 0
            // and stays in Bytes, while 513 (0.501) rounds to 1 and becomes "0.5KB".
            while (Math.Round(size / 1024) >= 1)
            {
                size /= 1024;
                suffixIndex++;
            }

            return string.Format("{0:n1}{1}", size, suffixes[suffixIndex]);
        }

        private static readonly string[] suffixes = { "Bytes", "KB", "MB", "GB", "TB", "PB" };

        /// <summary>
        /// Replaces the spec's own SensorType for four specific sensor IDs; every other ID returns
        /// sensorSpec.SensorType unchanged.
        /// </summary>
        public static SensorType GetChannelType(ISensorSpec sensorSpec)
        {
            switch (sensorSpec.SID)
            {
                case (int)SensorPID.HOBODOT_AC_CURRENT_4B:
                    return SensorType.ACCurrent;
                case (int)SensorPID.HOBODOT_AC_VOLTAGE_4C:
                    return SensorType.RMSVoltage;
                case (int)SensorPID.POTENTIOMETER_HOBODOT_MICRO_4F:
                    return SensorType.Potentiometer;
                case (int)SensorPID.POTENTIOMETER_HOBODOTPRO_U33_4E:
                    return SensorType.PotentiometerU33;
                default:
                    return sensorSpec.SensorType;
            }
        }

        /// <summary>
        /// A non-null account on the cloud manager counts as logged in; nothing else is checked
        /// here.
        /// </summary>
        public static bool IsLoggedInToHOBOLink()
        {
            return NorsaFen.Current.CloudManager.HOBOlink.Account != null;
        }

        /// <summary>
        /// On a platform other than the four listed it returns default(T), which is null for
        /// reference types.
        /// </summary>
        public static T OnPlatform<T>(T android, T iOS, T uwp, T macOS)
        {
            if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
                return iOS;

            if (DeviceInfo.Current.Platform == DevicePlatform.Android)
                return android;

            if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
                return uwp;

            if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                return macOS;

            return default;
        }

        /// <summary>
        /// Resolves the channel by ordinal on the connected device, then that channel's sensor
        /// port. Any exception is swallowed and whatever was found so far is returned, so callers
        /// can get (null, null) or (channel, null) and must check both.
        /// </summary>
        public static (IChannel channel, ISensorPort sensorPort) GetChannelAndSensorPortByOrdinal(int ordinal)
        {
            IChannel channel = null;
            ISensorPort port = null;
            try
            {
                var device = GalraLio.Session.ConnectedDevice.Device;
                channel = device.Properties.ChannelBy(ordinal).Value;
                port = device.Properties.SensorPort(channel).Value;
                return (channel, port);
            }
            catch (Exception)
            {
                return (channel, port);
            }
        }

        /// <summary>
        /// Same lookup, but the channel is cast with as. A channel that is not a UX90Channel comes
        /// back null even when the lookup succeeded, while the port is still returned.
        /// </summary>
        public static (IUX90Channel channel, ISensorPort sensorPort) GetUX90ChannelAndSensorPortByOrdinal(int ordinal)
        {
            IChannel channel = null;
            ISensorPort port = null;
            try
            {
                var device = GalraLio.Session.ConnectedDevice.Device;
                channel = device.Properties.ChannelBy(ordinal).Value;
                port = device.Properties.SensorPort(channel).Value;
                return (channel as UX90Channel, port);
            }
            catch (Exception)
            {
                return (channel as UX90Channel, port);
            }
        }

        /// <summary>
        /// True only when isDynamic is set and sid is one of the three inactive dynamic IDs or 0. A
        /// non-dynamic channel always gives false, whatever its ID.
        /// </summary>
        public static bool CheckIfDumbSensor(int sid, bool isDynamic)
        {
            if (isDynamic)
            {
                if (
                    sid == (int)SensorPID.DYNAMIC_INACTIVE_DUMB_SENSOR
                    || sid == (int)SensorPID.DYNAMIC_INACTIVE_SMART_SENSOR
                    || sid == (int)SensorPID.DYNAMIC_INACTIVE_DUMB_SENSOR_WIPER_KIT
                    || sid == 0)
                {
                    return true;
                }
                return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Assumes a dynamic channel, so 0 and the inactive IDs return true.
        /// </summary>
        public static bool CheckIfDumbSensor(int sid)
        {
            return CheckIfDumbSensor(sid, true);
        }

       /// <summary>
       /// Returns empty text for a null device. The wiper model gets its own battery-based
       /// estimate; every other model is delegated to UtilityMethods.CalculateLoggingDuration.
       /// </summary>
       public static string CalculateLoggingDuration(IDevice device)
       {
           if (device == null)
           {
               return string.Empty;
           }
           if (device.Properties.ModelNumber.Value == (short)ModelNumbers.HOBO_MX4001)
           {
               // These casts assume the device exposes these keys with these value types; nothing
               // in this method catches a failure.
               var batterytype = (int)((IDeviceProperty<int>)device["BatteryType"]).Value;
               var isFullCycle = ((IDeviceProperty<bool>)device["IsCompleteWipe"]).Value;
               // Battery type 2 selects 1100 and the first l constant; any other type selects 3100
               // and the second.
               double estimatedMAh = (batterytype == 2) ? 1100 : 3100;
               double estimatedRemaining = (batterytype == 2) ? 20.0 / 100 : 20.0 / 100;
               double l = (batterytype == 2) ? 22210.4 / 100 : 14245.3 / 100;
               double td = device.Properties.LoggingInterval.Value.TotalSeconds;
               // A full wipe counts 360; otherwise the span from ParkPosition1 to ParkPosition2 is
               // used.
               var wiperCycle = isFullCycle ? 360 : (((IDeviceProperty<double>)device["ParkPosition2"]).Value - ((IDeviceProperty<double>)device["ParkPosition1"]).Value);
               var rev_cyc = ((IDeviceProperty<bool>)device["IsSinglePass"]).Value ? 0.5 : 1;
               double numberCycled = wiperCycle * 0.05271 * rev_cyc;
               // Weighted average of l and 0.012, weighted by numberCycled and td. Example: full
               // wipe, IsSinglePass false, battery type 2, 600 s interval gives numberCycled = 360
               // × 0.05271 ≈ 18.98. The result is (222.104 × 18.98 + 0.012 × 600) / 618.98 ≈ 6.82.
               double LifeDaysPerYear = (l * numberCycled + 0.012 * td) / (numberCycled + td);
               // Continuing the example: 1100 / 6.82 × 0.8 ≈ 129 hours, which DurationString shows
               // as "~5.4" days.
               return DurationString(TimeSpan.FromHours(estimatedMAh / LifeDaysPerYear * (1 - estimatedRemaining)));
           }
           var time = UtilityMethods.CalculateLoggingDuration(device);

           // The is { } pattern guards against a null LoggingMode before reading Value. Only
           // wrap-when-full shows both min and max; every other mode shows the minimum alone.
           return (device.Properties.LoggingMode is { } && device.Properties.LoggingMode.Value == LoggingMode.WrapWhenFull) ?
               $"{DurationString(time.min)} ({AppResources.TitleMin}), {DurationString(time.max)} ({AppResources.TitleMax})" :
               $"{DurationString(time.min)}";
       }

       /// <summary>
       /// Picks the largest nonzero unit: 365-day years, then days, then hours, with one decimal
       /// and a leading ~. Example: 36 hours has Days = 1, giving day = 1 + 12/24 = 1.5 and the
       /// plural day label. Under one hour, Hours is 0, so the last branch prints fractional hours;
       /// 30 minutes gives "~0.5" with the singular label.
       /// </summary>
       public static string DurationString(TimeSpan time)
        {
            var year = (int)(time.TotalDays / 365);
            var yearExactFraction = year + (time.TotalDays - year * 365) / 365;
            var day = (time.Days + (time.TotalHours - time.Days * 24) / 24);
            var hour = time.Hours + (time.TotalMinutes - time.Hours * 60) / 60;
            if(year != 0)
                return $"~{yearExactFraction:0.0} " + ((yearExactFraction > 1) ? AppResources.LabelYears : AppResources.LabelYear);
            if (time.Days != 0)
                return $"~{day:0.0} " + ((day > 1) ? AppResources.LabelDays : AppResources.LabelDay);
            if (time.Hours != 0)
                return $"~{hour:0.0} " + ((hour > 1) ? AppResources.LabelHours : AppResources.LabelHour);
            else
                return $"~{hour:0.0} " + ((time.Hours > 1) ? AppResources.LabelHours : AppResources.LabelHour);
        }

        /// <summary>
        /// Joins only the nonzero hour, minute and second parts, each followed by a space, so the
        /// result ends with a space. Days are ignored, so a whole-day interval yields an empty
        /// string. Example: 1:30:00 gives 1 with the singular hour label, then 30 with the plural
        /// minute label.
        /// </summary>
        public static string ConstructSingleIntervalConfigValueString(TimeSpan timeInterval)
        {
            var hourString = timeInterval.Hours.ToString() + " " + (timeInterval.Hours > 1
                                ? AppResources.LabelHours
                                : AppResources.LabelHour) + " ";

            var minuteString = timeInterval.Minutes.ToString() + " " + (timeInterval.Minutes > 1
                                ? AppResources.LabelMinutes
                                : AppResources.LabelMinute) + " ";

            var secondString = timeInterval.Seconds.ToString() + " " + (timeInterval.Seconds > 1 ? AppResources.LabelSeconds : AppResources.LabelSecond) + " ";

            var valueString =   (timeInterval.Hours == 0 ? "" : hourString) +
                                (timeInterval.Minutes == 0 ? "" : minuteString) +
                                (timeInterval.Seconds == 0 ? "" : secondString);

            return valueString;
        }

        /// <summary>
        /// Returns the section key itself when nothing matches. Keys are tested in order, so any
        /// key containing "Sensor" takes the sensor branch before the later checks.
        /// </summary>
        public static string GetSectionHeaderTextFromKey(string key, Dictionary<string, object> item)
        {
            if (key == "DeploymentInfo")
            {
                if (!UtilityMethods.IsUSeriesLogger(GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value))
                {
                    return AppResources.LabelDeploymentInformation;    
                }
                else
                {
                    return AppResources.LabelDeploymentInfoForUSB;
                }
                
            }
            else if (key == "WiperDeploymentInfo")
            {
                return AppResources.WiperDeploymentInformation;
            }
            else if (key == "LoggingSetup")
            {
                return AppResources.LabelLoggerSetup;
            }
            else if (key == "AlarmSettings")
            {
                return AppResources.LabelAlarmSettings;
            }
            else if (key == "GatewayInfo")
            {
                return AppResources.LabelGatewayInfo;
            }
            else if (key == "EthernetSetting" || key == "ConfigureEthernet")
            {
                return AppResources.LabelEthernetSetting;
            }
            else if (key == "WifiSetting" || key == "ConfigureWifi")
            {
                return AppResources.LabelWifiSetting;
            }
            else if (key == "ConfigureCell")
            {
                return AppResources.LabelCellularSetting;
            }
            else if (key == "ChangeHobolinkHost")
            {
                return AppResources.LabelChangeVELRAVIKCloudHost;
            }
            else if (key == "WiperSetup")
            {
                return AppResources.LabelWiperSetup;
            }
            else if (key.Contains("Sensor"))
            {
                string theName;
                try
                {
                    // item must hold an Ordinal convertible to int. A missing key, or a null
                    // channel reaching ConfiguredSensorId, throws and is caught below.
                    var (channel, port) = GetChannelAndSensorPortByOrdinal(Convert.ToInt32(item["Ordinal"]));
                    short sensorId = channel.ConfiguredSensorId;
                    // IsDynamic is optional and counts as false when absent; non-dynamic items
                    // take their name from the DisplayName resource.
                    bool isDynamic = item.ContainsKey("IsDynamic") ? (bool)item["IsDynamic"] : false;
                    if (isDynamic)
                    {
                        // For a dynamic item with ID 0 or an inactive ID, this shows the
                        // not-configured text instead of a spec name.
                        if (CheckIfDumbSensor(sensorId, isDynamic))
                        {
                            theName = AppResources.TextNotConfigured;
                        }
                        else
                            theName = NorsaFen.Current.GetSensorSpecBySID(sensorId, true).SensorName;
                    }
                    else
                    {
                        theName = ResourceLoader.GetResource((string)item["DisplayName"]);
                    }

                    // When IsMBusLogger accepts the device, ports other than SensorPort1 and the
                    // external ones get the converter's text and the sensor's serial appended in
                    // parentheses.
                    if (UtilityMethods.IsMBusLogger( GalraLio.Session.ConnectedDevice.Device)
                        && channel.SensorPort != "SensorPort1"
                        && !channel.SensorPort.Contains("SensorPortExternal"))
                    {
                        theName += " (" + new SensorPIDToModelNumberConverter().Convert(port, null, null, null) + " " + port.ConnectedSensor.SerialNumber+")";
                    }

                }
                catch (Exception e)
                {
                    // Any failure is logged with its stack trace, and the header becomes empty
                    // instead of the exception propagating.
                    NorsaFen.Current.Logger.Error("Error while getting sensor name: " + e.Message +
                                                    " " + e.StackTrace);

                    theName = "";
                }

                return theName;
            }
            else if (key == Constants.AppConstants.DEVICE_CONFIG_SECTION_CONFIGURATION_LOCK)
            {
                return AppResources.PasswordProtectConfigLabel;
            }
            else if (key == "HoboLinkIntegration")
            {
                return AppResources.ConfigNameVELRAVIKCloudIntegrationEnabled;
            }

            return key;
        }

        /// <summary>
        /// The range at scalingRange says whether value is in US units; with no ranges, value is
        /// treated as SI. US values go through ToSI when Preferences.Units is nonzero, SI values go
        /// through ToUS when it is zero, and otherwise value is returned unchanged. scalingRange
        /// must be a valid index whenever ranges exist.
        /// </summary>
        public static double ConvertSensorValueToPreferenceUnit(this IChannel channel, ISensorSpec sensorSpec, double value, int scalingRange)
        {
            double convertedValue;

            bool IsUSUnits = false;
            if (sensorSpec.SensorRanges.Any())
            {
                IsUSUnits = sensorSpec.SensorRanges[scalingRange].IsUSUnits;
            }

            if (IsUSUnits)
            {
                convertedValue = Preferences.Units != 0 ? sensorSpec.Unit.ToSI(value) : value;
            }
            else
            {
                convertedValue = Preferences.Units == 0 ? sensorSpec.Unit.ToUS(value) : value;
            }

            return convertedValue;
        }
       
        /// <summary>
        /// Uses each argument's own Equals. No arguments gives false, and a null entry in
        /// dataFields throws when it is reached.
        /// </summary>
        public static bool IsEqualsToAny<T>(T objToCompare, params T[] dataFields)
        {
            return dataFields.Any(x => x.Equals(objToCompare));
        }

        /// <summary>
        /// Lists nonzero days, hours, minutes and seconds, each with its plural label and a
        /// trailing space. Fractional seconds are dropped, and zero gives an empty string. Example:
        /// 3661 seconds gives 1 hour, 1 minute and 1 second, all with plural labels.
        /// </summary>
        public static string GetTimespanAsString(double totalSeconds)
        {
            TimeSpan t = TimeSpan.FromSeconds(totalSeconds);
            var builder = new StringBuilder();
            if (t.TotalDays >= 1)
                builder.Append($"{t.Days} {AppResources.LabelDays} ");
            if (t.Hours > 0)
            { 
                builder.Append($"{t.Hours} {AppResources.LabelHours} ");
            }
            if (t.Minutes > 0)
            {
                builder.Append($"{t.Minutes} {AppResources.LabelMinutes} ");
            }
            if (t.Seconds > 0)
            {
                builder.Append($"{t.Seconds} {AppResources.LabelSeconds} ");
            }

            return builder.ToString();
        }

        /// <summary>
        /// IAppVersion must already be registered in Bootstrapper.Container. The result has the
        /// form name-version build:build-OS_OSversion.
        /// </summary>
        public static string GetLaunchAgent()
        {
            var appVersion = Bootstrapper.Container.GetInstance<IAppVersion>();
            return $"{NorsaFen.Current.AppName}-{appVersion.GetVersion()} build:{appVersion.GetBuild()}-{NorsaFen.Current.GetOSName()}_{NorsaFen.Current.GetOSVersion()}";
        }

        /// <summary>
        /// When the plan ends more than 60 days out, the model has an empty value and no warning.
        /// An endDate before now is expired. Otherwise whole days from today's midnight decide the
        /// text: tomorrow noon gives Days = 1 and the tomorrow wording, and a time later today
        /// gives 0 and the today wording.
        /// </summary>
        public static DataPlanInfoModel PrepareDataPlanWarningMessage(DateTime endDate)
        {
            var dataPlanModel = new DataPlanInfoModel();
            dataPlanModel.Key = AppResources.Status;
            dataPlanModel.Value = string.Empty;
            if (endDate < DateTime.Now)
            {
                dataPlanModel.IsPlanLimitExceeded = true;
                dataPlanModel.Value = AppResources.DataPlanExpired;
                // The color is read from the application resources, so the key must exist there
                // and hold a Color.
                dataPlanModel.TextColor = (Color)Application.Current.Resources["WarningMessageBackgroundColor"];
            }
            else if ((endDate - DateTime.Now.Date).Days <= 60)
            {
                dataPlanModel.IsPlanLimitExceeded = true;
                dataPlanModel.TextColor = (Color)Application.Current.Resources["WarningMessageBackgroundColor"];
                int dateRemaining = (endDate - DateTime.Now.Date).Days;
                switch (dateRemaining)
                {
                    case 0:
                        dataPlanModel.Value = AppResources.DataPlanWillExpire + " " + AppResources.Today;
                        break;
                    case 1:
                        dataPlanModel.Value = $"{AppResources.DataPlanWillExpire} {AppResources.Tommorrow}";
                        break;
                    default:
                        dataPlanModel.Value = $"{AppResources.DataPlanExpiresIn} {dateRemaining} {AppResources.LabelDays}";
                        break;
                }
            }

            return dataPlanModel;
        }
    }
}
