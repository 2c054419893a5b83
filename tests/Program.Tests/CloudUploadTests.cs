using System.Net;
using System.Text.Json.Nodes;
using CloudServer;
using LightInject;
using LorraVex;
using LorraVex.Devices;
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
            string serial = await LaunchedAsync();
            await using var cloud = await CloudStandIn.StartAsync();
            var settings = await CloudStandIn.SettingsAsync();
            await CloudStandIn.LoginFromSettingsAsync(settings, CloudAccount.Password);
            await AppStart.WaitUntil(() => settings.LoginService.HasLoggedIn && Preferences.UploadData, 20, "Signed in, uploading on");

            var details = await FirmwareUpdateTests.OpenDetailsAsync(serial);
            try
            {
                await DevicesPageTests.TapMenuAsync(details, "Readout");

                // Kept once a readout of the logger holding its readings has come in.
                string folder = Path.Combine(cloud.ReadoutFolder, serial);
                JsonNode Kept() => Directory.Exists(folder) ? Directory.GetFiles(folder).Select(f => JsonNode.Parse(File.ReadAllText(f)))
                    .FirstOrDefault(r => r["channels"].AsArray().Any(c => (string)c["logger_sn"] == serial && c["sensor_data"].AsArray().Count > 0)) : null;
                await AppStart.WaitUntil(() => Kept() != null, 90, "Readout kept by the cloud");
                Assert.Equal("HOBOconnect", (string)Kept()["data_source_name"]);
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        /// <summary>
        /// A mock logger that fits, launched at a 1 s interval (configuring ends by disconnecting)
        /// and left to log a few readings. Not an MX1105: its channels are the sensors plugged
        /// into its ports, and a new one has none, so it logs no readings.
        /// </summary>
        internal static async Task<string> LaunchedAsync(Func<IDevice, bool> fits = null)
        {
            var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value != LorraVex.Common.Definitions.MX1105 && (fits == null || fits(d)));
            var connected = await device.Connect("", CancellationToken.None);
            AppStart.LogEverySecond(connected);
            var configured = await ((LorraVex.Devices.Device)connected).ConfigureDevice(null);
            Assert.Equal(LorraVex.Devices.Configuration.ConfigurationProgressStatus.PROGRESS_STATE.FINISHED, configured.ProgressState);
            await Task.Delay(TimeSpan.FromSeconds(3));
            return device.Properties.SerialNumber.Value;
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
