/*
 * Reinterprets the raw int's bit pattern as an IEEE 754 single, and the statistics path passes
 * through the same decoding; raw 0x41C80000 gives 25.0.
 */
using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    public class TempXfer10 : BaseXfer
    {
        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<TempXfer10>();
        #endregion

        #region Implementation Methods
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(raw), 0);
        }

        public override double StatsRawToReal(int raw, params object[] arguments)
        {
            return DataRawToReal(raw, arguments);
        }
        #endregion
    }
}
