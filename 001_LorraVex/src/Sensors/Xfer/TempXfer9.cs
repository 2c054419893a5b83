/*
 * Converts a 12-bit count to temperature as raw / 4096 × 175.72 − 46.85, rounded to two decimals.
 * The reverse map bisects over counts 0 to 4095 against that same formula.
 */
using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    internal class TempXfer9 : BaseXfer
    {
        private readonly double FullRaw = Math.Pow(2, 12);

        public static IXfer Shared => NorsaFen.Current.GetInstance<TempXfer9>();

        public override double DataRawToReal(int raw, params object[] arguments)
        {
            double CONST_A = 175.72;

            double CONST_B = 4096;

            double CONST_C = 46.85;

            // Count 2048 gives 87.86 − 46.85 = 41.01.
            var temp = (double)raw / CONST_B * CONST_A - CONST_C;

            return Math.Round(temp, 2);
        }

        public override int DataRealToRaw(double real, params object[] arguments)
        {
            var low = 0;
            var high = (int)FullRaw - 1;
            var guess = (high - low) / 2;
            var lastGuess = 2000000;
            var maxtries = (int)FullRaw - 1;
            var tries = 0;

            // The target is rounded to three decimals while forward values carry two. An exact hit
            // therefore needs a target that already rounds to two decimals, like 41.01; other
            // targets end by convergence.
            var thisval = Math.Round(real * 1000) / 1000;

            // Binary search that assumes a rising curve, as this forward map rises with the
            // count.
            while ((guess != lastGuess) && (tries < maxtries))
            {
                lastGuess = guess;
                var guessVal = DataRawToReal(guess);
                var roundVal = Math.Round(guessVal * 1000) / 1000;

                if (roundVal.Equals(thisval))
                {
                    return guess;
                }

                if (guessVal < real)
                {
                    low = guess;
                    guess = ((high - low) / 2) + low;
                }
                else
                {
                    // Moving high down keeps low ≤ guess ≤ high, so the midpoint narrows until it
                    // repeats.
                    high = guess;
                    guess = ((high - low) / 2) + low;
                }

                tries++;

                // With high and low one apart, the floor midpoint equals low, so that count is
                // returned. -1 comes back only when 4095 passes run out.
                if (guess == lastGuess)
                {
                    return guess;
                }
            }

            return -1;
        }
    }
}
