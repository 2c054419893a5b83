/*
 * Counts how many values fall into each of a list of numeric ranges and reports each range's share
 * of the total. Add appends a range with a zero count, IncrementRange finds the first matching
 * range and bumps its count, and the formatting methods turn ranges and percentages into display
 * values. Writers and formatters lock on the list itself, so a count is never read while it is
 * being replaced.
 */
using System;
using LorraVex.Common.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace LorraVex.Common
{
    public class RangeDictionary
    {
        /// <summary>
        /// Each entry pairs a range with its count, and tuples are immutable, so changing a count
        /// replaces the whole entry.
        /// </summary>
        private List<Tuple<Range, double>> Ranges = new List<Tuple<Range, double>>();

        public RangeDictionary()
        {
        }

        public void Add(double low, double high)
        {
            Range range = new Range(low, high);
            lock (Ranges)
            {
                Ranges.Add(new Tuple<Range, double>(range, 0.0));
            }
        }

        public double IncrementRange(double val)
        {
            lock (Ranges)
            {
                // A value outside every range gives index -1, and the list indexer then throws
                // ArgumentOutOfRangeException. A value inside several overlapping ranges counts
                // only toward the one added first.
                var index = GetIndex(val);

                var newValue = Ranges[index].Item2 + 1;
                Ranges[index] = new Tuple<Range, double>(Ranges[index].Item1, newValue);

                return newValue;
            }
        }

        /// <summary>
        /// Takes no lock itself; IncrementRange calls it while holding the list lock.
        /// </summary>
        public int GetIndex(double val)
        {
            var i = 0;
            foreach (var range in Ranges)
            {
                if (range.Item1.InRange(val))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        public double Total()
        {
            return Ranges.Select(x => x.Item2).Sum(x => x);
        }

        public List<double[]> GetRangesAndPercentagesAsDoubles()
        {
            List<double[]> values = new List<double[]>();

            lock (Ranges)
            {
                // The int cast truncates each percentage toward zero: counts 1 and 2 give a total
                // of 3, then 33 and 66, which sum to 99 rather than 100.
                double total = this.Total();
                foreach (var item in Ranges)
                {
                    // doing this to keep the percents with ints instead of decimals
                    values.Add(new double[] { item?.Item1?.Low ?? 0, item?.Item1?.High ?? 0, (int)(((item?.Item2 ?? 0)/total) * 100) });
                }
            }

            return values;
        }

        public List<string[]> GetRangesAndPercentagesAsStrings()
        {
            List<string[]> values = new List<string[]>();

            lock (Ranges)
            {
                double total = this.Total();
                foreach (var item in Ranges)
                {
                    // doing this to keep the percents with ints instead of decimals
                    var high = item?.Item1?.High ?? 0;
                    var low = item?.Item1?.Low ?? 0;
                    var count = item?.Item2 ?? 0;
                    // Produces labels such as "0-10%", and a range added with double.MaxValue as
                    // High prints as "50->%".
                    values.Add(new string[] { low.ToString() + "-" + (high == double.MaxValue ? ">" : high.ToString()) + "%", ((int)((count / total) * 100)).ToString() });
                }
            }

            return values;
        }

        public List<string> GetRangesAsStrings()
        {
            List<string> values = new List<string>();

            lock (Ranges)
            {
                foreach (var item in Ranges)
                {
                    var high = item?.Item1?.High ?? 0;
                    var low = item?.Item1?.Low ?? 0;

                    // Builds the same label with seconds suffixes: Add(0, 10) yields "0s-10s%",
                    // and an open-ended range from 50 yields "50s->%".
                    var high_text = high == double.MaxValue ? ">" : high.ToString() + "s";
                    var low_text = low.ToString() + "s";
                    var value = low_text + "-" + high_text + "%";
                    values.Add(value);
                }
            }

            return values;
        }

        public List<string> GetPercentagesAsStrings()
        {
            List<string> values = new List<string>();

            lock (Ranges)
            {
                double total = this.Total();
                foreach (var item in Ranges)
                {
                    // Unlike the other methods, this keeps the fraction, so count 1 of total 8
                    // gives "12.5".
                    var value = (((item?.Item2 ?? 0) / total) * 100).ToString();
                    values.Add(value);
                }
            }

            return values;
        }

    }
}
