using LorraVex.Common.Enums;
using LorraVex.Sensors;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Normal reading from a channel which we'll plot the value for.
    /// </summary>
    public interface IDataReading : IReading 
    {
        /// <summary>
        /// Whether this reading is flagged as alarmed.
        /// </summary>
        bool IsAlarmed { get; }
    }
}
