/*
 * Holds a CO2 channel's settings on top of the shared Channel fields: auto and manual calibration
 * flags, altitude compensation, the altitude value and its unit flag. Clone builds a separate copy
 * field by field and gives DependentOn its own array. The two Equals overloads compare through the
 * base channel first and then the five CO2 settings, and Equals(object) funnels into
 * Equals(ICO2Channel).
 */
using System;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    public class CO2Channel : Channel, ICO2Channel
    {

        #region Properties

        public Boolean UseAutoCalibration { get; set; }
        public Boolean UseManualCalibration { get; set; }
        /// <summary>
        /// Equals reads this exact name through ICO2Channel, so the interface and this class must
        /// be renamed together.
        /// </summary>
        public Boolean UseAltituteCompansation { get; set; }
        /// <summary>
        /// Equals compares this with exact float equality, so 1000f and 1000.5f differ, and a NaN
        /// value never matches, not even itself.
        /// </summary>
        public float AltitudeValue { get; set; }
        public Boolean AltitudeUnitsInMetric { get; set; }

        #endregion Properties

        /// <summary>
        /// Creates a clone of this channel.
        /// </summary>
        /// <returns>The cloned channel.</returns>
        public override object Clone()
        {
            // Copies the Channel base fields and the CO2 fields into a new object through an
            // initializer, so a property added to Channel or CO2Channel is not carried over unless
            // it is listed here. DependentOn is copied with Array.Clone, which gives the copy its
            // own int array, so changing one array leaves the other untouched; a null DependentOn
            // stays null.
            return new CO2Channel
            {
                
                #region Channel base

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
                ChannelSpec = this.ChannelSpec,
                SensorSpec = this.SensorSpec,
                Order = this.Order,
                DefaultVisible = this.DefaultVisible,
                Type = this.Type,

                #endregion Channel base

                UseAutoCalibration = this.UseAutoCalibration,
                UseManualCalibration = this.UseManualCalibration,
                UseAltituteCompansation = this.UseAltituteCompansation,
                AltitudeValue = this.AltitudeValue,
                AltitudeUnitsInMetric = this.AltitudeUnitsInMetric,
                IsAdvertised = this.IsAdvertised,
                DependentOn = (int[])this.DependentOn?.Clone(),
            };
        }

        #region ICO2Channel Specific

        /// <summary>
        /// Check if the CO2 Channel is equals to another instance of it.
        /// </summary>
        /// <param name="other">CO2 Channel object</param>
        /// <returns>bool value</returns>
        public Boolean Equals(ICO2Channel other)
        {
            // The property checks run only when the base comparison passes; otherwise that false
            // result is returned as is.
            Boolean isEqual = base.Equals(other);
            if (isEqual)
            {
                // If any one of the five CO2 settings differs, the comparison ends with false, and
                // the order of these checks does not change the result.
                if (this.UseAutoCalibration != other.UseAutoCalibration)
                {
                    return false;
                }

                if (this.UseManualCalibration != other.UseManualCalibration)
                {
                    return false;
                }

                if (this.UseAltituteCompansation != other.UseAltituteCompansation)
                {
                    return false;
                }

                if (this.AltitudeValue != other.AltitudeValue)
                {
                    return false;
                }

                if (this.AltitudeUnitsInMetric != other.AltitudeUnitsInMetric)
                {
                    return false;
                }
            }

            return isEqual;
        }

        /// <summary>
        /// Check if the CO2 Channel is equals to another instance of it.
        /// </summary>
        /// <param name="obj">CO2 Channel object</param>
        /// <returns>bool value</returns>
        public override bool Equals(object obj)
        {
            // A null argument, or any object that is not a CO2Channel (including another
            // ICO2Channel implementation), gives false here.
            CO2Channel other = obj as CO2Channel;

            if (other == null)
                return false;

            // other has the static type CO2Channel, so overload resolution picks
            // Equals(ICO2Channel) instead of calling this method again.
            return this.Equals(other);
        }

        #endregion ICO2Channel Specific
    }
}
