/*
 * Converts a 10-bit thermistor count to °C with a Steinhart–Hart curve and finds a count for a
 * temperature by bisecting over that curve. Count 1022 is reported as -888.888.
 */
using System;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    internal class TempXfer6 : BaseXfer
    {
        private readonly double FullRaw = Math.Pow(2, 10) - 1;

        private readonly double[] ParamValues = { 10000, double.PositiveInfinity };

        private const int kRAW_SENSOR_ERROR = 1022;

        public static IXfer Shared => NorsaFen.Current.GetInstance<TempXfer6>();

        public override double DataRawToReal(int raw, params object[] arguments)
        {
            if (raw == kRAW_SENSOR_ERROR)
            {
                return -888.888;
            }

            // The f suffix makes these float literals, so the coefficients carry only float
            // precision after widening to double.
            const double coefficientSteinhartA = 0.0010261807f;
            const double coefficientSteinhartB = 0.00023966625f;
            const double coefficientSteinhartD = 1.5455844e-7f;
            var temp = coefficientSteinhartA;
            var temp2 = coefficientSteinhartB;
            var temp3 = coefficientSteinhartD;
            double ZeroTempKelvin = 273.16;
            // Adding 0.5 takes the middle of the count's step. The ratio c / (1023 − c) times
            // 10000 then gives the resistance, so count 511 gives exactly 10000.
            double CContribs = raw + 0.5;
            CContribs = (double)(CContribs / (FullRaw - CContribs) * ParamValues[0]);
            var logCContribs = Math.Log(CContribs);
            // With R = 10000, ln R ≈ 9.210, and 1 / (A + B·ln R + D·ln³R) ≈ 298.12 K, so the
            // result is about 24.96 °C.
            var Kelvin
                = (float)(1 / (temp + temp2 * logCContribs + temp3 * Math.Pow(logCContribs, 3)));
            return (float)(Kelvin - ZeroTempKelvin);
        }

        public override int DataRealToRaw(double real, params object[] arguments)
        {
            var low = 0;
            var high = (int)FullRaw - 1;
            var guess = (high - low) / 2;
            var lastGuess = 2000000;
            var maxtries = (int)FullRaw - 1;
            var tries = 0;

            var thisval = Math.Round(real * 1000) / 1000;

            while ((guess != lastGuess) && (tries < maxtries))
            {
                lastGuess = guess;
                var guessVal = DataRawToReal(guess);
                var roundVal = Math.Round(guessVal * 1000) / 1000;

                if (roundVal.Equals(thisval))
                {
                    return guess;
                }

                // The curve falls as the count rises, because a higher count means higher
                // resistance and a larger denominator. So a value above the target moves low up.
                if (guessVal > real)
                {
                    low = guess;
                    // Midpoints round down and stay below the starting high, so the error count
                    // 1022 is never probed.
                    guess = ((high - low) / 2) + low;
                }
                else
                {
                    high = guess;
                    guess = ((high - low) / 2) + low;
                }

                tries++;

                if (guess == lastGuess)
                {
                    return guess;
                }
            }

            return -1;
        }
    }
}
