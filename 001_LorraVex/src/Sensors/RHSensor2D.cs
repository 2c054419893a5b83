/*
 * Converts a 12-bit raw humidity reading from the sensor with type code 0x2D into percent with the
 * quadratic C1 + C2·raw + C3·raw², and ReverseXferFunction inverts it with the quadratic formula.
 * Clone builds a default instance and copies shared state through CloneData.
 */
using LorraVex.Logs;
using LorraVex.Utilities;
using System;
using Units_Enum = LorraVex.Utilities.Units;

namespace LorraVex.Sensors
{
    public class RHSensor2D : DeviceSensors, ISensorInterface
    {
        private readonly double FullRaw = Math.Pow(2, 12);
        private readonly double C1 = -2.0468;
        private readonly double C2 = 0.0367;
        private readonly double C3 = -0.0000015955;

        public RHSensor2D() : base(null, 1, 0x2D)
        {
            DisplayPattern = "###.#";
            Units = "%";
            USUnits = "%";
            SIUnits = "%";
            Unit = Units_Enum.Humidity;
        }

        public RHSensor2D(ILogger logger, int decimalPlaces): base(logger, decimalPlaces, 0x2D)
        {
            DisplayPattern = "###.#";
            Units = "%";
           Unit = Units_Enum.Humidity;
        }
        public override DeviceSensors Clone()
        {
            var rh2DNewInstance = new RHSensor2D();
            CloneData(rh2DNewInstance);
            return rh2DNewInstance;
        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            // For raw 1000 this gives -2.0468 + 36.7 - 1.5955, about 33.06 %.
            return C1 + (C2 * rawData[0])+ (C3 *Math.Pow(rawData[0], 2.0));
        }

        public override int ReverseXferFunction(double rawSensorValue)
        {
            var a = C1 - rawSensorValue;
            // Solves C3·x² + C2·x + a = 0. Because C3 is negative, this root maps 33.06 back to
            // about 1000, and the cast then truncates it.
            var opt1 = -C2 + Math.Sqrt(Math.Pow(C2, 2.0) - (4 * a * C3));
            var bottom = (2.0 * C3);
            var rawValue = opt1 / bottom;
            return (int)rawValue;
        }
    }
}
