namespace LorraVex.Devices.Calibration.DO
{
    /// <summary>
    /// State of a calibration process for Dissolved Oxygen sensor DO-MX504
    /// </summary>
    public enum DORunState
    {
        /// <summary>
        /// Indication that the sensor recently started calibration
        /// </summary>
        Run_Started,

        /// <summary>
        /// Indication that the sensor recently stopped calibration
        /// </summary>
        Run_Stopped,

        /// <summary>
        /// Indication that the sensor is collecting points for calibration
        /// </summary>
        Run_Calibrating,

        /// <summary>
        /// Indication that the sensor has calibrated
        /// </summary>
        Run_Calibrated,

        /// <summary>
        /// The run ended before all readings were taken. No file gives its value: the next one is
        /// assigned.
        /// </summary>
        EndEarly
    }
}
