using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Logs;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Barometric pressure sensor 2C.
    /// </summary>
    public class BarometricPressureSensor2C : DeviceSensors
    {

        /// <summary>
        /// Barometric pressure sensor 2C default constructor.
        /// </summary>
        public BarometricPressureSensor2C()
            : base(null, 3, 0x2C)
        {
            // This type uses the double-array Xfer with a calibration object, unlike the 32-bit
            // variants that take raw ints.
            DisplayPattern = "###.##";
            Units = "kpa";
            USUnits = "psi";
            SIUnits = "kpa";
            Unit = Utilities.Units.Pressure;
        }

        /// <summary>
        /// Barometric pressure sensor 2C second overloaded constructor.
        /// </summary>
        /// <param name="logger">ILogger object</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        public BarometricPressureSensor2C(ILogger logger, int decimalPlaces)
            : base(logger, decimalPlaces, 0x2C)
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
            // Cloning uses the default constructor, which sets 3 decimal places before CloneData
            // copies the source's state.
            BarometricPressureSensor2C s = new BarometricPressureSensor2C();
            CloneData(s);
            return s;
        }

        /// <summary>
        /// A derived value read from the logger arrives as the bit pattern of a 32-bit float, so
        /// only rawData[0] is reinterpreted; convertUnits has no effect.
        /// </summary>
        public override double Xfer(int[] rawData, bool convertUnits)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(rawData[0]), 0);
        }

        /// <summary>
        /// Converts the raw sensor data into actual data values (with a given calibration).
        /// </summary>
        /// <param name="rawData">Raw data.</param>
        /// <param name="calibration">Dynamic Property object.</param>
        /// <returns>Converted value.</returns>
        public override double Xfer(double[] rawData, DynamicProperty calibration)
        {
            // Only the first element is checked for -888.888; if it is the marker, the marker is
            // returned instead of a difference.
            if (rawData[0] == -888.888) return -888.888;
            // The result is the second element minus the first, so rawData must hold at least two
            // values; for example 101.3 and 0.2 give 101.1.
            return rawData[1] - rawData[0];
        }

        /// <inheritdoc />
        public override double ConvertToUSUnits(double inputValue)
        {
            return Unit.ToUS(inputValue, true);
        }

        /// <inheritdoc />
        public override double ConvertToSIUnits(double inputValue)
        {
            return Unit.ToSI(inputValue, true);
        }
    }
}
