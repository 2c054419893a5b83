namespace LorraVex.Devices.Calibration.pH
{
    /// <summary>
    /// Immutable snapshot of a pH calibration step published to listeners; values are set once in
    /// the constructor.
    /// </summary>
    public class PHCalibrationDataMessage
    {
        private RunState State_Run;
        private CalibrationState State_Calibration;
        private ReadingStatus Status;
        private IPHCalibrationReading Reading;
        private ICalibrationData Calibration;

        /// <summary>
        /// Constructor to create the Calibration message with Run State, Calibration State, Status, Reading and Calibration Data
        /// </summary>
        /// <param name="runState">Current Run State</param>
        /// <param name="calState">Current Calibration State</param>
        /// <param name="status">Current Status</param>
        /// <param name="reading">IPHCalibrationReading that represents the Channel Measurements</param>
        /// <param name="calibration">ICalibrationData that represents the data that is being used for calibration</param>
        public PHCalibrationDataMessage(RunState runState, CalibrationState calState,
            ReadingStatus status, IPHCalibrationReading reading, ICalibrationData calibration)
        {
            State_Run = runState;
            State_Calibration = calState;
            Status = status;
            Reading = reading;
            Calibration = calibration;
        }

        /// <summary>
        /// Getters return the stored values unchanged; Reading and Calibration may be null if null
        /// was passed in.
        /// </summary>
        public RunState GetRunState()
        {
            return State_Run;
        }

        public CalibrationState GetCalibrationState()
        {
            return State_Calibration;
        }

        public ReadingStatus GetStatus()
        {
            return Status;
        }

        public IPHCalibrationReading GetReading()
        {
            return Reading;
        }

        public ICalibrationData GetCalibration()
        {
            return Calibration;
        }
    }
}
