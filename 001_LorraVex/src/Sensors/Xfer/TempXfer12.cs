/*
 * Maps a count linearly to temperature as raw × 2 / 100 − 5, so 1500 gives 25, and reports count
 * 4094 as -888.888.
 */
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    public class TempXfer12 : BaseXfer
    {
        public static IXfer Shared => NorsaFen.Current.GetInstance<TempXfer12>();

        public override double DataRawToReal(int raw, params object[] arguments)
        {
            if (raw == 4094)
            {
                return -888.888;
            }

            var x = raw << 1;
            var real = x / 100d - 5;

            return real;
        }

        public override int DataRealToRaw(double real, params object[] arguments)
        {
            // Needs a boxed double scale at arguments[0] and an offset at arguments[1], or
            // indexing or unboxing throws. The int cast truncates toward zero.
            return (int)((real - (double)arguments[1]) / (double)arguments[0]);
        }
    }
}
