using LorraVex.Devices;
using LorraVex.Logs;
using System;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Battery type 11. Used by External Temperature sensor v1.
    /// </summary>
    public class BatteryType11 : DeviceSensors, ISensorInterface, ISensorBatteryInterface
     {
        private readonly double FullRaw = Math.Pow(2, 8) - 1;
        private readonly double VrefValue = 2.5;    //For External Temp.

        private const float kBATTERY_FULL_VOLTAGE = 3.0f;
        private const float kBATTERY_LOW_VOLTAGE = 2.2f;
        private const float kBATTERY_DEAD_VOLTAGE = 1.8f;
        private const float kBATTERY_DELTA_VOLTAGE = (kBATTERY_FULL_VOLTAGE - kBATTERY_DEAD_VOLTAGE);

        /// <summary>
        /// Battery type 11 default constructor.
        /// </summary>
        public BatteryType11()
            : base(null, 3, 0x7F)
        {
            DisplayPattern = "##.#";
            Units = "%";
        }
        /// <summary>
        /// Battery type 11 default constructor.
        /// </summary>
        /// <param name="logger">ILogger Object</param>
        /// <param name="decimalPlaces">Number of decimal places</param>
        public BatteryType11(ILogger logger, int decimalPlaces)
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
            BatteryType11 s = new BatteryType11();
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
            // Raw count to volts over a 128-step scale of a 2.5 V reference: a count of 100 gives
            // about 1.95 V.
            return VrefValue / 128 * rawData[0];
        }

        /// <summary>
        /// This returns the input value 'realValue', which should be scaled as the voltage reading. The battery will calculated how much percentage remains we should display.
        /// </summary>
        /// <param name="realValue"></param>
        /// <returns></returns>
        public double GetRealValueAsPercentage(double realValue)
        {
            var batteryVoltage = realValue;
            // The voltage is clamped to the 1.8 to 3.0 V range so the percentage always stays
            // within 0 to 100.
            if (batteryVoltage <= kBATTERY_DEAD_VOLTAGE) batteryVoltage = kBATTERY_DEAD_VOLTAGE;
            if (batteryVoltage >= kBATTERY_FULL_VOLTAGE) batteryVoltage = kBATTERY_FULL_VOLTAGE;
            // Linear between dead and full voltage: 2.4 V gives (2.4 - 1.8) / 1.2 * 100 = 50
            // percent.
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
            // Low includes exactly 2.2 V, which is about 33 percent on this scale.
            return (realValue <= kBATTERY_LOW_VOLTAGE);
        }


    }
}
