/*
 * Drives the Settings page through its real controls on the UI dispatcher, then checks the view
 * models, the static Preferences, the configure operation singleton, secure storage and the
 * navigation stacks. Every test starts from SettingsPageAsync, which shows the Settings tab and
 * waits until its view model has stopped initialising. Most tests put things back in a finally
 * block: restored preferences, pages popped to the root, the Devices tab shown again. Shared state
 * carries from one test to the next in the same app, so cleanup order matters. Find locates a
 * control by AutomationId, and Shown checks visibility up the parent chain.
 */
using CloudServer;
using LightInject;
using LorraVex.Devices.Configuration;
using Microsoft.Maui.Controls;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Pages;
using NordeTor.UI.Popups;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.Settings;
using Xunit;
using Preferences = NordeTor.UI.Utilities.Preferences;

namespace Program.Tests
{
    /// <summary>
    /// The Settings page: a time zone picked with the automatic switch off is the one that
    /// configuring uses, Clear data empties the readout upload queue, About leads to the supported
    /// devices, the release notes show, the developer tools' access code gate refuses a wrong
    /// code, and the tools unlocked outside NGHL production show developer and admin mode's parts
    /// until exited.
    /// </summary>
    public class SettingsPageTests
    {
        [Fact]
        public async Task ZonePickedWithTheAutomaticSwitchOffIsUsedForConfiguring()
        {
            var page = await SettingsPageAsync();
            var settings = (SettingsViewModel)page.BindingContext;
            try
            {
                // The switch off, then a zone picked in the combo box.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    // The switch goes off before the zone is picked, in one dispatcher call, so
                    // both changes run on the UI thread in this order.
                    Find<Switch>(page, "automaticTimeZoneSwitch").IsToggled = false;
                    var combo = Find<Syncfusion.Maui.Inputs.SfComboBox>(page, "timeZoneCombo");
                    // The combo items carry the zone id as a string in Value. First throws if the
                    // list has no such zone.
                    combo.SelectedItem = settings.TimeZones.First(z => (string)z.Value == "Asia/Tokyo");
                });
                // Checked straight after the dispatch, with no wait: the selection must reach the
                // preference synchronously.
                Assert.Equal("Asia/Tokyo", Preferences.TimeZoneIdForConfiguration);

