/*
 * Treats the raw int as the bit pattern of an IEEE 754 single and returns that float. The Stats
 * and Adv paths call the virtual DataRawToReal, so a subclass that overrides it changes all three
 * paths.
 */
using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    public class GenericIEE754FloatingXfer : BaseXfer
    {
        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<GenericIEE754FloatingXfer>();
        #endregion

        #region Implement Interface Methods
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            // Example: raw 0x3F800000 decodes to 1.0.
            return BitConverter.ToSingle(BitConverter.GetBytes(raw), 0);
        }

        public override double StatsRawToReal(int raw, params object[] arguments)
        {
            return DataRawToReal(raw, arguments);
        }
        public override double AdvRawToReal(int raw, params object[] arguments)
        {
            return DataRawToReal(raw, arguments);
        }
        #endregion
    }
}
