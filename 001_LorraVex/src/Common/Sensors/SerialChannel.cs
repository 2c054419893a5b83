/*
 * Describes one channel of a serial-bus sensor: the common Channel settings plus descriptor fields
 * such as the pre-converter, linearizer, sample width and parameter maps, which SerialXfer reads
 * when it converts raw samples. Equals adds a field comparison on top of the base comparison.
 * Clone rebuilds the channel property by property, passes the same Xfer across and gives the clone
 * its own DependentOn array.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using System.Runtime.CompilerServices;
using LorraVex.Abstractions.Sensors;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;

namespace LorraVex.Common.Sensors
{
	public class SerialChannel : Channel, ISerialChannel
	{
		public byte ObusBehavior { get; set; }

		public byte ObusRevision { get; set; }

		public DateOnly CreationDate { get; set; }

		public DateOnly ModificationDate { get; set; }

		/// <summary>
		/// Chooses SerialXfer's first step: 1 is centre point, 2 is direct map and 3 is starting
		/// edge. Any other value passes -1 to the linearizer.
		/// </summary>
		public byte PreConverter { get; set; }

		public string PropertyString { get; set; }

		public string UnitString { get; set; }

		public Vector2 DesignLimits { get; set; }

		public string ProductPart { get; set; }

		public string ProductName { get; set; }

		public byte SubSensorNumber { get; set; }

		/// <summary>
		/// Bit width of a raw sample, which each pre-converter uses to scale the raw count into a
		/// fraction.
		/// </summary>
		public byte SampleBits { get; set; }

		/// <summary>
		/// Chooses SerialXfer's second step: 1 is a linear map between Param0Map and Param1Map and
		/// 2 is the thermistor curve. Any other value makes the conversion return 0.
		/// </summary>
		public int LxLinear { get; set; }

		public int ParamBytes { get; set; }

		/// <summary>
		/// Linear mode maps 0 to Param0Map and 1 to Param1Map. Thermistor mode feeds both into its
		/// divider formula, and positive infinity in Param1Map selects the oversample branch.
		/// </summary>
		public float Param0Map { get; set; }
		public float Param1Map { get; set; }
		public int SerialNumber { get; set; }

		/// <summary>
		/// Gets or sets the serial channel type because some channel types have special handlers
		/// </summary>
		public SerialChannelType SerialChannelType { get; set; }

		/// <summary>
		/// Two channels that differ only in LxLinear, ParamBytes, the param maps, SerialNumber or
		/// SerialChannelType still compare equal, because those fields are not checked.
		/// </summary>
		public bool Equals(ISerialChannel other)
		{
			if (base.Equals(other) &&
			    ObusBehavior == other.ObusBehavior &&
			    ObusRevision == other.ObusRevision &&
			    CreationDate == other.CreationDate &&
			    ModificationDate == other.ModificationDate &&
			    PreConverter == other.PreConverter &&
			    PropertyString == other.PropertyString &&
			    UnitString == other.UnitString)
			{
				// This is reached only when the base comparison and the first group of fields
				// match. DesignLimits uses Vector2 equality, so both components must match
				// exactly.
				if (DesignLimits.Equals(other.DesignLimits) &&
				    ProductPart == other.ProductPart &&
				    ProductName == other.ProductName &&
				    SubSensorNumber == other.SubSensorNumber &&
				    SampleBits == other.SampleBits)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// DependentOn is cloned, so changing the clone's array leaves the original intact, and a
		/// null array stays null.
		/// </summary>
		public override object Clone()
		{
			return new SerialChannel
			{
				SensorPort = SensorPort,
				Ordinal = Ordinal,
				ChannelNumber = ChannelNumber,
				ChannelId = ChannelId,
				ChannelEnabled = ChannelEnabled,

				ChannelName = ChannelName,
				ConfiguredSensorId = ConfiguredSensorId,

				// IChannel
				IsDerived = IsDerived,
				IsConfigurable = IsConfigurable,
				IsLoggingEnabled = IsLoggingEnabled,
				Param = Param,
				CustomUnit = CustomUnit,
				Unit = Unit,
				IsAdvertised = IsAdvertised,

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


				// ISerialChannel
				ObusBehavior = ObusBehavior,
				ObusRevision = ObusRevision,
				CreationDate = CreationDate,
				ModificationDate = ModificationDate,
				PreConverter = PreConverter,
				PropertyString = PropertyString,
				UnitString = UnitString,
				DesignLimits = DesignLimits,
				ProductPart = ProductPart,
				ProductName = ProductName,
				SubSensorNumber = SubSensorNumber,
				SampleBits = SampleBits,
				LxLinear = LxLinear,
				ParamBytes = ParamBytes,
				Param0Map = Param0Map,
				Param1Map = Param1Map,
				SerialNumber = SerialNumber,
				SerialChannelType = SerialChannelType,

                // IDependent
				DependentOn = (int[])DependentOn?.Clone(),
			};
		}
	}
}
