using System;
using LorraVex.Abstractions.Sensors;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;


namespace LorraVex.Common.Sensors
{
	/// <summary>
	/// Channel for the event, state and pulse data of this logger family. It carries display names
	/// for the open and closed states plus the position of the channel in the index array.
	/// </summary>
	public class UX90Channel : Channel, IUX90Channel
	{
		public int GroupIndex { get; set; }

		public int ChannelBitSize { get; set; }

		/// <summary>
		/// Gets or sets the UX90 channel event name, e.g. "dock" or "igt"
		/// </summary>
		public string ChannelEventName { get; set; }

		/// <summary>
		/// Gets or sets the name to use when the event is closed/disabled.
		/// For a switch it would be "closed" and for a state change it could be "no event" etc.
		/// </summary>
		public string ChannelClosedName { get; set; }

		/// <summary>
		/// Gets or sets the name to use when the event is open/enabled.
		/// For a switch it would be "open" and for a state change it could be "event" etc.
		/// </summary>
		public string ChannelOpenName { get; set; }

		/// <summary>
		/// Gets or sets the channel type, e.g. "switch" or "state"
		/// </summary>
		public UX90ChannelType UX90ChannelType { get; set; }

		/// <summary>
		/// Gets or sets the index offset to uniquely identify this channel based index
		///	a.k.a. "where is this channel in an array of indexes?"
		/// </summary>
		public int Offset { get; set; }

		/// <summary>
		/// Gets or sets the first event index recorded the last time the logger was read
		/// </summary>
		public int FirstEventIndex { get; set; }

		/// <summary>
		/// Gets or sets the channel scaling range
		/// </summary>
		public int ScalingRange { get; set; }

		/// <summary>
		/// Gets or sets the channel scaling Selector
		/// </summary>
		public byte ScalingSelector { get; set; }

		public int CalibrationOption { get; set; }
		public int? LCDTouMode { get; set; }

		public string LCDUnit { get; set; }

		/// <summary>
		/// Records where the last read started, so that the next read can begin from this index.
		/// </summary>
		public void SetFirstEventIndex(int firstEventIndex)
		{
			FirstEventIndex = firstEventIndex;
		}

		public string ChannelLabel { get; set; }
		public float EventValue { get; set; }
		public float LCDScale { get; set; }
		public float MaxPulseFrequency { get; set; }
		public short LockOutTime { get; set; }   // In msec
		public short PulseLockOutTime { get; set; }   // In msec
		public bool IsChannelScalingSelectorSelected { get; set; }
		public string ChannelUnit { get; set; }
		public string IsInterchangable { get; set; }

		/// <summary>
		/// Hand-written copy, so new properties must be added here. ChannelUnit is copied where
		/// other channel types copy Unit. Xfer is shared by reference, and DependentOn gets its own
		/// array.
		/// </summary>
		public override object Clone()
		{
			return new UX90Channel
			{
				SensorPort = SensorPort,
				Ordinal = Ordinal,
				ChannelNumber = ChannelNumber,
				ChannelId = ChannelId,
				ChannelEnabled = ChannelEnabled,

				ChannelName = ChannelName,
				ConfiguredSensorId = ConfiguredSensorId,
				ChannelUnit = ChannelUnit, // IChannel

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

				// IUX90Channel
				ChannelEventName = ChannelEventName,
				ChannelClosedName = ChannelClosedName,
				ChannelOpenName = ChannelOpenName,
				Offset = Offset,
				UX90ChannelType = UX90ChannelType,
				IsAdvertised = IsAdvertised,
				FirstEventIndex = FirstEventIndex,
				ChannelLabel = ChannelLabel,
				GroupIndex = GroupIndex,
				ChannelBitSize = ChannelBitSize,
				IsChannelScalingSelectorSelected = IsChannelScalingSelectorSelected,
				MaxPulseFrequency = MaxPulseFrequency,
				LockOutTime = LockOutTime,                
				ScalingSelector = ScalingSelector,
				LCDScale = LCDScale,
				LCDUnit = LCDUnit,
				CalibrationOption = CalibrationOption,
				LCDTouMode = LCDTouMode,
				EventValue = EventValue,
				PulseLockOutTime = PulseLockOutTime,
				IsInterchangable = IsInterchangable,

				// IDependent
				DependentOn = (int[])DependentOn?.Clone(),

			};
		}

		/// <summary>
		/// FirstEventIndex is part of equality, so the same channel compares unequal after a read
		/// moves its first index. Scaling, LCD and pulse settings are not compared.
		/// </summary>
		public bool Equals(IUX90Channel other)
		{
			return
				base.Equals(other) &&
				ChannelEventName == other.ChannelEventName &&
				ChannelClosedName == other.ChannelClosedName &&
				ChannelOpenName == other.ChannelOpenName &&
				UX90ChannelType == other.UX90ChannelType &&
				Offset == other.Offset &&
				FirstEventIndex == other.FirstEventIndex;
		}

		/// <summary>
		/// Only UX90Channel instances can be equal here. Other IUX90Channel implementations, and
		/// null, always give false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is UX90Channel channel)
			{
				return this.Equals((IUX90Channel)channel);
			}

			return false;
		}
	}
}
