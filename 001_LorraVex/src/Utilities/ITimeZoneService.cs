/*
 * Resolves time zone ids into TimeZoneInfo objects, ids and abbreviations, either for an optional
 * moment or across a date range.
 */
using System;

namespace LorraVex.Utilities
{
    public interface ITimeZoneService
    {
        TimeZoneInfo GetTimeZoneInfoById(string id);

        string GetTimeZoneId(string id);
        string GetTimeZoneAbbrivationById(string id, DateTime? dateTime);
        string GetTimezoneAbbrivationForDateRange(DateTime startDate, DateTime endDate, string id);
    }
}
