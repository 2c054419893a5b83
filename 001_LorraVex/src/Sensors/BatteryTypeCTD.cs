using System;
using LorraVex.Devices;
using LorraVex.Logs;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Battery type CTD. Used by: Water Temp Pro, Bare Wire, Bare Wire Temperature/Conductivity/Depth, Water Temperature V2, Water Temperature Pro V2.
    /// </summary>
    public class BatteryTypeCTD : DeviceSensors, ISensorInterface, ISensorBatteryInterface
    {
        private const float kBATTERY_LOW_VOLTAGE = 6.2f;

        /// <summary>
        /// Battery type CTD default constructor.
        /// </summary>
        public BatteryTypeCTD()
            : base(null, 3, 0x7F)
        {
            DisplayPattern = "##.#";
            Units = "%";
        }
        /// <summary>
        /// Battery type CTD second overloaded constructor.
        /// </summary>
        /// <param name="logger">ILogger Object</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        public BatteryTypeCTD(ILogger logger, int decimalPlaces)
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
            BatteryTypeCTD s = new BatteryTypeCTD();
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
            // Raw count to volts at 35.41 counts per volt: 230 counts give about 6.50 V.
            var xVal = rawData[0] / 35.41;
            return xVal;
        }

        /// <summary>
        /// This returns the input value 'realValue', which should be scaled as the voltage reading. The battery will calculated how much percentage remains we should display.
        /// </summary>
        /// <param name="realValue"></param>
        /// <returns></returns>
        public double GetRealValueAsPercentage(double realValue)
        {
            // At or below 5.7 V the result is 1, not 0, so the lowest figure shown is 1 percent.
            if (realValue <= 5.7)
            {
                return 1;
            }
            else
                if (realValue >= 7.0)
            {
                return 100;
            }
            else
            {
                // A fourth-order polynomial in volts is used only between 5.7 and 7.0 V; its
                // result is then clamped to 1 to 100.
                var result = (158701.6 - 102268.9 * (realValue) + 24669.06 * (Math.Pow(realValue, 2)) - 2641.02 * (Math.Pow(realValue, 3)) + 105.9422 * (Math.Pow(realValue, 4)));
                if (result < 1) result = 1;
                if (result > 100.0) result = 100;
                return result;
            }
        }

        /// <summary>
        /// Determines whether or not the battery life is low.
        /// </summary>
        /// <param name="realValue">The voltage of the battery.</param>
        /// <returns>True if the battery life is low, false otherwise.</returns>
        public bool IsLowBattery(double realValue)
        {
            // Low is below 6.2 V, which falls inside the polynomial range.
            return (realValue < kBATTERY_LOW_VOLTAGE);
        }

    }
}
