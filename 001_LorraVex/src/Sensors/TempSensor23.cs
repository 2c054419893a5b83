/*
 * Holds two linear temperature conversions that differ only in resolution: TempSensor23 divides by
 * 2^12 and TempSensor23_16 divides by 2^16. Both map a raw count to raw·175.72/2^n − 46.85 °C.
 * Both invert that formula directly, with no search and no rounding.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    public class TempSensor23 : DeviceSensors, ISensorInterface
    {
        private static readonly ushort SensorBitSize = 12;
        private static readonly double FullRaw = Math.Pow(2, SensorBitSize);
        private static readonly double[] ParamValues = { 0x2710, double.PositiveInfinity };

        private static readonly double CONST_A = 175.72;
        private double CONST_B = Math.Pow(2, 12);
        private static readonly double CONST_C = 46.85;

        public TempSensor23() : base(null, 3, 35)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public TempSensor23(ILogger logger, int decimalPlaces) :
            base(logger, decimalPlaces, 35)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public override DeviceSensors Clone()
        {
            TempSensor23 newCopy = new TempSensor23();
            CloneData(newCopy);
            return newCopy;
        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            // For raw 2048, 2048·175.72/4096 = 87.86, and subtracting 46.85 gives 41.01 °C. Raw 0
            // gives −46.85 °C, and the top code 4095 gives about 128.83 °C.
            double calculatedValue = (rawData[0] * CONST_A) / CONST_B - CONST_C;

            if (convertUnits)
            {
                calculatedValue = ConvertToUSUnits(calculatedValue);
            }

            return calculatedValue;
        }

        public override int ReverseXferFunction(double rawSensorValue)
        {
            // The int cast truncates toward zero, so a floating result such as 2047.9999 becomes
            // 2047, not 2048. Nothing clamps the result: temperatures under −46.85 °C give
            // negative counts, and those above the range's top give counts past 4095.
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

    /// <summary>
    /// Uses the same formula with a 16-bit divisor, so one count is 175.72/65536 ≈ 0.00268 °C, and
    /// raw 32768 gives 41.01 °C. It derives only from DeviceSensors and is not declared as
    /// ISensorInterface.
    /// </summary>
    public class TempSensor23_16 : DeviceSensors
    {
        private static readonly ushort SensorBitSize = 16;
        private static readonly double FullRaw = Math.Pow(2, SensorBitSize);
        private static readonly double[] ParamValues = { 0x2710, double.PositiveInfinity };

        private static readonly double CONST_A = 175.72;
        private double CONST_B = Math.Pow(2, 16);
        private static readonly double CONST_C = 46.85;

        public TempSensor23_16() : base(null, 3, 35)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public TempSensor23_16(ILogger logger, int decimalPlaces) :
            base(logger, decimalPlaces, 35)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public override DeviceSensors Clone()
        {
            TempSensor23_16 newCopy = new TempSensor23_16();
            CloneData(newCopy);
            return newCopy;
        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            double calculatedValue = (rawData[0] * CONST_A) / CONST_B - CONST_C;

            if (convertUnits)
            {
                calculatedValue = ConvertToUSUnits(calculatedValue);
            }

            return calculatedValue;
        }

        public override int ReverseXferFunction(double rawSensorValue)
        {
            // For 41.01 °C, (41.01 + 46.85)·65536/175.72 = 32768 before the cast truncates it. The
            // result is not clamped to 0..65535.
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
