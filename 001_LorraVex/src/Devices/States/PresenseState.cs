namespace LorraVex.Devices.States;

/// <summary>
/// The Rx Presense State.
/// </summary>
public enum PresenseState
{
    /// <summary>
    /// Represents a 'device has left'.
    /// This state is not a reportable state.
    /// </summary>
    GONE,

    /// <summary>
    /// Reprents a 'device state have not update in a while'.
    /// This state is mainly used in cloud sercvies.
    /// </summary>
    STALE,

    /// <summary>
    /// A new device has been found.
    /// This state is not a reportable state.
    /// </summary>
    NEW,

    /// <summary>
    /// Represents a 'the persence of the device has not changed,
    /// but the state we have on the device is outdated.'.
    /// This state may be reportable.
    /// </summary>
    REFRESH,

    /// <summary>
    /// Represents a 'the persence of the device has not changed
    /// and the Logger Button is Pushed' even if the state of the
    /// device is outdated it will reported .
    /// </summary>
    BUTTON_PUSHED,

    /// <summary>
    /// Presence states of the device list (present, near, in range, deployed, disconnected,
    /// offline). No file gives their values: the next ones are assigned.
    /// </summary>
    Present,
    Near,
    InRange,
    Deployed,
    Disconnected,
    Offline,
}
