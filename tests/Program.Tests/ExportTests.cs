using System.Globalization;
using LorraVex.HOBO.Export;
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
        public void CsvRowsKeepOneColumnPerCellUnderADecimalCommaCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var csv = new CsvFileFormatter().Init();
                csv.SetTextCell("#").ColumnRight().SetTextCell("Temp (°C)").ColumnRight().SetTextCell("Time open").RowDownColumnReset();
                csv.SetTextCell("1").ColumnRight().SetNumberCell(21.456, "0.00").ColumnRight().SetTimeCell(3661).RowDownColumnReset();

                Assert.Equal(new List<string> { "#,Temp (°C),Time open", "1,21.46,01:01:01" }, csv.Close());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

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
