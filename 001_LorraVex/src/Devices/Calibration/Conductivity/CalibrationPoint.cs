/*
 * Represents one calibration point: a status that starts pending, a type the owning calibration
 * can renumber, and a conductivity reading that starts empty and is later filled in place through
 * UpdateReading.
 */
using System;

namespace LorraVex.Devices.Calibration.Conductivity
{
    public class CalibrationPoint : ICalibrationPoint
    {
        public IConductivityCalibrationReading Reading { get; private set; }
        public CalibrationPointStatus Status { get; private set; }
        public CalibrationPointType Type { get; private set; }

        public CalibrationPoint(CalibrationPointType type)
        {
            Reading = new ConductivityCalibrationReading();
            Status = CalibrationPointStatus.POINT_STATUS_PENDING;
            Type = type;
        }

        /// <summary>
        /// The cast relies on Reading being the ConductivityCalibrationReading made in the
        /// constructor, and the private setter keeps other code from replacing it.
        /// </summary>
        internal void UpdateReading(
            double tempC,
            double scCondFC,
            double scCondUserCal,
            double ecCondFC,
            double ecCondUserCal,
            double tempCoefficient,
            double scCondSln,
            double ecCondSln)
        {
            ((ConductivityCalibrationReading)Reading)
                .UpdateReading(
                    tempC,
                    scCondFC,
                    scCondUserCal,
                    ecCondFC,
                    ecCondUserCal,
                    tempCoefficient,
                    scCondSln,
                    ecCondSln);
        }

        internal void UpdateStatus(CalibrationPointStatus status)
        {
            Status = status;
        }

        /// <summary>
        /// Called by CalibrationObject.RemoveCalibrationPoint to renumber points after a removal.
        /// </summary>
        internal void UpdateType(CalibrationPointType type)
        {
            Type = type;
        }

        /// <summary>
        /// Stable and unstable both count as captured, while pending and skipped do not.
        /// </summary>
        public bool IsValid()
        {
            return Status == CalibrationPointStatus.POINT_STATUS_STABLE || Status == CalibrationPointStatus.POINT_STATUS_UNSTABLE;
        }

    }
}
