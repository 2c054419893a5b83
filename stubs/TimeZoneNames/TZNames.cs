// Stand-in for the TimeZoneNames library (not served by any registry here), written from its
// callers (LorraVex time zone services, NordeTor.Helpers.TimeZoneNamesHelper). Names come from
// .NET's own time zone data (TimeZoneInfo), so they are in the process's UI language whatever
// language code is given.
namespace TimeZoneNames
{
    /// <summary>
    /// Time zone names and abbreviations by time zone id.
    /// </summary>
    public static class TZNames
    {
        /// <summary>
        /// Gets the generic, standard and daylight names of the time zone.
        /// </summary>
        /// <param name="timeZoneId">An IANA or Windows time zone id.</param>
        /// <param name="languageCode">The language code asked for.</param>
        public static TimeZoneValues GetNamesForTimeZone(string timeZoneId, string languageCode)
        {
            // An id that is no zone's (a zone's name, which the SDK takes for the zone id of a
            // logger whose header is invalid) is named from the id itself, as the library does.
            if (!TimeZoneInfo.TryFindSystemTimeZoneById(timeZoneId, out var timeZone))
            {
                return new TimeZoneValues { Generic = timeZoneId + " Time", Standard = timeZoneId + " Standard Time", Daylight = timeZoneId + " Daylight Time" };
            }
            return new TimeZoneValues
            {
                Generic = StripOffset(timeZone.DisplayName),
                Standard = timeZone.StandardName,
                Daylight = timeZone.SupportsDaylightSavingTime ? timeZone.DaylightName : null,
            };
        }

        /// <summary>
        /// Gets the abbreviations of the time zone, made from the initials of its names
        /// ("Eastern Standard Time" gives "EST"); a name that is already short stays as it is.
        /// </summary>
        /// <param name="timeZoneId">An IANA or Windows time zone id.</param>
        /// <param name="languageCode">The language code asked for.</param>
        public static TimeZoneValues GetAbbreviationsForTimeZone(string timeZoneId, string languageCode)
        {
            var names = GetNamesForTimeZone(timeZoneId, languageCode);
            return new TimeZoneValues
            {
                Generic = Abbreviate(names.Generic),
                Standard = Abbreviate(names.Standard),
                Daylight = Abbreviate(names.Daylight),
            };
        }

        /// <summary>
        /// Gets the display name of the time zone, e.g. "(UTC-05:00) Eastern Time (New York)".
        /// </summary>
        /// <param name="timeZoneId">An IANA or Windows time zone id.</param>
        /// <param name="languageCode">The language code asked for.</param>
        public static string GetDisplayNameForTimeZone(string timeZoneId, string languageCode)
        {
            return TimeZoneInfo.FindSystemTimeZoneById(timeZoneId).DisplayName;
        }

        /// <summary>
        /// Gets the display names of all time zones of the system, keyed by time zone id.
        /// </summary>
        /// <param name="languageCode">The language code asked for.</param>
        /// <param name="useIanaZoneIds">True to key by IANA ids, false to key by Windows ids.</param>
        public static IDictionary<string, string> GetDisplayNames(string languageCode, bool useIanaZoneIds = false)
        {
            var displayNames = new Dictionary<string, string>();
            foreach (var timeZone in TimeZoneInfo.GetSystemTimeZones())
            {
                // The library lists the Windows zones, each once, under its Windows id or the IANA
                // id that it maps to; a zone with no Windows id (Antarctica/Troll) is not one.
                var windowsId = timeZone.Id;
                if (timeZone.HasIanaId && !TimeZoneInfo.TryConvertIanaIdToWindowsId(timeZone.Id, out windowsId))
                {
                    continue;
                }

                var id = windowsId;
                if (useIanaZoneIds && !TimeZoneInfo.TryConvertWindowsIdToIanaId(windowsId, out id))
                {
                    continue;
                }

                displayNames.TryAdd(id, TimeZoneInfo.FindSystemTimeZoneById(id).DisplayName);
            }

            return displayNames;
        }

        private static string StripOffset(string displayName)
        {
            // Display names read "(UTC+hh:mm) Eastern Time (New York)"; the generic name is the
            // part between the offset and the city.
            if (displayName != null && displayName.StartsWith("(") && displayName.IndexOf(") ") > 0)
            {
                displayName = displayName.Substring(displayName.IndexOf(") ") + 2);
            }
            if (displayName != null && displayName.EndsWith(")") && displayName.LastIndexOf(" (") > 0)
            {
                displayName = displayName.Substring(0, displayName.LastIndexOf(" ("));
            }
            return displayName;
        }

        private static string Abbreviate(string name)
        {
            if (string.IsNullOrWhiteSpace(name) || !name.Contains(' '))
            {
                return name;
            }

            var words = name.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            return string.Concat(words.Where(w => char.IsLetter(w[0])).Select(w => char.ToUpperInvariant(w[0])));
        }
    }
}
