/*
 * Converts a 12-bit raw count to a temperature with UtilityMethods.TempC, rounded to two decimals,
 * and finds the raw count for a given temperature by a binary search over 0–4095 that calls the
 * forward conversion.
 */
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using System;

namespace LorraVex.Sensors.Xfer
{
    internal class TempXfer1 : BaseXfer
    {
        #region Private Attributes
        private double FullRaw = Math.Pow(2, 12);
        double[] ParamValues = new double[] { 10000.00, double.PositiveInfinity };
        #endregion

        #region Interface Implementation
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            return Math.Round(UtilityMethods.TempC(Convert.ToDouble(raw), FullRaw, ParamValues[0], ParamValues[1]), 2);
        }

        public override int DataRealToRaw(double real, params object[] arguments)
        {
            int low = 0;
            int high = ((int)FullRaw) - 1;
            int mid = high / 2;
            int prevmid = 2000000;
            int counter = ((int)FullRaw) - 1;
            // prevmid starts outside the raw range so that the first pass runs; counter limits the
            // loop to 4095 passes, and -1 comes back only if it runs out.
            while ((mid != prevmid) && counter-- > 0)
            {
                prevmid = mid;
                var tempval = this.DataRawToReal(mid);
                var tev = Math.Round(tempval * 1000) / 1000;
                var connv = Math.Round(real * 1000) / 1000;
                // Both sides are rounded to three decimals, but DataRawToReal already rounds to
                // two, so an exact match needs a target with at most two decimals.
                if (tev.Equals(connv))  // Get Exact Match ( upto 3 decimal digit)
                {
                    return mid;
                }
                else if (tempval > real)
                {
                    // Moving low upward while the reading is above the target relies on readings
                    // falling as raw rises.
                    low = mid;
                    mid = (high - low) / 2 + low;
                }
                else
                {
                    high = mid;
                    mid = (high - low) / 2 + low;
                }

                if (mid == prevmid)
                {
                    // Once the interval stops shrinking, the last midpoint is returned as the
                    // nearest raw count.
                    return mid;
                }
            }

            return -1;
        }
        #endregion

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<TempXfer1>();
        #endregion
    }
}
