using LightInject;
using LorraVex.Common.HOBO;
using LorraVex.Devices;
using LorraVex.Devices.Calibration.DO;
using LorraVex.Sensors;
using Mopups.Services;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Constants;
using NordeTor.UI.Enums;
using NordeTor.UI.Models;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Popups;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.HoboFileViewer;
using NordeTor.UI.ViewModels.LoggerCalibration;
using Xunit;
using Device = LorraVex.Devices.Device;

namespace Program.Tests
{
    /// <summary>
    /// The U26-001 dissolved-oxygen logger that the mock USB scanner finds, read out from its details.
    /// </summary>
    public class U26ReadoutTests
    {
        private const short U26 = 2345;
        private const short UX90 = 4359;

        [Fact]
        public async Task U26ReadoutFromItsDetailsGivesADataFileWithTheReadingsLogged()
        {
            var details = await OpenDetailsAsync(U26);
            try
            {
                // A new logger holds no data: launch it at a 1 s interval, as the configuration
                // page does with the connected logger, and let it log a few readings. Connected,
                // the logger's calibration (EEPROM) has been read; the header it is launched with
                // carries it.
                var connected = (Device)details.ConnectedDevice;
                await AppStart.WaitUntil(() => connected.Properties.EEPROMData?.Value != null, 10, "Calibration read");
                connected.Properties.LoggingInterval.Value = TimeSpan.FromSeconds(1);
                var configured = await connected.ConfigureDevice(null);
                Assert.Equal(LorraVex.Devices.Configuration.ConfigurationProgressStatus.PROGRESS_STATE.FINISHED, configured.ProgressState);
                await Task.Delay(TimeSpan.FromSeconds(5));

                string folder = Bootstrapper.Container.GetInstance<IFileService>().GetRootFolderPath();
                var before = Directory.GetFiles(folder, "*.hobo");
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "Readout")));
                // The logger is logging: the app asks whether to stop it; read out without stopping.
                var question = await DialogAsync(d => d.MultipleOptions?.Count > 0);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => question.GetVisualTreeDescendants().OfType<Button>().First(b => b.Text == question.MultipleOptions[0]).SendClicked());
                string stored = null;
                await AppStart.WaitUntil(() => (stored = Directory.GetFiles(folder, "*.hobo").Except(before).FirstOrDefault()) != null && IsClosed(stored), 60, "Readout stored");
                // Readout completed: Done.
                var completed = await DialogAsync(d => d.FindByName<Button>("buttonCancel")?.IsVisible == true);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => completed.FindByName<Button>("buttonCancel").SendClicked());

                byte[] file = File.ReadAllBytes(stored);
                var parsed = await HOBOParserFactory.CreateParser(file, stored).ParseData(file, fileName: Path.GetFileName(stored));
                Assert.Equal(connected.Properties.SerialNumber.Value, parsed.Device.Properties.SerialNumber.Value);
                // A reading a second (the interval written reads back) since the launch, the
                // dissolved oxygen near the mock's 9 mg/L.
                var dissolvedOxygen = parsed.Channels.Single(c => c.SensorType == SensorType.DOFreshwater);
                Assert.InRange(dissolvedOxygen.Readings.Count, 4, 20);
                Assert.All(dissolvedOxygen.Readings.Zip(dissolvedOxygen.Readings.Skip(1)), r => Assert.Equal(TimeSpan.FromSeconds(1), r.Second.Time - r.First.Time));
                Assert.All(dissolvedOxygen.Readings, r => Assert.InRange(r.Value, 8.5, 9.5));
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        /// <summary>
        /// The logger of the model is tapped in the Devices list and its details shown, connected,
        /// with its menu.
        /// </summary>
        private static async Task<DeviceDetailsViewModel> OpenDetailsAsync(short modelNumber)
        {
            var item = (await ListedAsync()).Single(d => d.Device.Properties.ModelNumber.Value == modelNumber);
            var main = await AppStart.MainPageAsync();
            var details = Bootstrapper.Container.GetInstance<DeviceDetailsViewModel>();
            string serial = item.SerialNumber;
            // A tap within 500 ms of the list item's making is dropped.
            await Task.Delay(600);
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => item.ItemTappedCommand.Execute(null));
            await AppStart.WaitUntil(() => main.Navigation.NavigationStack.LastOrDefault() is DeviceDetailsPage && details.ConnectedDevice?.IsConnected == true
                && details.ConnectedDevice.Properties.SerialNumber.Value == serial && details.Menus?.Any(m => m.CommandParam == "Readout") == true, 30, "Details shown");
            return details;
        }

        /// <summary>
        /// The Devices tab, shown anew (from another tab) over the main page, lists both USB
        /// loggers.
        /// </summary>
        private static async Task<List<DeviceInfoViewModel>> ListedAsync()
        {
            var devices = await AppStart.DevicesTabAsync();
            List<DeviceInfoViewModel> listed = null;
            await AppStart.WaitUntil(() => (listed = devices.FilteredDevices?.OfType<DeviceInfoViewModel>().Where(d => d.Device?.Properties.ModelNumber.Value is U26 or UX90).ToList())?.Count == 2, 30, "USB loggers listed (" + string.Join(",", devices.FilteredDevices?.Select(d => d.SerialNumber) ?? new string[0]) + " / " + string.Join(",", devices.Devices?.Select(d => d.Device.Properties.SerialNumber.Value + ":" + d.Device.Properties.PresenceState.Value) ?? new string[0]) + ")");
            return listed;
        }

        /// <summary>
        /// The message the app shows on top, once it is shown.
        /// </summary>
        private static async Task<DialogPage> DialogAsync(Func<DialogPage, bool> fits = null)
        {
            DialogPage dialog = null;
            await AppStart.WaitUntil(() => (dialog = MopupService.Instance.PopupStack.LastOrDefault() as DialogPage) != null && (fits == null || fits(dialog)), 30, "Message shown");
            return dialog;
        }

        private static bool IsClosed(string path)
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
    }
}
