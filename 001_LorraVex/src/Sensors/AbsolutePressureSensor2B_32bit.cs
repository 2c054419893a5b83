using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using System;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Absolute pressure sensor 2B 32-bit.
    /// </summary>
    public class AbsolutePressureSensor2B_32bit : DeviceSensors, ISensorInterface
    {

        /// <summary>
        /// Absolute pressure sensor 2B 32-bit default constructor.
        /// </summary>
        public AbsolutePressureSensor2B_32bit()
            : base(null, 1, 0x2B)
        {
            // Both constructors set the same display and unit fields; keep them in step when one
            // changes.
            DisplayPattern = "###.##";
            Units = "kpa";
            USUnits = "psi";
            SIUnits = "kpa";
            Unit = Utilities.Units.Pressure;
        }

        /// <summary>
        /// Absolute pressure sensor 2B 32-bit second overloaded constructor.
        /// </summary>
        /// <param name="logger">ILogger object</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        public AbsolutePressureSensor2B_32bit(ILogger logger, int decimalPlaces)
            : base(logger, decimalPlaces, 0x2B)
        {
            DisplayPattern = "###.##";
            Units = "kpa";
            USUnits = "psi";
            SIUnits = "kpa";
            Unit = Utilities.Units.Pressure;
        }

        /// <summary>
        /// Clone method.
        /// </summary>
        /// <returns><see cref="DeviceSensors"/> object.</returns>
        public override DeviceSensors Clone()
        {
            // The new instance comes from the parameterless constructor, so logger and decimal
            // places are whatever CloneData copies; the constructor itself sets 1 decimal place.
            AbsolutePressureSensor2B_32bit s = new AbsolutePressureSensor2B_32bit();
            CloneData(s);
            return s;
        }

        /// <summary>
        /// Converts the raw sensor data into actual data values (with a given calibration).
        /// </summary>
        /// <param name="rawData">Raw data.</param>
        /// <param name="convertUnits">Indicates whether or not to convert to measurement system for the sensor value to SI units.</param>
        /// <returns>Converted value.</returns>
        
        public override double Xfer(int[] rawData, bool convertUnits)
        {
            // The raw int holds the bit pattern of an IEEE 754 single, so its bytes are
            // reinterpreted rather than cast; an integer cast would give a meaningless number.
            float val = BitConverter.ToSingle(BitConverter.GetBytes(rawData[0]), 0);
            // The result is always passed through SI conversion whatever convertUnits says, and is
            // narrowed back to float, so precision beyond single is lost.
            val = (float)ConvertToSIUnits(val);
            return val;
        }
        public override double ConvertToUSUnits(double inputValue)
        {
            // -888.888 is passed through untouched as a marker value so that it is never scaled
            // into a plausible-looking reading.
            if (inputValue == -888.888) return -888.888;
            return Unit.ToUS(inputValue, true);
        }

        public override double ConvertToSIUnits(double inputValue)
        {
            if (inputValue == -888.888) return -888.888;
            return Unit.ToSI(inputValue, true);
        }
    }
}
