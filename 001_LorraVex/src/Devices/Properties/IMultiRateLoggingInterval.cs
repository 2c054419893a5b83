/*
 * One multi-rate logging entry: an interval and a number of points. It can be cloned and compared
 * for equality.
 */
namespace LorraVex.Devices.Properties;

public interface IMultiRateLoggingInterval : ICloneable, IEquatable<IMultiRateLoggingInterval>
{
    TimeSpan Interval { get; }

    int Points { get; }
}
