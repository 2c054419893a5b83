/*
 * Walks one mock waterproof shuttle through its device details menu: clock sync, listing and
 * downloading its single stored file, opening that file in the viewer, and starting it again.
 * TapAsync invokes menu entries by their CommandParam. AnswerAsync answers each confirmation or
 * result dialog, found on the Mopups stack by its message text. The shuttle's mock object is
 * fetched from the mock scanner by serial number, so its clock can be compared with real time. The
 * connection is closed in finally whichever step fails.
 */
using LightInject;
using LorraVex.Sensors;
using Microsoft.Maui.Controls;
using Mopups.Services;
using NordeTor.UI.Models;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.HoboFileViewer;
using NordeTor.UI.ViewModels.USBDeviceViewModels;
using NordeTor.UI.Views.USBDevicePages;
using Syncfusion.Maui.ListView;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The waterproof shuttle that the mock USB scanner finds: from its details its clock is
    /// synced, the file it holds (a U26-001 it read out) is downloaded, listed in the HOBO File
    /// Viewer and opened, and it is started again.
    /// </summary>
    public class ShuttleTests
    {
        /// <summary>
        /// The model number that picks the shuttle out of the devices list.
        /// </summary>
        private const short Shuttle = MockBle.MockUsbShuttle.WaterproofShuttleModelNumber;

        [Fact]
        public async Task ShuttleEntriesRunAndItsFileDownloadsIsListedAndOpens()
        {
            var devices = await AppStart.DevicesTabAsync();
            DeviceInfoViewModel item = null;
            // Matches on the model number read through Properties. Entries with no Device are
            // skipped by the null-conditional check.
            await AppStart.WaitUntil(() => (item = devices.FilteredDevices?.OfType<DeviceInfoViewModel>().FirstOrDefault(d => d.Device?.Properties.ModelNumber.Value == Shuttle)) != null, 30, "Shuttle listed");
            var main = await AppStart.MainPageAsync();
            var details = Bootstrapper.Container.GetInstance<DeviceDetailsViewModel>();
            // A tap within 500 ms of the list item's making is dropped.
            await Task.Delay(600);
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => item.ItemTappedCommand.Execute(null));
            // The details count as ready only when the page is on top, the device is connected and
            // the download entry is in the menu.
            await AppStart.WaitUntil(() => main.Navigation.NavigationStack.LastOrDefault() is DeviceDetailsPage && details.ConnectedDevice?.IsConnected == true
                && details.Menus?.Any(m => m.CommandParam == "shuttleDownloadFile") == true, 30, "Details shown");
            // The scanner's own object for this serial, so the clock is read directly rather than
            // through the app.
            var mockShuttle = (MockBle.MockUsbShuttle)LorraVex.NorsaFen.Current.GetInstance<MockBle.MockUsbScanner>().Find(item.SerialNumber);
            try
            {
                // Its clock runs minutes slow: sync it.
                await AppStart.WaitUntil(() => details.Menus.First(m => m.CommandParam == "shuttleSyncClock").IsEnabled, 10, "Sync clock offered");
                // The sync asks for confirmation, then reports success, and each dialog is
                // answered before the next is awaited.
                await TapAsync(details, "shuttleSyncClock");
                await AnswerAsync(AppResources.AreYouSureShuttleSyncClock);
                await AnswerAsync(AppResources.ShuttleClockSyncSuccess);
                // The clock must be within five seconds either way of the test machine's UTC time.
                Assert.InRange((mockShuttle.Clock - DateTime.UtcNow).TotalSeconds, -5, 5);

                // Its files: the U26-001 it read out, downloaded.
                await TapAsync(details, "shuttleDownloadFile");
                var files = Bootstrapper.Container.GetInstance<ShuttleDownloadFilesListViewModel>();
                // Waits until loading ends with exactly one file listed. Single below relies on
                // that count.
                await AppStart.WaitUntil(() => !files.IsBusy && files.ShuttleFiles?.Count == 1, 30, "Shuttle files listed");
                var file = files.ShuttleFiles.Single();
                Assert.Equal("U26-001", file.DeviceType);
                // Not yet offloaded, so the download must be what flips this flag later.
                Assert.False(file.IsOffloaded);
                // Selected by a tap on its tile, as the list makes it.
                ShuttleDownloadFilesListPage page = null;
                // The files page is searched in the details page's navigation and modal stacks and
                // in the main page's navigation stack, and the last match is taken.
                await AppStart.WaitUntil(() => (page = main.Navigation.NavigationStack.Concat(main.Navigation.ModalStack)
                    .Concat(Bootstrapper.Container.GetInstance<INavigationService>().GetMainPage().Navigation.NavigationStack)
                    .OfType<ShuttleDownloadFilesListPage>().LastOrDefault()) != null, 10, "Shuttle files page shown");
                TapGestureRecognizer tap = null;
                await ConfigurationPageTests.Ui(() =>
                {
                    // A tile is built from the list's ItemTemplate and bound to the file, so its
                    // tap recognizer carries the command the list gives this file. Single requires
                    // exactly one recognizer.
                    var tile = (View)ConfigurationPageTests.Descendants(page).OfType<SfListView>().Single().ItemTemplate.CreateContent();
                    tile.BindingContext = file;
                    tap = ConfigurationPageTests.Descendants(tile).OfType<View>().SelectMany(v => v.GestureRecognizers.OfType<TapGestureRecognizer>()).Single();
                });
                Assert.NotNull(tap.Command);
                // Running that command with its parameter must mark the file checked.
                await DevicesPageTests.Tap(tap.Command, tap.CommandParameter);
                Assert.True(file.IsChecked);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => files.DownloadCommand.Execute(null));
                var download = Bootstrapper.Container.GetInstance<ShuttleFileDownloadPageViewModel>();
                // Done when the download page reports completion and the file is marked offloaded.
                // Cancel then closes the download page.
                await AppStart.WaitUntil(() => download.IsDownloadComplete && file.IsOffloaded, 30, "File downloaded");
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => download.CancelCommand.Execute(null));

                // Listed with the data files, and it opens with the logger's readings.
                var picker = Bootstrapper.Container.GetInstance<DataFilePickerViewModel>();
                // Reloads the picker's files so the new download appears, matched by the file's
                // DownloadFileName.
                await picker.GetHOBOFiles();
                FilesModel listed = null;
                await AppStart.WaitUntil(() => (listed = picker.Files.OfType<FilesModel>().FirstOrDefault(f => f.Option == file.DownloadFileName)) != null, 10, "Downloaded file listed");
                await picker.FilePickerItemTappedHandler(listed);
                var viewer = Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>();
                // The file counts as open once its parsed channels exist. Its logger's serial must
                // match the shuttle file's DeviceSerialNumber.
                await AppStart.WaitUntil(() => viewer.HOBODataViewModel?.ParsedFile?.Channels?.Count > 0, 30, "File opened");
                Assert.Equal(file.DeviceSerialNumber, viewer.HOBODataViewModel.ParsedFile.Device.Properties.SerialNumber.Value);
                var dissolvedOxygen = viewer.HOBODataViewModel.ParsedFile.Channels.Single(c => c.SensorType == SensorType.DOFreshwater).Readings;
                Assert.NotEmpty(dissolvedOxygen);
                // Every dissolved oxygen reading must lie from 8.5 to 9.5 inclusive.
                Assert.All(dissolvedOxygen, r => Assert.InRange(r.Value, 8.5, 9.5));
                // Two back steps, each on the dispatcher, before the details menu is used again.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack());
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack());

                // Started again: its banks are deleted and its clock set.
                await TapAsync(details, "shuttleStart");
                await AnswerAsync(AppResources.MessageStartShuttleWhenFilesAreReadout);
                await AnswerAsync(AppResources.StartShuttleCompleted);
                // Zero written banks and a clock within five seconds of UTC show that the start
                // took effect.
                Assert.Equal(0, await details.ConnectedDevice.GetShuttleWrittenBanks());
                Assert.InRange((mockShuttle.Clock - DateTime.UtcNow).TotalSeconds, -5, 5);
            }
            finally
            {
                // Runs even when a step failed, so no open connection is left behind.
                await details.CloseConnection();
            }
        }

        /// <summary>
        /// Executes the details item command with the menu entry whose CommandParam matches. First
        /// throws if the entry is missing.
        /// </summary>
        private static Task TapAsync(DeviceDetailsViewModel details, string entry)
        {
            return MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == entry)));
        }

        /// <summary>
        /// Waits for the app's message that holds the text and taps its OK (Yes) button.
        /// </summary>
        private static async Task AnswerAsync(string text)
        {
            DialogPage dialog = null;
            // Contains, not equality, so a message holding more than the given text still matches.
            // The last matching DialogPage is the one answered.
            await AppStart.WaitUntil(() => (dialog = MopupService.Instance.PopupStack.OfType<DialogPage>()
                .LastOrDefault(d => d.FindByName<Label>("labelMsg")?.Text?.Contains(text) == true)) != null, 30, "Message \"" + text + "\" shown");
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => dialog.FindByName<Button>("buttonOk").SendClicked());
        }
    }
}
