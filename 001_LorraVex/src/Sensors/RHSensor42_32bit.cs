/*
 * A humidity sensor that shares type code 0x42. It accepts either a single 32-bit word that holds
 * a float, or a raw word array that it scales to percent. Clone copies shared state into a fresh
 * default instance through CloneData.
 */
using LorraVex.Logs;
using LorraVex.Utilities;
using System;
using System.Text;
using Units_Enum = LorraVex.Utilities.Units;

namespace LorraVex.Sensors
{
    public class RHSensor42_32bit : DeviceSensors, ISensorInterface
    {
        public RHSensor42_32bit() : base(null, 1, 0x42)
        {
            DisplayPattern = "###.#";
            Units = "%";
            USUnits = "%";
            SIUnits = "%";
            Unit = Units_Enum.Humidity;
        }

        public RHSensor42_32bit(ILogger logger, int decimalPlaces): base(logger, decimalPlaces, 0x42)
        {
            DisplayPattern = "###.#";
            Units = "%";
            Unit = Units_Enum.Humidity;

        }
        public override DeviceSensors Clone()
        {
            var RH42NewInstance = new RHSensor42_32bit();
           CloneData(RH42NewInstance);
            return RH42NewInstance;
        }
        public override double Xfer(int rawData, bool convertUnits)
        {
            // Reinterprets the integer's bits as an IEEE single. GetBytes and ToSingle use the
            // same byte order, so the bits pass through unchanged.
            return BitConverter.ToSingle(BitConverter.GetBytes(rawData), 0);
        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            // This overload scales by 2^14, not 2^16, so raw 8192 gives 50.0.
            return ((double)(rawData[0]) * 100 / 16384);
        }

        public override int ReverseXferFunction(double rawSensorValue)
        {
            var a = rawSensorValue * 16384 / 100;
            return (int)a;
        }
    }
}
