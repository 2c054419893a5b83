using LorraVex.Devices;
using LorraVex.Logs;
using System;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Battery Type 2200. Used by: Water Level, TidbiT MX, TidbiT MX Temperature COnductivity, HOBO MX, HOBO MX Carbon Dioxide, HOBO MX Soil Moisture.
    /// </summary>
    public class BatteryType2200 : DeviceSensors, ISensorInterface, ISensorBatteryInterface
    {
        private readonly double FullRaw = Math.Pow(2, 8) - 1;

        private const float kBATTERY_FULL_VOLTAGE = 2.9f;
        private const float kBATTERY_TWO_THIRDS_VOLTAGE = 2.7f;
        private const float kBATTERY_ONE_THIRD_VOLTAGE = 2.53f;

        /// <summary>
        /// Battery type 2200 default constructor.
        /// </summary>
        public BatteryType2200()
            : base(null, 1, 0x7F)
        {
            // This battery type starts at 1 decimal place, while types 00, 11 and 13 start at 3.
            DisplayPattern = "##.#";
            Units = "%";
        }
        /// <summary>
        /// Battery type 2200 second overloaded constructor.
        /// </summary>
        /// <param name="logger">ILogger Object</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        public BatteryType2200(ILogger logger, int decimalPlaces)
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
            BatteryType2200 s = new BatteryType2200();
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
            // Raw count to volts at 76.64 counts per volt: a count of 210 gives about 2.74 V.
            return rawData[0] / 76.64;
        }

        /// <summary>
        /// This returns the input value 'realValue', which should be scaled as the voltage reading.
        /// </summary>
        /// <param name="realValue"></param>
        /// <returns></returns>
        public double GetRealValueAsPercentage(double realValue)
        {
            var batteryVoltage = realValue;
            // Only three nonzero steps exist; exactly 2.9 V gives 66 because the top test is
            // strictly greater.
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
            // Low is below 2.7 V, matching the point where the percentage drops to 33.
            return (realValue < kBATTERY_TWO_THIRDS_VOLTAGE);
        }

    }
}
