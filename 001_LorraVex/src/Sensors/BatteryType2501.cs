using LorraVex.Devices;
using LorraVex.Logs;
using System;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Battery Type 2501. Used by: PLUG (us)
    /// </summary>
    public class BatteryType2501 : DeviceSensors, ISensorInterface, ISensorBatteryInterface
    {
        private readonly double FullRaw = Math.Pow(2, 8) - 1;

        private const float kBATTERY_100_VOLTAGE = 1.60f;
        private const float kBATTERY_75_VOLTAGE = 1.32f;
        private const float kBATTERY_50_VOLTAGE = 1.23f;
        private const float kBATTERY_25_VOLTAGE = 1.05f;
        private const float kBATTERY_0_VOLTAGE = 0.80f;

        private const float kBATTERY_SCALE_1 = 0.0112f;
        private const float kBATTERY_SCALE_2 = 0.00356f;
        private const float kBATTERY_SCALE_3 = 0.00716f;
        private const float kBATTERY_SCALE_4 = 0.00996f;

        /// <summary>
        /// Battery type 2501 default constructor.
        /// </summary>
        public BatteryType2501()
            : base(null, 1, 0x7F)
        {
            DisplayPattern = "##.#";
            Units = "%";
        }
        /// <summary>
        /// Battery type 2501 second overloaded constructor.
        /// </summary>
        /// <param name="logger">ILogger Object</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        public BatteryType2501(ILogger logger, int decimalPlaces)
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
            BatteryType2501 s = new BatteryType2501();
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
            // Raw count to volts at 138.93 counts per volt: 180 counts give about 1.30 V.
            return rawData[0] / 138.93;
        }

        /// <summary>
        /// This returns the input value 'realValue', which should be scaled as the voltage reading. The battery will calculated how much percentage remains we should display.
        /// </summary>
        /// <param name="realValue"></param>
        /// <returns></returns>
        public double GetRealValueAsPercentage(double realValue)
        {
            var x = realValue;
            double b = 0.00, xi = 0.00, r = 0.00;

            // At or above 1.60 V the result is fixed at 100; below that, bands are tested from the
            // top down.
            if (x >= kBATTERY_100_VOLTAGE) return 100.0;

            else if (x >= kBATTERY_75_VOLTAGE)
            {
                // Each scale is volts per percent for its band, about the band's voltage span
                // divided by 25.
                b = kBATTERY_SCALE_1;
                xi = kBATTERY_75_VOLTAGE;
                r = 75.0;
            }
            else if (x >= kBATTERY_50_VOLTAGE)
            {
                b = kBATTERY_SCALE_2;
                xi = kBATTERY_50_VOLTAGE;
                r = 50.00;
            }
            else if (x >= kBATTERY_25_VOLTAGE)
            {
                b = kBATTERY_SCALE_3;
                xi = kBATTERY_25_VOLTAGE;
                r = 25.00;
            }
            else if (x >= kBATTERY_0_VOLTAGE)
            {
                b = kBATTERY_SCALE_4;
                xi = kBATTERY_0_VOLTAGE;
                r = 0.00;
            }
            else
            {
                // Below 0.80 V the result is 0, so the output never goes negative.
                return 0.00;
            }

            // The band's base percent plus the voltage above its floor divided by volts per
            // percent; 1.30 V gives 50 + 0.07 / 0.00356, about 69.7.
            return (r + ((x - xi) / b));
        }

        /// <summary>
        /// Determines whether or not the battery life is low.
        /// </summary>
        /// <param name="realValue">The voltage of the battery.</param>
        /// <returns>True if the battery life is low, false otherwise.</returns>
        public bool IsLowBattery(double realValue)
        {
            // Low is below 1.05 V, the 25 percent point.
            return (realValue < kBATTERY_25_VOLTAGE);
        }

    }
}
