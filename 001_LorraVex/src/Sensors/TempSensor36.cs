/*
 * Converts a 12-bit raw temperature reading to Celsius with a straight-line formula, can pass the
 * result through the shared conversion to US units, and inverts the same formula to get a raw
 * count back from a temperature. Both constructors set identical display and unit strings. Clone
 * builds an object with the parameterless constructor, which uses a null logger and three decimal
 * places, and then copies instance state with CloneData.
 */
using System;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Devices;

namespace LorraVex.Sensors
{
    public class TempSensor36 : DeviceSensors, ISensorInterface
    {
        private static readonly ushort SensorBitSize = 12;
        /// <summary>
        /// 2^12 = 4096. It is also the divisor CONST_B used in both directions of the formula.
        /// </summary>
        private static readonly double FullRaw = Math.Pow(2,SensorBitSize);
        private static readonly double[] ParamValues = { 10000, double.PositiveInfinity };
        private static readonly double CONST_A = 175.72;
        private static readonly double CONST_B = FullRaw;
        private static readonly double CONST_C = 46.85;

        public TempSensor36()
            : base(null, 3, 54)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }
      
        public TempSensor36(ILogger logger, int decimalPlaces)
        : base(logger, decimalPlaces, 54)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public override DeviceSensors Clone()
        {
            TempSensor36 sensor = new TempSensor36();
            CloneData(sensor);
            return sensor;
        }
       

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            // Only rawData[0] is read. Example: raw 2048 gives 2048 / 4096 = 0.5, times 175.72 =
            // 87.86, minus 46.85 = 41.01 °C.
            double value = (((double)rawData[0] / CONST_B) * CONST_A) - CONST_C;

            if (convertUnits)
            {
                value = ConvertToUSUnits(value);
            }
            return value;
        }

        public override int ReverseXferFunction(double rawSensorValue)
        {
            // Inverse of the forward formula: 41.01 gives (41.01 + 46.85) × 4096 / 175.72 = 2048.
            // The int cast truncates toward zero, so any fractional count is dropped.
            return (int)(((rawSensorValue + CONST_C) * CONST_B) / CONST_A);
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
