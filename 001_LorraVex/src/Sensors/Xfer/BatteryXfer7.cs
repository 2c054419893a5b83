/*
 * Converts a raw count to volts by dividing it by 138.93, then maps volts to a percentage through
 * four bands between 0.8 V and 1.6 V, each with its own slope. Low battery is any reading under
 * the 25 % edge of 1.05 V.
 */
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    internal class BatteryXfer7 : BaseXfer, IBatteryXfer
    {
        #region Private Static Constant Fields
        private const float kBATTERY_100_VOLTAGE = 1.6f;
        private const float kBATTERY_75_VOLTAGE = 1.32f;
        private const float kBATTERY_50_VOLTAGE = 1.23f;
        private const float kBATTERY_25_VOLTAGE = 1.05f;
        private const float kBATTERY_0_VOLTAGE = 0.8f;

        /// <summary>
        /// Volts per percentage point for the 75, 50, 25 and 0 % bands, in that order; each one is
        /// close to its band width divided by 25, for example (1.6 − 1.32) / 25 = 0.0112.
        /// </summary>
        private const float kBATTERY_SCALE_1 = 0.0112f;
        private const float kBATTERY_SCALE_2 = 0.00356f;
        private const float kBATTERY_SCALE_3 = 0.00716f;
        private const float kBATTERY_SCALE_4 = 0.00996f;
        #endregion

        #region IXfer Interface Implementation
        public double DataRawToReal(int raw, params object[] arguments)
        {
            return raw / 138.93;
        }
        
        public double GetRealValueAsPercentage(double real)
        { 
            double val = real;
            
            double voltBase = 0;
            double scale = 0;
            double percentageBase = 0;
            
            // At or above 1.6 V the result is 100 and below 0.8 V it is 0; otherwise the highest
            // band whose lower edge the value reaches is the one chosen.
            if (val >= kBATTERY_100_VOLTAGE)
                return 100;
            else if (val >= kBATTERY_75_VOLTAGE)
            {
                voltBase = kBATTERY_75_VOLTAGE;
                scale = kBATTERY_SCALE_1;
                percentageBase = 75.0;
            }
            else if (val >= kBATTERY_50_VOLTAGE)
            {
                voltBase = kBATTERY_50_VOLTAGE;
                scale = kBATTERY_SCALE_2;
                percentageBase = 50.0;
            }
            else if (val >= kBATTERY_25_VOLTAGE)
            {
                voltBase = kBATTERY_25_VOLTAGE;
                scale = kBATTERY_SCALE_3;
                percentageBase = 25.0;
            }
            else if (val >= kBATTERY_0_VOLTAGE)
            {
                voltBase = kBATTERY_0_VOLTAGE;
                scale = kBATTERY_SCALE_4;
                percentageBase = 0.0;
            }
            else
                return 0;
            
            // Example: 1.46 V is in the 75 % band, so 75 + (1.46 − 1.32) / 0.0112 = 87.5 %.
            return percentageBase + ((val - voltBase) / scale);
        }

        public bool IsLowBattery(double real)
        {
            return real < kBATTERY_25_VOLTAGE;
        }

        #endregion

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<BatteryXfer7>();
        #endregion
    }
}
