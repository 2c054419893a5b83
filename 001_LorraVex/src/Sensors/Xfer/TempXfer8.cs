/*
 * Turns a divider count into a resistance and then into temperature with a fifth-degree
 * polynomial. The reverse map goes back through the Callendar–Van Dusen equation for a 1000 Ω
 * platinum element and then the divider formula.
 */
using System;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    internal class TempXfer8 : BaseXfer
    {
        private const double a_coeff = 1.35965271e-15;

        private const double b_coeff = -2.30427731e-12;

        private const double c_coeff = -5.4368437e-09;

        private const double d_coeff = 0.0000262007805;

        private const double e_coeff = 0.222192256;

        private const double f_coeff = -242.011525;

        private const double bspRtdTempBalanceResistor = 4020;

        private const double bspRtdTempGain = 1;

        private const double bspRtdTempGainMultiplier = 32768;

        public static IXfer Shared => NorsaFen.Current.GetInstance<TempXfer8>();

        public override double DataRawToReal(int raw, params object[] arguments)
        {
            var bspRatio = Convert.ToDouble(raw);
            // The divider works against a 4020 Ω resistor on a 32768 scale; a count of exactly
            // 32768 divides by zero and yields infinity.
            var bspRtdTempResistor = (bspRatio * bspRtdTempBalanceResistor) / (bspRtdTempGainMultiplier - bspRatio);
            // At 1000 Ω the six terms sum to about 0, matching the 0 °C point of the reverse map.
            var bspRtdTempAmbient = a_coeff * Math.Pow(bspRtdTempResistor, 5)
                    + b_coeff * Math.Pow(bspRtdTempResistor, 4)
                    + c_coeff * Math.Pow(bspRtdTempResistor, 3)
                    + d_coeff * Math.Pow(bspRtdTempResistor, 2)
                    + e_coeff * bspRtdTempResistor
                    + f_coeff;
            return bspRtdTempAmbient;
        }

        public override int DataRealToRaw(double real, params object[] arguments)
        {
            var r0 = 1e3;
            var d1 = 0.00390830;
            var d2 = -0.0000005775;
            var d3 = -0.000000000004183;
            var rt = r0 * (1 + d1 * real + d2 * Math.Pow(real, 2) + (real - 100) * d3 * Math.Pow(real, 3));
            // Solves the divider for the count as 32768 × rt / (4020 + rt). At 0 °C, rt = 1000,
            // giving count 6527 after truncation.
            return (int)(bspRtdTempGainMultiplier / ((bspRtdTempBalanceResistor / rt) + 1));
        }
    }
}
