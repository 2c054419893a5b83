using LorraVex.Devices;
using LorraVex.Logs;
using System;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Battery Type 2300. Used by: Pulse V2, Solar Radiation V2, MX Bar, MX CO2, MX AU(V3), Soil Moisture, BASO Salinity V3.
    /// </summary>
    public class BatteryType2300 : DeviceSensors, ISensorInterface, ISensorBatteryInterface
    {
        private readonly double FullRaw = Math.Pow(2, 8) - 1;

        private const float k100_BATTERY_VOLTAGE = 3.5f;
        private const float k75_BATTERY_VOLTAGE = 3.2f;
        private const float k50_BATTERY_VOLTAGE = 3.0f;
        private const float k25_BATTERY_VOLTAGE = 2.95f;
        /// <summary>
        /// The full voltage constant is not used by the percentage, which tops out at 3.5 V.
        /// </summary>
        private const float kBATTERY_FULL_VOLTAGE = 3.6f;
        private const float kBATTERY_LOW_VOLTAGE = 3.1f;
        private const float kBATTERY_DEAD_VOLTAGE = 2.9f;

        /// <summary>
        /// Battery type 2300 default constructor.
        /// </summary>
        public BatteryType2300()
            : base(null, 1, 0x7F)
        {
            DisplayPattern = "##.#";
            Units = "%";
        }
        /// <summary>
        /// Battery type 2300 second overloaded constructor.
        /// </summary>
        /// <param name="logger">ILogger Object</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        public BatteryType2300(ILogger logger, int decimalPlaces)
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
            BatteryType2300 s = new BatteryType2300();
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
            // Same scaling as type 00: 1.2 times the count over 45.9, so 130 counts give about
            // 3.40 V.
            return 1.2f * rawData[0] / 45.9;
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

            // The order matters: the 100 and dead tests run first, then the bands are checked from
            // the top down, so each band only sees voltages below the one above it.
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
                // Each band maps its voltage span onto 25 percent; for 3.35 V the top band gives
                // (0.15 / 0.3) * 25 + 75 = 87.5.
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
                // This band spans only 0.05 V, so small voltage changes here move the percentage
                // quickly.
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

            // Results run continuously from 0 just above 2.9 V up to 100 at 3.5 V; the constants
            // are floats, so band edges carry float rounding.
            return ((supremum / delta) * 25) + baseValue;
        }

        /// <summary>
        /// Determines whether or not the battery life is low.
        /// </summary>
        /// <param name="realValue">The voltage of the battery.</param>
        /// <returns>True if the battery life is low, false otherwise.</returns>
        public bool IsLowBattery(double realValue)
        {
            // Low is below 3.1 V, which lies inside the 50 to 75 percent band.
            return (realValue < kBATTERY_LOW_VOLTAGE);
        }

    }
}
