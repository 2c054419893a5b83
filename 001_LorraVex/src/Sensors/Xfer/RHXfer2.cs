/*
 * Maps raw counts through the quadratic C1 + C2·raw + C3·raw² and inverts it with the quadratic
 * formula.
 */
using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    internal class RHXfer2 : BaseXfer
    {
        #region Private Static Constant Fields
        private const double C1 = -2.0468;
        private const double C2 = 0.0367;
        private const double C3 = -1.5955E-6;
        #endregion

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<RHXfer2>();
        #endregion

        #region Implement Interface Methods
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            double tmp;
            tmp = C1 + C2 * raw + C3 * Math.Pow(raw, 2);
            return tmp;
        }

        public override int DataRealToRaw(double real, params object[] arguments)
        {
            double A = C1 - real;
            // Solves C3·r² + C2·r + (C1 − real) = 0 using the +sqrt root. Example: 33.058 gives A
            // ≈ −35.105, tmp ≈ −0.003191 and Div ≈ −3.191e-6, so raw ≈ 1000, which matches the
            // forward value for raw 1000.
            double tmp = (-C2 + Math.Sqrt((Math.Pow(C2, 2) - 4 * A * C3)));
            double Div = (C3) * 2;

            int raw = (int)(tmp / Div);

            return raw;
        }

        #endregion
    }
}
