using System.Text.Json.Nodes;
using CloudServer;
using LightInject;
using LorraVex.Bulk;
using NordeTor.BL.FailurePolicies;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using Preferences = NordeTor.UI.Utilities.Preferences;
using NordeTor.UI.ViewModels;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Bulk upload: readouts of loggers found logging, read out as found while signed out, wait
    /// in the upload queue, and signing in sends them all to the cloud stand-in, which keeps
    /// each, and one taken after it too.
    /// </summary>
    public class CloudBulkUploadTests
    {
        [Fact]
        public async Task ReadoutsQueuedSignedOutAreAllUploadedOnSignIn()
        {
            var first = await LoggingAsync();
            var second = await LoggingAsync(first);
            var third = await LoggingAsync(first, second);
            await using var cloud = await CloudStandIn.StartAsync();

            await ReadOutFromTheDetailsAsync(first, AppResources.MessageReadoutCompleted);
            await ReadOutFromTheDetailsAsync(second, AppResources.MessageReadoutCompleted);
            Assert.False(Directory.Exists(cloud.ReadoutFolder));

            var settings = await CloudStandIn.SettingsAsync();
            await CloudStandIn.LoginFromSettingsAsync(settings, CloudAccount.Password);

            bool Kept(string serial) => Directory.Exists(Path.Combine(cloud.ReadoutFolder, serial)) && Directory.GetFiles(Path.Combine(cloud.ReadoutFolder, serial))
                .Any(f => JsonNode.Parse(File.ReadAllText(f))["channels"].AsArray().Any(c => (string)c["logger_sn"] == serial));
            await AppStart.WaitUntil(() => Kept(first) && Kept(second), 90, "Both readouts kept by the cloud");

            // Signed in, a readout goes up in the background.
            await ReadOutFromTheDetailsAsync(third, AppResources.MessageReadoutUploadBackground);
            await AppStart.WaitUntil(() => Kept(third), 90, "The readout signed in kept by the cloud");
        }

        /// <summary>
        /// With Wi-Fi only on and a connection that is not cellular only (this machine's), the
        /// upload's internet policy runs the job at once instead of waiting for the network to change.
        /// </summary>
        [Fact]
        public async Task WifiOnlyOverANetworkNotCellularRunsTheUploadAtOnce()
        {
            await AppStart.MainPageAsync();
            bool wifiOnly = Preferences.WifiOnly;
            Preferences.WifiOnly = true;
            try
            {
                var job = new RanJob();
                var policy = new InternetFailurePolicy(0, Bootstrapper.Container.GetInstance<IAppSettings>());
                var run = Task.Run(() => policy.ExecutePolicyAsync(null, job, null));
                Assert.Same(run, await Task.WhenAny(run, Task.Delay(10000)));
                Assert.Equal(WorkItemStatus.RanToCompletion, job.CurrentStatus);
            }
            finally
            {
                Preferences.WifiOnly = wifiOnly;
            }
        }

        private sealed class RanJob : BaseWorkItem
        {
            public override Task<object> RunAsync(object args) => Task.FromResult<object>(null);
            public override void TakeDown() { }
            public override Dictionary<string, object> GetSerializedObject() => null;
        }

        /// <summary>
        /// A logger advertised as logging, to be read out as found, not one of those taken: not a
        /// new MX1105 (no sensor on its ports, so no readings).
        /// </summary>
        private static async Task<string> LoggingAsync(params string[] taken) => (await AppStart.MockDeviceAsync(d => d.Properties.IsLogging.Value
            && d.Properties.ModelNumber.Value != LorraVex.Common.Definitions.MX1105 && !taken.Contains(d.Properties.SerialNumber.Value))).Properties.SerialNumber.Value;

        /// <summary>
        /// Readout tapped in the logger's details; done when the app says the readout is complete
        /// (signed out) or uploading in the background (signed in).
        /// </summary>
        private static async Task ReadOutFromTheDetailsAsync(string serial, string message)
        {
            var details = await FirmwareUpdateTests.OpenDetailsAsync(serial);
            try
            {
                await DevicesPageTests.TapMenuAsync(details, "Readout");
                await CloudStandIn.AnswerDialogAsync(message, accept: false);
            }
            finally
            {
                await details.CloseConnection();
            }
        }
    }
}
