/*
 * Treats the 32 bits of rawData[0] as a single-precision float already in °C and only optionally
 * converts it to °F.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    /// <summary>
    /// This was the initial 22 conversion which required the internal temp conversion due to non-Envelope data.
    /// </summary>
    public class TempSensor22_32bit : DeviceSensors, ISensorInterface
    {
        /// <summary>
        /// This parameterless form uses 1 decimal place rather than 3. Clone starts from it before
        /// CloneData copies state.
        /// </summary>
        public TempSensor22_32bit() : base(null, 1, 34)
        {
            DisplayPattern = "###.##";
            Units = "°C";
            USUnits = "°F";
            SIUnits = "°C";
            Unit = LorraVex.Utilities.Units.Temperature;
        }

        public TempSensor22_32bit(ILogger logger, int decimalPlaces) :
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
            TempSensor22_32bit newCopy = new TempSensor22_32bit();
            CloneData(newCopy);
            return newCopy;
        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            // GetBytes and ToSingle use the same byte order, so this reinterprets the bits rather
            // than converting the number. The integer 0x41C80000 reads as 25.0, while the integer
            // 25 reads as a tiny denormal value.
            double value = BitConverter.ToSingle(BitConverter.GetBytes(rawData[0]), 0);
            return convertUnits ? ConvertToUSUnits(value) : value;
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