                // Configuring (here the Devices tab's bulk configure) takes it.
                var devices = Bootstrapper.Container.GetInstance<DevicesViewModel>();
                // Tapped twice with "True", as the finally block does. The check below reads the
                // zone from the configure operation singleton, so it relies on this entry passing
                // the preference on.
                await DevicesPageTests.Tap(devices.BulkOperationCommand, "True");
                await DevicesPageTests.Tap(devices.BulkOperationCommand, "True");
                Assert.Equal("Asia/Tokyo", ConfigureDeviceOperation.Instance.ConfigurationTimeZoneID);
            }
            finally
            {
                // Automatic again, and handed to configuring as the bulk entry hands it.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Find<Switch>(page, "automaticTimeZoneSwitch").IsToggled = true);
                // The same two taps with the switch back on, so the singleton takes the automatic
                // zone again; the last check compares against it.
                var devices = Bootstrapper.Container.GetInstance<DevicesViewModel>();
                await DevicesPageTests.Tap(devices.BulkOperationCommand, "True");
                await DevicesPageTests.Tap(devices.BulkOperationCommand, "True");
                await AppStart.ShowTabAsync(0);
            }
            // These checks sit after the finally, so they run only once cleanup has finished.
            Assert.True(Preferences.SetTimeZoneAutomatically);
            Assert.Equal(Preferences.TimeZoneIdForConfiguration, ConfigureDeviceOperation.Instance.ConfigurationTimeZoneID);
        }

        [Fact]
        public async Task ClearDataEmptiesTheUploadQueue()
        {
            var page = await SettingsPageAsync();
            var files = Bootstrapper.Container.GetInstance<IFileService>();
            // The queue folder sits under the app's root data folder. It is created here with one
            // file, so the test does not depend on earlier uploads.
            string queue = Path.Combine(files.GetRootFolderPath(), ".ReadoutUploadQueue");
            Directory.CreateDirectory(queue);
            File.WriteAllBytes(Path.Combine(queue, "queued.hobo"), new byte[] { 1, 2, 3 });

            try
            {
                // The cast to IButtonController raises Clicked the way a user tap would.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)DevicesPageTests.FindButton(page, "clearDataButton")).SendClicked());
                // Clearing may finish after the click returns, so the folder is polled until it
                // holds no files.
                await AppStart.WaitUntil(() => Directory.GetFiles(queue).Length == 0, 20, "Upload queue emptied");
            }
            finally
            {
                // Back to the Devices tab, where the app starts.
                await AppStart.ShowTabAsync(0);
            }
        }

        [Fact]
        public async Task AboutOpensTheSupportedDevicesListingTheModels()
        {
            var page = await SettingsPageAsync();
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            try
            {
                // About, then its supported devices entry.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)DevicesPageTests.FindButton(page, "aboutButton")).SendClicked());
                HelpAboutPage about = null;
                // A pushed page is the last entry of the main page's navigation stack. Polling
                // allows for the push finishing later.
                await AppStart.WaitUntil(() => (about = navigation.GetMainPage().Navigation.NavigationStack.LastOrDefault() as HelpAboutPage) != null, 20, "About shown");
                await DevicesPageTests.Tap(((HelpAboutViewModel)about.BindingContext).SupportedDevicesCommand);
                SupportedDevicesPage devices = null;
                await AppStart.WaitUntil(() => (devices = navigation.GetMainPage().Navigation.NavigationStack.LastOrDefault() as SupportedDevicesPage) != null, 20, "Supported devices shown");

                var models = ((SupportedDevicesViewModel)devices.BindingContext).SupportedDevices;
                // Each model needs a non-empty name, and MX2202 must be among them.
                Assert.Contains(models, m => m.ModelName == "MX2202");
                Assert.All(models, m => Assert.False(string.IsNullOrEmpty(m.ModelName)));
            }
            finally
            {
                // PopToRoot removes both the About page and the Supported devices page pushed
                // above it.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => navigation.PopToRoot());
                await AppStart.ShowTabAsync(0);
            }
        }

        [Fact]
        public async Task ReleaseNotesShow()
        {
            var page = await SettingsPageAsync();
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            try
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)DevicesPageTests.FindButton(page, "releaseNotesButton")).SendClicked());
                ReleaseNotesPage notes = null;
                await AppStart.WaitUntil(() => (notes = navigation.GetMainPage().Navigation.NavigationStack.LastOrDefault() as ReleaseNotesPage) != null, 20, "Release notes shown");

                var shown = ((ReleaseNotesViewModel)notes.BindingContext).ReleaseNotes;
                Assert.NotEmpty(shown);
                // Each release note must show at least one formatted span of text.
                Assert.All(shown, n => Assert.NotEmpty(n.Description.Spans));
            }
            finally
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => navigation.PopToRoot());
                await AppStart.ShowTabAsync(0);
            }
        }

        [Fact]
        public async Task DeveloperGateRefusesAWrongCode()
        {
            var page = await SettingsPageAsync();
            var settings = (SettingsViewModel)page.BindingContext;
            // The environment is saved for the finally block. NGHL production is set so that the
            // taps open the access code gate instead of unlocking the tools.
            int environment = Preferences.CurrentEnvironment;
            Preferences.CurrentEnvironment = (int)LorraVex.Cloud.CloudEnvironment.NGHL_Production;
            DeveloperToolPasswordPopup popup = null;
            try
            {
                // Five taps on the developer mode entry open the access code gate.
                for (int i = 0; i < 5; i++)
                {
                    await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)DevicesPageTests.FindButton(page, "developerModeButton")).SendClicked());
                }
                var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
                // The gate is a popup, so it is looked for on the modal stack, not the navigation
                // stack.
                await AppStart.WaitUntil(() => (popup = navigation.GetMainPage().Navigation.ModalStack.LastOrDefault() as DeveloperToolPasswordPopup) != null, 20, "Access code gate shown");

                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    // The wrong code is entered and validated in one dispatch, so validation sees
                    // the new text.
                    Find<Entry>(popup, "DeveloperToolPassword").Text = "000000";
                    ((IButtonController)DevicesPageTests.FindButton(popup, "validateButton")).SendClicked();
                });
                var gate = (DeveloperToolPasswordViewModel)popup.BindingContext;
                // A refusal shows as a non-empty AccessCodeError. Neither set of tools may become
                // enabled.
                await AppStart.WaitUntil(() => !string.IsNullOrEmpty(gate.AccessCodeError), 20, "Wrong code refused");
                Assert.False(settings.IsDeveloperToolsEnabled);
                Assert.False(settings.IsCustomerToolsEnabled);
            }
            finally
            {
                Preferences.CurrentEnvironment = environment;
                // popup stays null if the gate never appeared; it is cancelled only when shown.
                if (popup != null)
                {
                    await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)DevicesPageTests.FindButton(popup, "cancelButton")).SendClicked());
                }
                await AppStart.ShowTabAsync(0);
            }
        }

        [Fact]
        public async Task DeveloperAndAdminModeShowTheirPartsAndExitLocksTheToolsAgain()
        {
            // Captured before DeveloperModeOnAsync overwrites the environment with CustomURL.
            int environment = Preferences.CurrentEnvironment;
            var page = await DeveloperModeOnAsync();
            var settings = (SettingsViewModel)page.BindingContext;
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            try
            {
                // Developer mode shows the environment section.
                Assert.True(Shown(Find<StackLayout>(page, "environmentSection")));

                // Admin mode shows the admin upload entry, which opens its page.
                var admin = Find<Switch>(page, "adminModeSwitch");
                Assert.True(Shown(admin));
                // Visibility is checked right after the toggle, so the admin button's visibility
                // must follow the switch without delay.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => admin.IsToggled = true);
                var upload = DevicesPageTests.FindButton(page, "adminUploadButton");
                Assert.True(Shown(upload));
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)upload).SendClicked());
                await AppStart.WaitUntil(() => navigation.GetMainPage().Navigation.NavigationStack.LastOrDefault() is AdminModePage, 20, "Admin upload page shown");
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => navigation.PopToRoot());
                // Admin mode goes off again first, and its upload button must hide before exit is
                // tried.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => admin.IsToggled = false);
                Assert.False(Shown(upload));

                // Exit locks the tools again, developer mode with them.
                var exit = DevicesPageTests.FindButton(page, "exitDeveloperToolsButton");
                Assert.True(Shown(exit));
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)exit).SendClicked());
                // Exit must clear both the developer and the customer tools flags. Their switches,
                // buttons and the environment section must all hide, and the stored developer mode
                // must go off.
                Assert.False(settings.IsDeveloperToolsEnabled || settings.IsCustomerToolsEnabled);
                Assert.False(Shown(Find<Switch>(page, "developerModeSwitch")));
                Assert.False(Shown(admin));
                Assert.False(Shown(exit));
                Assert.False(Shown(Find<StackLayout>(page, "environmentSection")));
                Assert.False(Preferences.IsDeveloperModeOn);
            }
            finally
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => navigation.PopToRoot());
                // Exiting again in the finally block locks the tools even when an assertion above
                // failed partway.
                await DevicesPageTests.Tap(settings.ExitDeveloperToolCommand);
                Preferences.CurrentEnvironment = environment;
                await AppStart.ShowTabAsync(0);
            }
        }

        [Fact]
        public async Task ResetMyDevicesClearsTheLoggerPasswordsAndKeepsTheSignIn()
        {
            await using var cloud = await CloudStandIn.StartAsync();
            var settings = await CloudStandIn.SettingsAsync();
            await CloudStandIn.LoginFromSettingsAsync(settings, CloudAccount.Password);
            await AppStart.WaitUntil(() => settings.LoginService.HasLoggedIn, 20, "Signed in");

            // A logger opened once is one of my devices; a password is stored for it.
            string serial = (await AppStart.MockDeviceAsync()).Properties.SerialNumber.Value;
            // The details page is closed at once; opening it is all that is needed here.
            await (await FirmwareUpdateTests.OpenDetailsAsync(serial)).CloseConnection();
            SecureStorageUtility.LoggerPassword[serial] = "1234";

            // Reset my devices, as its label's tap does.
            var page = await SettingsPageAsync();
            var reset = Find<Label>(page, "resetMyDevices");
            await AppStart.WaitUntil(() => reset.IsEnabled, 10, "Reset my devices enabled");
            // The handler is called directly with the label, as the label's tap gesture would call
            // it.
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => settings.ResetMyDevicesTapped(reset));
            await AppStart.ShowTabAsync(0);

            Assert.False(settings.MyDevicesAvailable);
            // The stored password is emptied, not removed: the indexer still returns an empty
            // string for this serial.
            Assert.Equal(string.Empty, SecureStorageUtility.LoggerPassword[serial]);
            // The sign-in stays: the stored account name and password are untouched by the reset.
            Assert.Equal(CloudAccount.UserName, SecureStorageUtility.Username);
            Assert.Equal(CloudAccount.Password, SecureStorageUtility.Password);
        }

        /// <summary>
        /// The Settings page with its tools unlocked as the code allows outside NGHL production
        /// (five taps on the developer mode entry) and developer mode switched on from it. A fresh
        /// install starts in NGHL production, where the taps open the access code gate, so the
        /// stored environment is the custom address's, as a run pointed at the cloud stand-in
        /// stores it before its start.
        /// </summary>
        internal static async Task<SettingsPage> DeveloperModeOnAsync()
        {
            var page = await SettingsPageAsync();
            var settings = (SettingsViewModel)page.BindingContext;
            // Stored before the taps, because the environment decides whether they unlock the
            // tools or open the gate.
            Preferences.CurrentEnvironment = (int)LorraVex.Cloud.CloudEnvironment.CustomURL;
            var entry = DevicesPageTests.FindButton(page, "developerModeButton");
            // At most five taps. The loop stops early once the tools unlock, and the entry must
            // stay enabled before each tap.
            for (int i = 0; i < 5 && !settings.IsDeveloperToolsEnabled; i++)
            {
                Assert.True(entry.IsEnabled);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)entry).SendClicked());
            }
            // The unlock may land after the last tap returns, so it is awaited.
            await AppStart.WaitUntil(() => settings.IsDeveloperToolsEnabled, 10, "Developer tools unlocked");

            var developerMode = Find<Switch>(page, "developerModeSwitch");
            // The developer mode switch must be visible once the tools are unlocked. Turning it on
            // must set the stored developer mode at once.
            Assert.True(Shown(developerMode));
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => developerMode.IsToggled = true);
            Assert.True(Preferences.IsDeveloperModeOn);
            return page;
        }

        /// <summary>
        /// The Settings tab shown, and its page, once it has taken its stored values.
        /// </summary>
        internal static async Task<SettingsPage> SettingsPageAsync()
        {
            var main = await AppStart.MainPageAsync();
            await AppStart.ShowTabAsync(3);
            SettingsPage page = null;
            // The Settings page is the root of the navigation page in the main page's Detail.
            // isInitalising false means its stored values have loaded.
            await AppStart.WaitUntil(() => (page = (main.Detail as NavigationPage)?.RootPage as SettingsPage) != null
                && !((SettingsViewModel)page.BindingContext).isInitalising, 20, "Settings shown");
            return page;
        }

        /// <summary>
        /// Searches every descendant of root. First throws InvalidOperationException when no
        /// element of type T has this AutomationId.
        /// </summary>
        internal static T Find<T>(Element root, string automationId) where T : VisualElement =>
            root.GetVisualTreeDescendants().OfType<T>().First(v => v.AutomationId == automationId);

        /// <summary>
        /// Shown on the page: neither it nor a part that holds it is hidden.
        /// </summary>
        internal static bool Shown(Element element)
        {
            // Walks from the element up through each Parent to the root. Parents that are not
            // visual elements are passed over.
            for (; element != null; element = element.Parent)
            {
                if (element is VisualElement visual && !visual.IsVisible)
                {
                    // One hidden element anywhere up the chain hides everything below it.
                    return false;
                }
            }
            return true;
        }
    }
}
