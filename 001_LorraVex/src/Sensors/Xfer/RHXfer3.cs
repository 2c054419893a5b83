/*
 * Scales a 14-bit raw count onto 0–100, reports raw 16382 and above as exactly 100, and converts
 * back by the same factor.
 */
using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    internal class RHXfer3 : BaseXfer
    {
        #region Private Static Constant Fields
        private readonly double FullRaw = Math.Pow(2, 14);
        #endregion

        #region Public Static Properties
        public static new IXfer Shared => NorsaFen.Current.GetInstance<RHXfer3>();
        #endregion

        #region Implement Interface Methods
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            if (raw >= 16382)
            {
                return 100;
            }
            else
            {
                // Example: raw 8192 gives 8192 / 16384 × 100 = 50, and raw 16381 gives about
                // 99.98.
                return raw / FullRaw * 100;
            }
        }
        public override int DataRealToRaw(double real, params object[] arguments)
        {
            // A real value of 100 encodes to 16384, which the cap reads back as 100.
            return (int)((real / 100) * FullRaw);
        }
        #endregion
    }
}
