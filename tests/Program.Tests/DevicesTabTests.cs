using LightInject;
using LorraVex.Common.HOBO;
using LorraVex.Devices.States;
using LorraVex.Sensors;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Converters.DeviceStatusConverters;
using NordeTor.UI.Converters.PIDConverters;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Devices;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The Devices tab: a logger tapped in the list opens its details page, and a readout from there
    /// stores a data file that the app's parser reads back.
    /// </summary>
    public class DevicesTabTests
    {
        [Fact]
        public async Task TappedLoggerShowsItsDetailsAndItsReadoutIsStored()
        {
            var main = await AppStart.MainPageAsync();
            // A logger that holds readings: the one read out through the SDK.
            var (serial, _, _) = await AppStart.ReadoutAsync();

            // Back to the main page and the Devices tab shown anew (from another tab): the list
            // heard the connections that other jobs made through the SDK, opened their details
            // over itself, and listens again only when it is shown.
            var devices = await AppStart.DevicesTabAsync();
            var details = Bootstrapper.Container.GetInstance<DeviceDetailsViewModel>();
            var item = await AppStart.ListedAsync(devices, serial);
            // A tap within 500 ms of the list item's making is dropped.
            await Task.Delay(600);
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => item.ItemTappedCommand.Execute(null));
            await AppStart.WaitUntil(() => main.Navigation.NavigationStack.LastOrDefault() is DeviceDetailsPage && details.ConnectedDevice?.IsConnected == true
                && details.ConnectedDevice.Properties.SerialNumber.Value == serial && details.Menus?.Any(m => m.CommandParam == "Readout") == true, 30, "Details shown");

            try
            {
                // A logger launched through the SDK logs when connected: the details show its
                // logging status (from its first live readings) and the version it reports.
                var device = details.DeviceInfo.Device;
                Assert.Contains(device.Status, new[] { DeviceStatus.LOGGING, DeviceStatus.CONFIGURED_LOGGING });
                await AppStart.WaitUntil(() => details.Status == DeviceStatusToDisplayValueConverter.Convert(device.Status)
                    && details.Version == device.FormattedRevision(), 30, "Logging status and version shown");
                Assert.NotEmpty(details.Status);
                Assert.NotEqual("0.0", details.Version);

                // They show its serial and its model.
                var shown = ConfigurationPageTests.Descendants(main.Navigation.NavigationStack.Last()).OfType<Label>().Select(l => l.Text).ToList();
                Assert.Contains("SN: " + serial, shown);
                var model = (string)new PIDToModelNumberConverter().Convert(device.Properties.ModelNumber.Value, typeof(string), null, null);
                Assert.False(string.IsNullOrEmpty(model));
                Assert.Contains(model, shown);

                string folder = Bootstrapper.Container.GetInstance<IFileService>().GetRootFolderPath();
                var before = Directory.GetFiles(folder, "*.hobo");
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "Readout")));
                // Stored once the app has written and closed the new file (what follows, a dialog
                // or an upload, depends on the account).
                string stored = null;
                bool Closed(string path)
                {
                    try
                    {
                        using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None)) return true;
                    }
                    catch (IOException)
                    {
                        return false;
                    }
                }
                await AppStart.WaitUntil(() => (stored = Directory.GetFiles(folder, "*.hobo").Except(before).FirstOrDefault()) != null && Closed(stored), 60, "Readout stored");

                // A logger never named: the file goes under its serial.
                Assert.StartsWith(serial + " ", Path.GetFileName(stored));
                byte[] file = File.ReadAllBytes(stored);
                var parsed = await HOBOParserFactory.CreateParser(file, stored).ParseData(file, fileName: Path.GetFileName(stored));
                Assert.Equal(serial, parsed.Device.Properties.SerialNumber.Value);
                Assert.Contains(parsed.Channels, c => c.SensorType != SensorType.Event && c.Readings.Count > 0);
            }
            finally
            {
                await details.CloseConnection();
            }
        }
    }
}
