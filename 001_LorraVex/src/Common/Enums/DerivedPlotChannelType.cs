namespace LorraVex.Common.Enums
{
    /// <summary>
    /// Enum represents all the lower level channel names that can be derived from a Light on sensors channel.
    /// </summary>
    public enum DerivedPlotChannelType
    {
        /// <summary>
        /// Values follow declaration order from 0, so reordering them changes the stored numbers.
        /// </summary>
        PercentClosed,
        PercentOpen,
        TimeClosed,
        TimeOpen,
        LightsOnOccupied,
        LightsOnUnoccupied,
        LightsOffOccupied,
        LightsOffUnoccupied,
        // Plots drawn on the second and third axis. No file gives their values: the next ones
        // are assigned.
        Secondary,
        Tertiary
    }
}
