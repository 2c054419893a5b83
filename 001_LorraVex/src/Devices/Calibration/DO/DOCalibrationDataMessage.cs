/*
 * Carries one snapshot of a dissolved-oxygen calibration run for publishing: calibration state,
 * run state, reading status, the current reading and how many readings have been gathered. Slope
 * and offset are assigned after construction.
 */
namespace LorraVex.Devices.Calibration.DO
{
    public class DOCalibrationDataMessage
    {
        public DOCalibrationState CalibrationState { get; private set; }
        public DORunState CurrentRunState { get; private set; }
        public ReadingStatus ReadingStatus { get; private set; }
        public DOCalibrationReading CurrentReading { get; private set; }

        /// <summary>
        /// Slope and Offset are settable, unlike the other members, because PublishMessage fills
        /// them in after the constructor runs.
        /// </summary>
        public float Slope { get; set; }
        public float Offset { get; set; }
        public int NumberOfReadings { get; private set; }

        public DOCalibrationDataMessage(DOCalibrationState calibrationState, DORunState currentRunState,
            ReadingStatus readingStatus, DOCalibrationReading currentReading, int numberOfReadings)
        {
            CalibrationState = calibrationState;
            CurrentRunState = currentRunState;
            ReadingStatus = readingStatus;
            CurrentReading = currentReading;
            NumberOfReadings = numberOfReadings;
        }
    }
}
