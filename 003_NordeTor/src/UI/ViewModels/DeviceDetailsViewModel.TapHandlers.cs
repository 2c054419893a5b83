/*
 * Handles the taps on the device details screen: reading out logged data, the MX2001 calibration
 * popup, logger and sensor firmware updates, the password lock, paging, info dialogs and clearing
 * alarms. A readout passes through permission and corruption checks, then ReadoutTapped, an
 * optional stop-logging question, ActualReadout and finally ReadOut with a cancellation token. A
 * logger firmware update checks battery, Wi-Fi and update conditions, may stop the logger, and may
 * download data first through ReadoutDataBeforeFirmwareUpdate. The isReadingOut and
 * IsFirmwareUpdating flags block re-entry, the idle observer is stopped during long operations and
 * restarted in finally blocks, and dialog IDs are kept in fields so progress messages can target
 * them.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.BL.Models;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.BulkUpload;
using NordeTor.UI.ViewModels.DeviceDetails;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Properties;
using LorraVex.Firmware;
using LorraVex.HOBO;
using LorraVex.Platform.Network;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Devices;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels
{
    public partial class DeviceDetailsViewModel : HoboFileViewer.BaseFileExportViewModel
    {
        /// <summary>
        /// Queues the downloaded data array under the given serial number and file name, passing
        /// along the firmware-update and logger-state flags. Nothing is rethrown: a parse failure
        /// shows a dialog and is logged, and any other exception is only logged.
        /// </summary>
        private async Task UploadReadoutToHobolink(FileData fileData, string fileName, string serialNum)
        {
            ApplicationLogger._LogInfo(this, "Add downloaded file to upload queue", nameof(UploadReadoutToHobolink));

            try
            {
                // ExecuteExportDefault is an argument, so it runs before the queue call and inside
                // the try, and its exceptions are caught here too.
                await _uploadReadoutService.AddReadoutDataToQueue(fileData.DataArray, serialNum, fileName, true,
                    IsFirmwareUpdating, !_isLoggerStateFixed, ExecuteExportDefault(fileData));
            }
            catch (ParseFailedException ex)
            {
                await DialogService.ShowMessage(AppResources.TitleReadout,
                    AppResources.MessageReadoutParseFailed);
                // The log text uses the connected device's serial number from DeviceInfo, not the
                // serialNum argument.
                ApplicationLogger._LogError(this, "failed to parse the hobofile for the logger " + DeviceInfo.Device.Properties.SerialNumber.Value, "", nameof(UploadReadoutToHobolink));
                ApplicationLogger._LogError(this, ex.ToString(), "", nameof(UploadReadoutToHobolink));
            }
            catch (Exception e)
            {
                ApplicationLogger._LogError(this, "Failed to upload the readout to the HOBOlink " + DeviceInfo.Device.Properties.SerialNumber.Value, "", nameof(UploadReadoutToHobolink));
                ApplicationLogger._LogError(this, e.ToString(), "", nameof(UploadReadoutToHobolink));
            }
        }

        /// <summary>
        /// Only a Granted storage status leads to a readout; any other status is passed to
        /// ManageStoragePermissionMessages. Corrupt data stops here with an error dialog. The event
        /// is recorded whenever ReadoutTapped returns, including its early returns that perform no
        /// readout.
        /// </summary>
        private async Task ReadoutTappedAsync()
        {
            var storagePermissionStatus = await _permissionService.CurrentPermissionStatus(Services.PermissionService.AppPermission.Storage);
            if (storagePermissionStatus == Services.PermissionService.AppPermissionStatus.Granted)
            {
                if (IsDataCurrupt)
                {
                    await DialogService.ShowMessage(AppResources.TitleError, AppResources.LabelErrorLoggerDataCorrupt);
                    return;
                }

                await ReadoutTapped();
                RecordEvent("Readout_Logger");

                return;
            }

            await ManageStoragePermissionMessages(storagePermissionStatus);
        }

        /// <summary>
        /// The token source is created before the re-entry guard, so a second tap during a readout
        /// gets a new source that is never used.
        /// </summary>
        public async Task ReadoutTapped()
        {
            var readoutCancellationTokenSource = new CancellationTokenSource();

            // A second tap while a readout is in progress returns here. Returns before the try
            // skip the finally, so they must clear the flag themselves.
            if (isReadingOut) return;
            isReadingOut = true;
            ApplicationLogger._LogInfo(this, "Readout tapped for logger serial => " + DeviceInfo.Device.Properties.SerialNumber.Value, nameof(ReadoutTapped));

            /* Check if the device is in USB Delayed or Manual Start to avoid corrupting the data on redout*/
            if ((DeviceInfo.Device.Properties.IsAwaitingPushButtonStart != null && DeviceInfo.Device.Properties.IsAwaitingPushButtonStart.Value)
                || (DeviceInfo.Device.Properties.IsAwaitingDelayedStart != null && DeviceInfo.Device.Properties.IsAwaitingDelayedStart.Value))
            {
                await DialogService.ShowMessage(AppResources.TitleEmptyLogger, AppResources.MessageEmptyLogger);
                // This return is outside the try, so the flag is cleared by hand, and the idle
                // observer was never stopped.
                isReadingOut = false;

                return;
            }

            // From here on, the finally restarts the observer and clears the flag on every path,
            // including the stop-question path.
            _applicationIdleObserverService.Stop();

            try
            {
                string message = "";
                // The chosen text is prefixed to the device Name in the progress dialog that
                // ActualReadout shows.
                if (IsHeaderCurrupt)
                {
                    message = AppResources.MessageForceReadingOut;
                }
                else
                {
                    message = AppResources.MessagePreparingForReadout;
                }
                // The stop question is asked only when the header is intact, the model is a USB
                // logger, and the logger is currently Logging. Any other case reads out at once.
                if (!IsHeaderCurrupt && DeviceInfo.Device.Properties.ModelNumber.Value.IsUSBLogger()
                    && (DeviceInfo.Device as Device).LoggerLogginState == LoggerLoggingState.Logging)
                {
                    var stopQuestionDone = new TaskCompletionSource<bool>();
                    await DialogService.ShowMessage(AppResources.LabelStopLoggerQuestion,
                        AppResources.LoggerCurrentlyLoggingessage, "", async (resultBlock) =>
                        {
                            try
                            {
                            // The index follows the order of the three button labels passed after
                            // TextAlignment.Center: 0 reads out without stopping, 1 stops first
                            // and reads out only if the stop succeeds, and 2 just hides the
                            // dialog.
                            switch (resultBlock)
                            {
                                case 0:
                                    await ActualReadout(readoutCancellationTokenSource, message);
                                    break;
                                case 1:
                                    var isStopped = await StopLogger();
                                    // The field holds the stop result and is set back to false
                                    // after the readout. A failed stop leaves it false, with no
                                    // readout.
                                    _resultValue = isStopped;
                                    if (_resultValue)
                                    {
                                        await ActualReadout(readoutCancellationTokenSource, message);
                                        _resultValue = false;
                                    }
                                    break;
                                case 2:
                                    DialogService.Hide();
                                    break;
                            }
                            }
                            finally
                            {
                                // The completion is set in finally, so the waiting tap handler is
                                // released even when the chosen branch throws. TrySetResult
                                // ignores a second completion.
                                stopQuestionDone.TrySetResult(true);
                            }
                        }, TextAlignment.Center, AppResources.DontStop, AppResources.ButtonNameStop,
                        AppResources.ButtonNameCancel);
                    // ShowMessage may return before the callback runs, so the callback is awaited
                    // before the finally below restarts the idle observer and clears isReadingOut.
                    await stopQuestionDone.Task;
                    // The return is inside the try, so the finally still restarts the idle
                    // observer and clears isReadingOut.
                    return;
                }
                else
                    await ActualReadout(readoutCancellationTokenSource, message);
            }
            catch (Exception e)
            {
                // Failures are only logged; no dialog is shown to the user here.
                ApplicationLogger._LogError(this, "Error Reading out " + e.ToString(), "", nameof(ReadoutTapped));
            }
            finally
            {
                _applicationIdleObserverService.Start();
                isReadingOut = false;
            }
        }

        /// <summary>
        /// Shows a determinate progress dialog, then runs ReadOut with the token. When the logger
        /// state is fixed, the dialog gets no cancel hint and no tap action, so the readout cannot
        /// be cancelled from it. Otherwise a tap switches the dialog to indeterminate "cancelling"
        /// text through the messenger, then cancels the token.
        /// </summary>
        private async Task ActualReadout(CancellationTokenSource readoutCancellationTokenSource, string message)
        {
            var readoutDialogId = await DialogService.ShowDeterminate("",
                message + Name,
                _isLoggerStateFixed ? "" : AppResources.MessageTapToCancel,
                _isLoggerStateFixed ? null : async () =>
                {
                    _readoutDialogStateChangedMessage.Message = AppResources.MessageCancellingReadout + " " + Name;
                    _readoutDialogStateChangedMessage.Description = "";
                    _readoutDialogStateChangedMessage.IsInderminate = true;
                    // The field is read when the user taps, which is after the assignment below
                    // has stored this dialog's ID.
                    _readoutDialogStateChangedMessage.ID = _readoutUpdateProcessDialogueID;
                    GalraLio.AppMessenger.Publish(_readoutDialogStateChangedMessage);
                    readoutCancellationTokenSource.Cancel();
                });
            // Stored so the cancel action and other readout progress messages can address this
            // dialog.
            _readoutUpdateProcessDialogueID = readoutDialogId;
            await ReadOut(readoutCancellationTokenSource.Token);
        }

        async Task CalibrateTappedAsync()
        {
            if (DeviceInfo.Device == null)
            {
                return;
            }

            // Any open dialog is hidden before the MX2001 handling begins.
            await DialogService.Hide();
            await HandleTapOnMX2001();
        }

        /// <summary>
        /// True only when the logger reports IsLogging and the channel with ordinal 1 is enabled. A
        /// null channel list, a missing channel 1 or a null IsLogging all count as false.
        /// </summary>
        private bool IsMX2001CalibrationEnabled()
        {
            bool sensorEnabled = false;
            var tempChannel = DeviceInfo.Device.Properties.Channels?.FirstOrDefault(c => c.Value.Ordinal == 1);
            sensorEnabled = tempChannel != null ? tempChannel.Value.ChannelEnabled : false;
            return (DeviceInfo.Device.Properties.IsLogging != null && DeviceInfo.Device.Properties.IsLogging.Value) && sensorEnabled;
        }

        /// <summary>
        /// Shows the water-level parameters popup for MX2001 models only. The model's metadata
        /// categories are loaded, the first LoggingSetup entry whose Type is "WaterLevel" is taken,
        /// and its PropertyName list selects which device properties are passed to the popup. Only
        /// a null metadata result is checked before indexing.
        /// </summary>
        async Task ShowCalibrationPopupForMX2001()
        {
            if (DeviceInfo.Device == null)
            {
                return;
            }

            if (!DeviceInfo.Device.Properties.ModelNumber.Value.IsMX2001())
            {
                return;
            }


            Dictionary<string, object> dictionary = MetadataExtractor.GetCategories(DeviceInfo.Device.Properties.ModelNumber.Value.ToString());

            if (dictionary == null)
            {
                return;
            }

            var parameters = (dictionary["LoggingSetup"] as List<Object>).FirstOrDefault(c => (c as Dictionary<String, Object>)["Type"] as String == "WaterLevel") as Dictionary<String, Object>;
            var deviceProperties = new List<IDeviceProperty>();
            // Names the device does not have are skipped, so the list can be shorter than
            // PropertyName.
            foreach (var p in (parameters["PropertyName"] as List<Object>))
            {
                if (DeviceInfo.Device.Properties.ContainsKey(p.ToString()))
                {
                    deviceProperties.Add(DeviceInfo.Device[p.ToString()]);
                }
            }


            await NavigationService.NavigateToAsync("WaterParametersPopup", DisplayType.Popup, new ConfigViewModels.WaterParameterPopupViewModel(parameters, deviceProperties, true));

        }

        /// <summary>
        /// Low battery blocks the update unless developer mode is on. On phones and tablets, Wi-Fi
        /// must be among the active connection profiles; desktops skip that check. When Item1 of
        /// the check result is false, the user is asked with Item2 as the text and can still choose
        /// to update. When Item1 is true, the update starts without asking. For example, a device
        /// that is not a Device yields (false, ""), which shows the question with empty text.
        /// </summary>
        public async Task FirmwareTappedAsync()
        {
            if (IsLowBattery && !Utilities.Preferences.IsDeveloperModeOn)
            {
                await DialogService.ShowMessage(AppResources.TitleNewFirmwareAvailable, AppResources.MessageFirmwareUpdateLowBatteryWarning);
                return;
            }

			if (Microsoft.Maui.Devices.DeviceInfo.Idiom != DeviceIdiom.Desktop && !NorsaFen.Current.GetInstance<INetworkService>().ConnectionProfiles.Contains(NetworkProfile.WiFi))
			{
				await DialogService.ShowMessage(AppResources.TitleFirmwareUpdate, AppResources.MessageConnectToWifiUpdateFirmware);
				return;
			}

            var firmwareUpdateConditions = await CheckForFirmwareUpdateConditions();
            if (!firmwareUpdateConditions.Item1)
            {
                await DialogService.ShowMessage(AppResources.TitleNewFirmwareAvailable, firmwareUpdateConditions.Item2, "", AppResources.ButtonNameUpdateFirmware, AppResources.ButtonNameCancel, async (dialogResult) =>
                {
                    if (dialogResult)
                    {
                        await UpdateLoggerFirmware();
                    }
                }, TextAlignment.Start);
            }
            else
            {
                await UpdateLoggerFirmware();
            }
        }

        /// <summary>
        /// A logger that is OffUSB is updated at once. Any other state needs the user to Proceed,
        /// then a successful stop, before the update. Cancel, or a failed stop, leaves the firmware
        /// untouched.
        /// </summary>
        private async Task UpdateLoggerFirmware()
        {
            if ((DeviceInfo.Device as Device).LoggerLogginState == LoggerLoggingState.OffUSB)
            {
                await UpdateFirmware();
            }
            else
            {
                await DialogService.ShowMessage(AppResources.TitleInformation,
                    AppResources.MessageFirmwareProcessInfo, string.Empty,
                    AppResources.ButtonNameProceed, AppResources.ButtonNameCancel, async (result) =>
                    {
                        if (result)
                        {
                            var stopResult = await StopLoggerBeforeFirmwareUpdate();
                            if (!stopResult) return;
                            await UpdateFirmware();
                        }
                    }, TextAlignment.Center);
            }
        }

        /// <summary>
        /// Hides the confirmation dialog, shows an indeterminate "stopping" dialog during the
        /// device call, hides it again, and returns the device's result. The initial true is always
        /// overwritten.
        /// </summary>
        private async Task<bool> StopLoggerBeforeFirmwareUpdate()
        {
            ApplicationLogger._LogInfo(this, "Stopping logger for firmware update process", nameof(StopLoggerBeforeFirmwareUpdate));
            var result = true;
            Device onsetDevice = DeviceInfo.Device as Device;
            await DialogService.Hide();
            await DialogService.ShowInderminate("",
                AppResources.MessageStoppingLogger, string.Empty);
            result = await onsetDevice.StopLoggerBeforeFirmwareUpdate();
            await DialogService.Hide();
            return result;
        }

        /// <summary>
        /// IsFirmwareUpdating and the stopped idle observer last for the whole operation. The
        /// finally resets both on every path, and exceptions are logged by message only.
        /// </summary>
        private async Task UpdateFirmware(bool isPickFileOptionSelected = false)
        {
            try
            {
                ApplicationLogger._LogInfo(this, $"Starting logger firmware update with pick file option selected:{isPickFileOptionSelected}", nameof(UpdateFirmware));
                _applicationIdleObserverService.Stop();
                IsFirmwareUpdating = true;

                if (isPickFileOptionSelected)
                {
                    // The pick-file path waits on this completion source after PickFirmwareFile
                    // returns. Nothing in this method completes it, so the flag stays set until
                    // other code does.
                    _updateFirmwareUsingPickFileOption = new TaskCompletionSource<bool>();
                    await PickFirmwareFile();
                    await _updateFirmwareUsingPickFileOption.Task;
                    return;
                }

                // An optional readout runs first. The indeterminate dialog's ID is kept in a
                // field, and the device update gets the model number as an int with no
                // cancellation.
                await ReadoutDataBeforeFirmwareUpdate();
                _firmwareUpdateProcessDialogueID = await DialogService.ShowInderminate("",
                    AppResources.MessageStartingFirmwareUpdate);

                await DeviceInfo.Device.UpdateFirmware(
                    (int)DeviceInfo.Device.Properties.ModelNumber.Value, CancellationToken.None);

                await NavigationService.HideDialog();
            }
            catch (Exception e)
            {
                ApplicationLogger._LogError(this, e.Message, "", nameof(UpdateFirmware));
            }
            finally
            {
                IsFirmwareUpdating = false;
                _applicationIdleObserverService.Start();
            }
        }

        /// <summary>
        /// Returns at once while any update is running. An OffUSB logger is updated directly;
        /// otherwise the user must Proceed and the logger is stopped first. Every early return
        /// after the flag is set clears it again, and the two update helpers clear it in their
        /// finally. Cancel on the dialog never sets the flag.
        /// </summary>
        public async Task UpdateSensorFirmware(ISensorPort obj, bool isPickFileOptionSelected = false)
        {
            if (IsFirmwareUpdating)
            {
                return;
            }
            ApplicationLogger._LogInfo(this, $"Starting sensor firmware update with pickfile option selected:{isPickFileOptionSelected}", nameof(UpdateSensorFirmware));

            if ((DeviceInfo.Device as Device).LoggerLogginState == LoggerLoggingState.OffUSB)
            {
                IsFirmwareUpdating = true;

                if (isPickFileOptionSelected)
                {
                    var firmwareImge = await PickFile();

                    // Cancelling the file picker returns here. IsFirmwareUpdating is already true
                    // at this point and is cleared on this path.
                    if (firmwareImge is null)
                    {
                        IsFirmwareUpdating = false;
                        return;
                    }

                    await UpdateSensorFWWithPickedFile(obj, firmwareImge);
                }
                else
                {
                    await UpdateSensorFW(obj);
                }
            }
            else
            {
                await DialogService.ShowMessage(AppResources.TitleInformation,
                    AppResources.MessageFirmwareProcessInfo, string.Empty,
                    AppResources.ButtonNameProceed,
                    AppResources.ButtonNameCancel, async (result) =>
                    {
                        if (result)
                        {
                            IsFirmwareUpdating = true;

                            if (isPickFileOptionSelected)
                            {
                                // The file is picked before the logger is stopped, so cancelling
                                // the picker leaves the logger running.
                                var firmwareImge = await PickFile();

                                if (firmwareImge is null)
                                {
                                    IsFirmwareUpdating = false;
                                    return;
                                }

                                if (!await StopLoggerBeforeFirmwareUpdate())
                                {
                                    IsFirmwareUpdating = false;
                                    return;
                                }

                                await UpdateSensorFWWithPickedFile(obj, firmwareImge);
                            }
                            else
                            {
                                if (!await StopLoggerBeforeFirmwareUpdate())
                                {
                                    IsFirmwareUpdating = false;
                                    return;
                                }

                                await UpdateSensorFW(obj);
                            }
                        }
                    }, TextAlignment.Center);
            }
        }

        /// <summary>
        /// Offers a readout only when readout is enabled, the logger is not awaiting a push-button
        /// or delayed start (null counts as not awaiting), and it is either not yet read out or
        /// just powered. For example, a logger awaiting a delayed start gets no prompt and the
        /// update goes ahead directly.
        /// </summary>
        private async Task ReadoutDataBeforeFirmwareUpdate()
        {
            if (IsReadOutEnabled &&
                (DeviceInfo.Device.Properties.IsAwaitingPushButtonStart == null ||
                    !DeviceInfo.Device.Properties.IsAwaitingPushButtonStart.Value) &&
                (DeviceInfo.Device.Properties.IsAwaitingDelayedStart == null ||
                    !DeviceInfo.Device.Properties.IsAwaitingDelayedStart.Value) &&
                (DeviceInfo.Device.Properties.IsNotReadOut.Value ||
                    DeviceInfo.Device.Properties.IsJustPowered.Value))
            {
                ApplicationLogger._LogInfo(this, "Downloading data before firmware update", nameof(ReadoutDataBeforeFirmwareUpdate));
                // The completion source turns the dialog callback into an awaitable answer. True
                // downloads first, and false returns so the caller updates without downloading.
                var readoutAndUpdateFirmware =
                    new TaskCompletionSource<bool>();
                await DialogService.ShowMessage(AppResources.TitleReadout,
                    AppResources.MessageReadoutBeforeFWUpdate, "",
                    AppResources.MessageDownloadAndStartFirmwareUpdate,
                    AppResources.MessageStartFirmwareUpdate,
                    (result) => { readoutAndUpdateFirmware.TrySetResult(result); });

                var readfoutResult = await readoutAndUpdateFirmware.Task;

                if (readfoutResult)
                {
                    // Here the device name is formatted into the resource text instead of being
                    // appended as in ActualReadout. ReadOut gets no cancellation token.
                    var readoutDialogId = await DialogService.ShowInderminate("",
                        string.Format(AppResources.MessagePreparingForReadout,
                            DeviceInfo.DeviceName), AppResources.MessageTapToCancel);
                    _readoutUpdateProcessDialogueID = readoutDialogId;
                    await ReadOut(CancellationToken.None);
                    await NavigationService.HideDialog();
                }
            }
        }

        /// <summary>
        /// Follows the same order as the default sensor update, but sends the picked image through
        /// the firmware manager. The sensor serial is recorded before the update starts.
        /// _isSensorBootloading becomes true only when the update call returns without throwing.
        /// </summary>
        private async Task UpdateSensorFWWithPickedFile(ISensorPort obj, byte[] firmwareImage)
        {
            try
            {
                _applicationIdleObserverService.Stop();
                await ReadoutDataBeforeFirmwareUpdate();

                _isSensorBootloading = false;

                _firmwareUpdateProcessDialogueID = await DialogService.ShowInderminate("",
                    AppResources.MessageStartingFirmwareUpdate);

                _sensorSerialNumFWUpdating = obj.ConnectedSensor.SerialNumber;
                await _firmwareManager.UpdateSensorFirmWare(ConnectedDevice, obj, firmwareImage, CancellationToken.None);
                _isSensorBootloading = true;
            }
            catch (Exception e)
            {
                ApplicationLogger._LogError(this, e.Message, "", nameof(UpdateSensorFWWithPickedFile));
            }
            finally
            {
                IsFirmwareUpdating = false;
                _applicationIdleObserverService.Start();
            }
        }

        private async Task UpdateSensorFW(object obj)
        {
            // The whole sequence runs on a thread-pool thread through Task.Run, so the dialog
            // calls and field writes below happen off the calling thread.
            await Task.Run(async () =>
           {
               try
               {
                   _sensorFwWriteOperationCancellationTokenSouece = new CancellationTokenSource();
                   _applicationIdleObserverService.Stop();
                   await ReadoutDataBeforeFirmwareUpdate();

                   _isSensorBootloading = false;

                   _firmwareUpdateProcessDialogueID = await DialogService.ShowInderminate(string.Empty,
                       AppResources.MessageStartingFirmwareUpdate);
                   _sensorSerialNumFWUpdating = (obj as ISensorPort).ConnectedSensor.SerialNumber;
                   // obj is cast to ISensorPort with as, both for the serial number and for the
                   // device call.
                   await DeviceInfo.Device.UpdateSensorFirmware(obj as ISensorPort, CancellationToken.None);

                   _isSensorBootloading = true;
               }
               catch (Exception e)
               {
                   ApplicationLogger._LogError(this, e.Message, "", nameof(UpdateSensorFW));
               }
               finally
               {
                   IsFirmwareUpdating = false;
                   _applicationIdleObserverService.Start();
               }
           });
        }

        /// <summary>
        /// A null DeviceInfo, or a device that is not a Device, gives (false, "") without running
        /// any check. Otherwise a new check service is created on each call and shares the readout
        /// dialog message object.
        /// </summary>
        public async Task<Tuple<bool, string>> CheckForFirmwareUpdateConditions()
        {
            if (DeviceInfo?.Device is not Device onsetDevice)
            {
                return new Tuple<bool, string>(false, string.Empty);
            }
            var checkService = new FirmwareUpdateCheckService(onsetDevice, _readoutDialogStateChangedMessage);
            return await checkService.ShouldUpdateFirware();
        }

        public async Task LockTapped()
        {
            // Password is cleared and IsLocked is copied in before the popup opens, so the popup
            // shows the current lock state and no earlier entry if the container returns a shared
            // instance.
            var passwordPopupVm = Bootstrapper.Container.GetInstance<PasswordViewModel>();
            passwordPopupVm.Password = string.Empty;
            passwordPopupVm.IsLocked = IsLocked;
            await NavigationService.NavigateToAsync("PasswordPopup", DisplayType.Popup, passwordPopupVm);
        }

        void PageCommandTapped()
        {
            ConnectedDevice.PageDevice();
            RecordEvent("Page_Event");
        }

        void MemoryTapped(object obj)
        {
            // The dialog task is not awaited, so this handler and the two below return before the
            // dialog closes.
            DialogService.ShowMessage(AppResources.TitleMemory, Memory, "", AppResources.ButtonOK);
        }

        void BatteryTapped(object obj)
        {
            DialogService.ShowMessage(AppResources.TitleBattery, Battery, "", AppResources.ButtonOK);
        }

        void SignalTapped(object obj)
        {
            DialogService.ShowMessage(AppResources.TitleSignalStrength, Rssi, "", AppResources.ButtonOK);
        }

        /// <summary>
        /// IsAlarmChirping is the inverse of the stop result. On success, the clear-alarm menu
        /// entry is disabled and not clickable. On failure it stays active for another try, and an
        /// error dialog is shown.
        /// </summary>
        async Task AlarmTapped()
        {
            var result = await ConnectedDevice.StopAlarm();
            IsAlarmChirping = !result;
            var clearAlarmMenu = Menus.First(x => x.CommandParam == "ClearAudibleAlarm");
            clearAlarmMenu.IsEnabled = IsAlarmChirping;
            clearAlarmMenu.IsClickAllowed = IsAlarmChirping;
            if (result == false)
            {
                await DialogService.ShowMessage(AppResources.TitleError,
                    AppResources.MessageErrorPerformingOperation);
            }
            else
            {
                await DialogService.ShowMessage(AppResources.TitleSuccess,
                    AppResources.MessageAudibleAlarmCleared);
            }
        }

        /// <summary>
        /// Does nothing unless IsAlarmed. The result only picks the success or error dialog;
        /// IsAlarmed is not changed here.
        /// </summary>
        async Task ClearAlramsAsync()
        {
            if (!IsAlarmed) return;

            var result = await DeviceInfo.Device.ClearAlarm();
            if (result)
            {
                await DialogService.ShowMessage(AppResources.TitleSuccess,
                    AppResources.MessageAlarmsCleared);
            }
            else
            {
                await DialogService.ShowMessage(AppResources.TitleError,
                    AppResources.MessageErrorPerformingOperation);
            }
        }

    }
}
