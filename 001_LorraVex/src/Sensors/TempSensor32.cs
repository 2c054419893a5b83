/*
 * Applies a linear 12-bit temperature conversion: Xfer computes raw·175.72/4096 − 46.85 °C and
 * converts to °F on request. ReverseXferFunction solves the same line for raw.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    public class TempSensor32 : DeviceSensors, ISensorInterface
    {
        private static readonly ushort SensorBitSize = 12;
        private static readonly double FullRaw = Math.Pow(2, SensorBitSize);
        private static readonly double[] ParamValues = { 0x2710, double.PositiveInfinity };
        private static readonly double CONST_A = 175.72;
        /// <summary>
        /// Takes its value from FullRaw, so it relies on static initializers running in textual
        /// order. If FullRaw were moved below this line, CONST_B would be 0.
        /// </summary>
        private static readonly double CONST_B = FullRaw;
        private static readonly double CONST_C = 46.85;

        public TempSensor32() : base(null, 3, 50)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public TempSensor32(ILogger logger, int decimalPlaces) :
            base(logger, decimalPlaces, 50)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public override DeviceSensors Clone()
        {
            TempSensor32 newCopy = new TempSensor32();
            CloneData(newCopy);
            return newCopy;
        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            double calculatedValue = getCelsiusWithRawValue(rawData[0]);

            if (convertUnits)
            {
                calculatedValue = ConvertToUSUnits(calculatedValue);
            }

            return calculatedValue;
        }

        private double getCelsiusWithRawValue(int rawSensorValue)
        {
            // Raw 3000 gives 3000·175.72/4096 = 128.70117, minus 46.85, which is about 81.85 °C.
            // The value is not rounded here.
            return (rawSensorValue * CONST_A) / CONST_B - CONST_C;
        }

        public override int ReverseXferFunction(double rawSensorValue)
        {
            // Truncation can lose a count: 81.85 °C gives (81.85 + 46.85)·4096/175.72 ≈ 2999.97,
            // which becomes 2999 rather than 3000. The result is not clamped.
            return (int)((rawSensorValue + CONST_C) * CONST_B / CONST_A);
        }

        public override double ConvertToUSUnits(double inputValue)
        {
            return ConvertTemperatureToUSUnits(inputValue);
        }

        public override double ConvertToSIUnits(double inputValue)
        {
            return ConvertTemperatureToSIUnits(inputValue);
        }
    }
}
