/*
 * Scales raw counts by 100 / 16384 on the data path with no upper cap, while the Adv path
 * reinterprets the raw bits as an IEEE 754 float.
 */
using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    internal class RHXfer4 : BaseXfer
    {
        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<RHXfer4>();
        #endregion

        #region Implement Interface Methods
        public override double AdvRawToReal(int raw, params object[] arguments)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(raw),0);
        }

        public override double DataRawToReal(int raw, params object[] arguments)
        {
            // Example: raw 4096 gives 25; the inverse cast to int drops any fraction.
            return (raw * 100d) / 16384d;
        }

        public override int DataRealToRaw(double real, params object[] arguments)
        {
            return (int)(real * 16384 / 100);
        }
        #endregion
    }
}
