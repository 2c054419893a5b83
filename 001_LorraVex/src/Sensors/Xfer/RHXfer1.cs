/*
 * Scales a 16-bit raw count linearly onto a 0–100 range and back again.
 */
using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    internal class RHXfer1 : BaseXfer
    {
        #region Private Static Constant Fields
        private readonly double FullRaw = Math.Pow(2, 16);
        private readonly double scale = 100;
        #endregion

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<RHXfer1>();
        #endregion

        #region Implement Interface Methods
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            // Example: raw 32768 gives 32768 × 100 / 65536 = 50; the inverse cast to int drops any
            // fraction.
            return raw * scale / FullRaw;
        }
        public override int DataRealToRaw(double real, params object[] arguments)
        {
            return (int)((real / scale) * FullRaw);
        }
        #endregion
    }
}
