/*
 * Converts readings from a 14-bit humidity sensor with type code 0x24 into percent relative
 * humidity and back. Xfer divides the first raw word by 2^14 and scales it to 0–100, and
 * ReverseXferFunction undoes that scaling. Clone builds a fresh instance and copies shared state
 * through CloneData.
 */
using LorraVex.Logs;
using LorraVex.Utilities;
using System;
using Units_Enum = LorraVex.Utilities.Units;

namespace LorraVex.Sensors
{
    public class RHSensor24 : DeviceSensors, ISensorInterface
    {
        private readonly double FullRaw = Math.Pow(2, 14);

        public RHSensor24() : base(null, 1, 0x24)
        {
            DisplayPattern = "###.#";
            Units = "%";
            USUnits = "%";
            SIUnits = "%";
            Unit = Units_Enum.Humidity;
        }

        public RHSensor24(ILogger logger, int decimalPlaces): base(logger, decimalPlaces, 0x24)
        {
            DisplayPattern = "###.#";
            Units = "%";
           Unit = Units_Enum.Humidity;
        }
        public override DeviceSensors Clone()
        {
            var rh24NewInstance = new RHSensor24();
            CloneData(rh24NewInstance);
            return rh24NewInstance;
        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            // Readings of 16382 or more are clamped to exactly 100 instead of about 99.99.
            if(rawData[0] >= 16382)
            {
                return 100.0;
            }

            // For example, 8192 / 16384 × 100 gives 50.0.
            return (((double)rawData[0]) / FullRaw) * 100.0;

        }

        public override int ReverseXferFunction(double rawSensorValue)
        {
            return (int) (rawSensorValue / 100.0 * FullRaw);
        }
    }
}
