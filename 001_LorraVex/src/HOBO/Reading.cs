/*
 * Base timed value; Clone is virtual and each subclass here overrides it to return a copy of its
 * own type.
 */
using System;

namespace LorraVex.HOBO
{
    public class Reading : IReading, ICloneable
    {
        public Reading(DateTime time, double value)
        {
            Time = time;
            Value = value;
        }

        public DateTime Time { get; set; }
        public double Value { get; set; }

        public virtual object Clone()
        {
            return new Reading(Time, Value);
        }
    }
}
