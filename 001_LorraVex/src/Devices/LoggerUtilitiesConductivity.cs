/*
 * Checks conductivity calibration readings. A reading is valid when it lies within a fractional
 * band around the solution value, and the samples are stable when their conductivity and
 * temperature spreads are under percentages of the first sample's values.
 */
using System.Collections.Generic;
using System.Linq;

using LorraVex.Devices.Calibration.Conductivity;

namespace LorraVex.Devices
{
    public static class LoggerUtilitiesConductivity
    {
        /// <summary>
        /// The threshold is a fraction of the solution value, e.g. 1413 with 0.05 accepts 1342.35
        /// to 1483.65, ends included.
        /// </summary>
        public static bool IsCalibrationReadingValid(double reading, double solutionValue, double threshold)
        {
            double minReading = solutionValue - (solutionValue * threshold);
            double maxReading = solutionValue + (solutionValue * threshold);

            return reading >= minReading && reading <= maxReading;
        }

        /// <summary>
        /// Zero deltas default to 10 % and 1 %. With a first sample of 1413 solution and 25 °C, the
        /// spreads must stay under 141.3 and 0.25.
        /// </summary>
        public static bool IsCalibrationReadingsStable(List<IConductivityCalibrationReading> sample, float allowedConductivityDelta, float allowedTemperatureDelta)
        {
            if (allowedConductivityDelta == 0)
            {
                allowedConductivityDelta = 10f;
            }

            if (allowedTemperatureDelta == 0)
            {
                allowedTemperatureDelta = 1f;
            }

            double minTemp = sample.Min(x => x.TempC);
            double maxTemp = sample.Max(x => x.TempC);
            double minConductivity = sample.Min(x => x.ECConductivityFactoryCal);
            double maxConductivity = sample.Max(x => x.ECConductivityFactoryCal);
            double allowedConductivity = sample[0].ECConductivitySolution * (allowedConductivityDelta / 100d);
            double allowedTemp = sample[0].TempC * (allowedTemperatureDelta / 100d);
            double tempDif = maxTemp - minTemp;

            return ((maxConductivity - minConductivity) < allowedConductivity && tempDif < allowedTemp);
        }

    }
}
