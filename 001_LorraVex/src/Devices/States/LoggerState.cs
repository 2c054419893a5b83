namespace LorraVex.Devices.States;

/// <summary>
/// last device error message severity.
/// </summary>
public enum LoggerState
{
    /// <summary>
    /// This state is not allowed to be default as the Hobo Logger remains in memory load state.
    /// even if we clear some state like this one.
    /// </summary>
    NORMAL,

    /// <summary>
    /// The alarm state (will be cleared on clearing alarm).
    /// </summary>
    ALARMED,

    /// <summary>
    /// Recovery state (will be cleared on device reboot).
    /// </summary>
    RECOVERY,
    /// <summary>
    /// Alarm armed but not tripped. No file gives its value: the next one is assigned.
    /// </summary>
    Armed
}
