/*
 * Holds a half-open numeric interval: InRange accepts Low but rejects High, so two adjacent ranges
 * that share a bound never both match one value.
 */
using System;
using LorraVex.Common.Utilities;

namespace LorraVex.Common
{
    [ReviewLater("Check if this can be reused")]
    public class Range
    {
        public double Low { get; private set; }
        public double High { get; private set; }

        public Range(double low, double high)
        {
            Low = low;
            High = high;
        }

        public bool InRange(double val)
        {
            return val >= Low && val < High;
        }
    }
}
