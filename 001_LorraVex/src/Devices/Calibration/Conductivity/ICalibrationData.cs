/*
 * Read-only record of a stored conductivity calibration: when and at what temperature it was made,
 * and its points.
 */
using System;
using System.Collections.Generic;

namespace LorraVex.Devices.Calibration.Conductivity
{
    public interface ICalibrationData
    {
        DateTime Date { get; }

        double TempC { get; }

        double ConductivityFactoryCal { get; }

        double ConductivitySolution { get; }

        /// <summary>
        /// CalPoints is a List, so callers can still change its contents despite the getter-only
        /// property.
        /// </summary>
        List<ICalibrationPoint> CalPoints { get; }
    }
}
