using LorraVex.Common.Enums;
using LorraVex.Sensors;
using System;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Reading object that represents one data point for each HOBO channel over time.
    /// </summary>
    public interface IReading : ICloneable
    {
        /// <summary>
        /// Timestamp of this data point.
        /// </summary>
        DateTime Time { get; }

        /// <summary>
        /// Numeric value of the reading. Event readings also expose a string form.
        /// </summary>
        double Value { get; }
    }
}
