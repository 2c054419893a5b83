/*
 * Opens a file in the HOBO File Viewer with FileViewerTests.OpenAsync, then drives its export
 * popup. ExportPopupAsync opens the popup through the view model command, leaves one ReportType
 * row selected and types a name, and Click sends OK. Written files are found by comparing a folder
 * under the app root before and after the export. XLSX output is read back with ClosedXML. Each
 * test ends by navigating back out of the viewer, and the refused-name test first removes the
 * popup that stayed open.
 */
using ClosedXML.Excel;
using LightInject;
using LorraVex.Enums;
using LorraVex.Sensors;
using Microsoft.Maui.Controls;
using Mopups.Services;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.HoboFileViewer;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Export from the HOBO File Viewer's export popup: the XLSX holds the file's readings, a name
    /// the popup refuses is refused, and an export that fails says so in a toast. The viewer's
    /// details button shows the file's logger.
    /// </summary>
    public class ViewerExportTests
    {
        [Fact]
        public async Task XlsxValuesAreTheReadings()
        {
            var viewer = await FileViewerTests.OpenAsync("_xlsx.hobo");
            try
            {
                using var workbook = new XLWorkbook(await ExportXlsxAsync(viewer, "viewer xlsx"));
                var sheet = workbook.Worksheet(1);
                // The data header is the first used row whose first cell is "#". Rows after it
                // with a non-empty first cell are the readings.
                var header = sheet.RowsUsed().First(r => r.Cell(1).GetString() == "#");
                var rows = sheet.RowsUsed().Where(r => r.RowNumber() > header.RowNumber() && r.Cell(1).GetString().Length > 0).ToList();

                // The series' readings, a column each after the date, in the file's order (a
                // reading with no value leaves its cell empty).
                var series = viewer.HOBODataViewModel.ParsedFile.Channels.Where(c => c.SensorType != SensorType.Event && c.Readings.Count > 0).ToList();
                // The row count is compared with the first series only. The loop then checks each
                // series' own column.
                Assert.Equal(series[0].Readings.Count, rows.Count);
                for (int column = 0; column < series.Count; column++)
                {
                    // Column 3 plus the series index holds the series. NaN readings must be empty
                    // cells, and both sides are rounded to two places before comparing.
                    Assert.Equal(series[column].Readings.Select(r => double.IsNaN(r.Value) ? (double?)null : Math.Round(r.Value, 2)),
                        rows.Select(r => r.Cell(3 + column).IsEmpty() ? (double?)null : Math.Round(r.Cell(3 + column).GetDouble(), 2)));
                }
            }
            finally
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack());
            }
        }

        [Fact]
        public async Task NameThePopupRefusesIsRefused()
        {
            var viewer = await FileViewerTests.OpenAsync("_refused.hobo");
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            try
            {
                string folder = Path.Combine(Bootstrapper.Container.GetInstance<IFileService>().GetRootFolderPath(), "Images");
                // The Images folder's files before the attempt, or none if it is absent, so any
                // file the refused export wrote would show as a difference.
                var before = Directory.Exists(folder) ? Directory.GetFiles(folder) : Array.Empty<string>();

                // An empty name for a PNG: the popup shows its error and stays; nothing is written.
                var popup = await ExportPopupAsync(viewer, ReportType.PNG, "");
                await Click(popup);
                // A fixed pause, since a refusal leaves nothing to poll for.
                await Task.Delay(1000);
                Assert.True(popup.FindByName<Label>("nameErrorLbl").IsVisible);
                // Still the top modal page, so the popup did not close.
                Assert.Same(popup, navigation.GetMainPage().Navigation.ModalStack.LastOrDefault());
                Assert.Equal(before, Directory.Exists(folder) ? Directory.GetFiles(folder) : Array.Empty<string>());
            }
            finally
            {
                // The popup is still open, so it is removed before leaving the viewer, both in one
                // dispatched block and in that order.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(async () =>
                {
                    await navigation.RemoveModalPageAsync();
                    await navigation.NavigateBack();
                });
            }
        }

        [Fact]
        public async Task ExportOfAFileWithNoReadingsShowsTheFailedToast()
        {
            // A logger's header with no readings, as the developer tools' header dump saves one.
            var viewer = await FileViewerTests.OpenAsync("_header.hobo", headerOnly: true);
            try
            {
                var popup = await ExportPopupAsync(viewer, ReportType.CSV, "viewer header");
                await Click(popup);

                ToastPage toast = null;
                await AppStart.WaitUntil(() => (toast = MopupService.Instance.PopupStack.OfType<ToastPage>().LastOrDefault()) != null, 30, "Toast shown");
                // The toast's text must be exactly the failed export message, not just contain it.
                Assert.Equal(AppResources.ErrorExportFailedMessage, toast.FindByName<Label>("labelMsg").Text);
            }
            finally
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack());
            }
        }

        [Fact]
        public async Task DeviceDetailsShowTheFilesLogger()
        {
            var viewer = await FileViewerTests.OpenAsync("_details.hobo");
            try
            {
                // The details button, shown for a logger's own file, opens the logger's details.
                Assert.True(viewer.ShouldShowHOBOInfoIcon);
                await DevicesPageTests.Tap(viewer.ShowDeviceDetailsCommand);
                var popup = await DevicesPageTests.PopupAsync<HOBOFileDeviceDetailsPopup>();
                string serial = viewer.HOBODataViewModel.ParsedFile.Device.Properties.SerialNumber.Value;
                // The label search runs on the UI dispatcher and its result is read inside the
                // poll. The text must be exactly "SN: " followed by the parsed file's serial.
                await AppStart.WaitUntil(() => MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                    popup.GetVisualTreeDescendants().OfType<Label>().Any(l => l.Text == "SN: " + serial)).Result, 10, "Serial number shown");

                // Close is found as the button bound to the popup view model's CloseCommand rather
                // than by a name.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => popup.GetVisualTreeDescendants().OfType<Button>().First(b => b.Command == ((HOBOFileDeviceDetailsViewModel)popup.BindingContext).CloseCommand).SendClicked());
                await AppStart.WaitUntil(() => !MopupService.Instance.PopupStack.Contains(popup), 10, "Details closed");
            }
            finally
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack());
            }
        }

        /// <summary>
        /// The viewer's export button, the type tapped in its popup and the name typed.
        /// </summary>
        /// <summary>
        /// The open file exported to XLSX from the viewer's Export: the file written.
        /// </summary>
        internal static async Task<string> ExportXlsxAsync(HOBOFileViewerViewModel viewer, string name)
        {
            string folder = Path.Combine(Bootstrapper.Container.GetInstance<IFileService>().GetRootFolderPath(), "XLSXs");
            // Listing the XLSXs folder before the export lets the new file be told apart from
            // earlier ones.
            var before = Directory.Exists(folder) ? Directory.GetFiles(folder) : Array.Empty<string>();

            var popup = await ExportPopupAsync(viewer, ReportType.XLSX, name);
            await Click(popup);

            string written = null;
            // Returns the first file missing from the earlier listing. If two appear, which one is
            // returned is not fixed.
            await AppStart.WaitUntil(() => Directory.Exists(folder) && (written = Directory.GetFiles(folder).Except(before).FirstOrDefault()) != null, 30, "XLSX written");
            // A short pause after the file first appears, before the caller opens it.
            await Task.Delay(500);
            return written;
        }

        /// <summary>
        /// Returns the popup with its type and name chosen but not confirmed. Callers send OK with
        /// Click.
        /// </summary>
        private static async Task<ExportTypePopup> ExportPopupAsync(HOBOFileViewerViewModel viewer, ReportType type, string name)
        {
            await DevicesPageTests.Tap(viewer.OpenExportTypePopup);
            ExportTypePopup popup = null;
            await AppStart.WaitUntil(() => (popup = Bootstrapper.Container.GetInstance<INavigationService>().GetMainPage().Navigation.ModalStack.LastOrDefault() as ExportTypePopup) != null, 20, "Export popup shown");
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
            {
                // Leaves exactly the row for the requested type selected and clears every other
                // row.
                foreach (ReportTypeListData row in BindableLayout.GetItemsSource(popup.FindByName<StackLayout>("exportList")))
                {
                    row.IsSelected = row.ExportType == type;
                }
                popup.FindByName<Entry>("exportName").Text = name;
            });
            return popup;
        }

        /// <summary>
        /// Sends OK through IButtonController on the UI dispatcher, as a tap raises it.
        /// </summary>
        private static Task Click(ExportTypePopup popup) =>
            MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)DevicesPageTests.FindButton(popup, "buttonOk")).SendClicked());
    }
}
