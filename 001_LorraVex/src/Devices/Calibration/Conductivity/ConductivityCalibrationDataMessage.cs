/*
 * Carries a snapshot of a conductivity calibration's progress to listeners: run state, calibration
 * state, reading status, the current reading, the calibration data and a reading count. The
 * constructor fixes every value, getter methods read them back, and no setter exists.
 */
using LorraVex.Devices.Calibration.Conductivity;

namespace LorraVex.Devices.Calibration.Conductivity
{
    public class ConductivityCalibrationDataMessage
    {
        private RunState State_Run;
        private CalibrationState State_Calibration;
        private ReadingStatus Status;
        private IConductivityCalibrationReading Reading;
        private ICalibrationData Calibration;
        /// <summary>
        /// Stored exactly as passed, without any check against the reading or calibration data.
        /// </summary>
        private int NumberOfReadings;

        public ConductivityCalibrationDataMessage(RunState runState,
            CalibrationState calState,
            ReadingStatus status,
            IConductivityCalibrationReading reading,
            ICalibrationData calibration,
            int numberOfReadings)
        {
            State_Run = runState;
            State_Calibration = calState;
            Status = status;
            Reading = reading;
            Calibration = calibration;
            NumberOfReadings = numberOfReadings;
        }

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

        public IConductivityCalibrationReading GetReading()
        {
            // Returns the same object given to the constructor, so later changes its owner makes
            // to it show through this message.
            return Reading;
        }

        public ICalibrationData GetCalibration()
        {
            return Calibration;
        }

        public int GetNumberOfReadings()
        {
            return NumberOfReadings;
        }
    }
}
