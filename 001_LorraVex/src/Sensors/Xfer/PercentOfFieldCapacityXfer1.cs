/*
 * Reinterprets raw bits as an IEEE 754 float on the data path; the keep-alive path computes a
 * percentage from a double array and clamps it to 0–200.
 */
using LorraVex.Sensors.Xfers;
using System;
using System.Linq;

namespace LorraVex.Sensors.Xfer
{
    class PercentOfFieldCapacityXfer1 : BaseXfer
    {
        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<PercentOfFieldCapacityXfer1>();
        #endregion

        #region Implement Interface Methods
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(raw), 0);
        }
        public override double KeepAliveDataRawToReal(int raw, params object[] arguments)
        {
            var values = (double[])arguments[0];
            // With two or more values the first is divided by the second, so 0.30 / 0.25 × 100 =
            // 120; with one value it is only scaled by 100. A zero divisor under a positive first
            // value gives infinity, which the clamp turns into 200.
            var value = values.Count() >= 2 ? (values[0] / values[1]) * 100.0 : (values[0] * 100.0);
            if (value < 0.0)
            {
                value = 0.0;
            }
            else if (value > 200.0)
            {
                value = 200.0;
            }
            return value;
        }
        #endregion
    }
}
