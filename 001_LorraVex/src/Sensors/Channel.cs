using LorraVex.Common;
using LorraVex.Devices.Configuration;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using System;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Holds channel information including settings and configuration info.
    /// </summary>
    public class Channel : IChannel, ICloneable, IEquatable<IChannel>
    {
        /// <summary>
        /// Sensor port the channel belongs to.
        /// </summary>
        public string SensorPort
        {
            get;
            set;
        }

        /// <summary>
        /// Ordinal of the channel (1-based).
        /// </summary>
        /// <remarks>
        /// For standard channels (2 features per channel) this equals <see cref="ChannelNumber"/>. For half-channels
        /// (e.g., feature-block channels), two channels may share the same ordinal and occupy the same data columns.
        /// </remarks>
        public byte Ordinal
        {
            get;
            set;
        }

        /// <summary>
        /// Channel number.
        /// Channel numbering is based on the one-based index of the channel counter in the device's configuration setting registers. This
        /// means that channel numbering is consistent across parsing. Channel numbering is not consistent across downloading because
        /// some devices, such as HOBO U30s, actually pack sensor data. Meaning each set of channel readings does not actually involve
        /// all-but-one of the channels on the device. The trick is, however, that HOBOware is able to seamlessly determine the actual
        /// channel number associated with the packed/skipped channel readings by reading data in forward/backward chunks and tracking
        /// one-based channel counter associated with each sensed value.
        /// </summary>
        public byte ChannelNumber
        {
            get;
            internal set;
        }

        /// <summary>
        /// Channel ID.
        /// Channel ID's the device uses it's internal slot position. For example, on a Smart Sensor Logger software will pass in A1 or A2.
        /// On a U-30, the channel ID would equal the channel number of the sensor.
        /// </summary>
        public int ChannelId
        {
            get;
            set;
        }

        /// <summary>
        /// True if channel is enabled/on, false otherwise.
        /// </summary>
        public bool ChannelEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Channel name.
        /// </summary>
        public string ChannelName
        {
            get;
            set;
        }

        /// <summary>
        /// Channel sensor id.
        /// </summary>
        public short ConfiguredSensorId
        {
            get;
            set;
        }

        /// <summary>
        /// Null means the unit follows SensorSpec; set through the Unit property.
        /// </summary>
        internal IUnit InternalUnits
        {
            get;
            set;
        }

        /// <summary>
        /// Channel active unit.
        /// </summary>
        public IUnit Unit
        {
            get
            {
                // An explicit unit overrides the sensor spec's unit; with none set, SensorSpec
                // must not be null or this throws.
                if (InternalUnits != null) return InternalUnits;
                return SensorSpec.Unit;
            }
            set
            {
                InternalUnits = value;
            }
        }

        /// <summary>
        /// True if channel is a "derived" channel, false otherwise.
        /// </summary>
        /// <remarks>
        /// Calculated or derived channels: Calculated channels are channels that are calculated from other channels. Calculated channels are computed at the
        /// point of download or upload. Unlike user calculated channels, device generated or device calculated channels allow for more than 32 channels in the
        /// standard data format. Calculated channel information is saved into the *.ssf settings file not the *.hsf file because old versions of HOBOware do
        /// not recognize them. Therefore, you should still use the 32 channel limit as a general rule because the device calculated channel information will
        /// inadvertantly be dropped in older versions of HOBOware if opened or uploaded. Calculated channels are and should always be considered a fixed
        /// channel type.
        /// </remarks>
        public bool IsDerived
        {
            get;
            internal set;
        }

        /// <summary>
        /// True if channel is configurable, false otherwise.
        /// </summary>
        public bool IsConfigurable
        {
            get;
            internal set;
        }

        /// <summary>
        /// True if channel is advertised, false otherwise.
        /// </summary>
        public bool IsAdvertised { get; internal set; }

        /// <summary>
        /// True if high alarm is configurable, false otherwise.
        /// </summary>
        public bool IsHighAlarmConfigurable { get; internal set; } = true;

        /// <summary>
        /// True if logging is enabled, false otherwise.
        /// </summary>
        public bool IsLoggingEnabled { get; set; }

        /// <summary>
        /// Channel param.
        /// </summary>
        public string Param { get; set; }

        /// <summary>
        /// Custom unit.
        /// </summary>
        public string CustomUnit { get; set; }

        /// <summary>
        /// User scaled low reading.
        /// </summary>
        public double? UserScaledLow { get; set; }

        /// <summary>
        /// User scaled high reading.
        /// </summary>
        public double? UserScaledHigh { get; set; }

        /// <summary>
        /// True if channel scaling is custom, false otherwise.
        /// </summary>
        public bool IsCustomScaling { get; set; }

        /// <summary>
        /// Series name if present, null otherwise.
        /// </summary>
        public string SeriesName { get; set; }

        /// <summary>
        /// User real low reading.
        /// </summary>
        public double? UserRealLow { get; set; }

        /// <summary>
        /// User real high reading.
        /// </summary>
        public double? UserRealHigh { get; set; }

        /// <summary>
        /// Scaling range.
        /// </summary>
        public int ScalingRange { get; set; }

        /// <summary>
        /// Enable high alarm.
        /// </summary>
        public bool HighAlarmEnabled { get; set; }

        /// <summary>
        /// High alarm level.
        /// </summary>
        public double? HighAlarm { get; set; }

        /// <summary>
        /// High alarm delta.
        /// </summary>
        public double? HighAlarmDelta { get; set; }

        /// <summary>
        /// High alarm raise after time.
        /// </summary>
        public TimeSpan HighAlarmRaiseAfterTime { get; set; }

        /// <summary>
        /// High alarm trigger type.
        /// </summary>        
        public AlarmTriggerType HighAlarmTrigger { get; set; }

        /// <summary>
        /// True if low alarm is configurable, false otherwise.
        /// </summary>
        public bool IsLowAlarmConfigurable { get; internal set; } = true;

        /// <summary>
        /// Enable low alarm.
        /// </summary>        
        public bool LowAlarmEnabled { get; set; }

        /// <summary>
        /// Low alarm level.
        /// </summary>        
        public double? LowAlarm { get; set; }

        /// <summary>
        /// Low alarm delta.
        /// </summary>		        
        public double? LowAlarmDelta { get; set; }

        /// <summary>
        /// Low alarm raise after time.
        /// </summary>
        public TimeSpan LowAlarmRaiseAfterTime { get; set; }

        /// <summary>
        /// Low alarm trigger type.
        /// </summary>  
        public AlarmTriggerType LowAlarmTrigger { get; set; }

        /// <summary>
        /// Alarm raise after time.
        /// </summary>
        public TimeSpan AlarmRaiseAfterTime { get; set; }

        /// <summary>
        /// Alarm trigger setting.
        /// </summary>
        public AlarmTriggerType AlarmTrigger { get; set; }

        /// <summary>
        /// Audible alarm enabled.
        /// </summary>
        public bool IsAudibleAlarmEnabled { get; set; }

        /// <summary>
        /// Xfer used by channel.
        /// </summary>
        public IXfer Xfer { get; set; }

        /// <summary>
        /// Channel spec.
        /// </summary>
        public IChannelSpec ChannelSpec { get; set; }

        /// <summary>
        /// Sensor spec.
        /// </summary>
        public ISensorSpec SensorSpec { get; set; }

        /// <summary>
        /// Order of channel.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// True if channel is visible by default, false otherwise.
        /// </summary>
        public bool DefaultVisible { get; set; }

        /// <summary>
        /// Get channel type.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Channels which this channel depends on.
        /// </summary>
        public int[] DependentOn { get; set; }

        /// <summary>
        /// SI precision.
        /// </summary>
        public int SIPrecision { get; internal set; } = -1;

        /// <summary>
        /// US precision.
        /// </summary>
        public int USPrecision { get; internal set; } = -1;

        /// <summary>
        /// Clone method.
        /// </summary>
        public virtual object Clone()
        {
            // Xfer, ChannelSpec, SensorSpec and Unit are shared by reference with the copy; only
            // DependentOn is copied as a new array.
            return new Channel
            {
                SensorPort = SensorPort,
                Ordinal = Ordinal,
                ChannelNumber = ChannelNumber,
                ChannelId = ChannelId,
                ChannelEnabled = ChannelEnabled,
                ChannelName = ChannelName,
                ConfiguredSensorId = ConfiguredSensorId,
                Unit = Unit,
                IsDerived = IsDerived,
                IsConfigurable = IsConfigurable,
                IsLoggingEnabled = IsLoggingEnabled,
                Param = Param,
                CustomUnit = CustomUnit,
                UserScaledLow = UserScaledLow,
                UserScaledHigh = UserScaledHigh,
                IsCustomScaling = IsCustomScaling,
                SeriesName = SeriesName,
                UserRealLow = UserRealLow,
                UserRealHigh = UserRealHigh,
                ScalingRange = ScalingRange,
                IsHighAlarmConfigurable = IsHighAlarmConfigurable,
                HighAlarmEnabled = HighAlarmEnabled,
                HighAlarm = HighAlarm,
                HighAlarmDelta = HighAlarmDelta,
                HighAlarmRaiseAfterTime = HighAlarmRaiseAfterTime,
                HighAlarmTrigger = HighAlarmTrigger,
                IsLowAlarmConfigurable = IsLowAlarmConfigurable,
                LowAlarmEnabled = LowAlarmEnabled,
                LowAlarm = LowAlarm,
                LowAlarmDelta = LowAlarmDelta,
                LowAlarmRaiseAfterTime = LowAlarmRaiseAfterTime,
                LowAlarmTrigger = LowAlarmTrigger,
                AlarmRaiseAfterTime = AlarmRaiseAfterTime,
                AlarmTrigger = AlarmTrigger,
                IsAudibleAlarmEnabled = IsAudibleAlarmEnabled,
                Xfer = Xfer,
                ChannelSpec = ChannelSpec,
                SensorSpec = SensorSpec,
                Order = Order,
                DefaultVisible = DefaultVisible,
                Type = Type,
                IsAdvertised = IsAdvertised,
                SIPrecision = SIPrecision,
                USPrecision = USPrecision,
                DependentOn = (int[])DependentOn?.Clone()
            };
        }


        /// <summary>
        /// Display the pattern given the measurement system passed in.
        /// </summary>
        public string DisplayPattern(MeasurementSystem measurementSystem)
        {
            if (measurementSystem == MeasurementSystem.US)
            {
                // A precision of -1 means not set, so the sensor spec's precision for that system
                // is used.
                if (USPrecision == -1) return UtilityMethods.GetPrecisionStringFormat(SensorSpec.USPrecision);
                return UtilityMethods.GetPrecisionStringFormat(USPrecision);
            }
            // Any system other than US falls through to SI precision.
            if (SIPrecision == -1) return UtilityMethods.GetPrecisionStringFormat(SensorSpec.SIPrecision);
            return UtilityMethods.GetPrecisionStringFormat(SIPrecision);
        }

        public bool Equals(IChannel other)
        {
            // Alarm levels are compared after FormatReading, so values differing only beyond
            // display precision count as equal; each side uses its own unit.
            double? HighAlarm1 = HighAlarm != null ? (Unit.FormatReading((double)HighAlarm)) : null;
            double? LowAlarm1 = LowAlarm != null ? (Unit.FormatReading((double)LowAlarm)) : null;
            // other must not be null, and a set alarm needs a non-null Unit on its side, or this
            // throws.
            double? HighAlarm2 = other.HighAlarm != null ? (other.Unit.FormatReading((double)other.HighAlarm)) : null;
            double? LowAlarm2 = other.LowAlarm != null ? (other.Unit.FormatReading((double)other.LowAlarm)) : null;
            // Xfer, ChannelSpec, SensorSpec and DependentOn are not compared, so channels that
            // differ only there are equal. Unit is compared by reference.
            if (SensorPort == other.SensorPort &&
                Ordinal == other.Ordinal &&
                ChannelNumber == other.ChannelNumber &&
                ChannelId == other.ChannelId &&
                ChannelEnabled == other.ChannelEnabled &&
                UtilityMethods.AreEqual(ChannelName, other.ChannelName) &&
                ChannelName == other.ChannelName &&
                ConfiguredSensorId == other.ConfiguredSensorId &&
                Unit == other.Unit &&
                IsDerived == other.IsDerived &&
                IsConfigurable == other.IsConfigurable &&
                IsLoggingEnabled == other.IsLoggingEnabled &&
                UtilityMethods.AreEqual(Param, other.Param) &&
                UtilityMethods.AreEqual(CustomUnit, other.CustomUnit) &&
                UserScaledLow == other.UserScaledLow &&
                UserScaledHigh == other.UserScaledHigh &&
                IsCustomScaling == other.IsCustomScaling &&
                UtilityMethods.AreEqual(SeriesName, other.SeriesName) &&
                UserRealLow == other.UserRealLow &&
                UserRealHigh == other.UserRealHigh &&
                ScalingRange == other.ScalingRange &&
                IsHighAlarmConfigurable == other.IsHighAlarmConfigurable &&
                HighAlarmEnabled == other.HighAlarmEnabled &&
                HighAlarm1 == HighAlarm2 && HighAlarmDelta == other.HighAlarmDelta &&
                HighAlarmRaiseAfterTime == other.HighAlarmRaiseAfterTime &&
                HighAlarmTrigger == other.HighAlarmTrigger &&
                IsLowAlarmConfigurable == other.IsLowAlarmConfigurable &&
                LowAlarmEnabled == other.LowAlarmEnabled &&
                LowAlarm1 == LowAlarm2 &&
                LowAlarmDelta == other.LowAlarmDelta &&
                LowAlarmRaiseAfterTime == other.LowAlarmRaiseAfterTime &&
                LowAlarmTrigger == other.LowAlarmTrigger &&
                AlarmRaiseAfterTime == other.AlarmRaiseAfterTime &&
                AlarmTrigger == other.AlarmTrigger &&
                IsAudibleAlarmEnabled == other.IsAudibleAlarmEnabled &&
                Order == other.Order &&
                DefaultVisible == other.DefaultVisible &&
                Type == other.Type &&
                IsAdvertised == other.IsAdvertised)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only Channel instances, including subclasses, are compared; any other IChannel type
        /// gives false here. GetHashCode is not overridden alongside this.
        /// </summary>
        public override bool Equals(Object obj)
        {
            Channel ch = obj as Channel;
            if (ch != null)
                return Equals((IChannel)ch);
            return false;
        }
    }
}
