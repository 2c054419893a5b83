using System;
using LorraVex.Devices;
using LorraVex.Logs;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Battery type 00.
    /// </summary>
    public class BatteryType00 : DeviceSensors, ISensorInterface, ISensorBatteryInterface
    {
        private readonly double FullRaw = Math.Pow(2, 8) - 1;

        private const float kBATTERY_FULL_VOLTAGE = 2.9f;
        private const float kBATTERY_TWO_THIRDS_VOLTAGE = 2.7f;
        private const float kBATTERY_ONE_THIRD_VOLTAGE = 2.53f;

        /// <summary>
        /// Battery type 00 default constructor.
        /// </summary>
        public BatteryType00()
            : base(null, 3, 0x7F)
        {
            // Battery types use sensor code 0x7F and show percent with one decimal.
            DisplayPattern = "##.#";
            Units = "%";
        }
        /// <summary>
        /// Battery type 00 default constructor.
        /// </summary>
        /// <param name="logger">ILogger Object</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        public BatteryType00(ILogger logger, int decimalPlaces)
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
            BatteryType00 s = new BatteryType00();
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
            // Raw count to volts: 1.2 times the count over 45.9, so a count of 100 gives about
            // 2.61 V.
            return 1.2f * rawData[0] / 45.9;
        }

        /// <summary>
        /// This returns the input value 'realValue', which should be scaled as the voltage reading.
        /// </summary>
        /// <param name="realValue"></param>
        /// <returns></returns>
        public double GetRealValueAsPercentage(double realValue)
        {
            var batteryVoltage = realValue;
            // The steps are 100, 66, 33 and 0, not a continuous scale; a reading of exactly 2.9 V
            // gives 66 because the top test is strictly greater.
            if (batteryVoltage > kBATTERY_FULL_VOLTAGE)
            {
                return 100;
            }
            else
                if (batteryVoltage >= kBATTERY_TWO_THIRDS_VOLTAGE)
            {
                return 66;
            }
            else
                    if (batteryVoltage >= kBATTERY_ONE_THIRD_VOLTAGE)
            {
                return 33;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Determines whether or not the battery life is low.
        /// </summary>
        /// <param name="realValue">The voltage of the battery.</param>
        /// <returns>True if the battery life is low, false otherwise.</returns>
        public bool IsLowBattery(double realValue)
        {
            // Low is flagged below 2.7 V, so any reading shown as 33 or 0 percent is also reported
            // as low.
            return (realValue < kBATTERY_TWO_THIRDS_VOLTAGE);
        }

    }
}
