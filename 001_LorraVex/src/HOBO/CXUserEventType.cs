using LorraVex.Common.Utilities;

namespace LorraVex.HOBO;

/// <summary>
/// A human readable name for a HOBO user event.
/// </summary>
[ReviewLater("Used in Intemp")]
public enum CXUserEventType
{
    /// <summary>
    /// Start is 0, and StartOverride was added last.
    /// </summary>
    Start,
    Readout,
    DailyCheck,
    StartOverride,
}
