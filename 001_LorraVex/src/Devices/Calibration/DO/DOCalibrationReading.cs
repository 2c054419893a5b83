/*
 * Holds one dissolved-oxygen sample: temperature, freshwater and salinity-adjusted DO, salinity,
 * the reference DO the user expects, pressure and a reading status. The calibration process keeps
 * one instance as its live reading and appends new instances to its reading history.
 */
namespace LorraVex.Devices.Calibration.DO
{
    public class DOCalibrationReading
    {
        public double Temp { get; set; }
        public double FreshwaterDO { get; set; }
        public double Salinity { get; set; }
        public double SalinityAdjustedDO { get; set; }
        public double ReferenceDO { get; set; }
        public double Pressure { get; set; }

        public ReadingStatus CurrentStatus { get; set; }

        #region Public Methods
        /// <summary>
        /// CurrentStatus is not set here or in the six-value constructor, so it keeps the enum's
        /// default value until something assigns it.
        /// </summary>
        public DOCalibrationReading()
        {
            Temp = 0.0;
            FreshwaterDO = 0.0;
            Salinity = 0.0;
            SalinityAdjustedDO = 0.0;
            ReferenceDO = 0.0;
            Pressure = 0.0;
        }

        public DOCalibrationReading(double temp, double freshwaterDO, double salinity, double salinityAdjustedDO, double refDO, double pressure)
        {
            Temp = temp;
            FreshwaterDO = freshwaterDO;
            Salinity = salinity;
            SalinityAdjustedDO = salinityAdjustedDO;
            ReferenceDO = refDO;
            Pressure = pressure;
        }

        /// <summary>
        /// Overwrites every field in place, status included, so every holder of this same object
        /// sees the new values.
        /// </summary>
        public void UpdateReading(double temp, double freshwaterDO, double salinity, double salinityAdjustedDO, double refDO, double pressure, ReadingStatus status)
        {
            Temp = temp;
            FreshwaterDO = freshwaterDO;
            Salinity = salinity;
            SalinityAdjustedDO = salinityAdjustedDO;
            ReferenceDO = refDO;
            CurrentStatus = status;
            Pressure = pressure;
        }
        #endregion
    }
}
