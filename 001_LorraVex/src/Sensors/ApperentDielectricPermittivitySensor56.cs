using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Apperent Dielectric Permittivity sensor 56. Accepts a 32-bit signed integer returns a float
    /// </summary>
    public class ApperentDielectricPermittivitySensor56 : DeviceSensors, ISensorInterface
    {
        /// <summary>
        /// Apperent Dielectric Permittivity sensor 56 default constructor.
        /// </summary>
        public ApperentDielectricPermittivitySensor56()
            : base(null, 1, 0x56)
        {
            // All three unit names are Ea, so switching measurement systems changes no label.
            DisplayPattern = "###.##";
            Units = "Ea";
            USUnits = "Ea";
            SIUnits = "Ea";
            Unit = Utilities.Units.ApperentDielectricPermittivity;
        }

        /// <summary>
        /// Apperent Dielectric Permittivity sensor 56 second overloaded constructor.
        /// </summary>
        /// <param name="logger">ILogger object</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        public ApperentDielectricPermittivitySensor56(ILogger logger, int decimalPlaces)
            : base(logger, decimalPlaces, 0x56)
        {
            DisplayPattern = "###.##";
            Units = "Ea";
            USUnits = "Ea";
            SIUnits = "Ea";
            Unit = Utilities.Units.ApperentDielectricPermittivity;
        }

        /// <summary>
        /// Clone method.
        /// </summary>
        /// <returns><see cref="DeviceSensors"/> object.</returns>
        public override DeviceSensors Clone()
        {
            // The copy starts from the default constructor with 1 decimal place; CloneData then
            // carries over the source's state.
            ApperentDielectricPermittivitySensor56 s = new ApperentDielectricPermittivitySensor56();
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
            // The raw int is reinterpreted bit for bit as a single-precision float, and no unit
            // conversion is applied, so convertUnits has no effect here.
            var val = BitConverter.ToSingle(BitConverter.GetBytes(rawData[0]), 0);
            return val;
        }
        public override double ConvertToUSUnits(double inputValue)
        {
            // Ea is the same in both systems, so this relies on the unit's own ToUS to leave the
            // value as is.
            return Unit.ToUS(inputValue, true);
        }

        public override double ConvertToSIUnits(double inputValue)
        {
            return Unit.ToSI(inputValue, true);
        }
    }
}
