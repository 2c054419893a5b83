namespace LorraVex.Devices.Configuration;

/// <summary>
/// Represents the different types of start triggers that can be used to begin an action.
/// </summary>
public enum StartType
{
    /// <summary>
    /// Values follow declaration order from 0, so StartNowOverride is 6 and new members belong at
    /// the end.
    /// </summary>
    Now,
    NextLoggingInterval,
    OnButtonPush,
    AfterDelay,
    OnDate,
    OnButtonPushDelay,
    StartNowOverride,
    /// <summary>
    /// A start that is set but still pending. No file gives its value: the next one is assigned.
    /// </summary>
    Pending
}
