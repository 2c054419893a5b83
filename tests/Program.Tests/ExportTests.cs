using LorraVex.Logs;
using LorraVex.UWP.Utilities;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Export of a data file to CSV and XLSX.
    /// </summary>
    public class ExportTests
    {
        [Fact]
        public void DateColumnNamesBothTimeZoneAbbreviationsWhenTheDataSpansAChange()
        {
            var timeZones = new TimeZoneService(NullLogger.Create<ILogger>());

            Assert.Equal("EST/EDT", timeZones.GetTimezoneAbbrivationForDateRange(new DateTime(2026, 1, 10), new DateTime(2026, 7, 10), "America/New_York"));
            Assert.Equal("EST", timeZones.GetTimezoneAbbrivationForDateRange(new DateTime(2026, 1, 10), new DateTime(2026, 2, 10), "Eastern Standard Time"));
            Assert.Equal("JST", timeZones.GetTimezoneAbbrivationForDateRange(new DateTime(2026, 1, 10), new DateTime(2026, 7, 10), "Asia/Tokyo"));
        }
    }
}
