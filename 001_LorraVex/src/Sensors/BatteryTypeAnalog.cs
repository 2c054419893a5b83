using LorraVex.Devices;
using LorraVex.Logs;
using System;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Battery Type Analog. Used by: PAR, Temperature.
    /// </summary>
    public class BatteryTypeAnalog : DeviceSensors, ISensorInterface, ISensorBatteryInterface
    {
        private readonly double FullRaw = Math.Pow(2, 8) - 1;
        private readonly double VrefValue = 70.83;

        private const float kBATTERY_FULL_VOLTAGE = 3.0072f;
        private const float kBATTERY_LOW_VOLTAGE = 2.0f;
        private const float kBATTERY_DEAD_VOLTAGE = 1.609487f;	//This is battery dead for a new equation the value for Ln(5)

        /// <summary>
        /// Battery type Analog default constructor.
        /// </summary>
        public BatteryTypeAnalog()
            : base(null, 3, 0x7F)
        {
            DisplayPattern = "##.#";
            Units = "%";
        }
        /// <summary>
        /// Battery type Analog second overloaded constructor.
        /// </summary>
        /// <param name="logger">ILogger Object</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        public BatteryTypeAnalog(ILogger logger, int decimalPlaces)
            : base(logger, decimalPlaces, 0x7F)
        {
            DisplayPattern = "##.#";
            Units = "%";
        }

        /// <summary>
        /// Clone method.
        /// </summary>
        /// <returns><see cref="DeviceSensors"/> object.</returns>
        public override DeviceSensors Clone()
        {
            BatteryTypeAnalog s = new BatteryTypeAnalog();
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
            // Raw count to volts at 70.83 counts per volt: 200 counts give about 2.82 V.
            return rawData[0] / VrefValue;
        }

        /// <summary>
        /// This returns the input value 'realValue', which should be scaled as the voltage reading. The battery will calculated how much percentage remains we should display.
        /// </summary>
        /// <param name="realValue"></param>
        /// <returns></returns>
        public double GetRealValueAsPercentage(double realValue)
        {
            var batteryVoltage = realValue;

            // Linear with no clamping: at the dead voltage this gives 0 and at about 3.007 V it
            // gives about 100, but readings outside that range give values below 0 or above 100.
            var batteryPercentage = 71.54544879233588 * (batteryVoltage - kBATTERY_DEAD_VOLTAGE);

            return batteryPercentage;
        }

        /// <summary>
        /// Determines whether or not the battery life is low.
        /// </summary>
        /// <param name="realValue">The voltage of the battery.</param>
        /// <returns>True if the battery life is low, false otherwise.</returns>
        public bool IsLowBattery(double realValue)
        {
            // Low is below 2.0 V, about 28 percent on this scale.
            return (realValue < kBATTERY_LOW_VOLTAGE);
        }
    }
}
