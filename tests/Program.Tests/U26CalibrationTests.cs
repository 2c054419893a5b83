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
using NordeTor.UI.Resources;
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
        [Fact]
        public async Task U26DoCalibrationRunsToItsEndAndTheLoggerHoldsIt()
        {
            var details = await UsbLoggerTests.OpenDetailsAsync(UsbLoggerTests.U26);
            try
            {
                // Connected, the logger's calibration (EEPROM) is read into its properties, and its
                // new sensor cap is shown uninitialized; the calibration entry offers to initialize
                // it, then opens the calibration popup.
                var device = (Device)details.ConnectedDevice;
                await AppStart.WaitUntil(() => device.Properties.EEPROMData?.Value != null, 10, "Calibration read");
                await AppStart.WaitUntil(() => details.SensorCapStatus == AppResources.DOSensorCapUninitializedMessage, 10, "Cap shown uninitialized");
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "CalibrateLogger")));
                var initialize = await UsbLoggerTests.DialogAsync(d => d.FindByName<Label>("labelMsg")?.Text?.Contains(AppResources.DOSensorCapUninitializedLabCalibPopupMessage) == true);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => initialize.FindByName<Button>("buttonOk").SendClicked());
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
                var success = await UsbLoggerTests.DialogAsync();
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => success.FindByName<Button>("buttonOk").SendClicked());
                // The app reads the calibration back from the logger into its copy, and closes.
                await AppStart.WaitUntil(() => device.Properties.EEPROMData.Value.Channels[0].ChannelCalib.Length == 8 && !MopupService.Instance.PopupStack.Any(), 10, "Calibration read back");
                Assert.Equal(gain, LorraVex.Utilities.UtilityMethods.ToFloatArray(device.Properties.EEPROMData.Value.Channels[0].ChannelCalib)[0], 3);

                // The logger holds the gain (and the offset kept) in its DO calibration block.
                var mockLogger = LorraVex.NorsaFen.Current.GetInstance<MockBle.MockUsbScanner>().Find(device.Properties.SerialNumber.Value);
                var held = LorraVex.Utilities.UtilityMethods.ToFloatArray(mockLogger.ReadEeprom(20, 8));
                Assert.Equal(gain, held[0], 3);
                Assert.Equal(0f, held[1]);

                // The cap now reads as current: its dates are listed, and the calibration entry
                // opens the popup again without asking to initialize it.
                await AppStart.WaitUntil(() => details.SensorCapStatus?.Contains(AppResources.DOCapExpiresMessage) == true, 10, "Cap dates shown");
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "CalibrateLogger")));
                await AppStart.WaitUntil(() => MopupService.Instance.PopupStack.LastOrDefault() is U26DoCalibrationPopup, 10, "Calibration popup shown again");
                Assert.DoesNotContain(MopupService.Instance.PopupStack, p => p is DialogPage);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((U26DoCCalibrationPopupViewModel)MopupService.Instance.PopupStack.Last().BindingContext).CancelCommand.ExecuteAsync(null));
                await AppStart.WaitUntil(() => !MopupService.Instance.PopupStack.Any(), 10, "Calibration popup closed");
            }
            finally
            {
                await details.CloseConnection();
            }
        }
    }
}
