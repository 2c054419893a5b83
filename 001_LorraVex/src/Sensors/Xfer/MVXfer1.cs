/*
 * Converts a 16-bit offset-binary count centred on 32768 into millivolts using a 2.048 V reference
 * and a gain of 4, and converts back again.
 */
using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    internal class MVXfer1 : BaseXfer
    {
        #region Private Static Constant Fields
        private const double VRef = 2.048;
        private const double Gain = 4;
        private const double BitDepth = 16;
        private const double VtomV = 1000;
        private const double RawOffset = 32768;
        #endregion

        #region Implement Interface Methods
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            // Example: raw 65535 gives 32767 × 2.048 / 4 / 32767 × 1000 = 512 mV, and raw 32768
            // gives 0.
            return (raw - RawOffset) * VRef / Gain / (Math.Pow(2, BitDepth - 1) - 1) * VtomV;
        }
        public override int DataRealToRaw(double real, params object[] arguments)
        {
            // The int cast drops any fraction of the computed count.
            return (int)((real / VtomV * (Math.Pow(2, BitDepth - 1) - 1) * Gain / VRef) + RawOffset);
        }
        #endregion

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<MVXfer1>();
        #endregion
    }
}
