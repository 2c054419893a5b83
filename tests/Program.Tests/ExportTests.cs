/*
 * Runs the data-file export job over a mock logger's readout and checks its CSV and XLSX output.
 * ExportAsync builds an ExportDataFileWorkItem over the file bytes and returns whatever its
 * completion callback receives: a list of CSV lines or an XLSX byte array. One test compares
 * numbered CSV rows written under a German culture with the numbered rows of the XLSX sheet.
 * Another types a sensor name containing a comma through the configuration page, launches and
 * reads out the logger, then parses the export with a CSV parser to check the name stays one
 * field. A separate test checks the date column's time zone abbreviation.
 */
using System.Globalization;
using ClosedXML.Excel;
using LightInject;
using LorraVex.Bulk.WorkItems;
using LorraVex.Enums;
using LorraVex.Logs;
using LorraVex.UWP.Utilities;
using Microsoft.VisualBasic.FileIO;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewCells.Config;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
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

            // New York from January to July crosses the daylight-saving change, so both
            // abbreviations are joined; the Windows zone name over January to February stays in
            // standard time; Tokyo has no daylight saving, so it gets one name.
            Assert.Equal("EST/EDT", timeZones.GetTimezoneAbbrivationForDateRange(new DateTime(2026, 1, 10), new DateTime(2026, 7, 10), "America/New_York"));
            Assert.Equal("EST", timeZones.GetTimezoneAbbrivationForDateRange(new DateTime(2026, 1, 10), new DateTime(2026, 2, 10), "Eastern Standard Time"));
            Assert.Equal("JST", timeZones.GetTimezoneAbbrivationForDateRange(new DateTime(2026, 1, 10), new DateTime(2026, 7, 10), "Asia/Tokyo"));
        }

        private static async Task<object> ExportAsync(ReportType type)
        {
            // The serial and file of a fresh readout feed the general overload, and the tuple's
            // third item is discarded.
            var (serial, file, _) = await AppStart.ReadoutAsync();
            return await ExportAsync(serial, file, type);
        }

        /// <summary>
        /// The export job run on a data file: the CSV's rows, or the XLSX's bytes.
        /// </summary>
        internal static async Task<object> ExportAsync(string name, byte[] file, ReportType type)
        {
            // exported is set only by the completion callback; if RunAsync ends without calling
            // it, null is returned and the callers' IsType checks fail.
            object exported = null;
            var export = new ExportDataFileWorkItem(name + ".hobo", file, DateTime.Now, type, false, false, "1.0",
                new CancellationTokenSource(), (item, result, path, device, created) => { exported = result; return Task.CompletedTask; })
            { Name = name };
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
                // The culture is restored in finally, so later code runs under the original
                // culture even if the export throws.
                CultureInfo.CurrentCulture = culture;
            }

            // The header's field count sets the count every row must match. For example, a header
            // "#,Date,Temp" gives 3, so "1,…,22,5" written with an unquoted decimal comma would
            // split into 4 and fail.
            Assert.StartsWith("#,", rows[0]);
            int columns = rows[0].Split(',').Length;
            // Empty lines are dropped; the rest must be numbered 1, 2, 3 in order, which the index
            // plus one checks.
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
            // The sheet may have rows above the header, so the header is the first used row whose
            // first cell is "#". Only rows below it whose first cell is all digits are counted.
            // The Length check is needed because All is true for an empty string.
            var header = sheet.RowsUsed().First(r => r.Cell(1).GetString() == "#");
            int numbered = sheet.RowsUsed().Count(r => r.RowNumber() > header.RowNumber() && r.Cell(1).GetString().All(char.IsDigit) && r.Cell(1).GetString().Length > 0);
            Assert.Equal(data.Count, numbered);
        }

        [Fact]
        public async Task ASensorNameTypedWithACommaStaysInOneCsvCell()
        {
            // An MX2205 that the bulk jobs leave alone, launched at 1 s from its configuration
            // page with its first sensor's name typed into its cell, and read out.
            var main = await AppStart.MainPageAsync();
            var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == LorraVex.Common.Definitions.MX2205 && !d.Properties.SerialNumber.Value.EndsWith("7") && !d.Properties.SerialNumber.Value.EndsWith("8"));
            var page = await ConfigurationPageTests.OpenConfigurationAsync(main, device.Properties.SerialNumber.Value);
            var sections = await ConfigurationPageTests.SectionsAsync(page);
            await U26ReadoutTests.OneSecondIntervalAsync(page);
            // Row 1 of section 0 is tapped directly as the first sensor's row; the wait below
            // fails if that cell never appears.
            await ConfigurationPageTests.Ui(() => sections.NotifyRowTapped(0, 1, null));
            SensorConfigViewCell sensor = null;
            await AppStart.WaitUntil(() => (sensor = ConfigurationPageTests.Descendants(page).OfType<SensorConfigViewCell>().FirstOrDefault(c => ((SensorConfigViewCellViewModel)c.BindingContext).Ordinal == 1)) != null, 10, "Sensor 1 shown");
            await ConfigurationPageTests.Ui(() => sensor.FindByName<Entry>("sensorNameEntry").Text = "Tank 1, north");
            var details = await U26ReadoutTests.StartAsync(main, sections, TimeSpan.FromSeconds(5));
            byte[] file;
            try
            {
                // The new readout file is found by listing the root folder before and after the
                // readout; Single fails if no new file or more than one appears.
                string folder = Bootstrapper.Container.GetInstance<IFileService>().GetRootFolderPath();
                var before = Directory.GetFiles(folder, "*.hobo");
                await DevicesPageTests.TapMenuAsync(details, "Readout");
                await CloudStandIn.AnswerDialogAsync(AppResources.MessageReadoutCompleted, accept: false);
                file = File.ReadAllBytes(Directory.GetFiles(folder, "*.hobo").Except(before).Single());
            }
            finally
            {
                await details.CloseConnection();
            }

            // Read back as CSV, the name is one header cell, and each row has the header's columns.
            var rows = Assert.IsType<List<string>>(await ExportAsync(device.Properties.SerialNumber.Value, file, ReportType.CSV));
            // The kept rows are joined with newlines for TextFieldParser, which honours quoted
            // fields, so the name counts as one field only if the export quoted it.
            using var csv = new TextFieldParser(new StringReader(string.Join("\n", rows.Where(r => r.Length > 0)))) { Delimiters = new[] { "," } };
            var header = csv.ReadFields();
            // StartsWith allows the header cell to carry text after the typed name.
            Assert.Contains(header, c => c.StartsWith("Tank 1, north"));
            // At least one data row must follow the header, and each must have the header's field
            // count.
            Assert.False(csv.EndOfData);
            while (!csv.EndOfData)
                Assert.Equal(header.Length, csv.ReadFields().Length);
        }
    }
}
