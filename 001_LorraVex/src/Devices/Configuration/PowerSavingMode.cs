namespace LorraVex.Devices.Configuration;

/// <summary>
/// Possible power saving mode.
/// </summary>
public enum PowerSavingMode
{
    /// <summary>
    /// Power saving mode is off, and the Logger will use the default power constraints.
    /// </summary>
    Off,

    /// <summary>
    /// Power saving mode is on, and the Logger will use tighter power constraints.
    /// </summary>
    On,

    /// <summary>
    /// The Logger will sleep and wake up in full duty cycle only when in water.
    /// This feature is applicable to Optic HW of water level device.
    /// </summary>
    OnWaterDetect = 2
}
