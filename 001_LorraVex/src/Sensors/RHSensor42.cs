/*
 * Scales a 16-bit raw humidity word from the sensor with type code 0x42 linearly onto 0–100 % and
 * back. Both constructors set percent display units, and Clone copies shared state into a fresh
 * default instance through CloneData.
 */
using LorraVex.Logs;
using LorraVex.Utilities;
using System;
using Units_Enum = LorraVex.Utilities.Units;

namespace LorraVex.Sensors
{
    public class RHSensor42 : DeviceSensors, ISensorInterface
    {
        private readonly double FullRaw = Math.Pow(2, 16);
        private readonly double scale = 100;
        
        public RHSensor42(): base(null, 1, 0x42)
        {
            DisplayPattern = "###.#";
            Units = "%";
            USUnits = "%";
            SIUnits = "%";
            Unit = Units_Enum.Humidity;
        }

        public RHSensor42(ILogger logger, int decimalPlaces): base(logger, decimalPlaces, 0x42)
        {
            DisplayPattern = "###.#";
            Units = "%";
            Unit = Units_Enum.Humidity;

        }
        public override DeviceSensors Clone()
        {
            var RH42NewInstance = new RHSensor42();
           CloneData(RH42NewInstance);
            return RH42NewInstance;
        }
        public override double Xfer(int[] rawData, bool convertUnits)
        {
            // Only rawData[0] is read. For example, 32768 × 100 / 65536 gives 50.0.
            return ((double)(rawData[0]) * scale / FullRaw);
        }

        public override int ReverseXferFunction(double rawSensorValue)
        {
            // This is the inverse of Xfer, truncated toward zero by the cast, so 50.0 gives 32768.
            var a = rawSensorValue / scale * FullRaw;
            return (int)a;
        }
    }
}
