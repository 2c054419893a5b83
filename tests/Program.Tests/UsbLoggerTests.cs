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
    /// The USB loggers that the mock USB scanner finds, both in the Devices list: the U26-001
    /// dissolved-oxygen logger is read out and calibrated from its details, the UX90-001 beeps.
    /// </summary>
    public class UsbLoggerTests
    {
        internal const short U26 = LorraVex.Common.Definitions.U26_001;
        internal const short UX90 = LorraVex.Common.Definitions.UX90_001;

        [Fact]
        public async Task BothUsbLoggersAreListedAndConnect()
        {
            var listed = await ListedAsync();
            // Connected through the SDK away from the Devices list, which would open details for
            // these connections over itself.
            await AppStart.ShowTabAsync(1);
            try
            {
                foreach (var item in listed)
                {
                    var connected = await item.Device.Connect("", CancellationToken.None);
                    Assert.NotNull(connected);
                    try
                    {
                        // Its header and its model's definition fill its properties; its live
                        // readings come with its basic information.
                        Assert.Equal(item.SerialNumber, connected.Properties.SerialNumber.Value);
                        Assert.Contains(connected.Properties.Channels, c => c.Value.SensorSpec?.SensorType == SensorType.Battery);
                        Assert.InRange(connected.Advertisement.BatteryPercentage, 80, 100);
                    }
                    finally
                    {
                        await connected.Disconnect();
                    }
                }
            }
            finally
            {
                await AppStart.ShowTabAsync(0);
            }
        }



        [Fact]
        public async Task BeepFromTheUx90DetailsReachesTheLogger()
        {
            var details = await OpenDetailsAsync(UX90);
            try
            {
                var mockLogger = LorraVex.NorsaFen.Current.GetInstance<MockBle.MockUsbScanner>().Find(details.ConnectedDevice.Properties.SerialNumber.Value);
                int beeps = mockLogger.Beeps;
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "BeepLogger")));
                await AppStart.WaitUntil(() => mockLogger.Beeps == beeps + 1, 10, "Logger beeped");
            }
            finally
            {
                await details.CloseConnection();
            }
        }

        [Fact]
        public async Task Ux90IsConfiguredAndStarted()
        {
            // Its relaunch commands (SETBITS, LOCKOUT among them) are kept and acknowledged.
            var device = (await ListedAsync()).Single(d => d.Device.Properties.ModelNumber.Value == UX90).Device;
            var connected = (Device)await device.Connect("", CancellationToken.None);
            connected.Properties.LoggingInterval.Value = TimeSpan.FromSeconds(1);
            Assert.Equal(LorraVex.Devices.Configuration.ConfigurationProgressStatus.PROGRESS_STATE.FINISHED, (await connected.ConfigureDevice(null)).ProgressState);
        }

        /// <summary>
        /// The Devices tab, shown anew (from another tab) over the main page, lists both USB
        /// loggers.
        /// </summary>
        internal static async Task<List<DeviceInfoViewModel>> ListedAsync()
        {
            var devices = await AppStart.DevicesTabAsync();
            List<DeviceInfoViewModel> listed = null;
            await AppStart.WaitUntil(() => (listed = devices.FilteredDevices?.OfType<DeviceInfoViewModel>().Where(d => d.Device?.Properties.ModelNumber.Value is U26 or UX90).ToList())?.Count == 2, 30, "USB loggers listed");
            return listed;
        }

        /// <summary>
        /// The logger of the model is tapped in the Devices list and its details shown, connected,
        /// with its menu.
        /// </summary>
        internal static async Task<DeviceDetailsViewModel> OpenDetailsAsync(short modelNumber)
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
        /// The message the app shows on top, once it is shown.
        /// </summary>
        internal static async Task<DialogPage> DialogAsync(Func<DialogPage, bool> fits = null)
        {
            DialogPage dialog = null;
            await AppStart.WaitUntil(() => (dialog = MopupService.Instance.PopupStack.LastOrDefault() as DialogPage) != null && (fits == null || fits(dialog)), 30, "Message shown");
            return dialog;
        }

        internal static bool IsClosed(string path)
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
