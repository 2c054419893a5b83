/*
 * Converts a 12-bit raw reading with the linear formula raw/4096·175.72 − 46.85, rounded to
 * DecimalPlaces. It finds the raw count for a temperature by binary search rather than by solving
 * the formula. Because this formula rises with raw, the search moves in the opposite direction
 * from the TempC-based sensors. UsesRealForLimits reports true.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    /// <summary>
    /// UA-001-XX
    /// </summary>
    public class TempSensor35 : DeviceSensors, ISensorInterface
    {
        // 2^12
        private readonly double FullRaw = Math.Pow(2, 12);
        private readonly double[] ParamValues = { 0x2710, double.PositiveInfinity };

        /// <summary>
        /// The parameterless form has no logger and 3 decimal places. Clone builds its copy from it
        /// and then calls CloneData.
        /// </summary>
        public TempSensor35() : base(null, 3, 53)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public TempSensor35(ILogger logger, int decimalPlaces) :
            base(logger, decimalPlaces, 53)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public override DeviceSensors Clone()
        {
            TempSensor35 newCopy = new TempSensor35();
            CloneData(newCopy);
            return newCopy;
        }

        private double GetRealTempValue(double rawValue)
        {
            double CONST_A = 175.72;
            double CONST_B = 4096; // Math.Pow(2, 12) for 12 bits
            double CONST_C = 46.85;

            // Division happens before multiplication. Raw 2048 gives 0.5·175.72 − 46.85 = 41.01
            // °C.
            return (rawValue / CONST_B * CONST_A) - CONST_C;
        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            // With the default 3 decimal places, raw 2047 gives 40.967 °C. Rounding is applied
            // before any °F conversion.
            double calculatedValue = Math.Round(GetRealTempValue(Convert.ToDouble(rawData[0])), DecimalPlaces);

            if (convertUnits)
            {
                calculatedValue = ConvertToUSUnits(calculatedValue);
            }

            return calculatedValue;
        }

        public override int ReverseXferFunction(double rawSensorValue)
        {
            int lo = 0;
            // This search expects Xfer to rise as raw rises, as the formula above does.
            int hi = (int)(FullRaw - 1);
            int mid = hi / 2;
            int savedMid = (int)2E6;
            int max_iterations = (int)(FullRaw - 1);
            int iterations = 0;
            double value;
            double roundedData;
            // Targets and probes are both rounded to 3 decimals. At about 0.0429 °C per count,
            // most temperatures fall between two counts, and then the search ends where mid stops
            // moving, next to the target rather than on an exact match.
            double roundedValue = Math.Round(rawSensorValue * 1000) / 1000;
            while (mid != savedMid && iterations < max_iterations)
            {
                savedMid = mid;
                value = Xfer(mid);
                roundedData = Math.Round(value * 1000) / 1000;

                if (roundedData.Equals(roundedValue))
                {
                    return mid;
                }

                // A value below the target moves lo up. From lo 0 and hi 4095, mid 2047 becomes
                // 3071 on this branch and 1023 on the other.
                if (value < rawSensorValue)
                {
                    lo = mid;
                    mid = ((hi - lo) / 2) + lo;
                }
                else
                {
                    hi = mid;
                    mid = ((hi - lo) / 2) + lo;
                }

                iterations++;
                if (mid == savedMid) { return mid; }
            }

            return -1;
        }

        public override double ConvertToUSUnits(double inputValue)
        {
            return ConvertTemperatureToUSUnits(inputValue);
        }

        public override double ConvertToSIUnits(double inputValue)
        {
            return ConvertTemperatureToSIUnits(inputValue);
        }

        /// <summary>
        /// True if we use the configured value from the real sensor for limits, else false if we use the calculated sensor value.
        /// </summary>
        /// <returns></returns>
        public override bool UsesRealForLimits()
        {
            return true;
        }
    }
}
