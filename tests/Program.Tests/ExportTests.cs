using System.Globalization;
using ClosedXML.Excel;
using LorraVex.Bulk.WorkItems;
using LorraVex.Enums;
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

        private static async Task<object> ExportAsync(ReportType type)
        {
            var (serial, file, _) = await AppStart.ReadoutAsync();
            object exported = null;
            var export = new ExportDataFileWorkItem(serial + ".hobo", file, DateTime.Now, type, false, false, "1.0",
                new CancellationTokenSource(), (item, result, path, device, created) => { exported = result; return Task.CompletedTask; })
            { Name = serial };
            await export.RunAsync(null);
            return exported;
        }

        [Fact]
        public async Task CsvAndXlsxHoldTheSameNumberedRowsUnderTheHeader()
        {
            // A decimal comma must not split a value into two columns.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            List<string> rows;
            try
            {
                rows = Assert.IsType<List<string>>(await ExportAsync(ReportType.CSV));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            Assert.StartsWith("#,", rows[0]);
            int columns = rows[0].Split(',').Length;
            var data = rows.Skip(1).Where(r => r.Length > 0).ToList();
            Assert.NotEmpty(data);
            Assert.All(data.Select((row, i) => (row, i)), r =>
            {
                Assert.StartsWith((r.i + 1) + ",", r.row);
                Assert.Equal(columns, r.row.Split(',').Length);
            });

            var xlsx = Assert.IsType<byte[]>(await ExportAsync(ReportType.XLSX));
            using var workbook = new XLWorkbook(new MemoryStream(xlsx));
            var sheet = workbook.Worksheet(1);
            var header = sheet.RowsUsed().First(r => r.Cell(1).GetString() == "#");
            int numbered = sheet.RowsUsed().Count(r => r.RowNumber() > header.RowNumber() && r.Cell(1).GetString().All(char.IsDigit) && r.Cell(1).GetString().Length > 0);
            Assert.Equal(data.Count, numbered);
        }
    }
}
