using ApplicationLogger = NordeTor.BL.Helpers.ApplicationLogger;
using LightInject;
using NordeTor.UI.Models.Options;

namespace NordeTor.Helpers
{
    /// <summary>
    /// Helpers that turn time zone ids into localized names and option lists.
    /// </summary>
    public static class TimeZoneNamesHelper
    {
        /// <summary>
        /// Returns the display name of time zone for given date.
        /// </summary>
        /// <param name="timezoneId">The timezone identifier.</param>
        /// <param name="twoLetterISOLanguageName">The two letter ISO language name.</param>
        /// <param name="givenDate">The date.</param>
        /// <returns>Returns the display name of time zone for given date</returns>
        public static string GetDisplayNameForTimeZone(string timezoneId,
            string twoLetterISOLanguageName, DateTime givenDate)
        {
            var dayLight = string.Empty;
            try
            {
                var tzi = LorraVex.NorsaFen.Current.GetInstance<LorraVex.Utilities.ITimeZoneService>().GetTimeZoneInfoById(timezoneId);
                var isDayLight = tzi.IsDaylightSavingTime(givenDate);
                // The daylight label is only built when the zone supports daylight saving and the
                // given date falls inside it; otherwise the library's plain display name is
                // returned.
                if (tzi.SupportsDaylightSavingTime && isDayLight)
                {
                    var list = TimeZoneNames.TZNames.GetNamesForTimeZone(timezoneId, twoLetterISOLanguageName);
                    // The daylight offset is taken as the base offset plus one hour, not read from
                    // the zone's adjustment rules.
                    var offset = (new TimeSpan(1, 0, 0) + tzi.BaseUtcOffset);

                    var utc = (offset).ToString();
                    // TimeSpan.ToString gives "hh:mm:ss", so dropping the last three characters
                    // leaves "hh:mm"; a base offset of 5h gives "06:00:00" and then "06:00". A
                    // negative offset keeps its leading minus sign.
                    utc = utc.Substring(0, utc.Length - 3);
                    dayLight = "(UTC " + utc + ") " + list.Daylight;
                }
                else
                {
                    dayLight = TimeZoneNames.TZNames.GetDisplayNameForTimeZone(timezoneId
                    , twoLetterISOLanguageName);
                }
                return dayLight;
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(ex.ToString(), string.Empty, "GetDisplayNameForTimeZone");
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the system timezone list returns all timezones.
        /// </summary>
        /// <returns>Returns all timezones</returns>
        public static IEnumerable<TimeZoneInfo> GetSystemTimezoneList()
        {
            return TimeZoneInfo.GetSystemTimeZones();
        }

        /// <summary>
        /// Returns timezone and timezone display name dictionary.
        /// </summary>
        /// <param name="twoLetterISOLanguageName">Language code</param>
        /// <returns>Returns system timezone id vs display name in a dictionary</returns>
        public static IDictionary<string, string> GetTimeZoneNamesByLanguageNames(string twoLetterISOLanguageName, bool useIanaZoneIds = true)
        {
            return TimeZoneNames.TZNames.GetDisplayNames(twoLetterISOLanguageName, useIanaZoneIds);
        }

        /// <summary>
        /// Gets the timezone standard name (All timezone).
        /// </summary>
        /// <param name="timezoneId">The timezone identifier.</param>
        /// <param name="isDayLight">if set to <c>true</c> [is day light].</param>
        /// <returns>Returns timezone standard name</returns>
        public static string GetTimezoneStandardName(string timezoneId, bool isDayLight)
        {
            var selectionZone = TimeZoneInfo.FindSystemTimeZoneById(timezoneId);
            var dateTimeOffset = new DateTimeOffset(DateTime.UtcNow, TimeSpan.Zero);
            // The offset is computed for the current instant, so the daylight branch reflects
            // today's offset rather than any particular date.
            var timeSpan = dateTimeOffset.ToOffset(selectionZone.GetUtcOffset(dateTimeOffset)).Offset;

            // Some systems don't have proper name, so we format it
            if (selectionZone.StandardName.StartsWith("+") || selectionZone.StandardName.StartsWith("-"))
            {
                // The sign is chosen from the base offset even when daylight values are shown.
                // Hours use no padding and minutes two digits, so -3h30m gives "GMT-3:30" and 0
                // gives "GMT+0:00".
                return string.Format("GMT{0}{1:0}:{2:00}", selectionZone.BaseUtcOffset.TotalMilliseconds < 0 ? "" : "+",
                    isDayLight ? timeSpan.Hours : selectionZone.BaseUtcOffset.Hours,
                    isDayLight ? timeSpan.Minutes : selectionZone.BaseUtcOffset.Minutes);
            }
            else
            {
                if (isDayLight)
                {
                    return selectionZone.DaylightName;
                }
                else
                {
                    return selectionZone.StandardName;
                }
            }
        }

        /// <summary>
        /// Returns the timezone list for the current culture, sorted by display name
        /// </summary>
        /// <param name="initialSelection">This represents the inital selection of timezone</param>
        /// <returns>Return the list of timezone</returns>
        public static List<IOptionItem> GetTimezoneList(string initialSelection)
        {
            var TimeZoneNamesWithValue = GetTimeZoneNamesByLanguageNames(
                NordeTor.UI.Utilities.Bootstrapper.Container.GetInstance<NordeTor.UI.Interfaces.ILocalize>().GetCurrentCultureInfo().TwoLetterISOLanguageName);

            // Parse existing timezone to see if it is in timezone list
            if (!TimeZoneNamesWithValue.Any(c => c.Key == initialSelection))
            {
                // FindSystemTimeZoneById throws for an id the system does not know, so an unknown
                // initial selection ends this method with an exception.
                var timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(initialSelection);
                if (timeZoneInfo != null && !TimeZoneNamesWithValue.Any(c => c.Value == timeZoneInfo.DisplayName))
                {
                    TimeZoneNamesWithValue.Add(timeZoneInfo.Id, timeZoneInfo.DisplayName);
                }
            }
            var timeZoneService = LorraVex.NorsaFen.Current.GetInstance<LorraVex.Utilities.ITimeZoneService>();
            // The selection is mapped through the time zone service after the list lookup above,
            // so the check mark compares against the mapped id, not the raw input.
            initialSelection = timeZoneService.GetTimeZoneId(initialSelection);
            var timeZones = new List<IOptionItem>();
            // Sorting by localized display name sets the order the user sees; the key stays as the
            // option value.
            TimeZoneNamesWithValue.OrderBy(c => c.Value).ToList().ForEach(obj =>
            {
                var timezone = initialSelection;
                var language = obj.Value;
                var id = obj.Key;

                timeZones.Add(new OptionItem
                {
                    IsCheckVisible = (initialSelection is not null) ? obj.Key == timezone : false,
                    Option = language,
                    OptionKey = language,
                    Value = id
                });
            });

            return timeZones;
        }
    }
}
