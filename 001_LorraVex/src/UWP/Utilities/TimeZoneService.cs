/*
 * Resolves time zone ids, which may be IANA ids, Windows ids or system display names, to a
 * TimeZoneInfo and a converted id, and derives en-US abbreviations through the TimeZoneNames
 * library. All four public methods go through GetConvertedTimeZoneInfo, so the same fallback chain
 * decides which zone each one sees. The abbreviation methods then choose the standard or daylight
 * form by asking the zone whether a given moment falls in daylight saving time.
 */
using LorraVex.Utilities;
using System;
using System.Linq;
using TimeZoneConverter;
using TimeZoneNames;
using serilog = LorraVex.Logs;

namespace LorraVex.UWP.Utilities
{
    public class TimeZoneService : ITimeZoneService
    {
        private readonly serilog.ILogger _logger;

        public TimeZoneService(serilog.ILogger logger) 
        {  
            _logger = logger;
        }


        public string GetTimeZoneAbbrivationById(string id, DateTime? dateTime)
        {
            _logger.Information($"GetTimeZoneAbbrivationById: id={id}, dateTime={dateTime}");
            // A missing date returns an empty string before any lookup, because the daylight
            // status cannot be chosen without one.
            if (!dateTime.HasValue)
            {
                return string.Empty;
            }
            GetConvertedTimeZoneInfo(id, out TimeZoneInfo timeZone, out string tzId);
            
            var languageCode = "en-US";
            var timeZoneAbbreviationValues = TZNames.GetAbbreviationsForTimeZone(timeZone.Id, languageCode);
            // This picks the form: for Eastern time, a July date gives the Daylight abbreviation
            // (EDT) and a January date the Standard one (EST).
            var isDayLightSavingTime = timeZone.IsDaylightSavingTime(dateTime.Value);

            _logger.Information($"GetTimeZoneAbbrivationById: timeZoneAbbreviationValues={timeZoneAbbreviationValues}, isDayLightSavingTime={isDayLightSavingTime}");
            if (!isDayLightSavingTime)
            {
                return timeZoneAbbreviationValues.Standard;
            }
            return timeZoneAbbreviationValues.Daylight;
        }

        public string GetTimezoneAbbrivationForDateRange(DateTime startDate, DateTime endDate, string id)
        {
            _logger.Information($"GetTimezoneAbbrivationForDateRange: startDate={startDate}, endDate={endDate}, id={id}");
            var tzId = "";
            GetConvertedTimeZoneInfo(id, out TimeZoneInfo timeZone, out tzId);
            var languageCode = "en-US";
            var timeZoneAbbreviationValues = TZNames.GetAbbreviationsForTimeZone(tzId, languageCode);
            // When start and end fall on different sides of a transition, both forms are joined;
            // for example, January to July in Eastern time gives "EST/EDT". If they match, only
            // one form is returned. Zones without daylight saving always get the Standard form.
            if (timeZone.SupportsDaylightSavingTime)
            {
                var startDateTimeZoneAbbreviationValue = timeZone.IsDaylightSavingTime(startDate) ? timeZoneAbbreviationValues.Daylight : timeZoneAbbreviationValues.Standard;
                var endDateTimeZoneAbbreviationValue = timeZone.IsDaylightSavingTime(endDate) ? timeZoneAbbreviationValues.Daylight : timeZoneAbbreviationValues.Standard;
                if (startDateTimeZoneAbbreviationValue != endDateTimeZoneAbbreviationValue)
                {
                    return startDateTimeZoneAbbreviationValue + "/" + endDateTimeZoneAbbreviationValue;
                }
                return startDateTimeZoneAbbreviationValue;
            }
            return timeZoneAbbreviationValues.Standard;
        }

        public string GetTimeZoneId(string id)
        {
            _logger.Information("GetTimeZoneId: id=" + id);
            GetConvertedTimeZoneInfo(id, out TimeZoneInfo timeZone, out string tzId);
            _logger.Information($"GetTimeZoneId: timeZone={timeZone}, tzId={tzId}");
            return tzId;
        }

        public TimeZoneInfo GetTimeZoneInfoById(string id)
        {
            _logger.Information("GetTimeZoneInfoById: id=" + id);
            GetConvertedTimeZoneInfo(id, out TimeZoneInfo timeZone, out string tzId);

            _logger.Information($"GetTimeZoneInfoById: timeZone={timeZone}, tzId={tzId}");
            return timeZone;
        }

        /// <summary>
        /// TZConvert first accepts either naming scheme. tzId then becomes the counterpart id in
        /// the other scheme: an IANA "America/New_York" gives "Eastern Standard Time", and if the
        /// zone id is not IANA the Windows-to-IANA conversion is tried instead. The zone is then
        /// looked up again by tzId.
        /// </summary>
        private void GetConvertedTimeZoneInfo(string id, out TimeZoneInfo timeZone, out string tzId)
        {
            try
            {
                timeZone = TZConvert.GetTimeZoneInfo(id);
                TZConvert.TryIanaToWindows(timeZone.Id, out tzId);
                if (tzId == null)
                {
                    TZConvert.TryWindowsToIana(timeZone.Id, out tzId);
                }
                timeZone = TimeZoneInfo.FindSystemTimeZoneById(tzId);
            }
            catch (Exception ex)
            {
                // Only not-found and invalid-zone errors fall back: first to a direct system
                // lookup by the raw id, then to a match on a system zone's DisplayName or
                // DaylightName. In that case tzId is the zone's own id, unconverted. Any other
                // exception is logged and rethrown.
                if (ex is TimeZoneNotFoundException || ex is InvalidTimeZoneException)
                {
                    _logger.Information($"GetConvertedTimeZoneInfo: Failed from TZConvert. Getting timezone for id={id} from TryFindSystemTimeZoneById");
                    TimeZoneInfo.TryFindSystemTimeZoneById(id, out timeZone);
                    if (timeZone == null)
                    {
                        _logger.Information($"GetConvertedTimeZoneInfo: Failed from TZConvert. Getting timezone for id={id} from DisplayName");
                        timeZone = TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(x => x.DisplayName == id || x.DaylightName == id);
                    }
                    tzId = timeZone.Id;
                }
                else
                {
                    _logger.Error("GetConvertedTimeZoneInfo: Caught generic exception = " + ex.Message);
                    throw;
                }
            }
        }
    }
}
