namespace LorraVex.Devices.Properties;

/// <summary>
/// Implements <see cref="IMultiRateLoggingIntervalArray"/> interface.
/// </summary>
public class MultiRateLoggingIntervalArray
  : List<IMultiRateLoggingInterval>, IMultiRateLoggingIntervalArray
{
}
