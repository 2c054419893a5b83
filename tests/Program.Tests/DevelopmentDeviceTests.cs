using LightInject;
using Microsoft.Maui.Controls;
using LorraVex;
using LorraVex.Utilities;
using NordeTor.UI.Pages;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Devices;
using Xunit;
using Preferences = NordeTor.UI.Utilities.Preferences;

namespace Program.Tests
{
    /// <summary>
    /// A development logger (the mock pool advertises one) is listed when the stored setting to
    /// show development devices is on as the app starts, as after a restart, and its tap opens the
    /// development details page, after which the Settings page takes its switches.
    /// </summary>
    public class DevelopmentDeviceTests
    {
        [Fact]
        public async Task StoredSettingListsADevelopmentLoggerThatOpensItsPage()
        {
            // The setting as the Settings page stored it in an earlier run, before this start.
            TestHost.Install();
            Preferences.IsShowDevelopmentDevices = true;
            var main = await AppStart.MainPageAsync();
            Assert.True(NorsaFen.ShowDevelopmentDevice);

            var devices = await AppStart.DevicesTabAsync();
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            DeviceInfoViewModel item = null;
            await AppStart.WaitUntil(() => (item = devices.FilteredDevices?.OfType<DeviceInfoViewModel>().FirstOrDefault(d => UtilityMethods.IsDevelopmentDevice(d.Device.Properties.ModelNumber.Value))) != null, 30, "A development logger listed");
            try
            {
                for (int tap = 0; tap < 5 && !(navigation.GetMainPage().Navigation.NavigationStack.LastOrDefault() is DevDeviceDetailsPage); tap++)
                {
                    // A tap within 500 ms of the list item's making is dropped.
                    await Task.Delay(600);
                    await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => item.ItemTappedCommand.Execute(null));
                    try
                    {
                        await AppStart.WaitUntil(() => navigation.GetMainPage().Navigation.NavigationStack.LastOrDefault() is DevDeviceDetailsPage, 10, "Development details shown");
                    }
                    catch (TimeoutException) when (tap < 4)
                    {
                    }
                }
                Assert.IsType<DevDeviceDetailsPage>(navigation.GetMainPage().Navigation.NavigationStack.LastOrDefault());

                // Back from the details, the pages under them appear again: the Settings tab's
                // switches take effect.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => navigation.PopToRoot());
                var settings = await SettingsPageTests.SettingsPageAsync();
                var automatic = SettingsPageTests.Find<Switch>(settings, "automaticTimeZoneSwitch");
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => automatic.IsToggled = false);
                Assert.False(Preferences.SetTimeZoneAutomatically);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => automatic.IsToggled = true);
            }
            finally
            {
                await item.Device.Disconnect();
                await AppStart.DevicesTabAsync();
            }
        }
    }
}
