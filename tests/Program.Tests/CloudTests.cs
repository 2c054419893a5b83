using System.Net;
using System.Net.Sockets;
using CloudServer;
using LightInject;
using LorraVex;
using LorraVex.Cloud;
using Microsoft.Maui.Controls;
using Mopups.Services;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.LoginService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Settings;
using Xunit;
using Preferences = NordeTor.UI.Utilities.Preferences;

namespace Program.Tests
{
    /// <summary>
    /// The cloud account from Settings, against the cloud stand-in (stubs/CloudServer): sign-in with
    /// the account's password (a wrong one refused, and the page saying so), sign-out (the page
    /// showing its sign-in or sign-out entries and the account by each), and a data plan that
    /// billing answers unpaid.
    /// </summary>
    public class CloudTests
    {
        [Fact]
        public async Task SettingsLoginRefusesAWrongPasswordSignsInAndLogsOut()
        {
            await using var cloud = await CloudStandIn.StartAsync();
            var settings = await CloudStandIn.SettingsAsync();
            var page = (NordeTor.UI.Pages.SettingsPage)((NavigationPage)(await AppStart.MainPageAsync()).Detail).RootPage;
            Label Label(string automationId) => page.GetVisualTreeDescendants().OfType<Label>().First(l => l.AutomationId == automationId);

            // The page says why a wrong password is refused.
            await CloudStandIn.LoginFromSettingsAsync(settings, "wrong");
            await AppStart.WaitUntil(() => settings.LoginService.HasWarning, 20, "Wrong password refused");
            Assert.Equal(AppResources.MessageInvalidCredentialsAppStart, settings.LoginService.WarningMessage);
            Assert.Equal(CloudConnectionStatus.Invalid_Credentials, settings.LoginService.AuthStatus);
            Assert.True(SettingsPageTests.Shown(Label("accountWarningLabel")));
            Assert.Equal(AppResources.MessageInvalidCredentialsAppStart, Label("accountWarningLabel").Text);

            // Signed in, it shows the account and its sign-out entries.
            await CloudStandIn.LoginFromSettingsAsync(settings, CloudAccount.Password);
            await AppStart.WaitUntil(() => settings.LoginService.HasLoggedIn, 20, "Signed in");
            Assert.Equal(CloudAccount.UserName, settings.LoginService.CurrentAccountStatus);
            Assert.False(string.IsNullOrEmpty(NorsaFen.Current.CloudManager.HOBOlink.Account.AuthToken));
            await AppStart.WaitUntil(() => Label("accountStatusLabel").Text == CloudAccount.UserName, 10, "Account shown");
            Assert.False(SettingsPageTests.Shown(Label("accountWarningLabel")));
            var logout = DevicesPageTests.FindButton(page, "logoutButton");
            await AppStart.WaitUntil(() => SettingsPageTests.Shown(logout), 10, "Sign-out entries shown");
            Assert.False(SettingsPageTests.Shown(DevicesPageTests.FindButton(page, "loginButton")));

            // Signed out, the sign-in entries again.
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)logout).SendClicked());
            await CloudStandIn.AnswerDialogAsync(AppResources.MessageLogout, accept: true);
            await AppStart.WaitUntil(() => !settings.LoginService.HasLoggedIn && NorsaFen.Current.CloudManager.HOBOlink.Account == null, 20, "Signed out");
            await AppStart.WaitUntil(() => SettingsPageTests.Shown(DevicesPageTests.FindButton(page, "loginButton")), 10, "Sign-in entries shown");
            Assert.False(SettingsPageTests.Shown(logout));
            Assert.Equal(AccountStatus.Inactive, Label("accountStatusLabel").Text);
        }

        [Fact]
        public async Task DataPlanActivationIsAnsweredUnpaidAndTheAppSaysSo()
        {
            await using var cloud = await CloudStandIn.StartAsync();
            var settings = await CloudStandIn.SettingsAsync();
            await CloudStandIn.LoginFromSettingsAsync(settings, CloudAccount.Password);
            await AppStart.WaitUntil(() => settings.LoginService.HasLoggedIn, 20, "Signed in");
            var device = await AppStart.MockDeviceAsync();

            var activate = Bootstrapper.Container.GetInstance<ActivateDataPlanViewModel>();
            activate.SelectedDevice = device;
            activate.SelectedOption = "Coupon";
            activate.CouponCode = "SPRING";
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => activate.ActivateDataPlanCommand.Execute(null));

            await CloudStandIn.AnswerDialogAsync(AppResources.MessageErrorDataPlanActivation, accept: true);
            Assert.DoesNotContain(cloud.Account.Organisations.SelectMany(o => o.Devices), d => d.Key == device.Properties.SerialNumber.Value && d.Value != null);
        }
    }

    /// <summary>
    /// The cloud stand-in started in this process on 127.0.0.1 at a free port, with the app's own
    /// setting (Settings' custom web-service address) pointed at it; signed out, and the Devices tab
    /// shown again, when it stops.
    /// </summary>
    internal sealed class CloudStandIn : IAsyncDisposable
    {
        private readonly CloudService _service;

        public CloudAccount Account => _service.Account;
        public string ReadoutFolder => _service.ReadoutFolder;
        public FirmwareStore Firmware => _service.Firmware;
        public string Url => _service.Url;

        private CloudStandIn(CloudService service)
        {
            _service = service;
        }

        /// <summary>
        /// Starts it, keeping the firmware that keep gives before the app is pointed at it (the app
        /// asks for the firmware versions then).
        /// </summary>
        public static async Task<CloudStandIn> StartAsync(Action<FirmwareStore> keep = null)
        {
            await AppStart.MainPageAsync();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var service = await CloudService.StartAsync($"http://127.0.0.1:{port}/",
                Path.Combine(TestHost.Install(), "cloud-" + port));
            keep?.Invoke(service.Firmware);

            // As Settings does for a custom address: stored, then handed to the SDK.
            Preferences.WebserviceEndpointURL = service.Url;
            Preferences.CurrentEnvironment = (int)CloudEnvironment.CustomURL;
            NorsaFen.Current.ChangeTelnotroEnvironmentAsync(CloudEnvironment.CustomURL, service.Url);
            return new CloudStandIn(service);
        }

        /// <summary>
        /// The Settings tab shown, with the view model its page shows.
        /// </summary>
        public static async Task<SettingsViewModel> SettingsAsync()
        {
            var main = await AppStart.MainPageAsync();
            // From another tab, as a tap on the tab already selected does nothing.
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<NordeTor.UI.Services.NavigationService.INavigationService>().PopToRoot());
            await AppStart.ShowTabAsync(0);
            await AppStart.ShowTabAsync(3);
            SettingsViewModel settings = null;
            await AppStart.WaitUntil(() => (settings = ((main.Detail as NavigationPage)?.RootPage as NordeTor.UI.Pages.SettingsPage)?.BindingContext as SettingsViewModel)?.isInitalising == false, 10, "Settings shown");
            return settings;
        }

        /// <summary>
        /// The Settings tab's account popup, with the stand-in's account name and the password given.
        /// </summary>
        public static async Task LoginFromSettingsAsync(SettingsViewModel settings, string password)
        {
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => settings.ShowHoboAcountSetupCommand.Execute(null));
            await AppStart.WaitUntil(() => MopupService.Instance.PopupStack.LastOrDefault() is HoboAccountPopupWinUI, 10, "Account popup shown");
            settings.Username = CloudAccount.UserName;
            settings.Password = password;
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => settings.LoginCommand.Execute(null));
        }

        /// <summary>
        /// Waits for the app's dialog with the message and taps its OK (accept) or Cancel button.
        /// </summary>
        public static async Task AnswerDialogAsync(string message, bool accept)
        {
            DialogPage dialog = null;
            await AppStart.WaitUntil(() => (dialog = MopupService.Instance.PopupStack.OfType<DialogPage>()
                .LastOrDefault(d => d.FindByName<Label>("labelMsg")?.Text == message)) != null, 30, "Dialog \"" + message + "\" shown");
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => dialog.FindByName<Button>(accept ? "buttonOk" : "buttonCancel").SendClicked());
        }

        public async ValueTask DisposeAsync()
        {
            var login = Bootstrapper.Container.GetInstance<HobolinkLoginService>();
            if (login.HasLoggedIn)
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => login.Logout());
            }

            NorsaFen.Current.CloudManager.HOBOlink.Logout();
            await AppStart.ShowTabAsync(0);

            await _service.DisposeAsync();
        }
    }
}
