using System.Net;
using System.Text.Json.Nodes;
using CloudServer;
using LightInject;
using LorraVex;
using LorraVex.Logs;
using LorraVex.Platform.Network;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.Settings;
using Xunit;
using Preferences = NordeTor.UI.Utilities.Preferences;

namespace Program.Tests
{
    /// <summary>
    /// Cloud upload: a readout taken from a logger's details goes up to the signed-in account's
    /// server, which keeps it; the SDK's web service turns the server's refusals into results or
    /// errors (against the cloud stand-in).
    /// </summary>
    public class CloudUploadTests
    {
        public class Accepted
        {
            public int Id { get; set; }
        }

        [Fact]
        public async Task ReadoutFromTheDetailsIsUploadedAndKeptByTheCloud()
        {
            var main = await AppStart.MainPageAsync();
            var (serial, _, _) = await AppStart.ReadoutAsync();
            await using var cloud = await CloudStandIn.StartAsync();
            var settings = Bootstrapper.Container.GetInstance<SettingsViewModel>();
            await CloudStandIn.LoginFromSettingsAsync(settings, CloudAccount.Password);
            await AppStart.WaitUntil(() => settings.LoginService.HasLoggedIn && Preferences.UploadData, 20, "Signed in, uploading on");

            // The logger's details, opened from the Devices tab as a user does.
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().PopToRoot());
            await AppStart.ShowTabAsync(1);
            await AppStart.ShowTabAsync(0);
            var devices = Bootstrapper.Container.GetInstance<DevicesViewModel>();
            var details = Bootstrapper.Container.GetInstance<DeviceDetailsViewModel>();
            DeviceInfoViewModel item = null;
            await AppStart.WaitUntil(() => (item = devices.FilteredDevices?.OfType<DeviceInfoViewModel>().FirstOrDefault(d => d.SerialNumber == serial)) != null, 30, "Logger listed");
            await Task.Delay(600);
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => item.ItemTappedCommand.Execute(null));
            await AppStart.WaitUntil(() => main.Navigation.NavigationStack.LastOrDefault() is DeviceDetailsPage && details.ConnectedDevice?.IsConnected == true
                && details.ConnectedDevice.Properties.SerialNumber.Value == serial && details.Menus?.Any(m => m.CommandParam == "Readout") == true, 30, "Details shown");
            try
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "Readout")));

                string folder = Path.Combine(cloud.ReadoutFolder, serial);
                await AppStart.WaitUntil(() => Directory.Exists(folder) && Directory.GetFiles(folder).Length > 0, 90, "Readout kept by the cloud");
                var kept = JsonNode.Parse(File.ReadAllText(Directory.GetFiles(folder).Single()));
                Assert.Equal("HOBOconnect", (string)kept["data_source_name"]);
                Assert.Contains(kept["channels"].AsArray(), c => (string)c["logger_sn"] == serial && c["sensor_data"].AsArray().Count > 0);
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        [Fact]
        public async Task ServerErrorThrowsWithTheServersTextAndRefusalReturnsItsReason()
        {
            await using var cloud = await CloudStandIn.StartAsync();
            var web = new WebService(NullLogger.Create<ILogger>());
            var account = NorsaFen.Current.CloudManager.HOBOlink;
            await account.Login(CloudAccount.UserName, CloudAccount.Password);
            var bearer = new Dictionary<string, string> { { "Bearer", account.Account.AuthToken } };

            // A switch to an organisation the account lacks is a bad request.
            var error = await Assert.ThrowsAsync<ServerErrorException>(() => web.Receive<Accepted>(cloud.Url + "v1/user/switch-organisation",
                RequestMethod.POST, "application/json", "{\"current_organisation\":\"\",\"new_organisation\":\"" + Guid.NewGuid() + "\"}", bearer));
            Assert.Equal(HttpStatusCode.BadRequest, error.StatusCode);
            Assert.Contains("Organisation not found", error.Content);

            var refused = await web.Receive<Accepted>(cloud.Url + "v1/readouts/21000123", RequestMethod.POST, "application/json", "{}",
                new Dictionary<string, string> { { "Bearer", "expired" } });
            Assert.Equal(HttpStatusCode.Unauthorized, refused.Status);
            Assert.Contains("Invalid access token", refused.Content);
            Assert.Null(refused.ParsedObject);
        }
    }
}
