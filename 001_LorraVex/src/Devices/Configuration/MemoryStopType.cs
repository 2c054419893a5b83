namespace LorraVex.Devices.Configuration;

/// <summary>
/// Enumeration for the different types of memory stops that can be used.
/// </summary>
public enum MemoryStopType
{
    /// <summary>
    /// WhenMemoryFull is 0 and therefore the default value for an unset field.
    /// </summary>
    WhenMemoryFull,
    Never,
    /// <summary>
    /// Stops once the data has been offloaded. No file gives its value: the next one is assigned.
    /// </summary>
    Offloaded
}
