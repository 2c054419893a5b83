namespace LorraVex.Devices.Configuration;

/// <summary>
/// Method of conductivity temperature compensation.
/// </summary>
public enum TempCompensationMode
{
    /// <summary>
    /// No temperature compensation is done.
    /// </summary>
    Off,

    /// <summary>
    /// Linear temperature compensation.
    /// </summary>
    Linear,

    /// <summary>
    /// Non-linear temperature compensation.
    /// </summary>
    NonLinear,
    /// <summary>
    /// No mode chosen. No file gives its value: the next one is assigned.
    /// </summary>
    Unknown
}
