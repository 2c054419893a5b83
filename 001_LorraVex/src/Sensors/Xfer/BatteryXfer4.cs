/*
 * Converts a raw battery count into volts, then turns volts into a 0–100 percentage through four
 * linear bands of 25 points each, and flags a low battery below 3.1 V. GetRealValueAsPercentage
 * and IsLowBattery both take the volts that DataRawToReal produces, and a shared instance comes
 * from NorsaFen.Current.GetInstance.
 */
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    internal class BatteryXfer4 : BaseXfer, IBatteryXfer
    {
        #region Private Static Constant Fields
        /// <summary>
        /// Band edges in volts for 100, 75, 50 and 25 percent; the bands are uneven, so 75–100 %
        /// spans 0.3 V while 25–50 % spans only 0.05 V.
        /// </summary>
        private const float k100_BATTERY_VOLTAGE = 3.5f;
        private const float k75_BATTERY_VOLTAGE = 3.2f;
        private const float k50_BATTERY_VOLTAGE = 3f;
        private const float k25_BATTERY_VOLTAGE = 2.95f;
        /// <summary>
        /// The low threshold lies inside the 50–75 % band: 3.1 V reads as (0.1 / 0.2) × 25 + 50 =
        /// 62.5 %.
        /// </summary>
        private const float kBATTERY_LOW_VOLTAGE = 3.1f;
        private const float kBATTERY_DEAD_VOLTAGE = 2.9f;
        #endregion

        #region IXfer Interface Implementation
        public double DataRawToReal(int raw, params object[] arguments)
        {
            // Example: raw 135 gives 1.2 × 135 / 45.9 ≈ 3.53 V, which is above 3.5 V and so
            // reports 100 %.
            return 1.2f * raw / 45.9;
        }

        public double GetRealValueAsPercentage(double real)
        {
            double realVal = real;
            if (realVal > k100_BATTERY_VOLTAGE)
                return 100;
            if (realVal > kBATTERY_DEAD_VOLTAGE)
            { /* Go through table to figure out which range voltage falls under */
                double	voltageRange, voltageMeasured;
                double percentageBase;
                if ((realVal >= k75_BATTERY_VOLTAGE)&&(realVal <= k100_BATTERY_VOLTAGE))
                {
                    voltageRange = k100_BATTERY_VOLTAGE - k75_BATTERY_VOLTAGE;
                    voltageMeasured = realVal - k75_BATTERY_VOLTAGE;
                    percentageBase = 75.0;
                } else if ((realVal >= k50_BATTERY_VOLTAGE)&&(realVal < k75_BATTERY_VOLTAGE))
                {
                    voltageRange = k75_BATTERY_VOLTAGE - k50_BATTERY_VOLTAGE;
                    voltageMeasured = realVal - k50_BATTERY_VOLTAGE;
                    percentageBase = 50.0;
                } else if ((realVal >= k25_BATTERY_VOLTAGE)&&(realVal < k50_BATTERY_VOLTAGE))
                {
                    voltageRange = k50_BATTERY_VOLTAGE - k25_BATTERY_VOLTAGE;
                    voltageMeasured = realVal - k25_BATTERY_VOLTAGE;
                    percentageBase = 25.0;
                } else
                { /* Must be between the min and max */
                    voltageRange = k25_BATTERY_VOLTAGE - kBATTERY_DEAD_VOLTAGE;
                    voltageMeasured = realVal - kBATTERY_DEAD_VOLTAGE;
                    percentageBase = 0.0;
                }
                // Interpolates inside the chosen band: 3.35 V falls in 3.2–3.5 V, so (0.15 / 0.3)
                // × 25 + 75 = 87.5 %. Exactly 3.5 V lands in the top band and yields 100, and
                // anything at or below 2.9 V returns 0.
                return ((voltageMeasured / voltageRange) * 25.0) + percentageBase;
            } else
                return 0.0;
        }

        public bool IsLowBattery(double real)
        {
            return real < kBATTERY_LOW_VOLTAGE;
        }

        #endregion

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<BatteryXfer4>();
        #endregion
    }
}
