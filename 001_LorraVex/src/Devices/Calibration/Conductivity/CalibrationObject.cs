/*
 * Keeps one conductivity calibration as a list of points, each found by its CalibrationPointType.
 * Points are added as pending, then filled through UpdateCalibrationPoint, marked skipped, or
 * removed. Removing a point renumbers the remaining types to match their list positions. IsValid
 * and IsOffsetValid read point statuses and count stable and unstable points as usable. Date
 * changes only through UpdateDate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorraVex.Devices.Calibration.Conductivity;

namespace LorraVex.Devices.Calibration.Conductivity
{
    public class CalibrationObject : ICalibrationData
    {
        public DateTime Date { get; private set; }
        public double TempC { get; private set; }
        public double ConductivityFactoryCal { get; private set; }
        public double ConductivitySolution { get; private set; }
        /// <summary>
        /// Lookups by Type take the first match, so a duplicated type hides the later points from
        /// UpdateCalibrationPoint, SkipPoint and IsPointPending.
        /// </summary>
        public List<ICalibrationPoint> CalPoints { get; private set; }

        public CalibrationObject()
        {
            ConductivityFactoryCal = 0;
            ConductivitySolution = 0;
            CalPoints = new List<ICalibrationPoint>();
        }

        internal void AddNewCalibrationPoint(CalibrationPointType calibrationPointType)
        {
            // Each new point starts pending with an empty reading, and nothing here stops two
            // points from sharing a type.
            CalPoints.Add(new CalibrationPoint(calibrationPointType));
        }

        internal void RemoveCalibrationPoint(CalibrationPointType type)
        {
            var point = CalPoints.FirstOrDefault(c => c.Type == type);

            if (point != null)
            {
                CalPoints.Remove(point);

                // Sets each remaining point's type to its list index cast to CalibrationPointType.
                // After removing the middle of three points, the former third point takes enum
                // value 1.
                for (int i = 0; i < CalPoints.Count; i++)
                {
                    ((CalibrationPoint)CalPoints[i]).UpdateType((CalibrationPointType)i);
                }
            }
        }

        internal void UpdateCalibrationPoint(
            double tempC,
            double scCondFC,
            double scCondUserCal,
            double ecCondFC,
            double ecCondUserCal,
            double tempCoefficient,
            double scCondSln,
            double ecCondSln,
            CalibrationPointStatus status,
            CalibrationPointType type)
        {
            // First throws InvalidOperationException when no point has this type. The cast holds
            // for points made by AddNewCalibrationPoint.
            var point = (CalibrationPoint)CalPoints.First(p => p.Type == type);

            point.UpdateReading(tempC, scCondFC, scCondUserCal, ecCondFC, ecCondUserCal, tempCoefficient, scCondSln, ecCondSln);
            point.UpdateStatus(status);
        }

        internal bool IsValid()
        {
            // Needs at least two usable points. One stable point plus one unstable point passes,
            // but a single stable point with the rest pending or skipped fails.
            return CalPoints.Where(p => p.Status is CalibrationPointStatus.POINT_STATUS_STABLE or CalibrationPointStatus.POINT_STATUS_UNSTABLE).Count() > 1;
        }

        internal void UpdateSlopeOffset()
        {
        }

        internal void UpdateDate(DateTime date)
        {
            Date = date;
        }

        internal bool IsOffsetValid()
        {
            // True when some point typed POINT_TYPE_0 has stable or unstable status, the same test
            // CalibrationPoint.IsValid applies.
            return CalPoints.FindIndex(p => p.Type == CalibrationPointType.POINT_TYPE_0 && p.IsValid()) >= 0;
        }

        internal bool IsPointPending(CalibrationPointType type)
        {
            return CalPoints.FirstOrDefault(p => p.Type == type).Status == CalibrationPointStatus.POINT_STATUS_PENDING;
        }

        internal void SkipPoint(CalibrationPointType type)
        {
            var point = (CalibrationPoint)CalPoints.FirstOrDefault(p => p.Type == type);
            point.UpdateStatus(CalibrationPointStatus.POINT_STATUS_SKIPPED);
        }
    }
}
