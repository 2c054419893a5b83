namespace LorraVex.Devices.States;

/// <summary>
/// Valid is 0, so a default header state reads as valid.
/// </summary>
public enum HeaderState
{
    Valid,
    MFG,
    Partial,
    FWUpdate,
    Corrupt,
    /// <summary>
    /// Header and logging states that the device views and bulk download check. No file gives
    /// their values: the next ones are assigned.
    /// </summary>
    InvalidData,
    NoHeader,
    NewHeader,
    Started,
    Stopped,
    Terminated,
    ErrorCheckingStartMarker,
    LoggerRestarted,
    DeviceSuspectRTC,
    OffloadActive
}
