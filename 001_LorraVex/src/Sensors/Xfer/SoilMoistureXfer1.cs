/*
 * Reinterprets the raw int's bit pattern as an IEEE 754 single on both the data and statistics
 * paths, with the statistics path passing through DataRawToReal.
 */
using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    class SoilMoistureXfer1 : BaseXfer
    {
        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<SoilMoistureXfer1>();
        #endregion

        #region Implement Interface Methods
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
