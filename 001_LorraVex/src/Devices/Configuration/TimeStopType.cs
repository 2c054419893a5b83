namespace LorraVex.Devices.Configuration;

/// <summary>
/// Represents the different types of time stops.
/// </summary>
public enum TimeStopType
{
    /// <summary>
    /// Never is 0, so a default-initialized field means no timed stop.
    /// </summary>
    Never,
    AfterDelay,
    OnDate,
    /// <summary>
    /// Stop at once, or when the memory is full. No file gives their values: the next ones are
    /// assigned.
    /// </summary>
    Immediately,
    OnMemoryFull
}
