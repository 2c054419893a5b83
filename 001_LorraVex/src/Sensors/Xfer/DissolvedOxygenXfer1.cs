/*
 * Maps a raw count to a real value with a straight line whose slope and intercept come from the
 * caller; raw 4094 and 4095 return -888.888 instead.
 */
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;

namespace LorraVex.Sensors.Xfer
{
    class DissolvedOxygenXfer1 : BaseXfer
    {
        private const float defaultGain = 1.0f;

        public override double DataRawToReal(int raw, params object[] arguments)
        {
            // Both arguments are unboxed as float, so they must be boxed floats, and a zero slope
            // falls back to a gain of 1.
            var slope = (float) arguments[0] == 0 ? defaultGain : (float) arguments[0];
            var intercept = (float) arguments[1];

            if (raw == 4094 || raw == 4095)
            {
                return -888.888;
            }

            // Example: raw 1250 with slope 0 (so gain 1) and intercept 0 gives (12.5 − 5) × 1 + 0
            // = 7.5.
            return ((((double)raw / 100.0) - 5) * slope) + intercept;
        }

        #region Public Static Properties
        public static IXfer Shared
            => NorsaFen.Current.GetInstance<DissolvedOxygenXfer1>();
        #endregion
    }
}
