/*
 * Turns a raw count into volts against a 2.5 V reference split into 128 steps, reports charge as a
 * straight line from 1.8 V (0 %) to 3.0 V (100 %), and flags low battery at 2.2 V or below.
 */
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    internal class BatteryXfer5 : BaseXfer, IBatteryXfer
    {
        #region Private Static Constant Fields
        private readonly double VrefValue = 2.5;
        private const float kBATTERY_FULL_VOLTAGE = 3;
        private const float kBATTERY_LOW_VOLTAGE = 2.2f;
        private const float kBATTERY_DEAD_VOLTAGE = 1.8f;
        private const float kBATTERY_DELTA_VOLTAGE = (kBATTERY_FULL_VOLTAGE - kBATTERY_DEAD_VOLTAGE);
        #endregion

        #region IXfer Interface Implementation
        public double DataRawToReal(int raw, params object[] arguments)
        {
            // Example: raw 100 gives 2.5 / 128 × 100 ≈ 1.95 V.
            return (VrefValue / 128) * raw;
        }

        public double GetRealValueAsPercentage(double real)
        {
            double val = real >= kBATTERY_DEAD_VOLTAGE ? real : kBATTERY_DEAD_VOLTAGE;
            val = val <= kBATTERY_FULL_VOLTAGE ? val : kBATTERY_FULL_VOLTAGE;
            // The input is clamped to 1.8–3.0 V first, so the result stays within 0–100; 2.4 V
            // gives 0.6 / 1.2 × 100 = 50 %.
            return ((val - kBATTERY_DEAD_VOLTAGE) / kBATTERY_DELTA_VOLTAGE) * 100;
        }

        public bool IsLowBattery(double real)
        {
            return real <= kBATTERY_LOW_VOLTAGE;
        }

        #endregion

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<BatteryXfer5>();
        #endregion
    }
}
