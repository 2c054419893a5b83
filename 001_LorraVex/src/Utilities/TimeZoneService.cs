using LorraVex.Logs;
using TimeZoneConverter;
using TimeZoneNames;

namespace LorraVex.Utilities;

/// <summary>
/// Implementation of Time Zone
/// </summary>
public class TimeZoneService : ITimeZoneService
{
    /// <summary>
    /// Logger
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="TimeZoneService"/> class.
    /// </summary>
    /// <param name="logger">The logger.</param>
    public TimeZoneService(ILogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Gets the time zone identifier.
    /// </summary>
    /// <param name="id">Id is device timezone.</param>
    /// <returns>Timezone id.</returns>
    public string GetTimeZoneId(string id)
    {
        // Returns the id unchanged.
        return id;
    }
    /// <summary>
    /// Gets the time zone information by identifier.
    /// </summary>
    /// <param name="id">Device timezone id.</param>
    /// <returns>Device time zone based on system timezone.</returns>
    public TimeZoneInfo GetTimeZoneInfoById(string id)
    {
        // Throws if the id is not known to the system time zone store.
        return TimeZoneInfo.FindSystemTimeZoneById(id);
    }

    /// <summary>
    /// Gets the time zone abbrivation by identifier.
    /// </summary>
    /// <param name="id">Device timezone id.</param>
    /// <param name="dateTime">Device Datetime.</param>
    /// <returns>Abbarivation of timezone.</returns>
    public string GetTimeZoneAbbrivationById(string id, DateTime? dateTime)
    {
        // Without a date, daylight time cannot be decided, so an empty string is returned.
        if (!dateTime.HasValue)
        {
            return string.Empty;
        }

        TimeZoneInfo systemtimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(id);
        string cultureId = "en-US";
        // Abbreviations are always taken in en-US, whatever the current culture.
        var zone = TZNames.GetAbbreviationsForTimeZone(id, cultureId);
        if (systemtimeZoneInfo.IsDaylightSavingTime(dateTime.Value))
        {
            return zone.Daylight;
        }
        else
        {
            return zone.Standard;
        }
    }

    /// <summary>
    /// Get the timezone abbrivation based on date range.
    /// </summary>
    /// <param name="startDate">device start date </param>
    /// <param name="endDate">device end date </param>
    /// <param name="id">Device timezone id. </param>
    /// <returns>timezone abbrivation based on date range.</returns>
    public string GetTimezoneAbbrivationForDateRange(DateTime startDate, DateTime endDate, string id)
    {

        TimeZoneInfo systemtimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(id);
        string cultureId = "en-US";
        var zone = TZNames.GetAbbreviationsForTimeZone(id, cultureId);
        if (systemtimeZoneInfo.SupportsDaylightSavingTime)
        {
            string startDateZone = systemtimeZoneInfo.IsDaylightSavingTime(startDate) ? zone.Daylight : zone.Standard;
            string endDateZone = systemtimeZoneInfo.IsDaylightSavingTime(endDate) ? zone.Daylight : zone.Standard;

            if (startDateZone != endDateZone)
            {
                return $"{startDateZone}/{endDateZone}";
            }
            else
            {
                return $"{startDateZone}";
            }
        }
        else
        {
            return $"{zone.Standard}";
        }
    }
}
