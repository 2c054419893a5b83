/*
 * Converts a 10-bit raw reading to temperature with the Steinhart–Hart equation and searches back
 * from a temperature to a raw count. A raw value of 1022 is treated as a sensor error and becomes
 * -888.888. Both unit converters pass that marker through unchanged, so it survives °F or SI
 * conversion.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Temperature sensor.
    /// </summary>
    public class TempSensor22 : DeviceSensors, ISensorInterface
    {
        /// <summary>
        /// This error code is one below FullRaw (1023) and is also the top of the reverse search's
        /// range.
        /// </summary>
        private const int kRAW_SENSOR_ERROR = 1022;
        private readonly double FullRaw = Math.Pow(2, 10) - 1;
        private readonly double[] ParamValues = { 0x2710, double.PositiveInfinity };

        public TempSensor22() : base(null, 3, 34)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public TempSensor22(ILogger logger, int decimalPlaces) :
            base(logger, decimalPlaces, 34)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public override DeviceSensors Clone()
        {
            TempSensor22 newCopy = new TempSensor22();
            CloneData(newCopy);
            return newCopy;
        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            if (rawData[0] == kRAW_SENSOR_ERROR)
            {
                return -888.888;
            }

            const double A = 0.00102618067755298;
            const double B = 0.000239666246466716;
            const double C = 0.000000154558443560888;
            const double D = 273.16;

            double celsius;
            // The raw count is offset by half a count, turned into a ratio against FullRaw minus
            // itself, and then scaled by ParamValues[0], which is 10000.
            double t = rawData[0] + 0.5;
            t /= FullRaw - t;
            t *= ParamValues[0];

            double temp = Math.Log(t);
            // This is the Steinhart–Hart form 1/T = A + B·ln t + C·(ln t)³ in kelvin, and
            // subtracting D gives °C. For raw 511, t is 10000, ln t ≈ 9.2103 and 1/T ≈ 0.0033544,
            // so T ≈ 298.12 K, about 24.96 °C. Each step is narrowed to float precision, and the
            // result is not rounded to DecimalPlaces.
            celsius = (float)(1 / (A + (B * temp) + (C * Math.Pow(temp, 3))));
            celsius = (float)(celsius - D);

            if (convertUnits)
            {
                celsius = ConvertToUSUnits(celsius);
            }

            return celsius;
        }

        public override int ReverseXferFunction(double rawSensorValue)
        {
            int lo = 0;
            // Because mid always stays below hi, starting from 1022, the error code is never
            // passed to Xfer during the search.
            int hi = (int)(FullRaw - 1);
            int mid = hi / 2;
            int savedMid = (int)2E6;
            int max_iterations = (int)(FullRaw - 1);
            int iterations = 0;
            double value;
            double roundedData;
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

                // As raw rises, the ratio and its log rise and the temperature falls, which is why
                // a value that is too high moves lo upward.
                if (value > rawSensorValue)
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
            // This is an exact comparison with the same literal that Xfer returns, so the error
            // marker is never turned into a Fahrenheit number.
            if (inputValue == -888.888)
            {
                return -888.888;
            }

            return ConvertTemperatureToUSUnits(inputValue);
        }

        public override double ConvertToSIUnits(double inputValue)
        {
            if (inputValue == -888.888)
            {
                return -888.888;
            }

            return ConvertTemperatureToSIUnits(inputValue);
        }
    }
}
