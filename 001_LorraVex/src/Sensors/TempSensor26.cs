/*
 * Turns a 12-bit raw count into °C through the inherited TempC routine, optionally followed by °F,
 * and maps temperatures back to counts with a binary search over 0..4095. Rounding to
 * DecimalPlaces comes before the unit change. UsesRealForLimits returns true.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    public class TempSensor26 : DeviceSensors, ISensorInterface
    {
        // 2^12
        private readonly double FullRaw = Math.Pow(2, 12);
        private readonly double[] ParamValues = { 0x2710, double.PositiveInfinity };

        /// <summary>
        /// The no-argument form passes a null logger and 3 decimal places. Clone relies on it and
        /// then calls CloneData to bring this instance's state across.
        /// </summary>
        public TempSensor26() : base(null, 3, 38)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public TempSensor26(ILogger logger, int decimalPlaces) :
            base(logger, decimalPlaces, 38)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public override DeviceSensors Clone()
        {
            TempSensor26 newCopy = new TempSensor26();
            CloneData(newCopy);
            return newCopy;
        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            // Reads rawData[0] only, so an empty array throws. The °F value reuses the already
            // rounded Celsius figure.
            double calculatedValue = Math.Round(TempC(Convert.ToDouble(rawData[0]), FullRaw, ParamValues[0], ParamValues[1]), DecimalPlaces);

            if (convertUnits)
            {
                calculatedValue = ConvertToUSUnits(calculatedValue);
            }

            return calculatedValue;
        }

        // These sensors (So1551+RC) don't cross zero degrees C, so we don't handle the mantissa differently
        // for different values.
        // We're calculating with the special case RC function
        public override int ReverseXferFunction(double rawSensorValue)
        {
            int lo = 0;
            int hi = (int)(FullRaw - 1);
            int mid = hi / 2;
            // Any value outside the code range works as this starting sentinel, because it only
            // has to differ from the first mid of 2047.
            int savedMid = (int)2E6;
            int max_iterations = (int)(FullRaw - 1);
            int iterations = 0;
            double value;
            double roundedData;
            // Rounding both sides to 0.001 lets a probe count as equal despite floating noise in
            // the converted value.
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

                // This branch treats a too-high reading as a sign that the count must rise, so the
                // curve is assumed to fall with raw. For example, lo 0 and hi 2047 give mid 1023.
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
                // A repeated mid means the bracket has closed to neighbouring counts, so that
                // count is returned. The -1 result is left for the case where 4095 iterations pass
                // first.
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
