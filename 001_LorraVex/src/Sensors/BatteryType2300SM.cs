using LorraVex.Devices;
using LorraVex.Logs;
using System;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Battery Type 2300SM. Used by: Solar Radiation V2 with External Run Time.
    /// </summary>
    public class BatteryType2300SM : DeviceSensors, ISensorInterface, ISensorBatteryInterface
    {
        private readonly double FullRaw = Math.Pow(2, 8) - 1;

        private const float k100_BATTERY_VOLTAGE = 3.5f;
        private const float k75_BATTERY_VOLTAGE = 3.2f;
        private const float k50_BATTERY_VOLTAGE = 3.0f;
        private const float k25_BATTERY_VOLTAGE = 2.95f;
        private const float kBATTERY_FULL_VOLTAGE = 3.6f;
        private const float kBATTERY_LOW_VOLTAGE = 3.1f;
        private const float kBATTERY_DEAD_VOLTAGE = 2.9f;

        /// <summary>
        /// Battery type 2300SM default constructor.
        /// </summary>
        public BatteryType2300SM()
            : base(null, 1, 0x7F)
        {
            DisplayPattern = "##.#";
            Units = "%";
        }
        /// <summary>
        /// Battery type 2300SM second overloaded constructor.
        /// </summary>
        /// <param name="logger">ILogger Object</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        public BatteryType2300SM(ILogger logger, int decimalPlaces)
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
            BatteryType2300SM s = new BatteryType2300SM();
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
            // Raw count to volts at 70.83 counts per volt: 220 counts give about 3.11 V.
            return (rawData[0] / 70.83);
        }

        /// <summary>
        /// This returns the input value 'realValue', which should be scaled as the voltage reading. The battery will calculated how much percentage remains we should display.
        /// </summary>
        /// <param name="realValue"></param>
        /// <returns></returns>
        public double GetRealValueAsPercentage(double realValue)
        {
            var batteryVoltage = realValue;
            double delta;
            double supremum;
            double baseValue;

            // The same piecewise scale as type 2300; only the raw-to-voltage scaling in Xfer
            // differs.
            if (batteryVoltage > k100_BATTERY_VOLTAGE)
            {
                return 100;
            }
            else
                if (batteryVoltage <= kBATTERY_DEAD_VOLTAGE)
            {
                return 0;
            }
            else
                    if (batteryVoltage >= k75_BATTERY_VOLTAGE)
            {
                // Each band spreads its span over 25 percent: 3.1 V falls in the 50 band and gives
                // (0.1 / 0.2) * 25 + 50 = 62.5.
                delta = k100_BATTERY_VOLTAGE - k75_BATTERY_VOLTAGE;
                supremum = batteryVoltage - k75_BATTERY_VOLTAGE;
                baseValue = 75.0f;
            }
            else
                        if (batteryVoltage >= k50_BATTERY_VOLTAGE)
            {
                delta = k75_BATTERY_VOLTAGE - k50_BATTERY_VOLTAGE;
                supremum = batteryVoltage - k50_BATTERY_VOLTAGE;
                baseValue = 50.0f;
            }
            else
                            if (batteryVoltage >= k25_BATTERY_VOLTAGE)
            {
                delta = k50_BATTERY_VOLTAGE - k25_BATTERY_VOLTAGE;
                supremum = batteryVoltage - k25_BATTERY_VOLTAGE;
                baseValue = 25.0f;
            }
            else
            {
                delta = k25_BATTERY_VOLTAGE - kBATTERY_DEAD_VOLTAGE;
                supremum = batteryVoltage - kBATTERY_DEAD_VOLTAGE;
                baseValue = 0.0f;
            }

            // The result is continuous between bands, from 0 above 2.9 V to 100 at 3.5 V.
            return ((supremum / delta) * 25) + baseValue;
        }

        /// <summary>
        /// Determines whether or not the battery life is low.
        /// </summary>
        /// <param name="realValue">The voltage of the battery.</param>
        /// <returns>True if the battery life is low, false otherwise.</returns>
        public bool IsLowBattery(double realValue)
        {
            // Low is strictly below 3.1 V, so a 62.5 percent reading is not yet low.
            return (realValue < kBATTERY_LOW_VOLTAGE);
        }

    }
}
