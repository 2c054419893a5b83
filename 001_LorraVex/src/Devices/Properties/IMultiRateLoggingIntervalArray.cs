namespace LorraVex.Devices.Properties;

/// <summary>
/// Represents the stages of a multi-rate logging schedule.
/// </summary>
public interface IMultiRateLoggingIntervalArray : IList<IMultiRateLoggingInterval>
{
}
