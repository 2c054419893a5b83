/*
 * Converts raw counts to volts by dividing them by 76.64 and reports charge in three steps: above
 * 2.9 V is 100, 2.7–2.9 V is 66, 2.53–2.7 V is 33, and anything lower is 0.
 */
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    internal class BatteryXfer9 : BaseXfer, IBatteryXfer
    {
        #region Private Static Constant Fields
        private const float kBATTERY_FULL_VOLTAGE = 2.9f;
        private const float kBATTERY_TWO_THIRDS_VOLTAGE = 2.7f;
        private const float kBATTERY_ONE_THIRD_VOLTAGE = 2.53f;
        #endregion

        #region IXfer Interface Implementation
        public double DataRawToReal(int raw, params object[] arguments)
        {
            // Example: raw 210 gives 210 / 76.64 ≈ 2.74 V, which reports 66 % and is not low.
            return raw / 76.64;
        }

        public double GetRealValueAsPercentage(double real)
        {
            double realVal = real;

            if (realVal > kBATTERY_FULL_VOLTAGE)
                return 100;
            else if (realVal >= kBATTERY_TWO_THIRDS_VOLTAGE)
                return 66;
            else if (realVal >= kBATTERY_ONE_THIRD_VOLTAGE)
                return 33;
            else
                return 0;
        }

        public bool IsLowBattery(double real)
        {
            // Low means below 2.7 V, the same readings that report 33 or 0.
            return real < kBATTERY_TWO_THIRDS_VOLTAGE;
        }

        #endregion

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<BatteryXfer9>();
        #endregion
    }
}
