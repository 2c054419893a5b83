namespace LorraVex.Devices.Calibration.Conductivity
{
    /// <summary>
    /// Every value is exposed twice, once as an SC figure and once as an EC figure, alongside a
    /// shared temperature and temperature coefficient.
    /// </summary>
    public interface IConductivityCalibrationReading
    {
        /// <summary>
        /// Temperature in celsuis
        /// </summary>
        double TempC { get; }

        /// <summary>
        /// Spec reading calibration value
        /// </summary>
        double ScCalibratedVal { get; }

        /// <summary>
        /// Value reads 100 when a calibration is done with 100ms solution
        /// </summary>
        double SConductivitySolution { get; }

        /// <summary>
        /// Spec pt user cal value from the calibration solution value of 100 ms
        /// </summary>
        double SConductivityUserCal { get; }

        /// <summary>
        /// Same like reading above, but for EC type
        /// </summary>
        double ECConductivityFactoryCal { get; }

        /// <summary>
        /// Same like above for EC type
        /// </summary>
        double ECConductivitySolution { get; }

        /// <summary>
        /// Same like above for EC type
        /// </summary>
        double ECConductivityUserCal { get; }

        /// <summary>
        /// Temperature coefficient can be set by user. This value determines the algorith used for compensating the temperature value
        /// </summary>
        double TemperatureCoefficient { get; }
    }
}
