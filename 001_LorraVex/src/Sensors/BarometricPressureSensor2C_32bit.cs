using LorraVex.Devices;
using LorraVex.Logs;
using System;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Barometric Pressure sensor type 2C 32bit. Accepts a 32-bit signed integer returns a float
    /// </summary>
    internal class BarometricPressureSensor2C_32bit : DeviceSensors, ISensorInterface
    {
        public BarometricPressureSensor2C_32bit() : base(null, 1, 0x2C)
        {
            // Units here are mba with inw for the US system, unlike the kpa/psi pair of the
            // non-32-bit 2C sensor with the same 0x2C code.
            DisplayPattern = "###.##";
            Units = "mba";
            USUnits = "inw";
            SIUnits = "mba";
            Unit = Utilities.Units.BarometricPressure;
        }
        /// <summary>
        /// Barometric pressure sensor 2C 32-bit second overloaded constructor.
        /// </summary>
        /// <param name="logger">ILogger object</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        public BarometricPressureSensor2C_32bit(ILogger logger, int decimalPlaces)
            : base(logger, decimalPlaces, 0x2C)
        {
            DisplayPattern = "###.##";
            Units = "mba";
            USUnits = "inw";
            SIUnits = "mba";
            Unit = Utilities.Units.BarometricPressure;
        }

        /// <summary>
        /// Clone method.
        /// </summary>
        /// <returns><see cref="DeviceSensors"/> object.</returns>
        public override DeviceSensors Clone()
        {
            // The copy is built by the parameterless constructor, then CloneData carries over the
            // source's settings.
            BarometricPressureSensor2C_32bit s = new BarometricPressureSensor2C_32bit();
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
            // The raw int is the bit pattern of a single-precision float; reinterpreting its bytes
            // recovers the reading, and convertUnits is ignored.
            var val = BitConverter.ToSingle(BitConverter.GetBytes(rawData[0]), 0);
            return val;
        }



        public override double ConvertToUSUnits(double inputValue)
        {
            return Unit.ToUS(inputValue, true);
        }

        public override double ConvertToSIUnits(double inputValue)
        {
            return Unit.ToSI(inputValue, true);
        }
    }
}
