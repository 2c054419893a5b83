namespace LorraVex.Devices.Calibration.pH
{
    /// <summary>
    /// One pH calibration point for a given buffer solution; it starts pending with an empty
    /// reading.
    /// </summary>
    public class CalibrationPoint : ICalibrationPoint
    {
        /// <summary>
        /// Get the reading for this calibration point.
        /// </summary>
        public IPHCalibrationReading Reading { get; private set; }

        /// <summary>
        /// Get the status of this calibration point.
        /// </summary>
        public CalibrationPointStatus Status { get; private set; }

        /// <summary>
        /// The type of solution used in the calibration.
        /// </summary>
        public pHSolution Type { get; private set; }

        /// <summary>
        /// Constructor for creating pH Calibration Points
        /// </summary>
        /// <param name="type">pHSolution Type of pH solution for Calibration</param>
        public CalibrationPoint(pHSolution type)
        {
            Reading = new PHCalibrationReading();
            Status = CalibrationPointStatus.POINT_STATUS_PENDING;
            Type = type;
        }

        /// <summary>
        /// Updates and sets the Reading and inturn the PHCalibrationReading
        /// </summary>
        /// <param name="temp">Temperature value of the pH solution, from the pH solution used for calibration</param>
        /// <param name="mv">MiliVolts value of the pH solution, from the pH solution used for calibration</param>
        /// <param name="bufferpH">BufferpH value of the pH solution, from the pH solution used for calibration</param>
        internal void UpdateReading(double temp, double mv, double bufferpH)
        {
            ((PHCalibrationReading)Reading).UpdateReading(temp, mv, bufferpH);
        }

        /// <summary>
        /// Updates and sets the Status
        /// </summary>
        /// <param name="status">status for the calibration point</param>
        internal void UpdateStatus(CalibrationPointStatus status)
        {
            Status = status;
        }

        /// <summary>
        /// Returns true if the calibration point is valid.
        /// </summary>
        public bool IsValid()
        {
            // Both stable and unstable points count as valid; pending and any other status do not.
            return (Status == CalibrationPointStatus.POINT_STATUS_STABLE ||
                Status == CalibrationPointStatus.POINT_STATUS_UNSTABLE);
        }
    }
}
