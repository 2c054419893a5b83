using System.Text.Json.Nodes;
using CloudServer;
using NordeTor.UI.ViewModels;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Bulk upload: readouts taken while signed out wait in the upload queue, and signing in
    /// sends them all to the cloud stand-in, which keeps each.
    /// </summary>
    public class CloudBulkUploadTests
    {
        [Fact]
        public async Task ReadoutsQueuedSignedOutAreAllUploadedOnSignIn()
        {
            var first = await CloudUploadTests.LaunchedAsync();
            var second = await CloudUploadTests.LaunchedAsync(d => d.Properties.SerialNumber.Value != first);
            await using var cloud = await CloudStandIn.StartAsync();

            await ReadOutFromTheDetailsAsync(first);
            await ReadOutFromTheDetailsAsync(second);
            Assert.False(Directory.Exists(cloud.ReadoutFolder));

            var settings = await CloudStandIn.SettingsAsync();
            await CloudStandIn.LoginFromSettingsAsync(settings, CloudAccount.Password);

            bool Kept(string serial) => Directory.Exists(Path.Combine(cloud.ReadoutFolder, serial)) && Directory.GetFiles(Path.Combine(cloud.ReadoutFolder, serial))
                .Any(f => JsonNode.Parse(File.ReadAllText(f))["channels"].AsArray().Any(c => (string)c["logger_sn"] == serial));
            await AppStart.WaitUntil(() => Kept(first) && Kept(second), 90, "Both readouts kept by the cloud");
        }

        /// <summary>
        /// Readout tapped in the logger's details; done when the app says the readout is complete.
        /// </summary>
        private static async Task ReadOutFromTheDetailsAsync(string serial)
        {
            var details = await FirmwareUpdateTests.OpenDetailsAsync(serial);
            try
            {
                await DevicesPageTests.TapMenuAsync(details, "Readout");
                await CloudStandIn.AnswerDialogAsync(NordeTor.UI.Resources.AppResources.MessageReadoutCompleted, accept: false);
            }
            finally
            {
                await details.CloseConnection();
            }
        }
    }
}
