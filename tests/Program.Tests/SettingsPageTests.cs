using LightInject;
using LorraVex.Devices.Configuration;
using Microsoft.Maui.Controls;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Pages;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.Settings;
using Xunit;
using Preferences = NordeTor.UI.Utilities.Preferences;

namespace Program.Tests
{
    /// <summary>
    /// The Settings page: a time zone picked with the automatic switch off is the one that
    /// configuring uses, and Clear data empties the readout upload queue.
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
                    Find<Switch>(page, "automaticTimeZoneSwitch").IsToggled = false;
                    var combo = Find<Syncfusion.Maui.Inputs.SfComboBox>(page, "timeZoneCombo");
                    combo.SelectedItem = settings.TimeZones.First(z => (string)z.Value == "Asia/Tokyo");
                });
                Assert.Equal("Asia/Tokyo", Preferences.TimeZoneIdForConfiguration);

                // Configuring (here the Devices tab's bulk configure) takes it.
                var devices = Bootstrapper.Container.GetInstance<DevicesViewModel>();
                await DevicesPageTests.Tap(devices.BulkOperationCommand, "True");
                await DevicesPageTests.Tap(devices.BulkOperationCommand, "True");
                Assert.Equal("Asia/Tokyo", ConfigureDeviceOperation.Instance.ConfigurationTimeZoneID);
            }
            finally
            {
                // Automatic again, and handed to configuring as the bulk entry hands it.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Find<Switch>(page, "automaticTimeZoneSwitch").IsToggled = true);
                var devices = Bootstrapper.Container.GetInstance<DevicesViewModel>();
                await DevicesPageTests.Tap(devices.BulkOperationCommand, "True");
                await DevicesPageTests.Tap(devices.BulkOperationCommand, "True");
                await AppStart.ShowTabAsync(0);
            }
            Assert.True(Preferences.SetTimeZoneAutomatically);
            Assert.Equal(Preferences.TimeZoneIdForConfiguration, ConfigureDeviceOperation.Instance.ConfigurationTimeZoneID);
        }

        [Fact]
        public async Task ClearDataEmptiesTheUploadQueue()
        {
            var page = await SettingsPageAsync();
            var files = Bootstrapper.Container.GetInstance<IFileService>();
            string queue = Path.Combine(files.GetRootFolderPath(), ".ReadoutUploadQueue");
            Directory.CreateDirectory(queue);
            File.WriteAllBytes(Path.Combine(queue, "queued.hobo"), new byte[] { 1, 2, 3 });

            try
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)DevicesPageTests.FindButton(page, "clearDataButton")).SendClicked());
                await AppStart.WaitUntil(() => Directory.GetFiles(queue).Length == 0, 20, "Upload queue emptied");
            }
            finally
            {
                // Back to the Devices tab, where the app starts.
                await AppStart.ShowTabAsync(0);
            }
        }

        /// <summary>
        /// The Settings tab shown, and its page.
        /// </summary>
        private static async Task<SettingsPage> SettingsPageAsync()
        {
            var main = await AppStart.MainPageAsync();
            await AppStart.ShowTabAsync(3);
            SettingsPage page = null;
            await AppStart.WaitUntil(() => (page = (main.Detail as NavigationPage)?.RootPage as SettingsPage) != null, 20, "Settings shown");
            return page;
        }

        private static T Find<T>(Element root, string automationId) where T : VisualElement =>
            root.GetVisualTreeDescendants().OfType<T>().First(v => v.AutomationId == automationId);
    }
}
