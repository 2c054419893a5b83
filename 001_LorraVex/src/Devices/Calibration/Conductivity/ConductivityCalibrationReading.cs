namespace LorraVex.Devices.Calibration.Conductivity
{
    /// <summary>
    /// One sample of temperature with the SC and EC conductivity figures read from the sensor.
    /// </summary>
    public class ConductivityCalibrationReading : IConductivityCalibrationReading
    {
        #region Properties

        public double TempC { get; private set; }
        public double ScCalibratedVal { get; private set; }
        public double SConductivitySolution { get; private set; }
        public double SConductivityUserCal { get; private set; }
        public double ECConductivityFactoryCal { get; private set; }
        public double ECConductivitySolution { get; private set; }
        public double ECConductivityUserCal { get; private set; }
        public double TemperatureCoefficient { get; private set; }
        #endregion

        #region Public Methods
        public ConductivityCalibrationReading()
        {
        }

        /// <summary>
        /// A reading from the sensor; the solution values stay 0 until the reading is stored in a
        /// calibration point.
        /// </summary>
        public ConductivityCalibrationReading(double tempC, double scCondFC, double scCondUserCal, double ecCondFC, double ecCondUserCal, double tempCoefficient)
        {
            TempC = tempC;
            ScCalibratedVal = scCondFC;
            SConductivityUserCal = scCondUserCal;
            ECConductivityFactoryCal = ecCondFC;
            ECConductivityUserCal = ecCondUserCal;
            TemperatureCoefficient = tempCoefficient;
        }

        /// <summary>
        /// Internal so that only the calibration code can overwrite a stored point's reading.
        /// </summary>
        internal void UpdateReading(double tempC, double scCondFC, double scCondUserCal, double ecCondFC, double ecCondUserCal, double tempCoefficient, double scCondSln, double ecCondSln)
        {
            TempC = tempC;
            ScCalibratedVal = scCondFC;
            SConductivityUserCal = scCondUserCal;
            ECConductivityFactoryCal = ecCondFC;
            ECConductivityUserCal = ecCondUserCal;
            TemperatureCoefficient = tempCoefficient;
            SConductivitySolution = scCondSln;
            ECConductivitySolution = ecCondSln;
        }
        #endregion
    }
}
