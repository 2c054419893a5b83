/*
 * Opens mock loggers' readouts in the app's file viewer the way the data file list does, then
 * checks the plotted series and the CSV written through the export popup. OpenAsync stores the
 * readout in the app's root folder under a serial-based name and reloads the picker. It taps the
 * listed entry and waits until the viewer's parsed file belongs to that serial; with headerOnly it
 * keeps only the model's header bytes. Each test navigates back in finally, so the viewer is
 * closed even after a failure. Distinct suffixes keep each test's file apart.
 */
using LightInject;
using Microsoft.Maui.Controls;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Popups;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.HoboFileViewer;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The HOBO File Viewer: a file opened shows its series plotted, and the viewer's export
    /// button writes it as CSV.
    /// </summary>
    public class FileViewerTests
    {
        [Fact]
        public async Task OpenedFileShowsItsSeriesPlotted()
        {
            var viewer = await OpenAsync("_plot.hobo");
            try
            {
                // A series counts as plotted when it is visible and has at least one point. The
                // null-conditional operators keep the check false while the data source is still
                // being built.
                await AppStart.WaitUntil(() => viewer.HOBODataViewModel.ChartDataSource?.Any(c => c.Visible && c.ChartDataPoint?.Count > 0) == true, 30, "A series plotted");
            }
            finally
            {
                // Navigation runs on the host's dispatcher because it changes the UI.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack());
            }
        }

        [Fact]
        public async Task ExportButtonWritesTheFileAsCsv()
        {
            var viewer = await OpenAsync("_export.hobo");
            try
            {
                string folder = Path.Combine(Bootstrapper.Container.GetInstance<IFileService>().GetRootFolderPath(), "CSVs");
                // Files already in the CSVs folder are recorded so the new export is found by
                // difference; the folder need not exist before the first export.
                var before = Directory.Exists(folder) ? Directory.GetFiles(folder) : Array.Empty<string>();

                // The viewer's export button, CSV in its popup, a name, Export.
                await DevicesPageTests.Tap(viewer.OpenExportTypePopup);
                ExportTypePopup popup = null;
                // The popup is taken as the last page of the main page's modal stack; the as cast
                // keeps the wait going while another page is on top.
                await AppStart.WaitUntil(() => (popup = Bootstrapper.Container.GetInstance<INavigationService>().GetMainPage().Navigation.ModalStack.LastOrDefault() as ExportTypePopup) != null, 20, "Export popup shown");
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    foreach (ReportTypeListData row in BindableLayout.GetItemsSource(popup.FindByName<StackLayout>("exportList")))
                    {
                        // Only the CSV row ends up selected, whatever was selected before.
                        row.IsSelected = row.ExportType == LorraVex.Enums.ReportType.CSV;
                    }
                    popup.FindByName<Entry>("exportName").Text = "viewer export";
                    ((IButtonController)DevicesPageTests.FindButton(popup, "buttonOk")).SendClicked();
                });

                string written = null;
                await AppStart.WaitUntil(() => Directory.Exists(folder) && (written = Directory.GetFiles(folder).Except(before).FirstOrDefault()) != null, 30, "CSV written");
                // The file can appear before it is fully written, so a short pause comes before
                // reading it.
                await Task.Delay(500);
                // Lines up to and including the "#," header are skipped, and the remaining
                // non-empty lines are the data rows.
                var rows = File.ReadAllLines(written).SkipWhile(r => !r.StartsWith("#,")).Skip(1).Where(r => r.Length > 0).ToList();
                // One row is expected per reading of the longest channel; for channels of 10 and 6
                // readings that is 10.
                int readings = viewer.HOBODataViewModel.ParsedFile.Channels.Where(c => c.Readings.Count > 0).Max(c => c.Readings.Count);
                Assert.Equal(readings, rows.Count);
            }
            finally
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack());
            }
        }

        /// <summary>
        /// A file read out of a mock logger, stored in the app's folder and opened from the data
        /// file list as a tap does; with headerOnly, the logger's header alone (no readings).
        /// </summary>
        internal static async Task<HOBOFileViewerViewModel> OpenAsync(string suffix, bool headerOnly = false)
        {
            await AppStart.MainPageAsync();
            var (serial, file, _) = await AppStart.ReadoutAsync();
            if (headerOnly)
            {
                // The model is looked up by serial among the device manager's loggers to find the
                // catalogue entry; First throws if the serial is not there.
                int model = LorraVex.NorsaFen.Current.DeviceManager.Find(d => d.Properties.SerialNumber.Value == serial).First().Properties.ModelNumber.Value;
                // Keeping only HeaderSize bytes drops every reading after the header.
                file = file.Take((int)LorraVex.Devices.Metadata.LoggerCatalogue.Loggers.First(l => l.LoggerPID == model).HeaderSize).ToArray();
            }
            string name = serial + suffix;
            Bootstrapper.Container.GetInstance<IFileService>().CreateFile(file, name, "");

            var picker = Bootstrapper.Container.GetInstance<DataFilePickerViewModel>();
            await picker.GetHOBOFiles();
            FilesModel listed = null;
            // The file may show up in Files after the reload, so its entry is waited for by name.
            await AppStart.WaitUntil(() => (listed = picker.Files.OfType<FilesModel>().FirstOrDefault(f => f.Option == name)) != null, 10);
            await picker.FilePickerItemTappedHandler(listed);

            var viewer = Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>();
            // The wait also checks the serial, so a viewer still showing an earlier file is not
            // returned.
            await AppStart.WaitUntil(() => viewer.IsHoboFileOpened && viewer.HOBODataViewModel?.ParsedFile?.Device.Properties.SerialNumber.Value == serial, 30, "File open");
            return viewer;
        }
    }
}
