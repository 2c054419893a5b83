/*
 * Keeps a source and target time zone id and resolves each to a TimeZoneInfo once, at
 * construction, through the time-zone service; callers then read the resolved objects without
 * further lookups.
 */
using System;

namespace LorraVex.HOBO
{
    public class TimezoneConversionParameters : ITimezoneConversionParameters
    {
        public string SourceTimeZone { get; }
        public string TargetTimeZone { get; }
        public TimeZoneInfo TargetTimeZoneInfo { get; }
        public TimeZoneInfo SourceTimeZoneInfo { get; }

        public TimezoneConversionParameters(string sourceTimeZone, string targetTimeZone)
        {
            // Both ids are checked before any lookup, so a null or empty one throws
            // ArgumentException and no service call is made.
            if (string.IsNullOrEmpty(sourceTimeZone) || string.IsNullOrEmpty(targetTimeZone))
            {
                throw new ArgumentException("sourceTimeZone or targetTimeZone can not be empty or null");
            }
            SourceTimeZone = sourceTimeZone;
            TargetTimeZone = targetTimeZone;

            SourceTimeZoneInfo = NorsaFen.Current.GetInstance<LorraVex.Utilities.ITimeZoneService>("").GetTimeZoneInfoById(SourceTimeZone);
            TargetTimeZoneInfo = NorsaFen.Current.GetInstance<LorraVex.Utilities.ITimeZoneService>("").GetTimeZoneInfoById(TargetTimeZone);
        }
    }
}
