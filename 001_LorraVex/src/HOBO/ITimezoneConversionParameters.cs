using System;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Source and target time zones used when converting reading times.
    /// </summary>
    public interface ITimezoneConversionParameters
    {
        /// <summary>
        /// The zone names are kept as strings alongside their resolved TimeZoneInfo counterparts
        /// below.
        /// </summary>
        string SourceTimeZone { get; }

        string TargetTimeZone { get; }

        /// <summary>
        /// Resolved TimeZoneInfo objects paired with the string names above.
        /// </summary>
        TimeZoneInfo TargetTimeZoneInfo { get; }

        TimeZoneInfo SourceTimeZoneInfo { get; }
    }
}
