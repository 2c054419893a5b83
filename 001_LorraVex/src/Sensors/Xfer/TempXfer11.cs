/*
 * Converts between raw counts and temperatures. The forward map passes the count, a full scale of
 * 1023 and two parameters to UtilityMethods.TempC, then rounds the result to two decimals. The
 * reverse map finds a count by bisecting over that forward map.
 */
using System;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;

namespace LorraVex.Sensors.Xfer
{
    internal class TempXfer11 : BaseXfer
    {
        private double FullRaw = Math.Pow(2, 10) - 1;

        private double[] ParamValues = { 10000, double.PositiveInfinity };

        public static IXfer Shared => NorsaFen.Current.GetInstance<TempXfer11>();

        public override double DataRawToReal(int raw, params object[] arguments)
            => Math.Round(UtilityMethods.TempC(Convert.ToDouble(raw), FullRaw, ParamValues[0], ParamValues[1]), 2);

        public override int DataRealToRaw(double real, params object[] arguments)
        {
            var low = 0;
            // The search spans counts 0 to 1022 and starts at 511. The lastGuess value of 2000000
            // only makes the first loop test pass.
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

                // Treats values as falling while the count rises: a value above the target means
                // the count lies higher, so low moves up.
                if (guessVal > real)
                {
                    low = guess;
                    guess = ((high - low) / 2) + low;
                }
                else
                {
                    high = guess;
                    guess = ((high - low) / 2) + low;
                }

                tries++;

                // Once high and low are one apart, the floor midpoint repeats, so that count is
                // returned. -1 comes back only if maxtries passes run out first.
                if (guess == lastGuess)
                {
                    return guess;
                }
            }

            return -1;
        }
    }
}
