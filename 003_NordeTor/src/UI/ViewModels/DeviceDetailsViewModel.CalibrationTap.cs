/*
 * Routes a tap on the calibration menu to the flow that matches the connected device's model
 * number. Model 9472 opens the pH calibration popup with the device's pH calibration. Models
 * accepted by IsMX2001 open their calibration popup only when IsMX2001CalibrationEnabled allows
 * it, and otherwise show an error. Models 2345 and 297 must first pass sensor-cap checks before
 * the DO calibration popup opens. Every path ends by setting _isMenuTapped back to false.
 */
using CommunityToolkit.Mvvm.Messaging;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.BL.Models;
using NordeTor.UI.Converters;
using NordeTor.UI.Enums;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Services.FileService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.ConnectedServices;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Calibration.DO;
using LorraVex.Devices.Connection;
using LorraVex.Enums;
using LorraVex.HOBO;
using LorraVex.Services.USBLoggerService;
using LorraVex.Utilities;
using System;
using System.Threading.Tasks;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels;

public partial class DeviceDetailsViewModel : BaseFileExportViewModel
{
    private async Task HandleTapOnMX2001()
    {
        // The null-conditional lets a missing device fall through every branch, since none of them
        // match, so only the flag reset at the end runs.
        if (DeviceInfo.Device?.Properties.ModelNumber.Value == 9472)
        {
            await NavigationService.NavigateToAsync<PHCalibrationPopupViewModel>(DeviceInfo.Device.GetCalibration(LorraVex.Devices.Calibration.CalibrationType.PHCalibration), DisplayType.Popup);
        }
        else if (DeviceInfo.Device is not null && LorraVex.Utilities.UtilityMethods.IsMX2001(DeviceInfo.Device.Properties.ModelNumber.Value))
        {
            if(IsMX2001CalibrationEnabled())
            {
                await ShowCalibrationPopupForMX2001();
            }
            else
            {
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorMessageForStoppedWaterLogger, string.Empty, AppResources.ButtonNameOk);
            }
        }
        else if (DeviceInfo.Device is not null && LorraVex.Utilities.UtilityMethods.IsEqualsToAny(DeviceInfo.Device.Properties.ModelNumber.Value, new short[] { 2345, 297 }))
        {
            // Check if the U26 has a sensor cap
            bool proceedToCalibration = true;
            var u26Service = LorraVex.NorsaFen.Current.GetInstance<U26SensorCapService>();
            var taskCompletionSource = new TaskCompletionSource<bool>();
            var warnMessageTitle = string.Empty;
            var warnMessage = string.Empty;
            // Cap states are checked in priority order: missing wins over expired, and
            // uninitialized is only considered when neither of those set a title.
            if (u26Service.IsCapMissing)
            {
                warnMessageTitle = AppResources.DOSensorCapMissingMessage;
                warnMessage = AppResources.DOSensorCapMissingLabCalibPopupMessage;
            }
            else if (u26Service.IsCapExpired)
            {
                warnMessageTitle = AppResources.DOSensorCapExpiredMessage;
                warnMessage = AppResources.DOSensorCapExpiredLabCalibPopupMessage;
            }

            // A non-empty title means the cap is missing or expired, so the user only gets an OK
            // message and calibration is abandoned.
            if (!string.IsNullOrWhiteSpace(warnMessageTitle))
            {
                await DialogService.ShowMessage(warnMessageTitle, warnMessage, "", AppResources.ButtonNameOk);
                proceedToCalibration = false;
            }
            else if (u26Service.IsCapUninitialized)
            {
                warnMessageTitle = AppResources.DOSensorCapUninitializedMessage;
                warnMessage = AppResources.DOSensorCapUninitializedLabCalibPopupMessage;

                // Callback for the Yes/No dialog. Yes tries to initialize the cap on
                // ConnectedDevice and shows its own failure message if that fails; No resolves
                // false. Either way it completes taskCompletionSource, which is what releases the
                // await below.
                async void handler(bool result)
                {
                    if (result)
                    {
                        bool success = await u26Service.InitializeSensorCapAsync((Device)ConnectedDevice);
                        if (!success)
                        {
                            await DialogService.ShowMessage(AppResources.SensorCapInitializationFailureTitle, AppResources.SensorCapInitializationFailureMessage, "", AppResources.ButtonNameOk);
                        }

                        taskCompletionSource.SetResult(success);
                    }
                    else
                    {
                        taskCompletionSource.SetResult(false);
                        return;
                    }
                }

                _ = await DialogService.ShowMessage(warnMessageTitle, warnMessage, "", AppResources.ButtonNameYesInitialize, AppResources.ButtonNo, handler, Microsoft.Maui.TextAlignment.Center);

                // Waits for the handler's answer rather than for the dialog call itself, so
                // calibration only starts after the user agreed and initialization succeeded.
                proceedToCalibration = await taskCompletionSource.Task;
            }

            if (!proceedToCalibration)
            {
                // The early return skips the reset at the end of the method, so the flag is
                // cleared here as well.
                _isMenuTapped = false;
                return;
            }

            // Opens the DO calibration popup with a new calibration process bound to this device
            // and the view model's logger.
            _ = await NavigationService.NavigateToAsync(Constants.PageKeys.U26DOCalibrationPopup, DisplayType.Popup, new U26DoCalibrationProcess((Device)DeviceInfo.Device, _logger));
        }

        _isMenuTapped = false;
    }
}
