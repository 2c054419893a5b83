namespace LorraVex.Devices.Calibration.DO
{
    /// <summary>
    /// State of a calibration process for Dissolved Oxygen sensor DO-MX504
    /// </summary>
    public enum DOCalibrationState
    {
        /// <summary>
        /// Indicates the calibration is ready to start
        /// </summary>
        Cal_Ready = 0,

        /// <summary>
        /// Indicates that all the points have been collected and the process is done
        /// </summary>
        Cal_Complete = 1,

        /// <summary>
        /// Indicates the sensor has encountered an error
        /// </summary>
        Cal_Error = 2
    }
}
