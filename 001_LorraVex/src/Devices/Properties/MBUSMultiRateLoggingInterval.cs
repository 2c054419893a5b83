namespace LorraVex.Devices.Properties;

/// <summary>
/// One stage of an MBUS logger's schedule: logging, pause or repeat, with its own sampling interval.
/// </summary>
public class MBUSMultiRateLoggingInterval : MultiRateLoggingInterval
{
    public MBUSMultiRateLoggingType IntervalType { get; set; }

    public TimeSpan SamplingInterval { get; set; }

    public override bool Equals(IMultiRateLoggingInterval other)
    {
        return base.Equals(other)
            && other is MBUSMultiRateLoggingInterval mbus
            && IntervalType == mbus.IntervalType
            && SamplingInterval == mbus.SamplingInterval;
    }
}
