/*
 * Keeps a fixed-size ring of the most recent values and overwrites the oldest once it is full.
 * Each added value is also tallied into fixed ranges, and runs of zero values are tracked. next
 * points at the last written slot and oldest at the first slot to read, and Clear sets both to -1
 * to mean empty. GetList walks from oldest to next to return values in insertion order, and the
 * other list methods trim or reverse that result. Static helpers compute summary statistics over
 * double sequences and return 0 for empty input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorraVex.Common.Utilities;

namespace LorraVex.Common
{
    /*
    Extend a List to auto remove from front when new items are added
    */
    [ReviewLater("Check if this can be reused")]
    class CircularBuffer<T>
    {
        // private vars
        private T[] buffer;
        /// <summary>
        /// Slot holding the most recently added value, or -1 when empty.
        /// </summary>
        private int next;
        /// <summary>
        /// Slot holding the oldest retained value, or -1 when empty.
        /// </summary>
        private int oldest;

        public RangeDictionary RangeDictionary;

        public System.DateTime FirstAdvTime = DateTime.MinValue;
        public TimeSpan FirstAdvDelay;

        public System.DateTime LastTime = DateTime.MinValue;

        public bool IsInitial = false;

        public string ModelNumber = "";
        public int MaxBurstCount = 1;
        public int RunningBurstCount = 1;

        public long TotalAdds { get; private set; }

        public CircularBuffer(int length)
        {
            RangeDictionary = new RangeDictionary();
            // Registers five ranges with bounds at 0, 5, 10, 15 and 20, the last reaching up to
            // double.MaxValue; Add passes every value to these.
            RangeDictionary.Add(0, 5);
            RangeDictionary.Add(5, 10);
            RangeDictionary.Add(10, 15);
            RangeDictionary.Add(15, 20);
            RangeDictionary.Add(20,double.MaxValue);

            // Lengths below 2 are raised to 2, so capacity is always at least two.
            if (length < 2)
            {
                length = 2;
            }
            this.buffer = new T[length];
            this.Clear();
        }

        public void Add(T o)
        {
            // Advances first and writes after, so next ends on the new value; with length 3, after
            // three adds next is 2 and oldest 0, then the fourth add wraps next to 0, meets
            // oldest, and pushes oldest to 1, overwriting the oldest value.
            this.next = (this.next + 1) % this.buffer.Length;
            if (this.oldest == this.next || this.oldest == -1)
            {
                this.oldest = (this.oldest + 1) % this.buffer.Length;
            }
            this.buffer[this.next] = o;
            TotalAdds++;

            //For burst summary table
            var num= double.Parse(o.ToString());
            RangeDictionary.IncrementRange(num);          
            // Each zero lengthens the current run and MaxBurstCount keeps the longest run seen;
            // any non-zero value resets the run to 1.
            if (num == 0) { 
                RunningBurstCount++;
                MaxBurstCount = Math.Max(MaxBurstCount, RunningBurstCount);
            }
            else
            {
                RunningBurstCount = 1;
            }
        }

        public bool IsEmpty()
        {
            return this.next == -1 && this.oldest == -1;
        }

        public void Clear()
        {
            // Resets only positions and TotalAdds; stored slots, range tallies and burst counters
            // keep their values.
            this.next = -1;
            this.oldest = -1;
            this.TotalAdds = 0;
        }

        public List<T> GetList()
        {
            List<T> values = new List<T>();
            if (!this.IsEmpty())
            {
                int index = this.oldest;
                // Steps forward modulo the length until index passes next, giving oldest-to-newest
                // order.
                do
                {
                    values.Add(this.buffer[index]);
                    if (index == 0 && this.next == 0)
                    {
                        break;
                    }
                    index = (index + 1) % this.buffer.Length;
                } while (index != (this.next + 1) % this.buffer.Length);
            }
            return values;
        }
        public List<T> GetList(int numToReturn)
        {
            List<T> values = this.GetList();
            // Removes from the front so that only the newest numToReturn values remain.
            if (values.Count > numToReturn)
            {
                values.RemoveRange(0, values.Count - numToReturn);
            }
            return values;
        }

        public List<T> GetRevList()
        {
            List<T> values = this.GetList();
            return values.Reverse<T>().ToList<T>();
        }

        public List<T> GetRevList(int numToReturn)
        {
            List<T> values = this.GetList(numToReturn);
            return values.Reverse<T>().ToList<T>();
        }

        // statistics functions that operate on "double" arrays
        public IEnumerable<double> ListSnapshot()
        {
            // The cast succeeds only when T is double; for any other T it throws
            // InvalidCastException.
            return (IEnumerable<double>)this.GetList();
        }

        public static double Average(IEnumerable<double> list)
        {
            if (list.Count() == 0)
            {
                return 0;
            }

            return list.Select(x => { return x; }).Average();
        }

        public static double StandardDeviation(double Average, IEnumerable<double> list)
        {
            if (list.Count() == 0)
            {
                return 0;
            }
            // Sample standard deviation: squared deviations from the given mean are summed and
            // divided by count minus one, so {2,4} with mean 3 gives sqrt(2/1), about 1.414.
            return Math.Sqrt(list.Select(val => (val - Average) * (val - Average)).Sum() / (list.Count() - 1));
        }

        public static double Median(IEnumerable<double> list)
        {
            if (list.Count() == 0)
            {
                return 0;
            }

            var temp = list.Select(x => { return x; }).ToArray();

            int count = temp.Count();
            int med = temp.Count() / 2;
            var ordList = temp.OrderBy(n => n);
            double median;
            // For {5,1,3,2}, count is 4 and med is 2, the sorted values are 1,2,3,5, and the
            // result is (3+2)/2 = 2.5.
            if (count % 2 == 0)
            {
                median = (ordList.ElementAt(med) + ordList.ElementAt(med-1)) / 2;
            }
            else
            {
                median = ordList.ElementAt(med);
            }

            return median;
        }
        public static double Mode(IEnumerable<double> list)
        {
            if (list.Count() == 0)
            {
                return 0;
            }

            // On ties, the value whose group appears first wins, because GroupBy keeps
            // first-appearance order and OrderByDescending is stable; {4,7,7,4} gives 4.
            return list.Select(x => { return x; }).ToArray()
              .GroupBy(n => n) // group same numbers together
              .OrderByDescending(g => g.Count()) // Order on the length of those groups 
              .Select(g => g.Key) // Select a key from those groups
              .FirstOrDefault(); // Take the first or default key
        }

        public static double Max(IEnumerable<double> list)
        {
            if (list.Count() == 0)
            {
                return 0;
            }
            return list.Max(p => p);
        }

        public static double Min(IEnumerable<double> list)
        {
            if (list.Count() == 0)
            {
                return 0;
            }
            return list.Min(p => p);
        }
        public static double Count(IEnumerable<double> list)
        {
            return list.Count();
        }

        public static double Last(IEnumerable<double> list)
        {
            if (list.Count() == 0)
            {
                return 0;
            }
            return list.Last();
        }
    }


}
