using LightInject;
using LorraVex;
using Device = LorraVex.Devices.Device;
using Microsoft.Maui.Controls;
using Mopups.Services;
using NordeTor.BL.Interfaces;
using IDeviceInfo = NordeTor.BL.Interfaces.IDeviceInfo;
using NordeTor.BL.Models;
using NordeTor.UI.Models;
using NordeTor.UI.Popups;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.BulkDownload;
using NordeTor.UI.ViewModels.BulkConfiguration;
using NordeTor.UI.Services.SqliteService;
using NordeTor.UI.Models.Database;
using LorraVex.Common.HOBO;
using LorraVex.Utilities;
using NordeTor.UI.ViewModels.Devices;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The Devices tab's own entries: search, sort, a locked logger's password, bulk download and
    /// bulk configure.
    /// </summary>
    public class DevicesPageTests
    {
        [Fact]
        public async Task SortChoiceIsStoredAndSearchListsTheMatch()
        {
            var devices = await DevicesTabAsync(2);
            try
            {
                // Sort by serial number, then by name, through the sort popup and its OK.
                foreach (var property in new[] { "SerialNumber", "DeviceName" })
                {
                    await Tap(devices.OrderByTappedCommand);
                    var popup = await PopupAsync<OrderbyPopup>();
                    await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                    {
                        var item = devices.OrderbyItems.First(o => o.Data.PropertyName == property);
                        item.IsSelected = true;
                        popup.ViewModel.OnOrderBySelected(item);
                        ((IButtonController)FindButton(popup, "OkButton")).SendClicked();
                    });
                    // The choice is stored (the sort row is made on its first save); the list takes
                    // the next sort tap once every row is written.
                    var orderBy = Bootstrapper.Container.GetInstance<IOrderByService>();
                    List<SelectableData<OrderByMenuItem>> stored = null;
                    await AppStart.WaitUntil(() => (stored = orderBy.GetAllOderByItemsAsync().Result)?.Any(o => o.IsSelected && o.Data.PropertyName == property) == true
                        && !devices.IsBusy, 20, "Sort by " + property + " stored");
                    Assert.Equal(property, devices.SelectedOrderByItem.Data.PropertyName);
                    // The list follows it.
                    List<string> keys = null;
                    await AppStart.WaitUntil(() => (keys = devices.FilteredDevices.Select(d => property == "SerialNumber" ? d.SerialNumber : d.DeviceName).ToList()).SequenceEqual(keys.OrderBy(k => k)), 20, "Listed by " + property);
                }

                // Search: only the logger whose serial is typed stays listed.
                string serial = devices.FilteredDevices.Last().SerialNumber;
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => devices.SearchText = serial);
                devices.SearchTextChanged(serial);
                await AppStart.WaitUntil(() => devices.FilteredDevices.Count > 0 && devices.FilteredDevices.All(d => d.SerialNumber.Contains(serial)), 20, "Search");

                // A search that matches none says so, in place of the scanning message.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => devices.SearchText = "no such logger");
                devices.SearchTextChanged("no such logger");
                var page = ((NavigationPage)(await AppStart.MainPageAsync()).Detail).RootPage;
                await AppStart.WaitUntil(() => devices.FilteredDevices.Count == 0 && ShownLabels(page).Contains(AppResources.MessageNoDevicesFound), 20, "No-devices message shown");
                Assert.DoesNotContain(devices.LoadingMessage, ShownLabels(page));
            }
            finally
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => devices.SearchText = "");
                devices.SearchTextChanged("");
            }
        }

        [Fact]
        public async Task FavouriteFromTheDetailsIsWhatTheFavouritesFilterLists()
        {
            var device = await AppStart.MockDeviceAsync();
            string serial = device.Properties.SerialNumber.Value;
            var details = await FirmwareUpdateTests.OpenDetailsAsync(serial);
            await TapMenuAsync(details, "AddToFav");
            await details.CloseConnection();

            var devices = await DevicesTabAsync(2);
            try
            {
                await ChooseFilterAsync(devices, AppResources.LabelFavorite);
                await AppStart.WaitUntil(() => devices.FilteredDevices.Count == 1 && devices.FilteredDevices[0].SerialNumber == serial, 20, "Only the favourite listed");
            }
            finally
            {
                await ChooseFilterAsync(devices, AppResources.LabelAll);
                details = await FirmwareUpdateTests.OpenDetailsAsync(serial);
                await TapMenuAsync(details, "AddToFav");
                await details.CloseConnection();
            }
        }

        /// <summary>
        /// Taps the details' menu entry of that command, once the menu built for the logger
        /// holds it (the details show the logger before they build its menu).
        /// </summary>
        internal static async Task TapMenuAsync(DeviceDetailsViewModel details, string command)
        {
            ConnectedDeviceMenu entry = null;
            await AppStart.WaitUntil(() => (entry = details.Menus?.ToArray().FirstOrDefault(m => m.CommandParam == command)) != null, 10, command + " offered");
            await Tap(details.ItemTappedCommand, entry);
        }

        /// <summary>
        /// The filter popup: the entry of that name ticked (as its row's tap does), then OK.
        /// </summary>
        private static async Task ChooseFilterAsync(DevicesViewModel devices, string name)
        {
            await Tap(devices.OnFilterTappedCommand);
            var popup = await PopupAsync<DevicesFilterPopup>();
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
            {
                var item = devices.Filters.First(f => f.Data.DisplayName == name);
                item.IsSelected = true;
                popup.ViewModel.OnFilterSelected(item);
                ((IButtonController)FindButton(popup, "OkButton")).SendClicked();
            });
        }

        [Fact]
        public async Task WrongPasswordIsRefusedAndTheRightOneConnects()
        {
            // A logger locked with a password (as the details page's lock sets it), whose stored
            // password is cleared. Not an MX2001: it connects without its password (the SDK skips
            // its authentication).
            var device = (Device)await AppStart.MockDeviceAsync(d => d.Properties.SerialNumber.Value.EndsWith("9") && !d.Properties.ModelNumber.Value.IsMX2001());
            string serial = device.Properties.SerialNumber.Value;
            var connected = (Device)await device.Connect("", CancellationToken.None);
            Assert.True(await Task.Run(() => connected.SetPasskey("1234")));
            await connected.Disconnect();
            SecureStorageUtility.LoggerPassword[serial] = "";

            var devices = await DevicesTabAsync(1);
            var details = Bootstrapper.Container.GetInstance<DeviceDetailsViewModel>();
            DeviceInfoViewModel item = null;
            await AppStart.WaitUntil(() => (item = devices.FilteredDevices.OfType<DeviceInfoViewModel>().FirstOrDefault(d => d.SerialNumber == serial)) != null
                && item.Device.Properties.IsPasswordLocked.Value, 30, "Locked logger listed");
            // A tap within 500 ms of the list item's making is dropped.
            await Task.Delay(600);
            try
            {
                // The tap asks for the password; a wrong one is refused with the app's message.
                await Tap(item.ItemTappedCommand);
                await AppStart.WaitUntil(() => PasswordPopup() != null, 20, "Password asked");
                var asked = PasswordPopup();
                await TypeAsync(asked, "9999");
                await Tap(item.ConnectCommand);
                var refusal = await DialogAsync(AppResources.ErrorAuthenticateDevice, 60);
                Assert.False(devices.IsConnectingToDevice);

                // Its Close asks again; the right password connects and opens the details.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)FindButton(refusal, "buttonOk")).SendClicked());
                await AppStart.WaitUntil(() => PasswordPopup() is { } again && again != asked, 20, "Password asked again");
                await TypeAsync(PasswordPopup(), "1234");
                await Tap(item.ConnectCommand);
                await AppStart.WaitUntil(() => details.ConnectedDevice?.IsConnected == true && details.ConnectedDevice.Properties.SerialNumber.Value == serial, 60, "Connected with the right password");

                // Unlocking from the details (the lock entry's popup, its reset) clears the
                // logger's password and the one stored for it.
                await TapMenuAsync(details, "LockUnlockLogger");
                PasswordPopup unlock = null;
                await AppStart.WaitUntil(() => (unlock = Bootstrapper.Container.GetInstance<INavigationService>().GetMainPage().Navigation.ModalStack.LastOrDefault() as PasswordPopup) != null, 20, "Lock popup shown");
                await Tap(((PasswordViewModel)unlock.BindingContext).ResetPasswordCommand);
                var reset = await DialogAsync(AppResources.MessagePasswordReset, 30);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)FindButton(reset, "buttonOk")).SendClicked());
                Assert.False(details.ConnectedDevice.Properties.IsPasswordLocked.Value);
                Assert.True(string.IsNullOrEmpty(SecureStorageUtility.LoggerPassword[serial]));
            }
            finally
            {
                if (details.ConnectedDevice?.IsConnected == true && details.ConnectedDevice.Properties.SerialNumber.Value == serial)
                {
                    await details.CloseConnection();
                }
            }
        }

        [Fact]
        public async Task BulkDownloadOfTwoLoggersStoresAFileForEach()
        {
            // Two loggers that hold readings.
            string first = await LaunchAsync("1");
            string second = await LaunchAsync("2");
            await Task.Delay(TimeSpan.FromSeconds(4));
            var devices = await DevicesTabAsync(2);
            var loggers = await SelectForBulkAsync(devices, "False", first, second);
            // Each file is named after its serial, as a logger never named has an empty
            // description.
            var files = await BulkDownloadAsync(devices, loggers);
            Assert.All(files, f => Assert.Contains(loggers, l => Path.GetFileName(f).StartsWith(l + " ")));
        }

        [Fact]
        public async Task BulkConfigureWritesTheModelsProfileToTwoLoggers()
        {
            // Two loggers of one model that bulk configure takes (an uncalibrated pH logger is refused
            // after its download), which share the configuration kept for the model (the
            // default profile that configuring with "update the default profile" on keeps): there
            // a 7 s interval.
            var loggers = await BulkConfigureAsync(7, LorraVex.Common.Definitions.MX2501);

            // Each logger reads back the profile's interval.
            foreach (var logger in loggers)
            {
                var readBack = await (await AppStart.MockDeviceAsync(d => d.Properties.SerialNumber.Value == logger)).Connect("", CancellationToken.None);
                try
                {
                    Assert.Equal(TimeSpan.FromSeconds(7), readBack.Properties.LoggingInterval.Value);
                }
                finally
                {
                    await readBack.Disconnect();
                }
            }
        }

        [Fact]
        public async Task BulkConfiguredLoggersAreBulkDownloadedIntoFilesThatOpen()
        {
            // Two loggers of one model that bulk configure takes, configured with the model's
            // profile at a 1 s interval (which sets them to wrap when their memory fills), then
            // downloaded together.
            // (A new MX1105 logs nothing.)
            var loggers = await BulkConfigureAsync(1, LorraVex.Common.Definitions.MX2501, LorraVex.Common.Definitions.MX1105);
            await Task.Delay(TimeSpan.FromSeconds(4));

            var devices = await DevicesTabAsync(2);
            await SelectForBulkAsync(devices, "False", loggers.ToArray());
            await BulkDownloadAsync(devices, loggers);
        }

        /// <summary>
        /// The loggers picked for bulk download downloaded together: a file for each, that the
        /// app's parser reads, once the app has written it; then the summary left, which ends the
        /// bulk mode and closes it. The files stored.
        /// </summary>
        private static async Task<string[]> BulkDownloadAsync(DevicesViewModel devices, List<string> loggers)
        {
            string folder = Bootstrapper.Container.GetInstance<IFileService>().GetRootFolderPath();
            var before = Directory.GetFiles(folder, "*.hobo");
            var download = Bootstrapper.Container.GetInstance<BulkDownloadLoggersViewModel>();
            try
            {
                await Tap(devices.ProcessBulkDownloadCommand);
                await AppStart.WaitUntil(() => download.IsBulkDownloadComplete, 120, "Bulk download done");
                Assert.Equal(loggers.Count, download.SuccessfulDownloads.Count);
                var serials = new List<string>();
                await AppStart.WaitUntil(() => (serials = ParsedSerials(Directory.GetFiles(folder, "*.hobo").Except(before))).Count >= loggers.Count, 30, "Files stored");
                Assert.Equal(loggers.OrderBy(l => l), serials.OrderBy(l => l));
                return Directory.GetFiles(folder, "*.hobo").Except(before).ToArray();
            }
            finally
            {
                await Tap(download.CancelCommand);
                await AppStart.WaitUntil(() => !devices.IsBulkOperationInProcess, 20, "Bulk mode left");
                await AppStart.WaitUntil(() => !MopupService.Instance.PopupStack.OfType<BulkDownloadLoggersPopup>().Any(), 20, "Summary closed");
            }
        }

        /// <summary>
        /// Two loggers of one model that bulk configure takes (but the models left out), picked for
        /// bulk configure and configured with the model's profile at the interval given, and the
        /// summary closed; their serials.
        /// </summary>
        private static async Task<List<string>> BulkConfigureAsync(int interval, params short[] leftOut)
        {
            var devices = await DevicesTabAsync(2);
            IGrouping<short, IDeviceInfo> model = null;
            await AppStart.WaitUntil(() => (model = devices.FilteredDevices.Where(d => d.SerialNumber.EndsWith("8") || d.SerialNumber.EndsWith("7"))
                .GroupBy(d => d.Device.Properties.ModelNumber.Value).FirstOrDefault(g => g.Count() >= 2 && !leftOut.Contains(g.Key) && g.First().Device.IsBulkConfigSupported())) != null, 90, "Two loggers of one model listed");
            var profile = await Bootstrapper.Container.GetInstance<IAppSqliteService>().GetProfileData(model.Key);
            profile.LoggingIntervals[0].LoggingInterval = interval;
            await Bootstrapper.Container.GetInstance<ISqliteRepository<ProfileInfoModel>>().AddOrUpdateRecordWithChildren(profile, true);
            var loggers = await SelectForBulkAsync(devices, "True", model.Take(2).Select(d => d.SerialNumber).ToArray());
            var configure = Bootstrapper.Container.GetInstance<BulkConfigureLoggersViewModel>();
            // The summary keeps the loggers of an earlier bulk configure until it is cancelled.
            int configured = configure.SuccessfulLoggers.Count;
            try
            {
                await Tap(devices.ProcessBulkConfigureCommand);
                await AppStart.WaitUntil(() => configure.IsBulkConfigureComplete && configure.SuccessfulLoggers.Count >= configured + 2, 120, "Bulk configure done");
            }
            finally
            {
                await Tap(configure.ClosePopupCommand);
                await AppStart.WaitUntil(() => !devices.IsBulkOperationInProcess, 20, "Bulk mode left");
                await AppStart.WaitUntil(() => !MopupService.Instance.PopupStack.OfType<NordeTor.UI.Popups.BulkConfiguration.BulkConfigureLoggersPopup>().Any(), 20, "Summary closed");
            }
            return loggers;
        }

        /// <summary>
        /// The serials of the files that the app's parser reads.
        /// </summary>
        private static List<string> ParsedSerials(IEnumerable<string> paths)
        {
            var serials = new List<string>();
            foreach (var path in paths)
            {
                try
                {
                    byte[] file = File.ReadAllBytes(path);
                    var parsed = HOBOParserFactory.CreateParser(file, path).ParseData(file, fileName: Path.GetFileName(path)).Result;
                    if (parsed?.Device != null)
                    {
                        serials.Add(parsed.Device.Properties.SerialNumber.Value);
                    }
                }
                catch (IOException)
                {
                    // Still being written.
                }
            }
            return serials;
        }

        /// <summary>
        /// Launches a logger whose serial ends so at a 1 s interval, through the SDK (configuring
        /// ends by disconnecting); returns its serial. Not a new MX1105, which logs nothing.
        /// </summary>
        private static async Task<string> LaunchAsync(string ending)
        {
            var device = await AppStart.MockDeviceAsync(d => d.Properties.SerialNumber.Value.EndsWith(ending) && d.Properties.ModelNumber.Value != LorraVex.Common.Definitions.MX1105);
            var connected = (Device)await device.Connect("", CancellationToken.None);
            AppStart.LogEverySecond(connected);
            await connected.ConfigureDevice(null);
            return device.Properties.SerialNumber.Value;
        }

        /// <summary>
        /// Starts the bulk mode as the list header's button does ("True" configure, "False"
        /// download) and taps the loggers whose serials end so; returns their serials once the
        /// footer counts them.
        /// </summary>
        private static async Task<List<string>> SelectForBulkAsync(DevicesViewModel devices, string configure, params string[] endings)
        {
            await Tap(devices.BulkOperationCommand, configure);
            var items = new List<DeviceInfoViewModel>();
            foreach (var ending in endings)
            {
                DeviceInfoViewModel item = null;
                await AppStart.WaitUntil(() => (item = devices.FilteredDevices.OfType<DeviceInfoViewModel>().FirstOrDefault(d => d.SerialNumber.EndsWith(ending))) != null
                    && item.IsBulkOperationInProcess, 90, "Logger " + ending + " listed for the bulk job");
                // A tap within 500 ms of the list item's making is dropped.
                await Task.Delay(600);
                await Tap(item.ItemTappedCommand);
                items.Add(item);
                // The next tap once the footer counts this one (a tap while it counts is undone).
                await AppStart.WaitUntil(() => devices.IsFooterVisible && devices.SelectedDevices == items.Count, 20, "Logger " + ending + " selected");
            }
            return items.Select(i => i.SerialNumber).ToList();
        }

        /// <summary>
        /// Types into the page's entry one key at a time (its behaviour drops pasted text).
        /// </summary>
        private static Task TypeAsync(Page page, string text) => MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
        {
            var entry = page.GetVisualTreeDescendants().OfType<Entry>().First();
            foreach (char key in text)
            {
                entry.Text += key;
            }
        });

        private static DevicePasswordPopup PasswordPopup()
        {
            var main = Bootstrapper.Container.GetInstance<INavigationService>().GetMainPage();
            return main?.Navigation.ModalStack.LastOrDefault() as DevicePasswordPopup;
        }

        /// <summary>
        /// The Devices tab shown, once it lists at least the given number of loggers.
        /// </summary>
        internal static async Task<DevicesViewModel> DevicesTabAsync(int count)
        {
            // Back to the main page (other jobs open pages over it), and the tab shown anew.
            var devices = await AppStart.DevicesTabAsync();
            if (!NorsaFen.Current.IsLoggingEnabled()) NorsaFen.Current.StartLogging();
            await AppStart.WaitUntil(() => devices.FilteredDevices?.Count >= count, 30, count + " loggers listed");
            return devices;
        }

        internal static Task Tap(System.Windows.Input.ICommand command, object parameter = null) =>
            MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => command.Execute(parameter));

        /// <summary>
        /// The popup of that type, once it is in front.
        /// </summary>
        internal static async Task<T> PopupAsync<T>() where T : class
        {
            T popup = null;
            await AppStart.WaitUntil(() => (popup = MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => MopupService.Instance.PopupStack.LastOrDefault() as T).Result) != null, 20, typeof(T).Name + " shown");
            return popup;
        }

        /// <summary>
        /// The app's dialog that shows the message, once it is shown.
        /// </summary>
        internal static async Task<DialogPage> DialogAsync(string message, int seconds)
        {
            DialogPage dialog = null;
            try
            {
                await AppStart.WaitUntil(() => (dialog = MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                    MopupService.Instance.PopupStack.OfType<DialogPage>().LastOrDefault(d => d.FindByName<Label>("labelMsg")?.Text == message)).Result) != null, seconds, "Dialog " + message);
            }
            catch (TimeoutException e)
            {
                throw new TimeoutException(e.Message + "; shown: " + string.Join(" | ", MopupService.Instance.PopupStack.Select(p => p.GetType().Name + ":" + (p as DialogPage)?.FindByName<Label>("labelMsg")?.Text)), e);
            }
            return dialog;
        }

        /// <summary>
        /// The texts of the page's labels that are shown.
        /// </summary>
        private static List<string> ShownLabels(Page page) => MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
            ConfigurationPageTests.Descendants(page).OfType<Label>().Where(l => l.IsVisible).Select(l => l.Text).ToList()).Result;

        internal static Button FindButton(Element root, string automationId) =>
            root.GetVisualTreeDescendants().OfType<Button>().First(b => b.AutomationId == automationId);
    }
}
