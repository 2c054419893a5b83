/*
 * Timed numeric reading with an alarm flag; Clone carries the flag over and returns a DataReading,
 * not a plain Reading.
 */
using System;

namespace LorraVex.HOBO
{
    public class DataReading : Reading, IDataReading
    {
        public DataReading(DateTime time, double value, bool isAlarmed = false) : base(time, value)
        {
            IsAlarmed = isAlarmed;
        }

        public bool IsAlarmed { get; internal set; }

        public override object Clone()
        {
            return new DataReading(Time, Value, IsAlarmed);
        }
    }
}
