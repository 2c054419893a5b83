using System;
using LorraVex.Devices;
using LorraVex.Logs;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Battery type 13. Used by: OCTM sensor.
    /// </summary>
    public class BatteryType13 : DeviceSensors, ISensorInterface, ISensorBatteryInterface
    {
        private readonly double FullRaw = Math.Pow(2, 8) - 1;
        private readonly double VrefValue = 10.0;		//Battery Vref for OCTM.

        private const float kBATTERY_FULL_VOLTAGE = 6.0f;
        private const float kBATTERY_LOW_VOLTAGE = 4.4f;
        private const float kBATTERY_DEAD_VOLTAGE = 3.6f;
        private const float kBATTERY_DELTA_VOLTAGE = (kBATTERY_FULL_VOLTAGE - kBATTERY_DEAD_VOLTAGE);

        /// <summary>
        /// Battery tpye 13 default constructor.
        /// </summary>
        public BatteryType13()
            : base(null, 3, 0x7F)
        {
            DisplayPattern = "##.#";
            Units = "%";
        }
        /// <summary>
        /// Battery tpye 13 second overloaded constructor.
        /// </summary>
        /// <param name="logger">ILogger Object</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        public BatteryType13(ILogger logger, int decimalPlaces)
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
            BatteryType13 s = new BatteryType13();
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
            // Raw count to volts over 255 steps of a 10 V reference: a count of 128 gives about
            // 5.02 V.
            return VrefValue / (FullRaw) * rawData[0];
        }

        /// <summary>
        /// This returns the input value 'realValue', which should be scaled as the voltage reading. The battery will calculated how much percentage remains we should display.
        /// </summary>
        /// <param name="realValue"></param>
        /// <returns></returns>
        public double GetRealValueAsPercentage(double realValue)
        {
            var batteryVoltage = realValue;
            // The voltage is clamped to 3.6 to 6.0 V so the percentage stays within 0 to 100.
            if (batteryVoltage <= kBATTERY_DEAD_VOLTAGE) batteryVoltage = kBATTERY_DEAD_VOLTAGE;
            if (batteryVoltage >= kBATTERY_FULL_VOLTAGE) batteryVoltage = kBATTERY_FULL_VOLTAGE;
            // Linear between dead and full: 4.8 V gives (4.8 - 3.6) / 2.4 * 100 = 50 percent.
            var batteryPercentage = (batteryVoltage - kBATTERY_DEAD_VOLTAGE) / kBATTERY_DELTA_VOLTAGE * 100;
            return batteryPercentage;
        }

        /// <summary>
        /// Determines whether or not the battery life is low.
        /// </summary>
        /// <param name="realValue">The voltage of the battery.</param>
        /// <returns>True if the battery life is low, false otherwise.</returns>
        public bool IsLowBattery(double realValue)
        {
            // Low is strictly below 4.4 V, about 33 percent on this scale.
            return (realValue < kBATTERY_LOW_VOLTAGE);
        }
    }
}
