/*
 * Checks the first screen. The navigation service lists Devices, data files, Dashboards and
 * Settings in that order with the first selected. The Detail's root is a DevicesPage bound to a
 * DevicesViewModel, and its device list fills within the wait.
 */
using LightInject;
using HOBOconnect.Services;
using NordeTor.UI.Pages;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Devices;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The start: the app opens DesktopMainPage with its four tabs and the Devices list fills from
    /// the mock scanner.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public async Task AppShowsDesktopMainPageWithFourTabsAndListsMockDevices()
        {
            var main = await AppStart.MainPageAsync();

            var navigation = (MasterDetailNavigationService)Bootstrapper.Container.GetInstance<INavigationService>();
            // Compared in order, so a reordered tab list fails. Other tests show tabs by these
            // indexes.
            Assert.Equal(new[] { typeof(DevicesPage), typeof(DataFilePickerPage), typeof(DashboardsPage), typeof(SettingsPage) },
                navigation.NavigationPages.Select(p => p.Page));
            Assert.True(navigation.NavigationPages[0].IsSelected);

            var devicesPage = Assert.IsType<DevicesPage>(((NavigationPage)main.Detail).RootPage);
            var devices = Assert.IsType<DevicesViewModel>(devicesPage.BindingContext);
            await AppStart.WaitUntil(() => devices.Devices?.Count > 0, 30, "Devices list filled from the mock scanner");
        }
    }
}
