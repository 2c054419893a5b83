/*
 * Decodes live data as a four-bit exponent over a twelve-bit mantissa, giving 0.01 × 2^exponent ×
 * mantissa, while statistics values are the raw bit pattern of an IEEE 754 float and are
 * reinterpreted directly.
 */
using System;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    class LightXfer2 : BaseXfer
    {
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            double exponent = (raw & 0xF000) >> 12;
            double SensorData = (raw & 0xFFF);

            return 0.01 * Math.Pow(2, exponent) * SensorData;
        }

        public override double StatsRawToReal(int raw, params object[] arguments)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(raw), 0);
        }

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<LightXfer2>();
        #endregion
    }
}
