namespace LorraVex.Devices.Properties;

/// <summary>
/// Implements <see cref="IMultiRateLoggingIntervalArray"/> for MBUS loggers, whose entries are
/// <see cref="MBUSMultiRateLoggingInterval"/>.
/// </summary>
public class MBUSMultiRateLoggingIntervalArray
  : List<IMultiRateLoggingInterval>, IMultiRateLoggingIntervalArray
{
}
