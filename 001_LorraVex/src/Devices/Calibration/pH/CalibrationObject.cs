/*
 * Holds a pH calibration built from three points, pH 7, 4 and 10, each created from its buffer
 * type alone, and derives slope and offset from the points that were accepted. The calibration
 * process updates points by buffer type, marks passed-over points skipped and checks validity
 * before letting the calibration finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorraVex.Devices.Calibration.pH
{
    public class CalibrationObject : ICalibrationData
    {
        #region Properties

        public DateTime Date { get; private set; }
        public double Slope { get; private set; }
        public double Offset { get; private set; }
        public List<ICalibrationPoint> CalPoints { get; private set; }

        #endregion

        #region CalibrationObject Constructor

        /// <summary>
        /// Constructor for Calibration object - initialize pH 7, pH 4 and pH 10 stubbed as not calibrated [no mV readings]
        /// </summary>
        public CalibrationObject()
        {
            Slope = 0.0;
            Offset = 0.0;
            CalPoints = new List<ICalibrationPoint>()
            {
                new CalibrationPoint(pHSolution.pH7),
                new CalibrationPoint(pHSolution.pH4),
                new CalibrationPoint(pHSolution.pH10)
            };
        }
        #endregion

        #region Public Internal Methods
        internal void UpdateCalibrationPoint(double temp, double mv, double bufferpH, CalibrationPointStatus status, pHSolution type)
        {
            // First finds a point for pH7, pH4 and pH10 because the constructor adds all three;
            // any other type throws.
            CalibrationPoint calPoint = CalPoints.First(p => p.Type == type) as CalibrationPoint;
            calPoint.UpdateReading(temp, mv, bufferpH);
            calPoint.UpdateStatus(status);
        }

        /// <summary>
        /// Valid means at least two points are STABLE or UNSTABLE; a point with any other status
        /// does not count.
        /// </summary>
        internal bool IsValid()
        {
            return CalPoints
                .Where(p => (p.Status == CalibrationPointStatus.POINT_STATUS_STABLE) 
                    || (p.Status == CalibrationPointStatus.POINT_STATUS_UNSTABLE)).Count() > 1;
        }

        /// <summary>
        /// Offset always comes from the pH 7 reading. Slope uses pH 4 and pH 10 when both points
        /// are valid, pH 4 and pH 7 when only pH 4 is valid, and pH 7 and pH 10 otherwise. With
        /// fewer than two accepted points, both slope and offset are zeroed.
        /// </summary>
        internal void UpdateSlopeOffset()
        {
            if (IsValid())
            {
                CalibrationPoint ph4 = CalPoints.First(p => p.Type == pHSolution.pH4) as CalibrationPoint;
                CalibrationPoint ph7 = CalPoints.First(p => p.Type == pHSolution.pH7) as CalibrationPoint;
                CalibrationPoint ph10 = CalPoints.First(p => p.Type == pHSolution.pH10) as CalibrationPoint;

                Offset = LoggerUtilities.Offset(ph7.Reading);
                if (ph4.IsValid())
                {
                    if (ph10.IsValid())
                    {
                        Slope = LoggerUtilities.Slope(ph4.Reading, ph10.Reading);
                    }
                    else
                    {
                        Slope = LoggerUtilities.Slope(ph4.Reading, ph7.Reading);
                    }
                }
                else
                {
                    Slope = LoggerUtilities.Slope(ph7.Reading, ph10.Reading);
                }
            }
            else
            {
                Slope = 0.0;
                Offset = 0.0;
            }
        }

        internal void UpdateDate(DateTime date)
        {
            Date = date;
        }

        internal bool IsOffsetValid()
        {
            // True only when the pH 7 point exists and reports itself valid.
            return CalPoints.FindIndex(p => p.Type == pHSolution.pH7 && p.IsValid()) >= 0;
        }

        /// <summary>
        /// Like SkipPoint, this assumes a point of the given type exists, which holds for the three
        /// types the constructor adds.
        /// </summary>
        internal bool IsPointPending(pHSolution type)
        {
            return CalPoints.FirstOrDefault(p => p.Type == type).Status == CalibrationPointStatus.POINT_STATUS_PENDING;
        }

        internal void SkipPoint(pHSolution type)
        {
            (CalPoints.FirstOrDefault(p => p.Type == type) as CalibrationPoint).UpdateStatus(CalibrationPointStatus.POINT_STATUS_SKIPPED);
        }
        #endregion
    }
}
