/*
 * Converts a count to temperature as raw × 175.72 / 65536 − 46.85, so 32768 gives 41.01, and back
 * by the inverse, whose int cast truncates toward zero.
 */
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    internal class TempXfer5 : BaseXfer
    {
        private const double CONST_A = 175.72;

        private const double CONST_B = 65536;

        private const double CONST_C = 46.85;

        public static IXfer Shared => NorsaFen.Current.GetInstance<TempXfer5>();

        public override double DataRawToReal(int raw, params object[] arguments)
            => raw * CONST_A / CONST_B - CONST_C;

        public override int DataRealToRaw(double real, params object[] arguments)
            => (int)((real + CONST_C) * CONST_B / CONST_A);
    }
}
