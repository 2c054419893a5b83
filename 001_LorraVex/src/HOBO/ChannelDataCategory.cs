namespace LorraVex.HOBO;
#pragma warning disable SA1602 // Enumeration items should be documented
public enum ChannelDataCategory
{
    /// <summary>
    /// Normal starts at 1, so 0 is not a valid category.
    /// </summary>
    Normal = 1,
    Min,
    Max,
    Avg,
    StdDev,
    /// <summary>
    /// Event, external and specific (derived) channels. No file gives their values: the next
    /// ones are assigned.
    /// </summary>
    Event,
    External,
    Specific,
}
#pragma warning restore SA1602 // Enumeration items should be documented
