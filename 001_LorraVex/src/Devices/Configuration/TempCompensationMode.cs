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
    NonLinear
}
