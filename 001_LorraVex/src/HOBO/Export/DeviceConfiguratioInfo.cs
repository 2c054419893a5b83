/*
 * Turns a device's configuration and its parsed channel data into flat report rows for an export.
 * Each row is a seven-part tuple: section, sub-section, key, value, cell style, alignment and an
 * ordinal. Device rows use ordinal 0, channel rows use the channel's DataOrdinal and pH
 * calibration rows use 999. The caller fills the attributed properties, partly through the nested
 * extraction classes that read values off a Device, and sets RxDeploymentSnapshots itself. It then
 * calls GetDeviceInformation once. That method builds the device and deployment rows, alarm,
 * calibration and series-statistics rows, and per-mission blocks for RX manager devices, all from
 * the inherited request members and the properties set beforehand.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LorraVex.Cloud.Upload.Configuration;
using System.Linq;
using LorraVex.Devices;
using LorraVex.Common;
using LorraVex.Sensors;
using System;
using LorraVex.Utilities;
using LorraVex.Devices.Properties;
using LorraVex.Devices.Configuration;
using LorraVex.Common.Sensors;
using LorraVex.Common.Enums;
using LorraVex.Abstractions.Sensors;
using LorraVex.Constants;
using Sensor = LorraVex.Cloud.Upload.Configuration.Sensor;

namespace LorraVex.HOBO.Export
{
    /// <summary>
    /// Extends ConfigurationPostRequest, so logging_settings, start_settings, stop_settings,
    /// serial_number, config_date, latitude, longitude, group and deployment_number are members of
    /// the base request that this class reads and, for deployment_number, also writes.
    /// </summary>
    public class DeviceConfiguratioInfo : ConfigurationPostRequest
    {
        /// <summary>
        /// Format used for configure dates, first and last sample times and converted times, giving
        /// for example "2024/03/05 14:07:09" before the zone abbreviation is appended.
        /// </summary>
        private static readonly string DATE_TIME_FORMAT = "yyyy/MM/dd HH:mm:ss";
        /// <summary>
        /// Localized section and category titles. The constructor resolves each one once, and every
        /// row built later reuses it, so the Item1 and Item2 values of the output come from these
        /// strings.
        /// </summary>
        private readonly string deviceSection;
        private readonly string calibrationSection;
        private readonly string SeriesSection;
        private readonly string deviceInfoCategory;
        private readonly string deploymentInfoCategory;
        private readonly string manufacturer;

        private readonly string alarmSettingsCategory;
        private readonly string seriesStatisticsCategory;
        private readonly string channelParameters;

        /// <summary>
        /// Resolved from NorsaFen.Current in the constructor. Every label and title in the report
        /// goes through it.
        /// </summary>
        private readonly IResourceService _resourceService;
        /// <summary>
        /// Looks up all section titles eagerly, so the resource service must be registered before
        /// any instance is created. GetDeviceInformation and its helpers assume these fields are
        /// already filled.
        /// </summary>
        public DeviceConfiguratioInfo()
        {
            _resourceService = NorsaFen.Current.GetInstance<IResourceService>();
            deviceSection = _resourceService.GetResourceString(ResourceKey.TitleDevices.ToString());
            calibrationSection = _resourceService.GetResourceString(ResourceKey.TitleCalibrations.ToString());
            SeriesSection = _resourceService.GetResourceString(ResourceKey.TitleSeries.ToString());
            deviceInfoCategory = _resourceService.GetResourceString(ResourceKey.TitleDeviceInfo.ToString());
            deploymentInfoCategory = _resourceService.GetResourceString(ResourceKey.TitleDeploymentInfo.ToString());
            manufacturer = _resourceService.GetResourceString(ResourceKey.CopyRightInformation.ToString());
            alarmSettingsCategory = _resourceService.GetResourceString(ResourceKey.TitleAlarmSettings.ToString());
            seriesStatisticsCategory = _resourceService.GetResourceString(ResourceKey.TitleSeriesStatistics.ToString());
            channelParameters = _resourceService.GetResourceString(ResourceKey.ChannelParameters.ToString());
        }

        /// <summary>
        /// The PropertyDictName attribute names the device property that supplies this value. The
        /// plain properties below are read by the row builders: AudibleAlarms is not read here (the
        /// audible row reads the device property directly), while the others drive the
        /// visual-alarm, LED, LCD, Bluetooth, upload and pause rows.
        /// </summary>
        [PropertyDictName(PropertyName = "AudibleAlarms")]
        public bool AudibleAlarms { get; set; }

        /// <summary>
        /// Read by MaintainVisualAlarms. Only 0, 1 and 2 map to a label, and any other value leaves
        /// that row's value empty.
        /// </summary>
        [PropertyDictName(PropertyName = "MaintainVisualAlarm")]
        public int MaintainVisualAlarm { get; set; }

        /// <summary>
        /// Inverted on output: false yields "On" for both the LED and LCD rows, and true yields
        /// "Off".
        /// </summary>
        [PropertyDictName(PropertyName = "StealthMode")]
        public bool StealthMode { get; set; }

        /// <summary>
        /// Also inverted: false makes the Bluetooth-always-on row read "On". That row is added only
        /// for non-MBus loggers with the LED option.
        /// </summary>
        [PropertyDictName(PropertyName = "PowerSaveBLEMode")]
        public bool PowerSaveBLEMode { get; set; }

        [PropertyDictName(PropertyName = "IsGatewayLogger")]
        public bool IsGatewayLogger { get; set; }

        /// <summary>
        /// Mapped from a dotted property path. AddPauseLoggingInformation appends the
        /// button-restart label when this is true.
        /// </summary>
        [PropertyDictName(PropertyName = "StopType.ButtonOption.AllowRestart")]
        public bool AllowRestart { get; set; }

        /// <summary>
        /// Written to the memory row through plain ToString, with no unit or scaling applied.
        /// </summary>
        [PropertyDictName(PropertyName = "DeviceSize")]
        public int DeviceMemory { get; set; }

        /// <summary>
        /// Default logger name for the deployment rows. GetDeviceInformation replaces it with the
        /// device Description when that is non-empty.
        /// </summary>
        [PropertyDictName(PropertyName = "DeviceName")]
        public string DeviceName { get; set; } = null;

        /// <summary>
        /// Filled by PHCalibrationsExctraction. When it stays null, AddPHCalibrationInformation
        /// adds nothing.
        /// </summary>
        [PropertyDictName(GetPropertyValue = typeof(PHCalibrationsExctraction))]
        public IpHCalibrationArray PHCalibrations { get; set; }

        /// <summary>
        /// Filled by RefWaterLevelExtraction as (formatted level, formatted density or derived
        /// label, calibration time). The time is later turned into a string and converted by
        /// ConvertToSelectedTimeZone.
        /// </summary>
        [PropertyDictName(GetPropertyValue = typeof(RefWaterLevelExtraction))]
        public (string, string, DateTime)? RefWaterLevel { get; set; }

        /// <summary>
        /// Filled by U26CalibrationExtraction as (gain, offset, formatted date). It is null for
        /// model numbers other than the two that extractor accepts.
        /// </summary>
        [PropertyDictName(GetPropertyValue = typeof(U26CalibrationExtraction))]
        public (float, float, string)? U26DOCalibration { get; set; }

        /// <summary>
        /// Per-channel upload settings from ExportedSensorInfo. GetDeviceInformation enumerates
        /// this list for alarm and burst rows whenever the device is neither USB nor serial,
        /// matching each entry to parsed channel data by ordinal or channel number.
        /// </summary>
        [PropertyDictName(GetPropertyValue = typeof(ExportedSensorInfo))]
        public List<Sensor> sensors { get; set; }

        /// <summary>
        /// Deployment mission snapshots from an RX Manager device, newest-first.
        /// Not extracted from the device properties; set by the caller.
        /// </summary>
        public List<LorraVex.Models.RxOffloader.RxDeploymentSnapshot> RxDeploymentSnapshots { get; set; }

        /// <summary>
        /// Reads the stored dissolved-oxygen gain, offset and calibration date from EEPROM data. It
        /// returns null for other models and the neutral (1, 0, Never) triple when no calibration
        /// was recorded.
        /// </summary>
        public class U26CalibrationExtraction : List<DynamicProperty>, IGetPropertyValue
        {
            private readonly IResourceService _resourceService;
            public U26CalibrationExtraction()
            {
                _resourceService = NorsaFen.Current.GetInstance<IResourceService>();
            }

            /// <summary>
            /// Returns a boxed (float, float, string) tuple or null. Only model numbers 2345 and
            /// 297 reach the EEPROM checks.
            /// </summary>
            public object GetValue(Device device)
            {
                if (!UtilityMethods.IsEqualsToAny(device.Properties.ModelNumber.Value, (short)2345, (short)297))
                    return null;
                // Any missing link in the EEPROM chain, a default calibration date or an empty
                // channel list counts as "never calibrated". This is checked before Channels[0] is
                // indexed below.
                if (device.Properties.EEPROMData == null ||
                    device.Properties.EEPROMData.Value == null ||
                    device.Properties.EEPROMData.Value.CalibrationDate == default(DateTime) ||
                    !device.Properties.EEPROMData.Value.Channels.Any())
                {
                    return (1f, 0f, _resourceService.GetResourceString(ResourceKey.LabelNever.ToString()));
                }
                // The first channel's ChannelCalib is converted to floats. Element 0 is used as
                // gain and element 1 as offset, so the array needs at least two entries.
                var calibArray = UtilityMethods.ToFloatArray(device.Properties.EEPROMData.Value.Channels[0].ChannelCalib);
                var timeZoneId = device.Properties.StartTimezoneId.Value;
                var timeZone = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(timeZoneId);
                var abbreviations = UtilityMethods.GetAbbrevationForTimeZone(timeZoneId);
                // The stored date is treated as UTC and moved into the device's start time zone
                // before it is formatted.
                var time = TimeZoneInfo.ConvertTime(device.Properties.EEPROMData.Value.CalibrationDate, TimeZoneInfo.Utc, timeZone);
                // Picks the first abbreviation when the converted time falls in daylight saving
                // and the second otherwise, for example "03/10/2024 09:00:00" followed by the
                // summer abbreviation in July.
                var calibTime = time.ToString("MM/dd/yyyy HH:mm:ss") + " " + (timeZone.IsDaylightSavingTime(time) ? abbreviations.Item1 : abbreviations.Item2);
                return (calibArray[0], calibArray[1], calibTime);
            }
        }

        /// <summary>
        /// Delegates to the SensorsValue base's GetSensorInfo, so the sensors list takes whatever
        /// shape that method builds for the device.
        /// </summary>
        public class ExportedSensorInfo : SensorsValue
        {

            public override object GetValue(Device device)
            {
                return GetSensorInfo(device);
            }
        }

        /// <summary>
        /// Passes the device's pH calibration array through unchanged. It returns null when the
        /// property itself is absent.
        /// </summary>
        public class PHCalibrationsExctraction : List<DynamicProperty>, IGetPropertyValue
        {
            public object GetValue(Device device)
            {
                if (device.Properties.PHCalibrations == null)
                    return null;
                return device.Properties.PHCalibrations.Value;
            }
        }

        /// <summary>
        /// Builds the reference water level summary only for model number 9222. Level and density
        /// are formatted in the units the device stored them in, using the precision of sensor spec
        /// SID 46.
        /// </summary>
        public class RefWaterLevelExtraction : List<DynamicProperty>, IGetPropertyValue
        {
            private readonly IResourceService _resourceService;

            public RefWaterLevelExtraction()
            {
                _resourceService = NorsaFen.Current.GetInstance<IResourceService>();
            }

            public object GetValue(Device device)
            {
                // Every other model yields null, so RefWaterLevel stays without a value and
                // AddRefWaterLevelInformation writes nothing.
                if (device.Properties.ModelNumber.Value != 9222)
                    return null;


                // If spec SID 46 is absent from the static table, the whole summary is skipped
                // instead of formatting without a precision.
                ISensorSpec sensorSpec = SensorSpec.SensorSpecs.FirstOrDefault(s => s.SID == 46);
                if (sensorSpec == null)
                    return null;

                var precision = UtilityMethods.GetPrecisionStringFormat(sensorSpec.SIPrecision);
                // The unit suffix follows the same SI test as the value conversion, so number and
                // unit always agree. For example, SI units produce the level followed by the SI
                // depth unit.
                var refWaterLevel = DeviceSensors.FormatReading(GetReferenceWaterLevelValue(device), precision) + " " + (IsReferenceWaterLevelInSi(device) ? Units.WaterDepth.SIUnit : Units.WaterDepth.USUnit);
                var refWaterDensity = GetWaterDensityValue(device);
                var waterDensity = DeviceSensors.FormatReading(refWaterDensity, precision) + " " +
                                   (IsWaterDensityInSi(device) ? Units.WaterDensity.SIUnit : Units.WaterDensity.USUnit);
                // A stored density of exactly 0 replaces the formatted density with the "derived"
                // label. The zero check uses the already converted value, and 0 also converts to
                // 0.
                waterDensity = refWaterDensity == 0 ? _resourceService.GetResourceString(ResourceKey.TitleWaterDensityDerived.ToString()) : waterDensity;
                return (refWaterLevel, waterDensity, GetCalibrationTime(device));
            }

            /// <summary>
            /// Calibration time is the deployment StartTime plus ReferenceTime seconds. For
            /// example, a start of 08:00:00 with 3600 gives 09:00:00.
            /// </summary>
            private DateTime GetCalibrationTime(Device device)
            {
                return device.Properties.StartTime.Value.AddSeconds(device.Properties.ReferenceTime.Value);
            }

            /// <summary>
            /// Units flag 0 means SI and the raw value is used as is. Any other flag converts it
            /// through Units.WaterDepth.ToUS.
            /// </summary>
            private double GetReferenceWaterLevelValue(Device device)
            {
                return IsReferenceWaterLevelInSi(device) ? device.Properties.ReferenceWaterLevel.Value : Units.WaterDepth.ToUS(device.Properties.ReferenceWaterLevel.Value, true);

            }

            /// <summary>
            /// The same SI-or-US rule as the level, applied to water density with its own units
            /// flag.
            /// </summary>
            private double GetWaterDensityValue(Device device)
            {
                return IsWaterDensityInSi(device) ? device.Properties.WaterDensity.Value : Units.WaterDensity.ToUS(device.Properties.WaterDensity.Value, true);
            }

            /// <summary>
            /// Only a flag value of 0 counts as SI. Any non-zero value selects US units.
            /// </summary>
            private bool IsWaterDensityInSi(Device device)
            {
                return device.Properties.WaterDensityUnits.Value == 0;
            }

            private bool IsReferenceWaterLevelInSi(Device device)
            {
                return device.Properties.ReferenceWaterLevelUnits.Value == 0;
            }
        }
        /// <summary>
        /// Spells out a span in seconds with localized unit labels. Days appear only when non-zero,
        /// while hours, minutes and seconds always appear, so 90 gives "0 h 1 min 30 s" and 90061
        /// gives "1 day 1 h 1 min 1 s" (labels localized). Fractions of a second are dropped.
        /// </summary>
        private string GetLoggingOrSamplingInterval(double interval, bool isLaunchedFromShuttle = false, byte[] shuttleinfoBytes = null)
        {
            // For shuttle-launched devices the passed interval is ignored and replaced by the
            // UInt16 stored at offset 11 of the shuttle info bytes. The caller must then supply
            // the full ShuttleInfo array.
            if (isLaunchedFromShuttle)
            {
                interval = UtilityMethods.ConvertBytesToUInt16(shuttleinfoBytes, 11);
            }
            TimeSpan ts = TimeSpan.FromSeconds(interval);
            var sb = new System.Text.StringBuilder();
            if (ts.Days > 0)
            {
                sb.Append(ts.Days); sb.Append(" "); sb.Append(_resourceService.GetResourceString(ResourceKey.LabelDay.ToString())); sb.Append(" ");
            }
            sb.Append(ts.Hours); sb.Append(" "); sb.Append(_resourceService.GetResourceString(ResourceKey.LabelHour.ToString())); sb.Append(" ");
            sb.Append(ts.Minutes); sb.Append(" "); sb.Append(_resourceService.GetResourceString(ResourceKey.LabelMinutes.ToString())); sb.Append(" ");
            sb.Append(ts.Seconds); sb.Append(" "); sb.Append(_resourceService.GetResourceString(ResourceKey.LabelSeconds.ToString()));

            return sb.ToString();
        }
        /// <summary>
        /// Unlike GetLoggingOrSamplingInterval, it omits zero parts and ignores days entirely and
        /// leaves a trailing space. So 3660 gives "1 h 1 min ", 90000 gives only "1 h ", and 0
        /// gives an empty string.
        /// </summary>
        private string GetExactLoggingInterval(double interval)
        {
            TimeSpan ts = TimeSpan.FromSeconds(interval);
            var sb = new System.Text.StringBuilder();
            if (ts.Hours > 0)
            {
                sb.Append($"{ts.Hours} {_resourceService.GetResourceString(ResourceKey.LabelHour.ToString())} ");
            }
            if (ts.Minutes > 0)
            {
                sb.Append($"{ts.Minutes} {_resourceService.GetResourceString(ResourceKey.LabelMinutes.ToString())} ");
            }
            if (ts.Seconds > 0)
            {
                sb.Append($"{ts.Seconds} {_resourceService.GetResourceString(ResourceKey.LabelSeconds.ToString())} ");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Builds the complete row list for one export. Device and deployment rows come first, then
        /// the logging interval, mode, start, stop and feature rows, then PAR, Velravik and general
        /// calibration rows. After those come per-sensor alarm rows, series statistics with MBus
        /// channel parameters, data-source rows for associated channels and, for RX manager devices
        /// with snapshots, per-mission sub-sections. Rows keep insertion order, and some are later
        /// removed by matching their key or category text.
        /// </summary>
        public List<(string, string, string, string, CellStyle, Alignment, int)> GetDeviceInformation(
            IDevice device,
            List<IParsedChannel> channelData,
            Dictionary<int, string> sensorChannelNames,
            string selectedTimeZone,
            string appVersion,
            bool isUSUnits)
        {
            // Only the first logging interval is used for the single-interval row. A null
            // logging_settings or empty list leaves it null, and the row value then becomes empty.
            var loggingInterval = logging_settings?.logging_intervals?.FirstOrDefault();
            string calibratedOnDate;
            // shuttleinfoBytes starts as a one-byte placeholder and is read only when the device
            // was launched from a shuttle. In that case it is replaced with the real ShuttleInfo
            // bytes.
            var isLaunchedFromShuttle = device.IsLaunchedFromShuttle();
            var shuttleinfoBytes = new byte[1];
            if (isLaunchedFromShuttle)
            {
                //derive the configure date and deployment number from the shuttle information.
                shuttleinfoBytes = device.Properties.ShuttleInfo.Value;
                // The shuttle's configure time is the Int32 at offset 4, converted from device
                // time into the selected zone. That time becomes the created and configure date
                // shown in two rows.
                var dateTime = UtilityMethods.ConvertHWSTimeToCalendar(UtilityMethods.ConvertBytesToInt32(shuttleinfoBytes, 4), selectedTimeZone);
                var timeAbbr = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneAbbrivationById(selectedTimeZone, dateTime);
                calibratedOnDate = dateTime.ToString(DATE_TIME_FORMAT) + " " + timeAbbr;
                // Overwrites the inherited deployment_number with the UInt16 at offset 2, so the
                // deployment-number row and any later use of this object see the shuttle's value.
                deployment_number = (int)UtilityMethods.ConvertBytesToUInt16(shuttleinfoBytes, 2);
            }
            else
            {
                // Without a shuttle, the request's config_date string is parsed and converted from
                // UTC to the selected zone.
                calibratedOnDate = ConvertToSelectedTimeZone(config_date, selectedTimeZone);
            }
            // A non-empty device Description wins over DeviceName for the name row and for the
            // name rows of each RX mission.
            var logger_name = DeviceName;
            if (device.Properties.Description != null && !string.IsNullOrEmpty(device.Properties.Description.Value))
                logger_name = device.Properties.Description.Value;
            // The fixed base rows. Created and configure date share calibratedOnDate, an empty
            // group shows "NA", and the wrap row reads stop_settings.wrap_enabled as yes or no.
            var deviceInformation = new List<(string, string, string, string, CellStyle, Alignment, int)>()
            {
                (deviceSection, _resourceService.GetResourceString(ResourceKey.AppInfoTitle.ToString()), _resourceService.GetResourceString(ResourceKey.AppNameTitle.ToString()), _resourceService.GetResourceString(ResourceKey.AppName.ToString()), CellStyle.Default, Alignment.Left, 0),
                (deviceSection, _resourceService.GetResourceString(ResourceKey.AppInfoTitle.ToString()), _resourceService.GetResourceString(ResourceKey.AppVersionTitle.ToString()), appVersion, CellStyle.Default, Alignment.Left, 0),
                (deviceSection, deviceInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleProduct.ToString()),  UtilityMethods.ModelNameFromNumber(device.Properties.ModelNumber.Value), CellStyle.Default,Alignment.Left,0),
                (deviceSection, deviceInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleSerialNumber.ToString()),  serial_number, CellStyle.Default,Alignment.Left,0),
                (deviceSection, deviceInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleFirmwareVersion.ToString()),  device.FormattedRevision(), CellStyle.Default,Alignment.Left,0),
                (deviceSection, deviceInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleManufacturer.ToString()),  manufacturer, CellStyle.Default, Alignment.Left,0),
                (deviceSection, deviceInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleDeviceMemory.ToString()), DeviceMemory.ToString(), CellStyle.Default, Alignment.Left,0),
                (deviceSection, deviceInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleHeaderCreated.ToString()), calibratedOnDate, CellStyle.Default, Alignment.Left,0),
                (deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleName.ToString()), logger_name, CellStyle.Default, Alignment.Left,0),
                (deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleLocation.ToString()), UtilityMethods.ConvertLocationInformationToDegreesMinutesSecondsAndDirection(latitude, longitude),  CellStyle.Default,Alignment.Left,0),
                (deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleGroupName.ToString()), string.IsNullOrEmpty(group) ? "NA" : group, CellStyle.Default,Alignment.Left,0),
                (deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleDeploymentNumber.ToString()), deployment_number.ToString(), CellStyle.Default,Alignment.Left,0),
                (deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleWrapEnabled.ToString()), stop_settings.wrap_enabled ? _resourceService.GetResourceString(ResourceKey.ButtonNameYes.ToString()) : _resourceService.GetResourceString(ResourceKey.ButtonNameNo.ToString()),  CellStyle.Default,Alignment.Left,0),
                (deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleConfigureDate.ToString()),  calibratedOnDate,  CellStyle.Default,Alignment.Left,0)
            };

            var isUSBLogger = UtilityMethods.IsUSBLogger(device.Properties.ModelNumber.Value);
            var isUSeriesLogger = UtilityMethods.IsUSeriesLogger(device.Properties.ModelNumber.Value);
            var isUX120Logger = UtilityMethods.IsUX120Logger(device.Properties.ModelNumber.Value);

            var isSerial = UtilityMethods.IsSerialLogger(device.Properties.ModelNumber.Value);

            var isRxManager = UtilityMethods.IsRxManagerDevice(device.Properties.ModelNumber.Value);

            // USB and serial loggers lose the group and location rows, and U-series loggers in
            // that set also lose the wrap row. Rows are found by their localized key text, so this
            // relies on each key label being unique in the list.
            if (isUSBLogger || isSerial)
            {
                deviceInformation.Remove(deviceInformation.FirstOrDefault(x =>
                   x.Item3 == _resourceService.GetResourceString(ResourceKey.TitleGroupName.ToString())));
                deviceInformation.Remove(deviceInformation.FirstOrDefault(x =>
                    x.Item3 == _resourceService.GetResourceString(ResourceKey.TitleLocation.ToString())));
                if (isUSeriesLogger)
                {
                    deviceInformation.Remove(deviceInformation.FirstOrDefault(x =>
                       x.Item3 == _resourceService.GetResourceString(ResourceKey.TitleWrapEnabled.ToString())));
                }
            }


            string loggingIntervalString = string.Empty;
            var subInterval = device.Properties.MultiRateLoggingIntervals?.Value;
            var hasMultiRateLoggingIntervals = subInterval != null && !isLaunchedFromShuttle;
            // The interval block runs unless every channel that has an AssociatedChannel is a UX90
            // State or Event channel. All returns true for an empty sequence, so channel data with
            // no associated channel at all also gets the event-dependent row in the else branch.
            if (!channelData.Where(x => x.AssociatedChannel != null).All(x => (((x.AssociatedChannel as UX90Channel)?.UX90ChannelType == UX90ChannelType.State || (x.AssociatedChannel as UX90Channel)?.UX90ChannelType == UX90ChannelType.Event))))
            {
                // Multi-rate output is used only when the device has multi-rate intervals and was
                // not launched from a shuttle. It writes a header row with an empty value followed
                // by numbered "Interval N" rows aligned right.
                if (hasMultiRateLoggingIntervals)
                {
                    deviceInformation.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleLoggingInterval.ToString()), "",  CellStyle.Default,Alignment.Left,0));

                    // An empty interval list leaves only the header row, and loggingIntervalString
                    // then stays empty for the start-after row.
                    if (subInterval != null && subInterval.Any())
                    {
                        var index = 1;
                        // For MX2001 devices the first sub-interval becomes loggingIntervalString,
                        // which AddStartLoggingInformation uses when start is ON_INTERVAL.
                        if (UtilityMethods.IsMX2001(device.Properties.ModelNumber.Value))
                        {
                            loggingIntervalString = GetLoggingOrSamplingInterval(subInterval[0].Interval.TotalSeconds);
                            // Fixed sample capacity for this branch. A final sub-interval with 0
                            // points shows the remaining capacity, for example points 100, 200, 0
                            // give 100, 200 and 35592 - 300 = 35292 samples.
                            int maxSamples = 35592;
                            var total = 0;

                            foreach (var multiRate in subInterval)
                            {
                                total += multiRate.Points;
                                var value = multiRate.Points;

                                // total already includes the current entry, and the last entry
                                // adds 0, so the remainder is capacity minus all earlier points.
                                // Only the last entry with 0 points is rewritten, and a 0
                                // elsewhere prints as "0 samples".
                                value = multiRate == subInterval.LastOrDefault() && multiRate.Points == 0 ? maxSamples - total : value;

                                // Singular versus plural is chosen on the original Points, so a
                                // rewritten last entry (Points 0) always uses the plural label.
                                var sampleText = multiRate.Points != 1
                                   ? $"{value} {_resourceService.GetResourceString(ResourceKey.TextSamples.ToString())}" :
                                   $"{value} {_resourceService.GetResourceString(ResourceKey.TextSample.ToString())}";
                                var intervalText = GetLoggingOrSamplingInterval(multiRate.Interval.TotalSeconds) + ", " + sampleText;
                                deviceInformation.Add((deviceSection, deploymentInfoCategory, $"{_resourceService.GetResourceString(ResourceKey.TextInterval.ToString())} {index}", intervalText, CellStyle.Default, Alignment.Right,0));

                                index++;
                            }
                        }
                        else if (isUSBLogger)
                        {
                            loggingIntervalString = GetLoggingOrSamplingInterval(subInterval[0].Interval.TotalSeconds);
                            var total = 0;
                            var bitSize = 0;

                            // Capacity is derived from memory. Every configurable channel with
                            // logging enabled adds its DataBitSize, with channels taken in ordinal
                            // order.
                            var orderedChannels = device.Properties.Channels
                                    .Select(c => c.Value)
                                    .OrderBy(c => c.Ordinal)
                                    .ToList();
                            foreach (var channel in orderedChannels)
                            {
                                if (channel.IsConfigurable && channel.IsLoggingEnabled)
                                    bitSize += channel.ChannelSpec.DataBitSize;
                            }

                            // Reserves 1000 bytes and divides the remaining bits by the bits per
                            // sample, treating 0 as 1. For example, DeviceSize 65536 and 24 bits
                            // give 64536 × 8 / 24 = 21512 samples.
                            int maxSamples = (device.Properties.DeviceSize.Value - 1000) * 8 / (bitSize == 0 ? 1 : bitSize);

                            foreach (var multiRate in subInterval)
                            {
                                total += multiRate.Points;
                                var value = multiRate.Points;

                                value = multiRate == subInterval.LastOrDefault() && multiRate.Points == 0 ? maxSamples - total : value;

                                var sampleText = multiRate.Points != 1
                                   ? $"{value} {_resourceService.GetResourceString(ResourceKey.TextSamples.ToString())}" :
                                   $"{value} {_resourceService.GetResourceString(ResourceKey.TextSample.ToString())}";
                                var intervalText = GetLoggingOrSamplingInterval(multiRate.Interval.TotalSeconds) + ", " + sampleText;
                                deviceInformation.Add((deviceSection, deploymentInfoCategory, $"{_resourceService.GetResourceString(ResourceKey.TextInterval.ToString())} {index}", intervalText, CellStyle.Default, Alignment.Right, 0));

                                index++;
                            }
                        }
                        else if (UtilityMethods.HasMultipleLoggingIntervals(device))
                        {
                            // loggingIntervalString is reassigned on every pass, so after the loop
                            // it holds the last entry's interval.
                            foreach (MBUSMultiRateLoggingInterval multiRateLogging in subInterval)
                            {
                                loggingIntervalString = GetExactLoggingInterval(multiRateLogging.Interval.TotalSeconds);
                                string intervalType = "";

                                switch (multiRateLogging.IntervalType)
                                {
                                    case MBUSMultiRateLoggingType.Logging:
                                        // A logging entry with 0 points runs indefinitely.
                                        // Otherwise its total duration is inserted into the
                                        // localized format string, so 60 s × 30 points gives
                                        // GetExactLoggingInterval(1800) = "30 min ".
                                        if (multiRateLogging.Points == 0)
                                        {
                                            intervalType = _resourceService.GetResourceString(ResourceKey.LoggingIndefinitelyLabel.ToString());
                                        }
                                        else
                                        {
                                            string resourceString = _resourceService.GetResourceString(ResourceKey.SamplesNotMatchinggDurationError.ToString());
                                            string exactLoggingInterval = GetExactLoggingInterval(multiRateLogging.Interval.TotalSeconds * multiRateLogging.Points);
                                            intervalType = string.Format(resourceString, exactLoggingInterval);
                                        }
                                        break;
                                    case MBUSMultiRateLoggingType.Pause:
                                        intervalType = _resourceService.GetResourceString(ResourceKey.PauseIntervalLabel.ToString());
                                        break;
                                    case MBUSMultiRateLoggingType.Repeat:
                                        intervalType = _resourceService.GetResourceString(ResourceKey.RepeatIntervalLabel.ToString());
                                        break;
                                    default:
                                        break;
                                }
                                // Repeat entries show only their label. All other types show the
                                // interval followed by a comma and the type text, so an unknown
                                // type ends in ", " with nothing after it.
                                deviceInformation.Add((deviceSection, deploymentInfoCategory, $"{_resourceService.GetResourceString(ResourceKey.TextInterval.ToString())} {index}", multiRateLogging.IntervalType == MBUSMultiRateLoggingType.Repeat ? intervalType : loggingIntervalString + ", " + intervalType, CellStyle.Default, Alignment.Right,0));
                                index++;
                            }
                        }
                    }
                }
                else
                {
                    // Single-interval path, which shuttle-launched devices also take. The shuttle
                    // flag and bytes are passed so the interval can come from the shuttle data
                    // instead of the request.
                    loggingIntervalString = loggingInterval != null ? GetLoggingOrSamplingInterval(loggingInterval.interval, isLaunchedFromShuttle, shuttleinfoBytes) : string.Empty;
                    deviceInformation.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleLoggingInterval.ToString()), loggingIntervalString, CellStyle.Default, Alignment.Left, 0));
                }
            }
            else
            {
                // Reached when all associated channels are UX90 State or Event. The interval row
                // then carries the event-dependent label, and loggingIntervalString stays empty.
                deviceInformation.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleLoggingInterval.ToString()), _resourceService.GetResourceString(ResourceKey.EventDependent.ToString()), CellStyle.Default,Alignment.Left,0));
            }
            IParsedChannel parsedChannel;
            string section;
            // Serial loggers read their sampling interval from the device property "SubInterval".
            // Zero or a negative value shows the "none" label.
            if (isSerial)
            {
                var deviceSamplingInterval = device.Property<int>("SubInterval");
                var samplingIntervalString = deviceSamplingInterval.Value <= 0 ? _resourceService.GetResourceString(ResourceKey.LabelNone.ToString()) : GetLoggingOrSamplingInterval(deviceSamplingInterval.Value);
                deviceInformation.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleSamplingInterval.ToString()), samplingIntervalString, CellStyle.Default,Alignment.Left,0));
                // The wrap-count row exists only for serial loggers with wrap enabled and reads
                // the short property "WrapCount".
                if (stop_settings.wrap_enabled)
                {
                    deviceInformation.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleWrapCount.ToString()), device.Property<short>("WrapCount").Value.ToString(), CellStyle.Default,Alignment.Left,0));
                }
            }
            // USB loggers have no logging-mode row, and every other type gets one from
            // logging_settings.logging_mode.
            if (!isUSBLogger)
                AddLoggingModeInformation(deploymentInfoCategory, deviceInformation);
            // Start logging rows are added for all devices. For U-series devices the button-push
            // option is worded as a coupler start, and their stop-logging row is left out.
            AddStartLoggingInformation(deploymentInfoCategory, deviceInformation, selectedTimeZone, loggingIntervalString, isUSeriesLogger);
            if (!(isUSeriesLogger))
                AddStopLoggingInformation(deploymentInfoCategory, deviceInformation, selectedTimeZone, device);

            // Pause, audible alarm, visual alarm, LED, Bluetooth and soil rows apply only to
            // devices that are neither USB nor serial.
            if (!(isUSBLogger || isSerial))
            {
                if (UtilityMethods.IsPauseOptionVisible(device.Properties.ModelNumber.Value))
                    AddPauseLoggingInformation(deploymentInfoCategory, deviceInformation);
                // The audible row needs the device to expose "AudibleAlarms", report support for
                // it and not be model 9222. Its value comes from the device property, not from the
                // AudibleAlarms member.
                var alarmMode = device.Property<bool>("AudibleAlarms");
                if (alarmMode != null)
                {
                    if ((device.Properties.IsAudibleAlarmSupported?.Value ?? false) && (device.Properties.ModelNumber.Value != 9222))
                    {
                        deviceInformation.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleAudibleAlarms.ToString()),
                                    alarmMode.Value ? _resourceService.GetResourceString(ResourceKey.LabelOn.ToString()) : _resourceService.GetResourceString(ResourceKey.LabelOff.ToString()),  CellStyle.Default,Alignment.Left,0));
                    }
                }

                // Always adds the visual-alarm row in this branch, even when MaintainVisualAlarm
                // maps to no label.
                MaintainVisualAlarms(deploymentInfoCategory, deviceInformation);
                // LED-capable devices show the LED row. Within those, only non-MBus loggers get
                // the Bluetooth row, and both values are the inverse of their flags.
                if (UtilityMethods.HasLEDOption(device.Properties.ModelNumber.Value))
                {
                    deviceInformation.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleShowLED.ToString()),
                        !StealthMode ? _resourceService.GetResourceString(ResourceKey.LabelOn.ToString()) : _resourceService.GetResourceString(ResourceKey.LabelOff.ToString()), CellStyle.Default,Alignment.Left,0));
                    if (!device.IsMBusLogger())
                    {
                        deviceInformation.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleBluetoothAlwaysOn.ToString()), !PowerSaveBLEMode ? _resourceService.GetResourceString(ResourceKey.LabelOn.ToString()) : _resourceService.GetResourceString(ResourceKey.LabelOff.ToString()),  CellStyle.Default, Alignment.Left, 0));
                    }
                }

                // Soil type and field capacity rows apply to both soil-moisture model families.
                if (UtilityMethods.IsSoilMoisture(device.Properties.ModelNumber.Value) || UtilityMethods.IsNewSoilMoistureLogger(device.Properties.ModelNumber.Value))
                {
                    AddSoilMoistureInfo(device, deviceInformation);
                }
            }
            // UX120 loggers get the pause row here, under the same pause-visibility check as the
            // earlier branch.
            if (isUX120Logger && UtilityMethods.IsPauseOptionVisible(device.Properties.ModelNumber.Value))
            {
                AddPauseLoggingInformation(deploymentInfoCategory, deviceInformation);
            }

            // The LCD row uses the same StealthMode flag as the LED row, with the same inversion.
            if (UtilityMethods.HasLCDOption(device.Properties.ModelNumber.Value))
            {
                deviceInformation.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleShowLCD.ToString()),
                    !StealthMode ? _resourceService.GetResourceString(ResourceKey.LabelOn.ToString()) : _resourceService.GetResourceString(ResourceKey.LabelOff.ToString()), CellStyle.Default,Alignment.Left,0));
            }

            // USB and RX manager devices have no upload row. Others show the fixed text "Gateway"
            // or the app label when upload is enabled, and "Off" otherwise.
            if (!isUSBLogger && !isRxManager)
            {
                if (device.Properties.IsUploadDataEnabled.Value)
                {
                    deviceInformation.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleUploadDataVia.ToString()), IsGatewayLogger ? "Gateway" : "HOBOconnect",  CellStyle.Default,Alignment.Left,0));
                }
                else
                {
                    deviceInformation.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleUploadDataVia.ToString()), "Off",  CellStyle.Default,Alignment.Left,0));
                }
            }

            var modelNumber = device.Properties.ModelNumber.Value;
           
            // User and Velravik calibration rows apply only to these five model numbers. The
            // switch below maps each one to a property key and a serial prefix.
            if (UtilityMethods.IsEqualsToAny(modelNumber, (short)8970, (short)8971, (short)2502, (short)8972, (short)8973))
            {
                string userCalibrationKey;
                // 8970, 8972 and 2502 read the PAR factor, and 8971 and 8973 read the SR factor.
                // The default branch cannot be reached because of the model filter above.
                switch (modelNumber)
                {
                    case 8970:
                    case 8972:
                    case 2502:
                        userCalibrationKey = "UserPARCalibrationFactor";
                        break;
                    case 8971:
                    case 8973:
                        userCalibrationKey = "UserSRCalibrationFactor";
                        break;
                    default:
                        userCalibrationKey = "";
                        break;
                }

                // Rows are written only if the device carries the property. The cast assumes it
                // holds a PARCalibration.
                if (device.Properties.TryGetValue(userCalibrationKey, out var prop))
                {
                    // The factor is shown with two decimals, for example 1.2345 as "1.23".
                    var calibration = ((IDeviceProperty<PARCalibration>)prop).Value;
                    deviceInformation.Add((deviceSection, _resourceService.GetResourceString(ResourceKey.UserCalibrationFactor.ToString()), _resourceService.GetResourceString(ResourceKey.CalibrationFactor.ToString()),
                        calibration.CalibrationValue.ToString("0.00"),  CellStyle.Default, Alignment.Left,0));

                    // The calibration date is stored as Unix seconds. Its UTC DateTime is turned
                    // into a string and back in ConvertToSelectedTimeZone, so it is shown in the
                    // selected zone with an abbreviation.
                    var dateTime = DateTimeOffset.FromUnixTimeSeconds(calibration.CalibrationDate);

                    deviceInformation.Add((deviceSection, _resourceService.GetResourceString(ResourceKey.UserCalibrationFactor.ToString()), _resourceService.GetResourceString(ResourceKey.CalibrationDate.ToString()), ConvertToSelectedTimeZone(dateTime.DateTime.ToString(), selectedTimeZone),  CellStyle.Default, Alignment.Left, 0));
                }

                // The Velravik constant is optional and is read only when present. It is grouped
                // under its own sub-section titled by the Velravik resource string.
                if (device.Properties.TryGetValue("VelravikCalibrationConstant", out var velravikProp))
                {
                    var velravikCalibration = ((IDeviceProperty<PARCalibration>)velravikProp)?.Value;

                    // The serial number is left-padded to seven digits, for example 1234 becomes
                    // "0001234", before the model-specific prefix from GlobalConstants is added.
                    var soureNumberWithPadding = velravikCalibration.SerialNumber.ToString();
                    soureNumberWithPadding = soureNumberWithPadding.PadLeft(7, '0');

                    var fullsourceNumber = string.Empty;

                    switch (modelNumber)
                    {
                        case 8970:
                        case 8972:
                            // Each model pair or single model has its own prefix constant. Unknown
                            // models would leave fullsourceNumber empty, but the earlier filter
                            // only lets the five listed numbers through.
                            fullsourceNumber = GlobalConstants.PARVelravikCalibConstantSerialNumberPredecessor + soureNumberWithPadding;
                            break;
                        case 8971:
                        case 8973:
                            fullsourceNumber = GlobalConstants.SRVelravikCalibConstantSerialNumberPredecessor + soureNumberWithPadding;
                            break;
                        case 2502:
                            fullsourceNumber = GlobalConstants.UWPARVelravikCalibConstantSerialNumberPredecessor + soureNumberWithPadding;
                            break;
                       
                        default:
                            break;
                    }

                    var calibidString = _resourceService.GetResourceString(ResourceKey.VelravikCalibrationconstant.ToString());
                    // The key label depends on whether only the factory value is present:
                    // HasOnlyFactoryCalibratedValue false selects the plain constant label, and
                    // true selects the factory-calibration label.
                    deviceInformation.Add((deviceSection, calibidString, _resourceService.GetResourceString(!velravikCalibration.HasOnlyFactoryCalibratedValue ? ResourceKey.CalibrationConstantLabel.ToString() : ResourceKey.VelravikCalibrationConstantFactoryCalib.ToString()),
                        velravikCalibration.CalibrationValue.ToString("0.00"), CellStyle.Default, Alignment.Left,0));

                    deviceInformation.Add((deviceSection, calibidString, _resourceService.GetResourceString(ResourceKey.SNFromCertificate.ToString()),
                       fullsourceNumber, CellStyle.Default, Alignment.Left,0));
                    

                    var dateTime = DateTimeOffset.FromUnixTimeSeconds(velravikCalibration.CalibrationDate);

                    // The certificate date is shown as a UTC date only (yyyy/MM/dd), with no
                    // time-zone conversion, unlike the user calibration date above.
                    deviceInformation.Add((deviceSection, calibidString, _resourceService.GetResourceString(ResourceKey.CDFromCertificate.ToString()), dateTime.DateTime.ToString("yyyy/MM/dd"),  CellStyle.Default, Alignment.Left, 0));
                }
            }
            // Adds the pH, reference water level and U26 DO blocks, each of which checks its own
            // property. isUSUnits is accepted but not passed on.
            AddCalibrationInformation(calibrationSection, deviceInformation, selectedTimeZone, isUSUnits);

            // Alarm and burst rows are produced per entry of the sensors list, and only for
            // devices that are neither USB nor serial.
            if (!(isUSBLogger || isSerial))
            {
                foreach (var item in sensors)
                {
                    // RX manager channels match on DataOrdinal equal to channel_number while
                    // skipping Event series. All other devices match parsed channels by Ordinal
                    // equal to the sensor's ordinal.
                    parsedChannel = isRxManager
                        ? channelData.FirstOrDefault(x => x.DataOrdinal == item.channel_number && x.SensorType != SensorType.Event)
                        : channelData.FirstOrDefault(c => c.Ordinal == item.ordinal);

                    if (parsedChannel != null)
                    {
                        // Without dynamic channels, only parsed ordinals up to 4 are reported. RX
                        // manager devices and devices with dynamic channels have no such limit.
                        if (device.HasDynamicChannels() || parsedChannel.Ordinal <= 4 || isRxManager)
                        {
                            IChannel logger_channel = null;
                            if (isRxManager)
                            {
                                //devices from RX manager the channel might be added by user.
                                //so channels might not be available in device channel collection
                                logger_channel = parsedChannel.AssociatedChannel;
                            }
                            else
                            {
                                // For non-RX devices, the logger channel comes from the device's
                                // own channel collection by ordinal, narrowed to a byte.
                                var ordinalIndex = (int)parsedChannel.Ordinal;
                                logger_channel = device.Properties.ChannelBy((byte)ordinalIndex).Value;
                            }

                            // Only configurable channels produce alarm or burst rows.
                            if (logger_channel.IsConfigurable)
                            {

                                var channelName = UtilityMethods.GetChannelAsName(device, parsedChannel, isUSUnits, true, true, false);

                                // The alarm delay is taken in whole seconds, and fractions are
                                // dropped by the int cast when passed on.
                                var alarmRaiseAfterTime =
                                    (logger_channel?.AlarmRaiseAfterTime.TotalSeconds) ?? 0;
                                section = _resourceService.GetResourceString(ResourceKey.TitleAlarmSettings.ToString());
                                // In burst logging mode the sub-section title changes to burst
                                // settings. Each sensor still gets alarm rows if it has alarms,
                                // because AddAlarmSettings handles both blocks.
                                if (logging_settings.logging_mode == "CURRENT_AND_BURST")
                                {
                                    section = _resourceService.GetResourceString(ResourceKey.TitleBurstSettings.ToString());
                                }
                                AddAlarmSettings(channelName, section, deviceInformation, device, logger_channel, parsedChannel, item, (int)alarmRaiseAfterTime, isUSUnits);
                            }
                        }
                    }
                }
            }

            // Event series get no statistics. Every other parsed series gets a statistics block
            // followed by a blank row.
            var seriesWithoutEventCollection = channelData.Where(x => (x.SensorType != SensorType.Event)).ToList();

            foreach (var parsedData in seriesWithoutEventCollection)
            {
                if (parsedData != null)
                {
                    var sensorName = UtilityMethods.GetChannelAsName(device, parsedData, isUSUnits, true, true, false);
                    // The section title is the channel's display name, so statistics and
                    // parameters for one channel share a section keyed by its name.
                    AddSeriesStatistics(parsedData, sensorName, seriesStatisticsCategory, deviceInformation, selectedTimeZone, device);
                    // Channel parameter rows are added only for Normal-category data on MBus
                    // loggers. The switch picks the rows by the concrete channel type.
                    if (parsedData.DataCatagory == ChannelDataCategory.Normal &&
                        UtilityMethods.IsMBusLogger(device.Properties.ModelNumber.Value))
                    {
                        // Pattern variables are bound but unused, and each case casts
                        // AssociatedChannel again. The order of the DOChannel cases with when
                        // filters decides which block applies.
                        switch (parsedData.AssociatedChannel)
                        {
                            case SpecficConductivityChannel channel:
                                var SCChannel = (SpecficConductivityChannel)parsedData.AssociatedChannel;
                                deviceInformation.Add((sensorName, channelParameters,
                                    _resourceService.GetResourceString($"{ResourceKey.TempCompensationMode}"),
                                    SCChannel.TempCompensationMode == Devices.Configuration.TempCompensationMode.NonLinear
                                        ? _resourceService.GetResourceString($"{ResourceKey.LableNonLinear}")
                                        : _resourceService.GetResourceString($"{ResourceKey.LabelLinear}"), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                if (SCChannel.TempCompensationMode == Devices.Configuration.TempCompensationMode.Linear)
                                {
                                    deviceInformation.Add((sensorName, channelParameters,
                                    _resourceService.GetResourceString($"{ResourceKey.CompensationLinearValue}"),
                                  $"{SCChannel.CompensationLinearValue} %/°C", CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                }
                                break;
                            case TDSChannel channel:
                                var tdsChannel = (TDSChannel)parsedData.AssociatedChannel;
                                deviceInformation.Add((sensorName, channelParameters,
                                    _resourceService.GetResourceString($"{ResourceKey.ConfigNameTDSConstantSettings}"),
                                    $"{tdsChannel.TDSConstant} ke", CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                break;

                            // A dissolved-oxygen channel shows its salinity setting only when no
                            // Salinity series exists. Otherwise continue skips to the next series,
                            // and this channel's statistics have already been added.
                            case DOChannel channel when parsedData.SensorType == SensorType.DissolvedOxygen:

                                if (seriesWithoutEventCollection.Any(x => x.SensorType == SensorType.Salinity))
                                    continue;

                                var doChannel = (DOChannel)parsedData.AssociatedChannel;
                                deviceInformation.Add((sensorName, channelParameters, _resourceService.GetResourceString($"{ResourceKey.ConfigNameSalinitySettings}"),
                                $"{doChannel.Salinity} {(isUSUnits ? Salinity.Shared.USUnit: Salinity.Shared.SIUnit)}", CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                break;
                            case DOChannel channel when parsedData.SensorType == SensorType.DOFreshwater:
                                var doFreshChannel = (DOChannel)parsedData.AssociatedChannel;
                                // The freshwater DO calibration type selects the rows. One-point
                                // types show a single measured point, and two-point types add the
                                // 0% or zero point with its second measured value.
                                switch (doFreshChannel.RDOCalType)
                                {
                                    case ParameterInfo.CalibrationType.ONE_POINT_DO_PCT_SATURATION:
                                    deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey._100PctSatTitle.ToString()), string.Empty, CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.MeasurementTypeTemperature.ToString()), GetDisplayValue(Units.Temperature, doFreshChannel.RDOCalTemp1, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.MeasurementTypeBarometricPressure.ToString()), GetDisplayValue(Units.Pressure, doFreshChannel.RDOCal100Baro, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.MeasuredDissolvedOxygenTitle.ToString()), GetDisplayValue(Units.DissolvedOxygen, doFreshChannel.RDOCalMeasured1, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));

                                        var gainAdjustmentLabel = _resourceService.GetResourceString(ResourceKey.GainAdjustmentLabel.ToString());
                                        var offsetAdjustmentLabel = _resourceService.GetResourceString(ResourceKey.OffsetAdjustmentLabel.ToString());
                                        // The last character of the gain and offset labels is
                                        // dropped before they are used as keys. The U26 block uses
                                        // the same labels in full.
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), gainAdjustmentLabel.Remove(gainAdjustmentLabel.Length - 1), doFreshChannel.GainAdjustment.ToString(), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), offsetAdjustmentLabel.Remove(offsetAdjustmentLabel.Length - 1), doFreshChannel.OffsetAdjustment.ToString(), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        break;
                                    case ParameterInfo.CalibrationType.TWO_POINT_DO_PCT_SATURATION:
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey._100PctSatTitle.ToString()), string.Empty, CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.MeasurementTypeTemperature.ToString()), GetDisplayValue(Units.Temperature, doFreshChannel.RDOCalTemp1, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.MeasurementTypeBarometricPressure.ToString()), GetDisplayValue(Units.Pressure, doFreshChannel.RDOCal100Baro, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.MeasuredDissolvedOxygenTitle.ToString()), GetDisplayValue(Units.DissolvedOxygen, doFreshChannel.RDOCalMeasured1, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey._0PctSatTitle.ToString()), string.Empty, CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.MeasuredDissolvedOxygenTitle.ToString()), GetDisplayValue(Units.DissolvedOxygen, doFreshChannel.RDOCalMeasured2, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        gainAdjustmentLabel = _resourceService.GetResourceString(ResourceKey.GainAdjustmentLabel.ToString());
                                        offsetAdjustmentLabel = _resourceService.GetResourceString(ResourceKey.OffsetAdjustmentLabel.ToString());
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), gainAdjustmentLabel.Remove(gainAdjustmentLabel.Length - 1), doFreshChannel.GainAdjustment.ToString(), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOPctSaturationCalTitle.ToString()), offsetAdjustmentLabel.Remove(offsetAdjustmentLabel.Length - 1), doFreshChannel.OffsetAdjustment.ToString(), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        break;
                                    case ParameterInfo.CalibrationType.ONE_POINT_DO_CONCENTRATION:
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.NonZeroCalibrationPointTitle.ToString()), string.Empty, CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.ConfigReferenceDissolvedOxygen.ToString()), GetDisplayValue(Units.DissolvedOxygen, doFreshChannel.RDOCalRef1, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.ConfigMeasuredDissolvedOxygen.ToString()), GetDisplayValue(Units.DissolvedOxygen, doFreshChannel.RDOCalMeasured1, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.MeasurementTypeTemperature.ToString()), GetDisplayValue(Units.Temperature, doFreshChannel.RDOCalTemp1, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        // Slope is shown with three decimals and offset with two,
                                        // for example 1.02345 as "1.023" and 0.456 as "0.46".
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.TextSlope.ToString()), doFreshChannel.ConcentrationSlope.ToString("0.000"), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.TextOffset.ToString()), doFreshChannel.ConcentrationOffset.ToString("0.00"), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        break;
                                    case ParameterInfo.CalibrationType.TWO_POINT_DO_CONCENTRATION:
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.NonZeroCalibrationPointTitle.ToString()), string.Empty, CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.ConfigReferenceDissolvedOxygen.ToString()), GetDisplayValue(Units.DissolvedOxygen, doFreshChannel.RDOCalRef1, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.ConfigMeasuredDissolvedOxygen.ToString()), GetDisplayValue(Units.DissolvedOxygen, doFreshChannel.RDOCalMeasured1, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.MeasurementTypeTemperature.ToString()), GetDisplayValue(Units.Temperature, doFreshChannel.RDOCalTemp1, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.ZeroCalibrationPointTitle.ToString()), string.Empty, CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.ConfigReferenceDissolvedOxygen.ToString()), GetDisplayValue(Units.DissolvedOxygen, doFreshChannel.RDOCalRef2, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.ConfigMeasuredDissolvedOxygen.ToString()), GetDisplayValue(Units.DissolvedOxygen, doFreshChannel.RDOCalMeasured2, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.MeasurementTypeTemperature.ToString()), GetDisplayValue(Units.Temperature, doFreshChannel.RDOCalTemp2, isUSUnits), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.TextSlope.ToString()), doFreshChannel.ConcentrationSlope.ToString("0.000"), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        deviceInformation.Add((sensorName, _resourceService.GetResourceString(ResourceKey.DOConcentrationCalTitle.ToString()), _resourceService.GetResourceString(ResourceKey.TextOffset.ToString()), doFreshChannel.ConcentrationOffset.ToString("0.00"), CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case WaterLevelChannel channel:
                                AddWaterLevelInformation(isUSUnits, deviceInformation, parsedData, sensorName, (WaterLevelChannel)parsedData.AssociatedChannel);
                                break;
                            case ElectricalConductivityChannel channel:
                                var ECChannel = (ElectricalConductivityChannel)parsedData.AssociatedChannel;

                                // Conductivity calibration rows appear only when a calibration
                                // object exists. Its Unix-seconds date is converted to the
                                // selected zone like the PAR date.
                                if (ECChannel.ConductivityCalbration != null)
                                {
                                    var dateTime = DateTimeOffset.FromUnixTimeSeconds(ECChannel.ConductivityCalbration.CalibrationDate);
                                    string calibrationTime = ConvertToSelectedTimeZone(dateTime.DateTime.ToString(), selectedTimeZone);
                                    deviceInformation.Add((sensorName, channelParameters, _resourceService.GetResourceString(ResourceKey.ConductivityCalibrationDate.ToString()), calibrationTime , CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                    // Each calibration point becomes one row titled "point N :"
                                    // counting from 1. Its value joins four labelled measurements
                                    // with "\n", so the cell holds multiple lines.
                                    for (var idx = 0; idx < ECChannel.ConductivityCalbration.Points.Count; idx++)
                                    {
                                        var sb = new System.Text.StringBuilder();
                                        string title = null;
                                        string description = null;
                                        // title and description are rebuilt for each point. The
                                        // StringBuilder is also new per point, so no text carries
                                        // over between points.
                                        title = $"{_resourceService.GetResourceString(ResourceKey.ConfigCalibrationPoint.ToString())} {idx + 1} :";
                                        sb.Append($"{_resourceService.GetResourceString(ResourceKey.NominalConductanceLabel.ToString())}: {Utilities.UtilityMethods.GetMeasurementDisplayValue(ECChannel.Unit,ECChannel.ConductivityCalbration.Points[idx].SCReferenceConductivity,isUSUnits)} \n");
                                        sb.Append($"{_resourceService.GetResourceString(ResourceKey.ConfigTemperature.ToString())}: {Utilities.UtilityMethods.GetMeasurementDisplayValue(Units.Temperature,ECChannel.ConductivityCalbration.Points[idx].Temperature,isUSUnits,true)} \n");
                                        sb.Append($"{_resourceService.GetResourceString(ResourceKey.NominalConductivityLabel.ToString())}: {Utilities.UtilityMethods.GetMeasurementDisplayValue(ECChannel.Unit,ECChannel.ConductivityCalbration.Points[idx].ReferenceConductivity, isUSUnits)} \n");
                                        sb.Append($"{_resourceService.GetResourceString(ResourceKey.PreCalConductivityLabel.ToString())}: {Utilities.UtilityMethods.GetMeasurementDisplayValue(ECChannel.Unit, ECChannel.ConductivityCalbration.Points[idx].MeasuredConductivity, isUSUnits)}");
                                        description = sb.ToString();


                                        deviceInformation.Add((sensorName, channelParameters, title, description, CellStyle.Default, Alignment.Left, parsedData.DataOrdinal));
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            // Associated channels are external ones, plus State or PulseScaling series whose
            // SensorName is one of the four listed names. Each gets a data-source row holding its
            // sensor port's Source.
            var associatedSniChannels = channelData.Where(x => x.IsExternal ||
            ((x.SensorType == SensorType.State || x.SensorType == SensorType.PulseScaling) &&
            UtilityMethods.IsEqualsToAny(x.SensorName, "DA_AverageEnergy", "DA_Energy", "DA_COST", "DA_PulseScaling")));

            foreach (var associatedSni in associatedSniChannels)
            {
                // The sensor port is looked up from the associated channel, and the row below
                // dereferences it, so every selected channel needs a port on the device.
                ISensorPort sensorPort = device.Properties.SensorPort(associatedSni.AssociatedChannel).Value;
                var associatedSensorClampName = UtilityMethods.GetChannelAsName(device, associatedSni, isUSUnits, true, true, true);

                if (!device.IsMBusLogger())
                {
                    var waterLevelChannel = associatedSni.AssociatedChannel as WaterLevelChannel;
                    if (waterLevelChannel != null)
                    {
                        AddWaterLevelInformation(isUSUnits, deviceInformation, associatedSni, associatedSensorClampName, waterLevelChannel);
                    }
                }
                // The section is the clamp-style name built with the last GetChannelAsName flag
                // set to true, so these rows group apart from the statistics section of the same
                // channel.
                deviceInformation.Add((associatedSensorClampName, _resourceService.GetResourceString(ResourceKey.DataSourceSubSection.ToString()), _resourceService.GetResourceString(ResourceKey.DataSourceSectionKey.ToString()), sensorPort.Source, CellStyle.Default, Alignment.Left, associatedSni.DataOrdinal));
            }

            // RX manager: when deployment snapshots are present, the flat deployment rows
            // are replaced by one sub-section per deployment mission.
            var reportedSensorInfoKey = _resourceService.GetResourceString(ResourceKey.SensorInfo.ToString());
            var statusKey = _resourceService.GetResourceString(ResourceKey.Status.ToString());
            var labelKey = _resourceService.GetResourceString(ResourceKey.Label.ToString());
            var settingLowKey = _resourceService.GetResourceString(ResourceKey.LowAlarmTypeLabel.ToString());
            var settingHighKey = _resourceService.GetResourceString(ResourceKey.HighAlarmTypeLabel.ToString());
            var nameKey = _resourceService.GetResourceString(ResourceKey.TitleName.ToString());
            var sensorHierarchyInfoHeaderLabel = _resourceService.GetResourceString(ResourceKey.TitleDeviceInfo.ToString());
            var sensorsHeader = _resourceService.GetResourceString(ResourceKey.LabelSensors.ToString());
            var timeZoneKey = _resourceService.GetResourceString(ResourceKey.ConfigNameTimeZone.ToString());
            var loggingKey = _resourceService.GetResourceString(ResourceKey.TitleLoggingInterval.ToString());

            // When an RX manager device has snapshots, all device rows with ordinal 0 in the
            // deployment category are dropped and rebuilt per mission. Device-info, calibration
            // and channel rows keep their place.
            if (isRxManager && RxDeploymentSnapshots != null && RxDeploymentSnapshots.Count > 0)
            {
                // Matching uses ordinal 0 and the deployment category text, so reference water
                // level rows and start or stop rows in that category are removed too.
                deviceInformation.RemoveAll(x => x.Item7 == 0 && x.Item2 == deploymentInfoCategory);

                // Local formatter matching GetExactLoggingInterval but trimmed. 3725 gives "1 h 2
                // min 5 s" (labels localized), and days are not shown.
                string FormatLoggingIntervalSeconds(double seconds)
                {
                    var ts = TimeSpan.FromSeconds(seconds);
                    var sb = new System.Text.StringBuilder();
                    if (ts.Hours > 0) sb.Append(ts.Hours + " " + _resourceService.GetResourceString(ResourceKey.LabelHour.ToString()) + " ");
                    if (ts.Minutes > 0) sb.Append(ts.Minutes + " " + _resourceService.GetResourceString(ResourceKey.LabelMinutes.ToString()) + " ");
                    if (ts.Seconds > 0) sb.Append(ts.Seconds + " " + _resourceService.GetResourceString(ResourceKey.LabelSeconds.ToString()) + " ");
                    return sb.ToString().Trim();
                }

                // Adds rows for the sensors of this snapshot whose parent is parentUid. Each key
                // is prefixed with kp, and the optional status, label, interval and alarm rows
                // appear only when set.
                void AddSensorInfo(uint parentUid, string kp, LorraVex.Models.RxOffloader.RxDeploymentSnapshot snap, string subSectionName)
                {
                    foreach (var sensor in snap.Sensors.Where(s => s.ParentModuleUid == parentUid).ToList())
                    {
                        deviceInformation.Add((deviceSection, subSectionName,
                            kp + reportedSensorInfoKey,
                            sensor.ProductCode + ", " + sensor.SerialNumber,
                            CellStyle.Default, Alignment.Left, 0));
                        // Deleted and Missing sensors get an extra status row whose value is the
                        // literal marker "@@missing@@".
                        if (sensor.Status == LorraVex.HoboTalk.ComponentStatus.Deleted ||
                            sensor.Status == LorraVex.HoboTalk.ComponentStatus.Missing)
                        {
                            deviceInformation.Add((deviceSection, subSectionName,
                                kp + statusKey,
                                "@@missing@@",
                                CellStyle.Default, Alignment.Left, 0));
                        }
                        if (!string.IsNullOrEmpty(sensor.Label))
                        {
                            deviceInformation.Add((deviceSection, subSectionName,
                                kp + labelKey, sensor.Label,
                                CellStyle.Default, Alignment.Left, 0));
                        }
                        // A non-positive interval means none was recorded, and that row is
                        // skipped.
                        if (sensor.LoggingIntervalSeconds > 0)
                        {
                            deviceInformation.Add((deviceSection, subSectionName,
                                kp + loggingKey,
                                FormatLoggingIntervalSeconds(sensor.LoggingIntervalSeconds),
                                CellStyle.Default, Alignment.Left, 0));
                        }
                        if (sensor.LowAlarmFormatted != null)
                        {
                            deviceInformation.Add((deviceSection, subSectionName,
                                kp + settingLowKey, sensor.LowAlarmFormatted,
                                CellStyle.Default, Alignment.Left, 0));
                        }
                        if (sensor.HighAlarmFormatted != null)
                        {
                            deviceInformation.Add((deviceSection, subSectionName,
                                kp + settingHighKey, sensor.HighAlarmFormatted,
                                CellStyle.Default, Alignment.Left, 0));
                        }
                    }
                }

                void AddModuleTree(LorraVex.Models.RxOffloader.RxDeploymentModuleInfo module, int depth, LorraVex.Models.RxOffloader.RxDeploymentSnapshot snap, LorraVex.Models.RxOffloader.RxDeploymentSnapshot newerSnap, string subSectionName)
                {
                    // Depth picks the marker strings for the module row, key prefix, sensors
                    // header and sensor key prefix. Depths 2 and deeper share the same markers as
                    // depth 2.
                    var indent = depth switch { 0 => "@@group@@", 1 => "@@group2@@", _ => "@@group3@@" };
                    var prefix = depth switch { 0 => string.Empty, 1 => "@@d1@@:", _ => "@@d2@@:" };
                    var headerKp = depth switch { 0 => "@@group2@@", 1 => "@@group3@@", _ => "@@group3@@" };
                    var sensorsKp = depth switch { 0 => "@@d1@@:", _ => "@@d2@@:" };

                    deviceInformation.Add((deviceSection, subSectionName, module.ModuleName, indent, CellStyle.Default, Alignment.Left, 0));
                    // Model and serial are joined with ", " leaving out empty parts, so only a
                    // serial gives just the serial. The row is skipped when both are empty.
                    if (!string.IsNullOrEmpty(module.ModelNumber) || !string.IsNullOrEmpty(module.SerialNumber))
                    {
                        var info = string.Join(", ", new[] { module.ModelNumber, module.SerialNumber }.Where(s => !string.IsNullOrEmpty(s)));
                        deviceInformation.Add((deviceSection, subSectionName, prefix + nameKey, info, CellStyle.Default, Alignment.Left, 0));
                    }
                    if (module.LoggingIntervalSeconds > 0)
                    {
                        // Only emit "Logging Interval" when it differs from the newer
                        // snapshot's value for the same module.
                        var newer = newerSnap?.Modules.FirstOrDefault(m => m.Uid == module.Uid);
                        if (newer == null || Math.Abs(newer.LoggingIntervalSeconds - module.LoggingIntervalSeconds) > 0.5)
                        {
                            deviceInformation.Add((deviceSection, subSectionName,
                                prefix + loggingKey,
                                FormatLoggingIntervalSeconds(module.LoggingIntervalSeconds),
                                CellStyle.Default, Alignment.Left, 0));
                        }
                    }

                    // The sensors header and its rows are emitted only when this snapshot
                    // or the newer one has a sensor directly under this module.
                    bool hasSensorsThisSnapshot = snap.Sensors.Any(s => s.ParentModuleUid == module.Uid);
                    bool hasSensorsPrevSnapshot = newerSnap?.Sensors.Any(s => s.ParentModuleUid == module.Uid) == true;
                    if (hasSensorsThisSnapshot || hasSensorsPrevSnapshot)
                    {
                        deviceInformation.Add((deviceSection, subSectionName, sensorsHeader, headerKp, CellStyle.Default, Alignment.Left, 0));
                        AddSensorInfo(module.Uid, sensorsKp, snap, subSectionName);
                    }

                    // Recurses into child modules of this snapshot only, one depth deeper. A
                    // module tree must not contain cycles of ParentModuleUid, or the recursion
                    // would not end.
                    foreach (var child in snap.Modules.Where(m => m.ParentModuleUid == module.Uid))
                        AddModuleTree(child, depth + 1, snap, newerSnap, subSectionName);
                }

                // Despite its name, this holds the selected zone's abbreviation at the current
                // local time. It is reused for every mission title and time-zone row.
                var utcNow = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneAbbrivationById(selectedTimeZone, DateTime.Now);
                for (int i = 0; i < RxDeploymentSnapshots.Count; i++)
                {
                    var snap = RxDeploymentSnapshots[i];
                    // RxDeploymentSnapshots is newest-first, so element i-1 is the newer mission
                    // used for the interval and sensor-header comparisons. The first element has
                    // no newer one.
                    var newerSnap = i > 0 ? RxDeploymentSnapshots[i - 1] : null;
                    // Each mission gets its own sub-section named by the category plus its
                    // timestamp and the abbreviation. Without a timestamp the bare category is
                    // used, so several such snapshots would share one sub-section.
                    var subSectionName = snap.Timestamp.HasValue
                        ? $"{deploymentInfoCategory} on {snap.Timestamp.Value:yyyy/MM/dd HH:mm:ss} {utcNow}"
                        : deploymentInfoCategory;

                    // Header row of the mission, with the device-info title as key and a group
                    // marker as value.
                    deviceInformation.Add((deviceSection, subSectionName, sensorHierarchyInfoHeaderLabel, "@@group@@", CellStyle.Default, Alignment.Left, 0));

                    // Device-level rows scoped to this mission's sub-section.
                    deviceInformation.Add((deviceSection, subSectionName, nameKey, logger_name, CellStyle.Default, Alignment.Left, 0));
                    deviceInformation.Add((deviceSection, subSectionName, timeZoneKey, utcNow, CellStyle.Default, Alignment.Left, 0));
                    // The mission-level interval uses the same hour, minute and second formatting
                    // as FormatLoggingIntervalSeconds. It is always shown here, without comparing
                    // to the newer mission.
                    if (snap.LoggingIntervalSeconds > 0)
                    {
                        var loggingTs = TimeSpan.FromSeconds(snap.LoggingIntervalSeconds);
                        var loggingSb = new System.Text.StringBuilder();
                        if (loggingTs.Hours > 0) loggingSb.Append(loggingTs.Hours + " " + _resourceService.GetResourceString(ResourceKey.LabelHour.ToString()) + " ");
                        if (loggingTs.Minutes > 0) loggingSb.Append(loggingTs.Minutes + " " + _resourceService.GetResourceString(ResourceKey.LabelMinutes.ToString()) + " ");
                        if (loggingTs.Seconds > 0) loggingSb.Append(loggingTs.Seconds + " " + _resourceService.GetResourceString(ResourceKey.LabelSeconds.ToString()) + " ");
                        deviceInformation.Add((deviceSection, subSectionName, loggingKey, loggingSb.ToString().Trim(), CellStyle.Default, Alignment.Left, 0));
                    }

                    // Top-level modules are those with ParentModuleUid 0. The ID 0 also stands for
                    // "directly under the device" for sensors below.
                    foreach (var module in snap.Modules.Where(m => m.ParentModuleUid == 0))
                        AddModuleTree(module, 0, snap, newerSnap, subSectionName);

                    // Sensors attached directly to the RX manager, not under any module.
                    if (snap.Sensors.Any(s => s.ParentModuleUid == 0) || (newerSnap?.Sensors.Any(s => s.ParentModuleUid == 0) == true))
                    {
                        deviceInformation.Add((deviceSection, subSectionName, sensorsHeader, "@@group@@", CellStyle.Default, Alignment.Left, 0));
                        AddSensorInfo(0, "", snap, subSectionName);
                    }
                }
            }    

            return deviceInformation;
        }

        /// <summary>
        /// Adds the reference water level and water density rows for one channel, tagged with the
        /// channel's DataOrdinal under the channel-parameters category.
        /// </summary>
        private void AddWaterLevelInformation(bool isUSUnits, List<(string, string, string, string, CellStyle, Alignment, int)> list, IParsedChannel channel, string section, WaterLevelChannel wLChannel)
        {
            list.Add((section, channelParameters, _resourceService.GetResourceString(ResourceKey.TitleReferenceWaterLevel.ToString()),
                UtilityMethods.GetMeasurementDisplayValue(wLChannel.Unit, wLChannel.ReferenceWaterLevel, isUSUnits, true), CellStyle.Default, Alignment.Left, channel.DataOrdinal));

            string waterType = null;
            bool isAdjustedForTemp = false;
            var density = wLChannel.WaterDensity;
            // Density is matched by exact float equality against four stored values, and any other
            // density leaves waterType null. For example, 1000f gives the fresh-water label and
            // 1025.005f the salt-water label.
            if (density == 0f)
            {
                waterType = _resourceService.GetResourceString(ResourceKey.LabelFreshWaterAdjustedForTemp.ToString());
                isAdjustedForTemp = true;
            }
            else if (density == 1000f)
            {
                waterType = _resourceService.GetResourceString(ResourceKey.LabelFreshWater.ToString());
            }
            else if (density == 1025.005f)
            {
                waterType = _resourceService.GetResourceString(ResourceKey.LabelSaltWater.ToString());
            }
            else if (density == 1009.996f)
            {
                waterType = _resourceService.GetResourceString(ResourceKey.LabelBrackishWater.ToString());
            }

            // The temperature-adjusted case shows only its label. All others append the formatted
            // density, so an unmatched density shows as a leading space and the value.
            list.Add((section, channelParameters, _resourceService.GetResourceString(ResourceKey.TitleWaterDensity.ToString()),
                isAdjustedForTemp ? waterType : waterType + " " + UtilityMethods.GetMeasurementDisplayValue(Units.WaterDensity, wLChannel.WaterDensity, isUSUnits, true),
                CellStyle.Default, Alignment.Left, channel.DataOrdinal));
        }

        /// <summary>
        /// Converts with unit.ToUS when US units are requested and formats with the unit's
        /// DisplayPattern. For example, a temperature in US units shows the converted value
        /// followed by the US unit string.
        /// </summary>
        private string GetDisplayValue(IUnit unit, double value, bool isUSUnits)
        {
            value = isUSUnits ? unit.ToUS(value) : value;
            string unitString = isUSUnits ? unit.USUnit : unit.SIUnit;
            var newVal = DeviceSensors.FormatReading(value, unit.DisplayPattern) + " " + unitString;
            return newVal;
        }

        /// <summary>
        /// Adds the soil type row and, unless the type is apparent dielectric permittivity, the
        /// percent-field-capacity switch and the field capacity value.
        /// </summary>
        private void AddSoilMoistureInfo(IDevice device, List<(string, string, string, string, CellStyle, Alignment, int)> list)
        {
            string name = string.Empty;
            switch (device.Properties.SoilType.Value)
            {
                case SoilType.Mineral:
                    name = _resourceService.GetResourceString(ResourceKey.ConfigOptionSoilTypeMineral.ToString());
                    break;
                case SoilType.Soilless:
                    name = _resourceService.GetResourceString(ResourceKey.ConfigOptionSoilTypeSoilLess.ToString());
                    break;
                case SoilType.ApparentDielectricPermittivity:
                    name = _resourceService.GetResourceString(ResourceKey.ConfigOptionSoilTypeDEPermittivity.ToString());
                    break;
            }

            list.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.ConfigNameSoilType.ToString()), name, CellStyle.Default,Alignment.Left,0));
            // Field capacity uses "##.00", so 35.5 prints as "35.50" and 0.5 as ".50".
            if (device.Properties.SoilType.Value != SoilType.ApparentDielectricPermittivity)
            {
                list.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.ConfigNameFieldCapacityEnabled.ToString())
                  , device.Properties.IsPercentFieldCapacityEnabled.Value
                  ? _resourceService.GetResourceString(ResourceKey.LabelOn.ToString())
                  : _resourceService.GetResourceString(ResourceKey.LabelOff.ToString()), CellStyle.Default, Alignment.Left, 0));

                list.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.FieldCapacityLabel.ToString()), device.Properties.FieldCapacity.Value.ToString("##.00"), CellStyle.Default, Alignment.Left, 0));
            }
        }

        /// <summary>
        /// Runs the three optional calibration writers in a fixed order. Each writes nothing when
        /// its property is unset.
        /// </summary>
        private void AddCalibrationInformation(string calibrationInfo, List<(string, string, string, string, CellStyle, Alignment, int)> list, string selectedTimeZone, bool isUSUnit)
        {
            AddPHCalibrationInformation(calibrationInfo, list, selectedTimeZone);
            AddRefWaterLevelInformation(list, selectedTimeZone);
            AddU26DoCalibrationInformation(list);
        }

        /// <summary>
        /// One block per stored pH calibration, numbered "#1", "#2" and so on, in section
        /// calibrationInfo with ordinal 999.
        /// </summary>
        private void AddPHCalibrationInformation(string calibrationInfo, List<(string, string, string, string, CellStyle, Alignment, int)> list, string selectedTimeZone)
        {
            if (PHCalibrations != null)
            {
                for (var i = 0; i < PHCalibrations.Count; i++)
                {
                    var p = PHCalibrations[i];
                    // Slope is shown as a percent by multiplying by 100, for example 0.98 as "98
                    // %". Offset is printed raw with "mV".
                    list.Add((calibrationInfo, $"{_resourceService.GetResourceString(ResourceKey.TitleCalibration.ToString())}#{i + 1}",
                        _resourceService.GetResourceString(ResourceKey.TextSlope.ToString()) ?? "", $"{p.Slope * 100} %", CellStyle.Default,Alignment.Left,999));

                    list.Add((calibrationInfo, $"{_resourceService.GetResourceString(ResourceKey.TitleCalibration.ToString())}#{i + 1}", _resourceService.GetResourceString(ResourceKey.TextOffset.ToString()) ?? "", $"{p.Offset} mV", CellStyle.Default, Alignment.Left,999));

                    // Each buffer becomes one calibration-point row built from its mV, Temp and pH
                    // values.
                    foreach (var b in p.Buffers)
                        list.Add((calibrationInfo, $"{_resourceService.GetResourceString(ResourceKey.TitleCalibration.ToString())}#{i + 1}", _resourceService.GetResourceString(ResourceKey.TitleCalibrationPoint.ToString()), $"{b.MV} {b.Temp} pH @{b.pH}", CellStyle.Default,Alignment.Left,999));
                    // The stored date is seconds from the reference used by
                    // DateForIntervalSinceIOSReference. It is cast to uint and then converted to
                    // the selected zone.
                    var calTime  = UtilityMethods.DateForIntervalSinceIOSReference((uint) p.Date);
                    list.Add((calibrationInfo, $"{_resourceService.GetResourceString(ResourceKey.TitleCalibration.ToString())}#{i + 1}", _resourceService.GetResourceString(ResourceKey.TitleDate.ToString()), ConvertToSelectedTimeZone(calTime.ToString(), selectedTimeZone) ?? "", CellStyle.Default,Alignment.Left,999));
                }
            }
        }

        /// <summary>
        /// Writes the three reference water level rows into the deployment category only when
        /// RefWaterLevel has a value. Null strings become empty.
        /// </summary>
        private void AddRefWaterLevelInformation(List<(string, string, string, string, CellStyle, Alignment, int)> list, string selectedTimeZone)
        {
            if (RefWaterLevel.HasValue)
            {
                list.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleReferenceWaterLevel.ToString()),
                    RefWaterLevel.Value.Item1 ?? "", CellStyle.Default, Alignment.Left,0));
                // The calibration DateTime goes through ToString and DateTime.Parse in the current
                // culture, then is treated as UTC by ConvertToSelectedTimeZone.
                list.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleReferenceTime.ToString()),
                    ConvertToSelectedTimeZone(RefWaterLevel.Value.Item3.ToString(), selectedTimeZone) ?? "", CellStyle.Default, Alignment.Left, 0));
                list.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleWaterDensity.ToString()), RefWaterLevel.Value.Item2 ?? "", CellStyle.Default,Alignment.Left,0));
            }
        }

        /// <summary>
        /// U26 DO rows go in the device section under a calibration sub-section. Gain and offset
        /// use three decimals, for example 1 as "1.000", and the date string is copied as is.
        /// </summary>
        private void AddU26DoCalibrationInformation(List<(string, string, string, string, CellStyle, Alignment, int)> list)
        {
            if (U26DOCalibration.HasValue)
            {
                list.Add((deviceSection, calibrationSection, _resourceService.GetResourceString(ResourceKey.CalibrationLastCompletedOnLabel.ToString()), U26DOCalibration.Value.Item3, CellStyle.Default,Alignment.Left,0));
                list.Add((deviceSection, calibrationSection, _resourceService.GetResourceString(ResourceKey.GainAdjustmentLabel.ToString()), U26DOCalibration.Value.Item1.ToString("0.000"), CellStyle.Default,Alignment.Left,0));
                list.Add((deviceSection, calibrationSection, _resourceService.GetResourceString(ResourceKey.OffsetAdjustmentLabel.ToString()), U26DOCalibration.Value.Item2.ToString("0.000"), CellStyle.Default,Alignment.Left,0));
            }
        }
        /// <summary>
        /// Parses a date string, treats it as UTC and converts it to targetTimeZone. It returns
        /// "yyyy/MM/dd HH:mm:ss" plus the zone abbreviation, or just the date followed by a
        /// trailing space when isDateOnlyFormat is true.
        /// </summary>
        private string ConvertToSelectedTimeZone(string dateTime, string targetTimeZone, bool isDateOnlyFormat = false)
        {
            // Parsing happens before the zone check, so an unparsable string throws even when no
            // zone is selected. An empty zone returns an empty string.
            var dt = DateTime.Parse(dateTime);
            if (string.IsNullOrEmpty(targetTimeZone)) return string.Empty;
            dt = UtilityMethods.ConvertFromUTCDateToPreferredTimeZone(dt, targetTimeZone);
            var timeAbbr = isDateOnlyFormat ? string.Empty : NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneAbbrivationById(targetTimeZone, dt);
            return dt.ToString(isDateOnlyFormat ? "yyyy/MM/dd" : DATE_TIME_FORMAT) + " " + timeAbbr;
        }

        /// <summary>
        /// Adds the sample count, statistics, optional state statistics and first and last sample
        /// times for one series, then a blank row. A null series adds nothing, and a series without
        /// readings gets only the blank row.
        /// </summary>
        private void AddSeriesStatistics(IParsedChannel channelData, string section, string seriesStatisticsCategory,
            List<(string, string, string, string, CellStyle, Alignment, int)> list,
            string selectedTimeZone,
            IDevice device)
        {
            if (channelData == null)
                return;

            // Readings are enumerated several times below, so the collection must not change while
            // the report is built.
            if (channelData.Readings.Any())
            {
                var timeZoneService = NorsaFen.Current.GetInstance<ITimeZoneService>();
                // Each of the first and last sample times gets its own zone abbreviation, so a
                // series spanning a daylight-saving change shows two different abbreviations.
                var firstReadingAbbr = timeZoneService.GetTimeZoneAbbrivationById(selectedTimeZone, channelData.Readings?.FirstOrDefault()?.Time);
                var lastReadingAbbr = timeZoneService.GetTimeZoneAbbrivationById(selectedTimeZone, channelData.Readings?.LastOrDefault()?.Time);
                list.Add((section, seriesStatisticsCategory, _resourceService.GetResourceString(ResourceKey.TitleSamples.ToString()), channelData.Readings.Count.ToString(), CellStyle.Default,Alignment.Left,channelData.DataOrdinal));

                // Max, min, average and standard deviation are skipped only for UX90 State or
                // Event channels. Any other channel, UX90 or not, gets all four.
                if (!(channelData.AssociatedChannel is UX90Channel UX90ChannelData) || !UtilityMethods.IsEqualsToAny(UX90ChannelData.UX90ChannelType, UX90ChannelType.State, UX90ChannelType.Event))
                {
                    list.Add((section, seriesStatisticsCategory, _resourceService.GetResourceString(ResourceKey.TitleMax.ToString()), GetSeriesValueToDisplay(channelData.Readings.Max(c => c.Value), channelData.DerivedPlotChannelType),  CellStyle.Default,Alignment.Left,channelData.DataOrdinal));
                    list.Add((section, seriesStatisticsCategory, _resourceService.GetResourceString(ResourceKey.TitleMin.ToString()), GetSeriesValueToDisplay(channelData.Readings.Min(c => c.Value), channelData.DerivedPlotChannelType),  CellStyle.Default,Alignment.Left,channelData.DataOrdinal));
                    list.Add((section, seriesStatisticsCategory, _resourceService.GetResourceString(ResourceKey.TitleAvg.ToString()), GetSeriesValueToDisplay(channelData.Readings.Average(c => c.Value), channelData.DerivedPlotChannelType),  CellStyle.Default,Alignment.Left,channelData.DataOrdinal));
                    // Non-UX90 channels format the deviation as a duration when their derived type
                    // is a time type. UX90 channels pass stdDev true, so their deviation always
                    // prints as a plain number.
                    if (!(channelData.AssociatedChannel is UX90Channel))
                        list.Add((section, seriesStatisticsCategory, _resourceService.GetResourceString(ResourceKey.TitleStdDev.ToString()), GetSeriesValueToDisplay(UtilityMethods.CalculateStandardDeviation(channelData.Readings.Select(c => c.Value).ToList()), channelData.DerivedPlotChannelType), CellStyle.Default,Alignment.Left,channelData.DataOrdinal));
                    else
                        list.Add((section, seriesStatisticsCategory, _resourceService.GetResourceString(ResourceKey.TitleStdDev.ToString()), GetSeriesValueToDisplay(UtilityMethods.CalculateStandardDeviation(channelData.Readings.Select(c => c.Value).ToList()), channelData.DerivedPlotChannelType, true),  CellStyle.Default,Alignment.Left,channelData.DataOrdinal));
                }

                // UX90 State channels add time, percent and transition counts for both states,
                // computed by GetSeriesValueToDisplayForState from consecutive readings.
                if (channelData.AssociatedChannel is UX90Channel stateChannel &&
                    stateChannel.UX90ChannelType == UX90ChannelType.State)
                {
                    var stateStats = GetSeriesValueToDisplayForState(channelData.Readings);
                    bool is_UX90_006_Model = UtilityMethods.IsEqualsToAny(device.Properties.ModelNumber.Value,
                        (short)4099, (short)4131);

                    // For model numbers 4099 and 4131, derived channels are labelled by channel
                    // name plus the localized true or false word. All other cases keep the
                    // channel's closed or open name.
                    string GetLabel(string defaultLabel, string trueOrFalseKey)
                    {
                        if (!is_UX90_006_Model || !channelData.IsDerived)
                            return defaultLabel;
                        return channelData.ChannelName + " (" + _resourceService.GetResourceString(trueOrFalseKey) + ")";
                    }

                    var closedLabel = GetLabel(stateChannel.ChannelClosedName, ResourceKey.TrueLabel.ToString());
                    var openLabel = GetLabel(stateChannel.ChannelOpenName, ResourceKey.FalseLabel.ToString());

                    // Closed pairs with the reading value 1 figures (Item1, Item3, Item5) and open
                    // with the value 0 figures, giving six rows in the order total time, percent
                    // time and transitions.
                    var labels = new[]
                    {
                        (ResourceKey.TotalTime, closedLabel, stateStats.Item1),
                        (ResourceKey.TotalTime, openLabel, stateStats.Item2),
                        (ResourceKey.PercentTime, closedLabel, stateStats.Item3.ToString()),
                        (ResourceKey.PercentTime, openLabel, stateStats.Item4.ToString()),
                        (ResourceKey.NumberOfTransitionsTo, closedLabel, stateStats.Item5.ToString()),
                        (ResourceKey.NumberOfTransitionsTo, openLabel, stateStats.Item6.ToString())
                    };

                    foreach (var (resourceKey, label, value) in labels)
                    {
                        list.Add((section, seriesStatisticsCategory, _resourceService.GetResourceString(resourceKey.ToString()) + " " + label, value, CellStyle.Default, Alignment.Left, channelData.DataOrdinal));
                    }
                }

                // Sample times are formatted as stored and are not converted to the selected zone.
                // Only the abbreviation is looked up for the selected zone.
                list.Add((section, seriesStatisticsCategory, _resourceService.GetResourceString(ResourceKey.TitleFirstSampleTime.ToString()),   channelData.Readings.FirstOrDefault()?.Time.ToString(DATE_TIME_FORMAT) + " " + firstReadingAbbr,  CellStyle.Default,Alignment.Left,channelData.DataOrdinal));
                list.Add((section, seriesStatisticsCategory, _resourceService.GetResourceString(ResourceKey.TitleLastSampleTime.ToString()), channelData.Readings.LastOrDefault()?.Time.ToString(DATE_TIME_FORMAT) + " " + lastReadingAbbr,  CellStyle.Default,Alignment.Left,channelData.DataOrdinal));
            }
            // The blank row separates this series' block from the next section.
            AddEmptyRow(list);
        }

        /// <summary>
        /// Treats reading value 1 as on and any other value as off. It sums durations between
        /// consecutive readings and counts 0→1 and 1→0 transitions, returning formatted on and off
        /// times, rounded percentages and both counts.
        /// </summary>
        private (string, string, double, double, int, int) GetSeriesValueToDisplayForState(ObservableCollection<IReading> readings)
        {
            string FormatDuration(TimeSpan ts) =>
                 $"{ts.Hours} {_resourceService.GetResourceString(ResourceKey.LabelHour.ToString())} " +
                 $"{ts.Minutes} {_resourceService.GetResourceString(ResourceKey.LabelMinutes.ToString())} " +
                 $"{ts.Seconds} {_resourceService.GetResourceString(ResourceKey.LabelSeconds.ToString())}";

            // With fewer than two readings there is no interval, so both durations are formatted
            // zero and all numbers are 0.
            if (readings == null || readings.Count < 2)
            {
                var zero = FormatDuration(TimeSpan.Zero);
                return (zero, zero, 0, 0, 0, 0);
            }

            TimeSpan onDuration = TimeSpan.Zero, offDuration = TimeSpan.Zero;
            int toOnCount = 0, toOffCount = 0;

            // Each interval is credited to the state of its starting reading, and the last reading
            // adds no time. For example, readings 0@0s, 1@10s, 0@40s give 30 s on, 10 s off,
            // 75%/25%, one change to on and one change to off.
            for (int i = 0; i < readings.Count - 1; i++)
            {
                var current = readings[i];
                var next = readings[i + 1];
                var interval = next.Time - current.Time;

                // Values are compared exactly. A value such as 2 counts as off time but takes part
                // in no transition.
                if (current.Value == 1)
                    onDuration += interval;
                else
                    offDuration += interval;

                if (current.Value == 0 && next.Value == 1)
                    toOnCount++;
                else if (current.Value == 1 && next.Value == 0)
                    toOffCount++;
            }

            var totalTime = onDuration + offDuration;
            // Percentages are rounded to two decimals and guarded against a zero total. When all
            // readings share one timestamp, both are 0.
            double onPercent = totalTime.TotalSeconds > 0 ? Math.Round(onDuration.TotalSeconds / totalTime.TotalSeconds * 100, 2) : 0;
            double offPercent = totalTime.TotalSeconds > 0 ? Math.Round(offDuration.TotalSeconds / totalTime.TotalSeconds * 100, 2) : 0;

            return (
                FormatDuration(onDuration),
                FormatDuration(offDuration),
                onPercent,
                offPercent,
                toOnCount,
                toOffCount
            );
        }

        /// <summary>
        /// Formats a statistic. Time-open and time-closed series show hours, minutes and seconds
        /// plus rounded milliseconds unless stdDev is set, and everything else uses "##.00".
        /// </summary>
        private string GetSeriesValueToDisplay(double val, DerivedPlotChannelType channelType, bool stdDev = false)
        {
            if (UtilityMethods.IsEqualsToAny(channelType,DerivedPlotChannelType.TimeOpen, DerivedPlotChannelType.TimeClosed) && !stdDev)
            {
                var ts = TimeSpan.FromSeconds(val);
                
                var valToReturn = $"{ts.Hours} {_resourceService.GetResourceString(ResourceKey.LabelHour.ToString())} {ts.Minutes} {_resourceService.GetResourceString(ResourceKey.LabelMinutes.ToString())} {ts.Seconds} {_resourceService.GetResourceString(ResourceKey.LabelSeconds.ToString())} ";
                // Milliseconds are rounded to the nearest hundred. For example, 3725.46 s gives "1
                // h 2 min 5 s" and 460 ms rounds to 500, so "500 ms" is appended. Days are not
                // shown.
                var miliseconds = (int)(Math.Round(ts.Milliseconds / 100.0) * 100);
                if (miliseconds > 0)
                {
                    valToReturn = valToReturn + $"{miliseconds} {_resourceService.GetResourceString(ResourceKey.LabelMiliSeconds.ToString())}";
                }
                return valToReturn;
            }
            else
            {
                // "##.00" forces two decimals but no leading zero, so 12.3456 gives "12.35" and
                // 0.5 gives ".50".
                return val.ToString("##.00");
            }
        }
         
        /// <summary>
        /// Adds the alarm block and then the burst block for one sensor, each preceded by a blank
        /// row and skipped when its settings object is null. Values are in the chosen units or
        /// shown as "not configured" when that limit is disabled.
        /// </summary>
        private void AddAlarmSettings(string section, string subSection, List<(string, string, string, string, CellStyle, Alignment, int)> list, IDevice device, IChannel channel,
            IParsedChannel parsedChannel, Sensor item, int alarmDuration, bool isUSUnits)
        {
            // Local converters take the raw limit in SI and convert through the channel's unit
            // when US units are chosen.
            double GetHighAlarmValue(Sensor sensor)
            {
                return isUSUnits ? channel.Unit.ToUS(sensor.alarms.high_alarm_value) : sensor.alarms.high_alarm_value;
            }

            double GetLowAlarmValue(Sensor sensor)
            {
                return isUSUnits ? channel.Unit.ToUS(sensor.alarms.low_alarm_value) : sensor.alarms.low_alarm_value;
            }

            double GetHighBurstValue(Sensor sensor)
            {
                return isUSUnits ? channel.Unit.ToUS(sensor.burst.burst_high_limit) : sensor.burst.burst_high_limit;
            }

            double GetLowBurstValue(Sensor sensor)
            {
                return isUSUnits ? channel.Unit.ToUS(sensor.burst.burst_low_limit) : sensor.burst.burst_low_limit;
            }


            // Formats a water level limit together with its equivalent pressure, using the SID 46
            // precision. It uses the device's reference level, water density and calculated
            // reference level.
            string GetDiffPressureValue(double waterLevel)
            {
                var precision = UtilityMethods.GetPrecisionStringFormat(SensorSpec.SensorSpecs.FirstOrDefault(s => s.SID == 46).SIPrecision);

                var unitString = isUSUnits ? Units.Pressure.USUnit : Units.Pressure.SIUnit;
                var waterLevelUnitString = isUSUnits ? Units.WaterDepth.USUnit : Units.WaterDepth.SIUnit;
                var waterLevelValue = isUSUnits ? Units.WaterDepth.ToUS(waterLevel) : waterLevel;

                // The pressure comes from the delta to the reference level. It is converted with
                // ToSI when SI units are chosen and left as is for US units, the reverse of the
                // level conversion above it.
                var pressureAlarmValue = LoggerUtilities.PressureAlarmValue(LoggerUtilities.WaterLevelAlarmDeltaValue(waterLevel, device.Properties.ReferenceWaterLevel.Value), device.Properties.WaterDensity.Value, device.Properties.CalculatedReferenceWaterLevel.Value);
                pressureAlarmValue = isUSUnits ? pressureAlarmValue : Units.Pressure.ToSI(pressureAlarmValue);

                var newLevel = $"{DeviceSensors.FormatReading(waterLevelValue, precision)}{waterLevelUnitString} " +
                    $"({DeviceSensors.FormatReading(pressureAlarmValue, precision)}{unitString})";

                return newLevel;

            }
            // These two strings are shared by the alarm and burst blocks. Each block overwrites
            // both before writing its rows.
            var highAlartmVal = "";
            var lowAlarmValue = "";
            if (item.alarms != null)
            {
                AddEmptyRow(list);
                // Sensor ID 42 on MX2001 devices shows water level with pressure. Other sensors
                // format a number with "##.00".
                if (item.sid == 42 && UtilityMethods.IsMX2001(device.Properties.ModelNumber.Value))
                {
                    lowAlarmValue = GetDiffPressureValue(item.alarms.low_alarm_value);
                    highAlartmVal = GetDiffPressureValue(item.alarms.high_alarm_value);
                }
                else
                {
                    // Temperature limits go through GetPrecisionValue and ConvertToUsPrecision
                    // instead of the channel unit conversion. Every other measurement type uses
                    // the channel's unit.
                    highAlartmVal = item.measurement_type == "Temperature" ?
                        GetPrecisionValue(item.alarms.high_alarm_value, isUSUnits).ToString("##.00")
                        : GetHighAlarmValue(item).ToString("##.00");

                    lowAlarmValue = item.measurement_type == "Temperature" ?
                        GetPrecisionValue(item.alarms.low_alarm_value, isUSUnits).ToString("##.00")
                        : GetLowAlarmValue(item).ToString("##.00");
                }

                // Disabled limits still get a row, whose value is the "not configured" text.
                list.Add((section, subSection, _resourceService.GetResourceString(ResourceKey.TitleHighAlarmValue.ToString()), item.alarms.high_alarm_enabled ? highAlartmVal : _resourceService.GetResourceString(ResourceKey.TextNotConfigured.ToString()), CellStyle.Default,Alignment.Left,parsedChannel.DataOrdinal));
                list.Add((section, subSection, _resourceService.GetResourceString(ResourceKey.TitleLowAlarmValue.ToString()), item.alarms.low_alarm_enabled ? lowAlarmValue : _resourceService.GetResourceString(ResourceKey.TextNotConfigured.ToString()), CellStyle.Default,Alignment.Left,parsedChannel.DataOrdinal));
                if (item.alarms.high_alarm_enabled || item.alarms.low_alarm_enabled)
                {
                    list.Add((section, subSection, _resourceService.GetResourceString(ResourceKey.TitleAlarmDuration.ToString()), GetLoggingOrSamplingInterval(alarmDuration), CellStyle.Default,Alignment.Left,parsedChannel.DataOrdinal));
                    // Duration and alarm-mode rows appear only when at least one limit is enabled.
                    // trip_action is compared case-insensitively through ToUpper, so "cumulative"
                    // selects the cumulative label and anything else selects consecutive.
                    var alarmModeString = item.alarms.trip_action.ToUpper() == "CUMULATIVE"? ResourceKey.PDFCumulativeLabel.ToString() :ResourceKey.PDFConsecutiveLabel.ToString() ;
                    list.Add((section, subSection, _resourceService.GetResourceString(ResourceKey.TitleSensorAlarmMode.ToString()),
                        _resourceService.GetResourceString(alarmModeString), CellStyle.Default,Alignment.Left,parsedChannel.DataOrdinal));
                }
            }
            // The burst block repeats the alarm layout for burst_high_limit and burst_low_limit,
            // without duration or mode rows.
            if (item.burst != null)
            {
                AddEmptyRow(list);
                if (item.sid == 42 && UtilityMethods.IsMX2001(device.Properties.ModelNumber.Value))
                {
                    lowAlarmValue = GetDiffPressureValue(item.burst.burst_low_limit);
                    highAlartmVal = GetDiffPressureValue(item.burst.burst_high_limit);
                }
                else
                {
                    highAlartmVal = item.measurement_type == "Temperature" ?
                       GetPrecisionValue(item.burst.burst_high_limit, isUSUnits).ToString("##.00")
                       : GetHighBurstValue(item).ToString("##.00");

                    lowAlarmValue = item.measurement_type == "Temperature" ?
                        GetPrecisionValue(item.burst.burst_low_limit, isUSUnits).ToString("##.00")
                        : GetLowBurstValue(item).ToString("##.00");
                }
                list.Add((section, subSection, 
                    _resourceService.GetResourceString(ResourceKey.TitleHighBurstValue.ToString()), 
                    item.burst.burst_high_enabled ? highAlartmVal : _resourceService.GetResourceString(ResourceKey.TextNotConfigured.ToString()), CellStyle.Default,
                    Alignment.Left, parsedChannel.DataOrdinal));
                list.Add((section, subSection,
                    _resourceService.GetResourceString(ResourceKey.TitleLowBurstValue.ToString()), 
                    item.burst.burst_low_enabled ? lowAlarmValue : _resourceService.GetResourceString(ResourceKey.TextNotConfigured.ToString()), CellStyle.Default,
                    Alignment.Left, parsedChannel.DataOrdinal));
            }
        }

        /// <summary>
        /// SI values pass through unchanged. US values go through
        /// UtilityMethods.ConvertToUsPrecision.
        /// </summary>
        private double GetPrecisionValue(double precision, bool isUSUnits)
        {
            if (!isUSUnits)
                return precision;
            return UtilityMethods.ConvertToUsPrecision(precision);
        }

        /// <summary>
        /// Blank separator row with all text empty and ordinal 0, so the RX snapshot cleanup leaves
        /// it in place because its category is empty.
        /// </summary>
        private void AddEmptyRow(List<(string, string, string, string, CellStyle, Alignment, int)> list)
        {
            list.Add((string.Empty, string.Empty, string.Empty, string.Empty, CellStyle.Default,Alignment.Left,0));
        }

        /// <summary>
        /// Maps MaintainVisualAlarm 0, 1 and 2 to in-limits, alarm button pressed and logger
        /// reconfigured labels. Other values still add the row with an empty value.
        /// </summary>
        private void MaintainVisualAlarms(string deploymentInfoCategory,
            List<(string, string, string, string, CellStyle, Alignment, int)> list)
        {
            string key = string.Empty;
            switch (MaintainVisualAlarm)
            {
                case 0:
                    key = _resourceService.GetResourceString(ResourceKey.TitleSensorsInLimits.ToString());
                    break;
                case 1:
                    key = _resourceService.GetResourceString(ResourceKey.TitleAlarmButtonPressed.ToString());
                    break;
                case 2:
                    key = _resourceService.GetResourceString(ResourceKey.TitleLoggerReconfigured.ToString());
                    break;
            }
            list.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleMaintainVisualAlarmsUntil.ToString()), key, CellStyle.Default,Alignment.Left,0));
        }

        /// <summary>
        /// Describes logging_settings.logging_mode in one row. Statistics modes list each enabled
        /// statistic and end with the sampling interval in seconds, and an unknown mode yields an
        /// empty value.
        /// </summary>
        private void AddLoggingModeInformation(string deploymentInfoCategory, List<(string, string, string, string, CellStyle, Alignment, int)> list)
        {
            var sb = new System.Text.StringBuilder();
            switch (logging_settings.logging_mode)
            {
                case "CURRENT_AND_STATS":
                    {
                        sb.Append(_resourceService.GetResourceString(ResourceKey.TitleFixedNormal.ToString()) + ", ");
                        if (logging_settings.is_log_max)
                        {
                            sb.Append(_resourceService.GetResourceString(ResourceKey.TitleMaximum.ToString()) + ", ");
                        }
                        if (logging_settings.is_log_min)
                        {
                            sb.Append(_resourceService.GetResourceString(ResourceKey.TitleMinimum.ToString()) + ", ");
                        }
                        if (logging_settings.is_log_avg)
                        {
                            sb.Append(_resourceService.GetResourceString(ResourceKey.TitleAverage.ToString()) + ", ");
                        }
                        if (logging_settings.is_log_std_dev)
                        {
                            sb.Append(_resourceService.GetResourceString(ResourceKey.TitleStandardDeviation.ToString()) + ", ");
                        }
                        // Always ends the statistics list with the interval, for example "Fixed
                        // normal, Maximum, Average, 5 second" (localized).
                        sb.Append($"{logging_settings.sampling_interval} {_resourceService.GetResourceString(ResourceKey.Titlesecond.ToString())}");
                        break;
                    }
                case "CURRENT_ONLY":
                    {
                        sb.Append($"{_resourceService.GetResourceString(ResourceKey.TitleFixedNormal.ToString())}");
                        break;
                    }
                case "CURRENT_AND_BURST":
                    {
                        sb.Append($"{_resourceService.GetResourceString(ResourceKey.TitleBurstLoggingMode.ToString())}");
                        break;
                    }
                case "STATS_ONLY":
                    {
                        sb.Append($"{_resourceService.GetResourceString(ResourceKey.TitleStatsOnly.ToString())} - ");
                        if (logging_settings.is_log_max)
                        {
                            sb.Append(_resourceService.GetResourceString(ResourceKey.TitleMaximum.ToString()) + ", ");
                        }
                        if (logging_settings.is_log_min)
                        {
                            sb.Append(_resourceService.GetResourceString(ResourceKey.TitleMinimum.ToString()) + ", ");
                        }
                        if (logging_settings.is_log_avg)
                        {
                            sb.Append(_resourceService.GetResourceString(ResourceKey.TitleAverage.ToString()) + ", ");
                        }
                        if (logging_settings.is_log_std_dev)
                        {
                            sb.Append(_resourceService.GetResourceString(ResourceKey.TitleStandardDeviation.ToString()) + ", ");
                        }
                        sb.Append($"{logging_settings.sampling_interval} {_resourceService.GetResourceString(ResourceKey.Titlesecond.ToString())}");

                        break;
                    }
                // Unknown modes fall through, and the row is still added with an empty value.
                default:
                    break;
            }
            list.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleLoggingMode.ToString()), sb.ToString(), CellStyle.Default,Alignment.Left,0 ));
        }

        /// <summary>
        /// Combines button pause and button restart into one row. With neither set, the "none
        /// selected" label is used.
        /// </summary>
        private void AddPauseLoggingInformation(string deploymentInfoCategory, List<(string, string, string, string, CellStyle, Alignment, int)> list)
        {
            var sb = new System.Text.StringBuilder();
            if (stop_settings.allow_stop_with_button)
            {
                sb.Append(_resourceService.GetResourceString(ResourceKey.TitlePauseOnButtonPush.ToString()) + " ");
            }
            if (AllowRestart)
            {
                sb.Append(_resourceService.GetResourceString(ResourceKey.TitleAllowButtonRestart.ToString()) + " ");
            }
            if (sb.Length == 0)
            {
                sb.Append(_resourceService.GetResourceString(ResourceKey.LabelNoneSelected.ToString()));
            }
            list.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitlePauseOptions.ToString()), sb.ToString(), CellStyle.Default,Alignment.Left,0));
        }

        /// <summary>
        /// Builds the stop condition text. It starts from the memory-full behaviour based on
        /// wrap_enabled, which elapsed-time and date options replace. Button stop is appended only
        /// for models without the pause option.
        /// </summary>
        private void AddStopLoggingInformation(string deploymentInfoCategory,
            List<(string, string, string, string, CellStyle, Alignment, int)> list,
            string selectedTimeZone,
            IDevice device)
        {
            var sb = new System.Text.StringBuilder();
            // This wrap-based text stays only when stop_logging_option is neither
            // AFTER_ELAPSED_TIME nor ON_DATE_TIME.
            if (stop_settings.wrap_enabled)
            {
                sb.Append(_resourceService.GetResourceString(ResourceKey.TitleNeverWrapWhenFull.ToString()) + " ");
            }
            else
            {
                sb.Append(_resourceService.GetResourceString(ResourceKey.TitleWhenMemoryFills.ToString()) + " ");
            }
            // Both options clear the memory text first. For example, AFTER_ELAPSED_TIME with 3600
            // seconds gives "After 0 h 1 min..." style text through GetLoggingOrSamplingInterval,
            // and a date is converted to the selected zone.
            switch (stop_settings.stop_logging_option)
            {
                case "AFTER_ELAPSED_TIME":
                    sb.Clear();
                    sb.Append($"{_resourceService.GetResourceString(ResourceKey.TitleAfter.ToString())} {GetLoggingOrSamplingInterval(stop_settings.stop_after_seconds)}");
                    break;
                case "ON_DATE_TIME":
                    sb.Clear();
                    sb.Append($"{_resourceService.GetResourceString(ResourceKey.TitleOnDateTime.ToString())} {ConvertToSelectedTimeZone(stop_settings.stop_date, selectedTimeZone)}");
                    break;
                default:
                    break;
            }
            // On models that show pause options, the button setting appears in the pause row
            // instead. This avoids repeating it here.
            if (!UtilityMethods.IsPauseOptionVisible(device.Properties.ModelNumber.Value) && stop_settings.allow_stop_with_button)
            {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append(_resourceService.GetResourceString(ResourceKey.ConfigOptionStopOnButtonPush.ToString()) + " ");
            }
            list.Add((deviceSection, deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleStopLogging.ToString()), sb.ToString(), CellStyle.Default,Alignment.Left,0));
        }

        /// <summary>
        /// Adds the start logging row for the four known start options and nothing for any other
        /// value. The section title is looked up again with the same key as deviceSection.
        /// </summary>
        private void AddStartLoggingInformation(string deploymentInfoCategory,
            List<(string, string, string, string, CellStyle, Alignment, int)> list,
            string selectedTimeZone,
            string loggingIntervalString, bool IsUSeriesLogger)
        {
            switch (start_settings.start_logging_option)
            {
                case "NOW":
                    list.Add((_resourceService.GetResourceString(ResourceKey.TitleDevices.ToString()), deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleStartLogging.ToString()), _resourceService.GetResourceString(ResourceKey.TitleNowCurrentTimeAbove.ToString()), CellStyle.Default,Alignment.Left,0));
                    break;
                case "BUTTON_PUSH":
                    list.Add((_resourceService.GetResourceString(ResourceKey.TitleDevices.ToString()), deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleStartLogging.ToString()), _resourceService.GetResourceString(IsUSeriesLogger? ResourceKey.ConfigOptionUsingCoupler.ToString() : ResourceKey.TitleOnButtonPush.ToString()), CellStyle.Default,Alignment.Left,0));
                    break;
                // ON_INTERVAL adds a second row holding loggingIntervalString computed earlier in
                // GetDeviceInformation. It is empty when no interval was resolved or the
                // event-dependent branch was taken.
                case "ON_INTERVAL":
                    list.Add((_resourceService.GetResourceString(ResourceKey.TitleDevices.ToString()), deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleStartLogging.ToString()), _resourceService.GetResourceString(ResourceKey.TitleOnNextLoggingInterval.ToString()), CellStyle.Default,Alignment.Left,0));
                    list.Add((_resourceService.GetResourceString(ResourceKey.TitleDevices.ToString()), deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleStartAfterSeconds.ToString()),loggingIntervalString, CellStyle.Default,Alignment.Left,0));
                    break;
                case "ON_DATE_TIME":
                    list.Add((_resourceService.GetResourceString(ResourceKey.TitleDevices.ToString()), deploymentInfoCategory, _resourceService.GetResourceString(ResourceKey.TitleStartLogging.ToString()), _resourceService.GetResourceString(ResourceKey.TitleOnDateTime.ToString()) + " " + ConvertToSelectedTimeZone(start_settings.start_date, selectedTimeZone), CellStyle.Default, Alignment.Left,0));
                    break;
                default:
                    break;
            }
        }

    }
}
