namespace LorraVex.Sensors;

using System;
using Newtonsoft.Json;
using LorraVex.Utilities;
using static LorraVex.Utilities.ParameterInfo;
using Units = LorraVex.Utilities.Units;

/// <summary>
/// A dissolved-oxygen channel extends Channel with concentration scaling, salinity, the cap expiry,
/// and the RDO one- or two-point calibration record.
/// </summary>
public class DOChannel : Channel, IDOChannel
{
    /// <summary>
    /// Gets or sets the concentration slope.
    /// </summary>
    public float ConcentrationSlope { get; set; }

    /// <summary>
    /// Gets or sets the concentration offset.
    /// </summary>
    public float ConcentrationOffset { get; set; }

    /// <summary>
    /// Gets or sets the salinity.
    /// </summary>
    public float Salinity { get; set; }

    /// <summary>
    /// Gets or sets the cap expiration date for some dissolved oxygen sensors.
    /// </summary>
    public uint CapExpirationEpochDateTime { get; set; }

    #region RDO Calibration Data Elements

    /// <summary>
    /// Get or sets the type of RDO cal: 1 or 2 point.
    /// </summary>
    public CalibrationType RDOCalType { get; set; }

    /// <summary>
    /// Gets or sets the calibration date.
    /// </summary>
    /// <value>
    /// The RDO calibration date.
    /// </value>
    public uint RDOCalDate { get; set; }

    /// <summary>
    /// Gets or sets calibration reference 1.
    /// </summary>
    public float RDOCalRef1 { get; set; }

    /// <summary>
    /// Gets or sets the measured value of calibration 1. The value measured by the RDO device.
    /// </summary>
    public float RDOCalMeasured1 { get; set; }

    /// <summary>
    /// Gets or sets the calibration temperature of cal point 1.
    /// </summary>
    public float RDOCalTemp1 { get; set; }

    /// <summary>
    /// Gets or sets calibration reference 2.
    /// </summary>
    public float RDOCalRef2 { get; set; }

    /// <summary>
    /// Gets or sets the measured value of calibration 2. The value measured by the RDO device.
    /// </summary>
    public float RDOCalMeasured2 { get; set; }

    /// <summary>
    /// Gets or sets the calivration temperature of cal point 2.
    /// </summary>
    public float RDOCalTemp2 { get; set; }

    /// <summary>
    /// Gets or sets the RDO calibration 100Baro.
    /// </summary>
    /// <value>
    /// The RDO calibration 100 baro.
    /// </value>
    public float RDOCal100Baro { get; set; }

    /// <summary>
    /// Gets or sets the gain adjustment. Only used when calibrating in Reg2D mode.
    /// Calculated during a 2Pnt or 100%Sat Cal and read during connection. 
    /// </summary>
    /// <value>
    /// The gain adjustment.
    /// </value>
    public double GainAdjustment { get; set; }

    /// <summary>
    /// Gets or sets the offset adjustment. Only used when calibrating in Reg2D mode.
    /// Calculated during a 2Pnt or 100%Sat Cal and read during connection. 
    /// 0 is the default because this is what was used in this calibration mode in previous versions.
    /// </summary>
    /// <value>
    /// The offset adjustment.
    /// </value>
    public double OffsetAdjustment { get; set; }

    #endregion




    /// <summary>
    /// Clone the channel.
    /// </summary>
    /// <returns></returns>
    public override object Clone()
    {
        // This is a field-by-field copy of the base channel data plus all dissolved-oxygen
        // calibration data. A property added to either class has to be listed here as well, or
        // clones silently drop it.
        return new DOChannel()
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

            ConcentrationSlope = ConcentrationSlope,
            ConcentrationOffset = ConcentrationOffset,
            Salinity = Salinity,
            CapExpirationEpochDateTime = CapExpirationEpochDateTime,
            RDOCalType = RDOCalType,
            RDOCalDate = RDOCalDate,
            RDOCalRef1 = RDOCalRef1,
            RDOCalMeasured1 = RDOCalMeasured1,
            RDOCalTemp1 = RDOCalTemp1,
            RDOCalRef2 = RDOCalRef2,
            RDOCalMeasured2 = RDOCalMeasured2,
            RDOCalTemp2 = RDOCalTemp2,
            RDOCal100Baro = RDOCal100Baro,
            GainAdjustment = GainAdjustment,
            OffsetAdjustment = OffsetAdjustment,

            DependentOn = (int[])this.DependentOn?.Clone()
        };
    }
    /// <summary>
    /// The base fields are compared through the IChannel equality, and every DO calibration field
    /// is then compared exactly. The float comparisons are bitwise-equal, so a value that went
    /// through a round trip with rounding compares as different.
    /// </summary>
    public bool Equals(DOChannel other) => base.Equals((IChannel)other) &&
            ConcentrationSlope == other.ConcentrationSlope &&
            ConcentrationOffset == other.ConcentrationOffset &&
            Salinity == other.Salinity &&
            CapExpirationEpochDateTime == other.CapExpirationEpochDateTime &&
            RDOCalType == other.RDOCalType &&
            RDOCalRef1 == other.RDOCalRef1 &&
            RDOCalMeasured1 == other.RDOCalMeasured1 &&
            RDOCalTemp1 == other.RDOCalTemp1 &&
            RDOCalRef2 == other.RDOCalRef2 &&
            RDOCalMeasured2 == other.RDOCalMeasured2 &&
            RDOCalTemp2 == other.RDOCalTemp2 &&
            RDOCal100Baro == other.RDOCal100Baro &&
            RDOCalDate == other.RDOCalDate &&
            GainAdjustment == other.GainAdjustment &&
            OffsetAdjustment == other.OffsetAdjustment;

    /// <summary>
    /// Only another DOChannel can be equal. A plain Channel carrying the same base data is not
    /// equal.
    /// </summary>
    public override bool Equals(object obj) => obj is DOChannel other && Equals(other);
}
