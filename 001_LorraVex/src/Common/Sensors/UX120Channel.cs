/*
 * Describes a channel that adds a register gain, a statistics word, an optional calibration
 * multiplier, and gain and offset adjustments to the common Channel settings. Clone copies each
 * setting into a new instance, and equality extends the base comparison with three of the added
 * fields.
 */
using System;
using LorraVex.Abstractions.Sensors;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;

namespace LorraVex.Common.Sensors
{
	public class UX120Channel : Channel, IUX120Channel
	{
		/// <summary>
		/// Null means no multiplier is set, and in Equals a null only matches another null.
		/// </summary>
		public float? CalibMultiplier { get; set; }

		public short Statistics { get; set; }

		public byte RegisterGain { get; set; }
		public double GainAdjustment { get; set;}
        public double OffsetAdjustment { get; set;}

		/// <summary>
		/// DependentOn gets its own array copy, so editing it on the clone leaves this channel
		/// untouched, while Xfer is passed across as is.
		/// </summary>
		public override object Clone()
		{
			return new UX120Channel
			{
				SensorPort = SensorPort,
				Ordinal = Ordinal,
				ChannelNumber = ChannelNumber,
				ChannelId = ChannelId,
				ChannelEnabled = ChannelEnabled,

				ChannelName = ChannelName,
				ConfiguredSensorId = ConfiguredSensorId,
                Unit = Unit, // IChannel

				// IChannel
				IsDerived = IsDerived,
				IsConfigurable = IsConfigurable,
				IsLoggingEnabled = IsLoggingEnabled,
				Param = Param,
				CustomUnit = CustomUnit,

				// IUConfigurableChannel                
				UserScaledLow = UserScaledLow,
				UserScaledHigh = UserScaledHigh,
				IsCustomScaling = IsCustomScaling,
				SeriesName = SeriesName,
				UserRealLow = UserRealLow,
				UserRealHigh = UserRealHigh,
				ScalingRange = ScalingRange,

				//IUAlarmableChannel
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

				// IChannel
				Xfer = this.Xfer, //this is highly important for offscreen channels to work
				ChannelSpec = ChannelSpec,
				SensorSpec = SensorSpec,
				Order = Order,
				DefaultVisible = DefaultVisible,
				Type = Type,

				// IUX120Channel
				IsAdvertised = IsAdvertised,
				RegisterGain = RegisterGain,
				Statistics = Statistics,
				CalibMultiplier = CalibMultiplier,
                GainAdjustment = GainAdjustment,
                OffsetAdjustment = OffsetAdjustment,

				// IDependent
				DependentOn = (int[])DependentOn?.Clone(),
			};
		}

		/// <summary>
		/// GainAdjustment and OffsetAdjustment are not compared, so channels that differ only in
		/// those are equal.
		/// </summary>
		public bool Equals(UX120Channel other)
		{
			if (base.Equals(other) &&
				RegisterGain == other.RegisterGain &&
				CalibMultiplier == other.CalibMultiplier &&
				Statistics == other.Statistics)
			{
				return true;
			}

			return false;
		}

		public override bool Equals(object obj)
		{
			// The as cast yields null for null or for any object that is not a UX120Channel, which
			// returns false; subclasses still reach the typed comparison.
			var channel = obj as UX120Channel;
			return channel != null && Equals(channel);
		}
	}
}
