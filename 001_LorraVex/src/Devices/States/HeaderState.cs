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
    Corrupt
}
