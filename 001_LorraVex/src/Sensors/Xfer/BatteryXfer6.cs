/*
 * Scales an 8-bit raw count to a 0–10 V reading, expresses charge as a straight line from 3.6 V (0
 * %) to 6 V (100 %), and flags low battery strictly below 4.4 V.
 */
using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    class BatteryXfer6 : BaseXfer, IBatteryXfer
    {
        #region Private Static Constant Fields
        private double VrefValue = 10;
        private double FullRaw = Math.Pow(2, 8) - 1; // 255 max for 8-bits
        private const float kBATTERY_FULL_VOLTAGE = 6;
        private const float kBATTERY_LOW_VOLTAGE = 4.4f;
        private const float kBATTERY_DEAD_VOLTAGE = 3.6f;
        private const float kBATTERY_DELTA_VOLTAGE = (kBATTERY_FULL_VOLTAGE - kBATTERY_DEAD_VOLTAGE);
        #endregion

        #region IXfer Interface Implementation
        public double DataRawToReal(int raw, params object[] arguments)
        {
            // Example: raw 120 gives 10 / 255 × 120 ≈ 4.71 V, and raw 255 gives exactly 10 V.
            return (VrefValue / FullRaw) * raw;
        }

        public double GetRealValueAsPercentage(double real)
        {
            double val = real >= kBATTERY_DEAD_VOLTAGE ? real : kBATTERY_DEAD_VOLTAGE;
            val = val <= kBATTERY_FULL_VOLTAGE ? val : kBATTERY_FULL_VOLTAGE;
            // After the clamp to 3.6–6 V, 4.8 V gives 1.2 / 2.4 × 100 = 50 %, and anything above 6
            // V gives 100.
            return ((val - kBATTERY_DEAD_VOLTAGE) / kBATTERY_DELTA_VOLTAGE) * 100;
        }

        public bool IsLowBattery(double real)
        {
            return real < kBATTERY_LOW_VOLTAGE;
        }

        #endregion

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<BatteryXfer6>();
        #endregion
    }
}
