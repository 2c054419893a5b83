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
    Burst = 2
}
