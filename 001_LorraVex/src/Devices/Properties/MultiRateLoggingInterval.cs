namespace LorraVex.Devices.Properties;

/// <summary>
/// Implements <see cref="IMultiRateLoggingInterval"/>: log Points readings at Interval.
/// </summary>
public class MultiRateLoggingInterval : IMultiRateLoggingInterval
{
    public TimeSpan Interval { get; set; }

    public int Points { get; set; }

    public object Clone() => MemberwiseClone();

    public virtual bool Equals(IMultiRateLoggingInterval other)
    {
        return other != null && Interval == other.Interval && Points == other.Points;
    }
}
