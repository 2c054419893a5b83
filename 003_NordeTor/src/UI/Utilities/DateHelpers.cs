using System;

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// Converts dates between UTC and the time zone the user or the logger works in. Time zones
    /// are given by their system id.
    /// </summary>
    public static class DateHelpers
    {
        #region Methods

        /// <summary>
        /// Reads the date as UTC, whatever its Kind, and returns the same instant in the given zone.
        /// </summary>
        public static DateTime ConvertFromUTCDateToPreferredTimeZone(DateTime utcDate, string timeZoneId)
        {
            var timeZone = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utcDate, DateTimeKind.Utc), timeZone);
        }

        /// <summary>
        /// Reads the date as a wall-clock time in the given zone and returns the same instant in UTC.
        /// </summary>
        public static DateTime ConvertFromPreferredTimeZoneToUTC(DateTime date, string timeZoneId)
        {
            var timeZone = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(date, DateTimeKind.Unspecified), timeZone);
        }

        /// <summary>
        /// Reads the date as a wall-clock time in the source zone and returns the same instant in
        /// the target zone.
        /// </summary>
        public static DateTime ConvertFromSourceToTarget(DateTime date, string sourceTimeZoneId, string targetTimeZoneId)
        {
            var source = TimeZoneInfo.FindSystemTimeZoneById(sourceTimeZoneId);
            var target = TimeZoneInfo.FindSystemTimeZoneById(targetTimeZoneId);
            return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(date, DateTimeKind.Unspecified), source, target);
        }

        /// <summary>
        /// Moves the date to the top of the hour, hours later: 14:20 with 1 gives 15:00, with 2
        /// 16:00. A wall-clock time that the zone skips (clocks going forward) moves on by an hour.
        /// </summary>
        public static DateTime SetTopOfnHour(DateTime date, int hours, string timeZoneId)
        {
            var timeZone = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
            var topOfHour = new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0, date.Kind).AddHours(hours);

            while (timeZone.IsInvalidTime(topOfHour))
            {
                topOfHour = topOfHour.AddHours(1);
            }

            return topOfHour;
        }

        #endregion
    }
}
