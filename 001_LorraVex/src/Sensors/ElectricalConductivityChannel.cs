/*
 * Channel subtype that adds a conductivity calibration object to the common channel settings,
 * copying it on Clone and comparing it only through the typed IEquatable interface.
 */
namespace LorraVex.Sensors;

using System;
using LorraVex.Devices.Properties;

public class ElectricalConductivityChannel : Channel, IElectricalConductivityChannel
{
    /// <summary>
    /// May be null; Clone copes with that, but the typed Equals calls Equals on this value
    /// directly.
    /// </summary>
    public IConductivityCalibration ConductivityCalbration { get; set; }

    /// <summary>
    /// Clone the channel.
    /// </summary>
    /// <returns></returns>
    public override object Clone()
    {
        // Copies every base channel setting by assignment, then gives the copy its own DependentOn
        // array and a calibration obtained from the calibration's Clone, so neither instance
        // shares that array; a null array or calibration stays null.
        return new ElectricalConductivityChannel()
        {

            // Channel Data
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

            DependentOn = (int[])this.DependentOn?.Clone(),

            ConductivityCalbration = (IConductivityCalibration)ConductivityCalbration?.Clone(),
        };
    }
    /// <summary>
    /// The &amp;&amp; short-circuit compares calibrations only after the IChannel comparison
    /// succeeds, and at that point this instance's ConductivityCalbration must be non-null.
    /// </summary>
    bool IEquatable<IElectricalConductivityChannel>.Equals(IElectricalConductivityChannel other) =>
        Equals((IChannel)other) && ConductivityCalbration.Equals(other.ConductivityCalbration);

    /// <summary>
    /// Object equality stops at the IChannel comparison, so two channels that differ only in
    /// calibration compare equal through this method.
    /// </summary>
    public override bool Equals(object obj) => obj is ElectricalConductivityChannel other && Equals((IChannel)other);
}
