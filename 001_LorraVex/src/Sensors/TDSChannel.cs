
/*
 * Adds one TDS constant to the shared Channel settings and copies the whole channel member by
 * member in Clone. Of its two equality paths, only the IEquatable<ITDSChannel> one compares the
 * constant; the object override does not.
 */
namespace LorraVex.Sensors
{
    public class TDSChannel : Channel, ITDSChannel
    {
        public float TDSConstant { get; set; }

        public override object Clone()
        {
            // Every listed Channel property and TDSConstant are carried over, and anything not
            // listed comes back at its default value. DependentOn is given its own array, or stays
            // null when the source is null.
            return new TDSChannel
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
                TDSConstant = TDSConstant,
                DependentOn = (int[])DependentOn?.Clone()
            };
        }

        /// <summary>
        /// Reached only through an ITDSChannel-typed reference. The IChannel comparison runs first,
        /// and the constant is then compared with exact float equality.
        /// </summary>
        bool IEquatable<ITDSChannel>.Equals(ITDSChannel other)
        {
            return Equals((IChannel)other)
                && TDSConstant == other.TDSConstant;
        }

        public override bool Equals(object obj)
        {
            // Matches any TDSChannel, including derived types, on the IChannel part alone. Two
            // instances that differ only in TDSConstant are equal here, while the IEquatable path
            // tells them apart.
            return obj is TDSChannel other && Equals((IChannel)other);
        }
    }
}
