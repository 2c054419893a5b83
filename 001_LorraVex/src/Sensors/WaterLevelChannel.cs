/*
 * Extends the base channel with four water-level settings: a reference level, an offset from it, a
 * water density and a flag saying whether the reference level has been set. Clone produces a new
 * instance that carries every base property plus these four. Both Equals overloads compare the
 * base channel state first and then the four extra values. Equals(object) matches only other
 * WaterLevelChannel instances, so a plain channel with the same base values is never equal to this
 * one.
 */
using System;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors
{
    public class WaterLevelChannel : Channel, IWaterLevelChannel
    {
        public float ReferenceWaterLevel { get; set; }
        public float RefWaterLevelOffset { get; set; }
        public float WaterDensity { get; set; }
        public bool IsRefWaterLevelSet { get; set; }

        public override object Clone()
        {
            // Copies property by property. Any property added to the base channel or to this class
            // must be added here too, or clones will lack it. DependentOn gets its own array
            // through Clone, so changing the copy's array leaves the original alone, and a null
            // array stays null.
            return new WaterLevelChannel
                       {
                           SensorPort = this.SensorPort,
                           Ordinal = this.Ordinal,
                           ChannelNumber = this.ChannelNumber,
                           ChannelId = this.ChannelId,
                           ChannelEnabled = this.ChannelEnabled,
                           ChannelName = this.ChannelName,
                           ConfiguredSensorId = this.ConfiguredSensorId,
                           Unit = this.Unit,
                           IsDerived = this.IsDerived,
                           IsConfigurable = this.IsConfigurable,
                           IsLoggingEnabled = this.IsLoggingEnabled,
                           Param = this.Param,
                           CustomUnit = this.CustomUnit,
                           UserScaledLow = this.UserScaledLow,
                           UserScaledHigh = this.UserScaledHigh,
                           IsCustomScaling = this.IsCustomScaling,
                           SeriesName = this.SeriesName,
                           UserRealLow = this.UserRealLow,
                           UserRealHigh = this.UserRealHigh,
                           ScalingRange = this.ScalingRange,
                           IsHighAlarmConfigurable = this.IsHighAlarmConfigurable,
                           HighAlarmEnabled = this.HighAlarmEnabled,
                           HighAlarm = this.HighAlarm,
                           HighAlarmDelta = this.HighAlarmDelta,
                           HighAlarmRaiseAfterTime = this.HighAlarmRaiseAfterTime,
                           HighAlarmTrigger = this.HighAlarmTrigger,
                           IsLowAlarmConfigurable = this.IsLowAlarmConfigurable,
                           LowAlarmEnabled = this.LowAlarmEnabled,
                           LowAlarm = this.LowAlarm,
                           LowAlarmDelta = this.LowAlarmDelta,
                           LowAlarmRaiseAfterTime = this.LowAlarmRaiseAfterTime,
                           LowAlarmTrigger = this.LowAlarmTrigger,
                           AlarmRaiseAfterTime = this.AlarmRaiseAfterTime,
                           AlarmTrigger = this.AlarmTrigger,
                           IsAudibleAlarmEnabled = this.IsAudibleAlarmEnabled,
                           Xfer = this.Xfer,
                           ChannelSpec = ChannelSpec,
                           SensorSpec = SensorSpec,

                           Order = this.Order,
                           DefaultVisible = this.DefaultVisible,
                           Type = this.Type,
                           IsAdvertised = this.IsAdvertised,
                           ReferenceWaterLevel = this.ReferenceWaterLevel,
                           RefWaterLevelOffset = this.RefWaterLevelOffset,
                           WaterDensity = this.WaterDensity,
                           IsRefWaterLevelSet = this.IsRefWaterLevelSet,
                           DependentOn = (int[])this.DependentOn?.Clone(),
                       };
        }

        public bool Equals(IWaterLevelChannel other)
        {
            // Compares the shared fields through the base IChannel comparison, then compares the
            // four float and bool settings with ==. Because of that, a NaN setting never compares
            // equal, even to itself.
            return base.Equals((IChannel)other)
                   && ReferenceWaterLevel == other.ReferenceWaterLevel
                   && RefWaterLevelOffset == other.RefWaterLevelOffset
                   && WaterDensity == other.WaterDensity
                   && IsRefWaterLevelSet == other.IsRefWaterLevelSet;
        }

        public override bool Equals(object obj)
        {
            // The as cast gives null for a null argument or any other type, so those cases return
            // false without reaching the typed overload.
            WaterLevelChannel channel = obj as WaterLevelChannel;
            return channel != null && this.Equals(channel);
        }
    }
}
