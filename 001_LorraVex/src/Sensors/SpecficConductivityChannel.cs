/*
 * Holds a conductivity channel's temperature compensation mode and linear compensation value on
 * top of the shared Channel settings. Clone builds a new instance member by member. Both equality
 * paths first defer to the IChannel comparison, then require the two compensation fields to match
 * exactly.
 */
using LorraVex.Devices.Configuration;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Every shared setting comes from Channel, and only the two properties below are added here.
    /// Each added property must also appear in Clone and in both Equals methods, or copies and
    /// comparisons will leave it out.
    /// </summary>
    public class SpecficConductivityChannel : Channel, ISpecficConductivityChannel
    {
        /// <summary>
        /// Compared with == as a float, so two values that differ only in their last bit count as
        /// different.
        /// </summary>
        public float CompensationLinearValue { get; set; }

        public TempCompensationMode TempCompensationMode { get; set; }

        public override object Clone()
        {
            // Every property has to be listed here, because an unlisted one comes back at its
            // default value in the copy. DependentOn gets its own array, or stays null when the
            // source is null, so editing one channel's dependencies leaves the copy's list alone.
            return new SpecficConductivityChannel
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
                Xfer = this.Xfer,
                ChannelSpec = this.ChannelSpec,
                SensorSpec = this.SensorSpec,
                Order = Order,
                DefaultVisible = DefaultVisible,
                Type = Type,
                IsAdvertised = IsAdvertised,
                TempCompensationMode = TempCompensationMode,
                CompensationLinearValue = CompensationLinearValue,
                DependentOn = (int[])DependentOn?.Clone()
            };
        }

        /// <summary>
        /// This explicit implementation is reached only through an
        /// ISpecficConductivityChannel-typed reference. The cast to IChannel selects the
        /// shared-channel comparison, and the compensation fields are only checked after it
        /// succeeds.
        /// </summary>
        bool IEquatable<ISpecficConductivityChannel>.Equals(ISpecficConductivityChannel other)
        {
            return Equals((IChannel)other)
                && CompensationLinearValue == other.CompensationLinearValue
                && TempCompensationMode == other.TempCompensationMode;
        }

        /// <summary>
        /// The object override requires the exact runtime type and then compares the base
        /// IChannel part and both compensation fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The is pattern also accepts classes derived from this one, and the object is then
            // compared on the same terms as the interface path.
            return obj is SpecficConductivityChannel other && Equals((IChannel)other)
                && CompensationLinearValue == other.CompensationLinearValue
                && TempCompensationMode == other.TempCompensationMode;
        }
    }
}
