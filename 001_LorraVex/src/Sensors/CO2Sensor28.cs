/*
 * Defines a CO2 sensor that reports in ppm and passes raw values through Xfer unchanged. Clone
 * copies its calibration and altitude settings before CloneData fills the shared sensor fields. It
 * also turns an altitude in feet into an integer compensation value with a clamped quadratic.
 */
using System;
using LorraVex.Logs;
using LorraVex.Utilities;
 

namespace LorraVex.Sensors
{
    class CO2Sensor28 : DeviceSensors, ISensorInterface
    {
        private readonly double FullRaw = Math.Pow(2, 14);

        #region Properties

        public Boolean UseCO2AutoCalibration { get; set; }
        public Boolean UseCO2AltitudeCompensation { get; set; }
        public Boolean UseCO2ManualCalibration { get; set; }
        public double AltitudeValue { get; set; }
        public Boolean AltitudeUnitsInEnglish { get; set; }

        #endregion Properties

        /// <summary>
        /// CreateSensorInstance builds the sensor through this constructor. The null logger makes
        /// the base fetch one from NorsaFen, and 0 decimal places give the base pattern "##0.",
        /// which is then replaced by "###".
        /// </summary>
        public CO2Sensor28() : base(null, 0, SENSOR_SID.CO2Sensor28)
        {
            this.DisplayPattern = "###";
            this.Units = "ppm";

            //CO2 Specific
            this.UseCO2AutoCalibration = true;
            this.UseCO2ManualCalibration = true;
            this.UseCO2AltitudeCompensation = false;
            this.AltitudeValue = 0;

            this.AltitudeUnitsInEnglish = true;
            this.USUnits = "ppm";
            this.SIUnits = "ppm";
            this.Unit = LorraVex.Utilities.Units.CO2;
        }

        public CO2Sensor28(ILogger logger, int decimalPlaces) : base(logger, decimalPlaces, SENSOR_SID.CO2Sensor28)
        {
            this.DisplayPattern = "###";
            this.Units = "ppm";

            //CO2 Specific
            this.UseCO2AutoCalibration = true;
            this.UseCO2ManualCalibration = true;
            this.UseCO2AltitudeCompensation = false;
            this.AltitudeValue = 0;

            this.AltitudeUnitsInEnglish = true;
            this.Unit = LorraVex.Utilities.Units.CO2;
        }

        /// <summary>
        /// Clones this sensor
        /// </summary>
        /// <returns>A cloned sensor</returns>
        public override DeviceSensors Clone()
        {
            // Built through the parameterless constructor; CloneData then overwrites the common
            // fields. The CO2 settings are copied from this instance.
            CO2Sensor28 cloned = new CO2Sensor28();
            cloned.UseCO2AutoCalibration = this.UseCO2AutoCalibration;
            cloned.UseCO2AltitudeCompensation = this.UseCO2AltitudeCompensation;
            cloned.UseCO2ManualCalibration = this.UseCO2ManualCalibration;
            cloned.AltitudeValue = this.AltitudeValue;
            cloned.AltitudeUnitsInEnglish = this.AltitudeUnitsInEnglish;

            // clone the common fields.
            CloneData(cloned);

            return cloned;
        }

        /// <summary>
        /// Returns rawData[0] as the reading and ignores convertUnits; an empty array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public override double Xfer(int[] rawData, bool convertUnits)
        {
            return rawData[0];
        }

        /// <summary>
        /// Returns the raw value directly, skipping the base's reverse transfer and difference, and
        /// ignores avgValue.
        /// </summary>
        public override double Xfer(int rawData, double avgValue)
        {
            return rawData;
        }

        public int AltitudeToCompensationValue(Double altitudeFeet)
        {
            Double coefA = 0.0000133856994;
            Double coefB = 0.248236975;
            Double coefC = 8226.35872;

            // Clamps the altitude to -1000 through 18000 feet: 20000 becomes 18000, and a NaN
            // input also fails the first test and becomes 18000.
            Double tmp = altitudeFeet <= 18000 ? altitudeFeet : 18000;
            tmp = tmp >= -1000 ? tmp : -1000;
            

            // The cast truncates. 0 ft gives 8226.36, so 8226; 18000 ft gives 4336.97 + 4468.27 +
            // 8226.36 = 17031.59, so 17031; -1000 ft gives 7991.51, so 7991.
            return (Int32)((coefA * (tmp * tmp)) + (coefB * tmp) + coefC); 
        }

        /// <summary>
        /// Overrides the base default of true.
        /// </summary>
        public override bool UsesRealForLimits()
        {
             return false;
        }
    }
}
