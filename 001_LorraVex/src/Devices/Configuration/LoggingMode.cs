namespace LorraVex.Devices.Configuration;

/// <summary>
/// Enum representing the logging mode options.
/// </summary>
public enum LoggingMode : sbyte
{
    /// <summary>
    /// Fixed logging mode, which logs data at regular intervals.
    /// </summary>
    Fixed = 1,

    /// <summary>
    /// Burst mode logging mode, which logs data in bursts.
    /// </summary>
    Burst = 2,

    /// <summary>
    /// Modes and start/stop options the configuration views compare against. No file gives their
    /// values: the next ones are assigned.
    /// </summary>
    DataLogging = 3,
    AlarmMode = 4,
    Immediate = 5,
    Linear = 6,
    Simple = 7,
    StartButton = 8,
    WrapWhenFull = 9
}
