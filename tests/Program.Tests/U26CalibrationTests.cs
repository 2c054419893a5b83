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
    /// The U26-001 dissolved-oxygen logger that the mock USB scanner finds, its DO sensor calibrated from its details.
    /// </summary>
    public class U26CalibrationTests
    {
        private const short U26 = 2345;
        private const short UX90 = 4359;

        [Fact]
        public async Task U26DoCalibrationRunsToItsEndAndTheLoggerHoldsIt()
        {
            var details = await OpenDetailsAsync(U26);
            try
            {
                // Connected, the logger's calibration (EEPROM) is read into its properties; the
                // calibration entry opens the calibration popup.
                var device = (Device)details.ConnectedDevice;
                await AppStart.WaitUntil(() => device.Properties.EEPROMData?.Value != null, 10, "Calibration read");
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "CalibrateLogger")));
                U26DoCalibrationPopup popup = null;
                await AppStart.WaitUntil(() => (popup = MopupService.Instance.PopupStack.OfType<U26DoCalibrationPopup>().LastOrDefault()) != null
                    && popup.BindingContext is U26DoCCalibrationPopupViewModel, 10, "Calibration popup shown");
                var vm = (U26DoCCalibrationPopupViewModel)popup.BindingContext;
                bool si = vm.BaroPressureUnit == LorraVex.Utilities.Units.Pressure.SIUnit;

                // Next: the 100% saturation step. A pressure out of range is refused; one in range
                // takes the reading and gives a gain.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => vm.PassiveButtonTappedCommand.Execute(null));
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => vm.ConstantBaroValue = "150");
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => vm.TertiaryButtonTappedCommand.ExecuteAsync(null));
                Assert.False(string.IsNullOrEmpty(vm.ErrorMessageForBaro));
                Assert.Equal("---", vm.NewGainAdjValue);

                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => vm.ConstantBaroValue = si ? "101.3" : "29.92");
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => vm.TertiaryButtonTappedCommand.ExecuteAsync(null));
                await AppStart.WaitUntil(() => vm.IsActiveButtonEnabled && vm.NewGainAdjValue != "---", 10, "100% reading taken");
                float gain = float.Parse(vm.NewGainAdjValue);
                Assert.InRange(gain, 0.5f, 1.5f);

                // Next, then skip the 0% step to the summary, and finish: the calibration is
                // written and a success message shown.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => vm.ActiveButtonTappedCommand.ExecuteAsync(null));
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => vm.ActiveButtonTappedCommand.ExecuteAsync(null));
                Assert.Equal(3, vm.CalibrationState);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => vm.ActiveButtonTappedCommand.ExecuteAsync(null));
                var success = await DialogAsync();
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => success.FindByName<Button>("buttonOk").SendClicked());
                // The app reads the calibration back from the logger into its copy, and closes.
                await AppStart.WaitUntil(() => device.Properties.EEPROMData.Value.Channels[0].ChannelCalib.Length == 8 && !MopupService.Instance.PopupStack.Any(), 10, "Calibration read back");
                Assert.Equal(gain, LorraVex.Utilities.UtilityMethods.ToFloatArray(device.Properties.EEPROMData.Value.Channels[0].ChannelCalib)[0], 3);

                // The logger holds the gain (and the offset kept) in its DO calibration block.
                var mockLogger = LorraVex.NorsaFen.Current.GetInstance<MockBle.MockUsbScanner>().Find(device.Properties.SerialNumber.Value);
                var held = LorraVex.Utilities.UtilityMethods.ToFloatArray(mockLogger.ReadEeprom(20, 8));
                Assert.Equal(gain, held[0], 3);
                Assert.Equal(0f, held[1]);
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
    }
}
