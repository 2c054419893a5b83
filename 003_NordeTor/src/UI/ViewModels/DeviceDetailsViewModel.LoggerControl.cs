/*
 * Runs service actions on a connected data logger and turns its logging-state changes into
 * dialogs. The header tools write to device memory with WRITE commands, or read the first 4096
 * bytes back in 1024-byte DATAREAD blocks and save them to a file. The corrupt and manufacturer
 * header actions first pass through StopAndLaunchLogger, which stops and relaunches flash-memory
 * devices. Start, pause and stop requests read the device's logging state, open popups, and call
 * StartLogger, PauseLogger or StopLogger; the shared isShowingStateMachineStatus flag decides
 * whether button-push events from the device get a dialog. Configuration upload turns device
 * properties into a request, skips gateways, and either uploads it or queues it for a retry,
 * returning a status message for single or bulk callers.
 */
using Microsoft.Maui;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Graphics;
using NordeTor.BL.Helpers;
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Core.Primitives;
using CommunityToolkit.Mvvm.ComponentModel;

using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.BL.Services;
using LorraVex.Cloud.Services;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.DeviceDetails;
using LorraVex;
using LorraVex.Cloud.Upload;
using LorraVex.Cloud.Upload.Configuration;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;
using NordeTor.UI.ViewModels.HoboFileViewer;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Enums;

namespace NordeTor.UI.ViewModels
{
    public partial class DeviceDetailsViewModel : BaseFileExportViewModel
    {
        private void CorruptHeaderTapped(object obj)
        {
            // The work runs on a thread-pool task, so the tap handler returns at once and the
            // indeterminate dialog, the device commands and the result dialog all happen in the
            // background.
            Task.Run(async () =>
            {
                await BaseViewModel.DialogService.ShowInderminate("", AppResources.MessageUploadingCorruptHeader);

                // On a flash-memory device the logger is stopped and relaunched before anything is
                // written; when that fails, StopAndLaunchLogger has already shown its own error
                // and no bytes are written.
                if (await StopAndLaunchLogger())
                {
                    // The text encodes to 16 ASCII bytes, so addr takes the values 0, 4, 8 and 12
                    // and every chunk is a full four bytes.
                    byte[] corruptHeader = System.Text.ASCIIEncoding.ASCII.GetBytes("Corrupted Header");
                    for (short addr = 0; addr < corruptHeader.Length; addr += 4)
                    {
                        byte[] c = new byte[4];
                        // The else branch only matters for a length that is not a multiple of 4:
                        // with 10 bytes, addr 8 copies 10 % 4 = 2 bytes and the last two bytes of
                        // c stay zero.
                        if (addr + 4 <= corruptHeader.Length)
                        {
                            Array.ConstrainedCopy(corruptHeader, addr, c, 0, 4);
                        }
                        else
                        {
                            Array.ConstrainedCopy(corruptHeader, addr, c, 0, (corruptHeader.Length % 4));
                        }

                        // Each command writes one four-byte chunk at device address addr, so the
                        // text lands at consecutive addresses from 0 upward.
                        CommandWRITE commandWrite = new CommandWRITE(null, addr, c);

                        CommandResponse response = await ((Device)ConnectedDevice).ExecuteCommand(commandWrite, System.Threading.CancellationToken.None);
                        // The loop stops at the first write that fails, so chunks already written
                        // stay on the device; the progress dialog and popups are closed before the
                        // error is shown.
                        if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            await BaseViewModel.NavigationService.HideDialog();
                            await BaseViewModel.NavigationService.PopAllPopup();
                            await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorCorruptingHeader, "", AppResources.ButtonOK);
                            return;
                        }
                    }

                    // Flash-memory devices get one more STOPLGR after the writes, on top of the
                    // stop and launch done by StopAndLaunchLogger.
                    if (GalraLio.Session.ConnectedDevice.Device.Properties.IsFlashMemory != null && GalraLio.Session.ConnectedDevice.Device.Properties.IsFlashMemory.Value)
                    {
                        CommandSTOPLGR commandSTOPLGR = new CommandSTOPLGR(null);
                        CommandResponse response = await ((Device)this.ConnectedDevice).ExecuteCommand(commandSTOPLGR, System.Threading.CancellationToken.None);
                        if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            await BaseViewModel.NavigationService.HideDialog();
                            await BaseViewModel.NavigationService.PopAllPopup();
                            await BaseViewModel.DialogService.ShowMessage(AppResources.TitleErrorCorruptingHeader, "", "", AppResources.ButtonOK);
                            return;
                        }
                    }

                    // The progress dialog and any popups are closed before the success message, so
                    // the message is not stacked under them.
                    await BaseViewModel.NavigationService.HideDialog();
                    await BaseViewModel.NavigationService.PopAllPopup();

                    if (DevicePlatform.MacCatalyst == Microsoft.Maui.Devices.DeviceInfo.Current.Platform)
                    {
                        //Fix for Mac
                        await BaseViewModel.DialogService.Hide();
                    }

                    await BaseViewModel.DialogService.ShowMessage(AppResources.TitleHeaderCorrupted, AppResources.MessageUploadedCorruptHeader, "", AppResources.ButtonOK);
                }
            });
        }

        /// <summary>
        /// Sends commands only when IsFlashMemory has a value and it is true; on other devices,
        /// including those with no value, it returns true at once. Otherwise it stops the logger,
        /// then launches it with the fixed arguments 4096, 3600 and 3600. A non-OK status from
        /// either command shows an error and returns false, and callers then skip their header
        /// work.
        /// </summary>
        private async Task<bool> StopAndLaunchLogger()
        {
            if (DeviceInfo.Device.Properties.IsFlashMemory != null && DeviceInfo.Device.Properties.IsFlashMemory.Value)
            {
                CommandSTOPLGR commandSTOPLGR = new CommandSTOPLGR(null);
                CommandResponse response = await ((Device)this.ConnectedDevice).ExecuteCommand(commandSTOPLGR, System.Threading.CancellationToken.None);
                if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    await BaseViewModel.DialogService.ShowMessage(AppResources.TitleErrorClearingHeader, "", "", AppResources.ButtonOK);
                    return false;
                }

                // The launch is sent only after the stop has returned OK, and response is reused
                // so that the second check sees the launch status.
                CommandLAUNCH commandLAUNCH = new CommandLAUNCH(null, 4096, 3600, 3600);
                response = await ((Device)this.ConnectedDevice).ExecuteCommand(commandLAUNCH, System.Threading.CancellationToken.None);
                if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    await BaseViewModel.DialogService.ShowMessage(AppResources.TitleErrorClearingHeader, "", "", AppResources.ButtonOK);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the first 4096 bytes of device data and lets the user save them as a file, showing
        /// an indeterminate dialog while it reads.
        /// </summary>
        private void DumpRawHeaderTapped(object obj)
        {
            Task.Run(async () =>
            {
                await BaseViewModel.DialogService.ShowInderminate("", AppResources.MessageDumpingRawHeader);

                byte[] buffer = new byte[4096];

                // Four reads cover the buffer, at offsets 0, 1024, 2048 and 3072, each asking for
                // blockSize bytes.
                short blockSize = 1024;
                int offset = 0;
                for (offset = 0; offset < 4096; offset += blockSize)
                {
                    CommandDATAREAD commandDataRead = new CommandDATAREAD(null, offset, blockSize);
                    CommandResponse response = ((Device)this.ConnectedDevice).ExecuteCommand(commandDataRead, System.Threading.CancellationToken.None).Result;
                    // A reply shorter than blockSize counts as a failure, because the copy below
                    // always takes exactly blockSize bytes from ResponseData.
                    if (response.CommandStatus != STATUS_CODES.STATUS_OK || response.ResponseLength < blockSize)
                    {
                        await BaseViewModel.NavigationService.HideDialog();
                        await BaseViewModel.NavigationService.PopAllPopup();
                        await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorErrorReadingHeader, "", AppResources.ButtonOK);
                        return;
                    }
                    Array.ConstrainedCopy(response.ResponseData, 0, buffer, offset, blockSize);
                }
                // The save picker gets the whole buffer only when all four blocks were read, and
                // the dialogs are closed after it returns.
                await _fileService.PickSaveFile(buffer, "ForcedHeaderReadout.hobo", "");
                await BaseViewModel.NavigationService.HideDialog();
                await BaseViewModel.NavigationService.PopAllPopup();
            });
        }

        /// <summary>
        /// Updates the connected device's firmware. When the model number is unknown, it asks the
        /// user which of three models to use first.
        /// </summary>
        private async Task RecoverLoggerTappedAsync()
        {
            // IsFirmwareUpdating stays true after this method returns;
            // LoggingStateMachineStateChanged reads it to hide the stopped-logging message while
            // an update is running.
            IsFirmwareUpdating = true;
            _applicationIdleObserverService.Stop();

            // A model number of 0 is treated as unreadable, so the user picks the model from three
            // buttons instead.
            if (DeviceInfo.Device.Properties.ModelNumber.Value == 0)
            {
                await BaseViewModel.DialogService.ShowMessage(AppResources.TitleFirmwareUpdate, AppResources.MessageCouldntExtractTheModelNumber, "", async (result) =>
                {
                    // The progress dialog is opened before the update begins, and its id is stored
                    // in _firmwareUpdateProcessDialogueID.
                    this._firmwareUpdateProcessDialogueID = await BaseViewModel.DialogService.ShowInderminate(AppResources.TitleFirmwareUpdate, AppResources.MessageUpdatingFirmwareMayTakeFewMinutes);

                    // The button index picks a fixed model value for UpdateFirmware; an index
                    // other than 0, 1 or 2 starts no update, but the dialog is still hidden.
                    switch (result)
                    {
                        case 0:// Set the action when the user clicks the 'MX1101'.
                            await this.DeviceInfo.Device.UpdateFirmware(9218, System.Threading.CancellationToken.None);
                            break;
                        case 1:// Set the action when the user clicks the 'MX1102'.
                            await this.DeviceInfo.Device.UpdateFirmware(9219, System.Threading.CancellationToken.None);
                            break;
                        case 2:// Set the action when the user clicks the 'MX2001'.
                            await this.DeviceInfo.Device.UpdateFirmware(9222, System.Threading.CancellationToken.None);
                            break;
                    }
                    await BaseViewModel.NavigationService.HideDialog();
                }, TextAlignment.Center, "MX1101", "MX1102", "MX2001");
                // Returning here keeps the update below from also running with the unreadable
                // model number.
                return;
            }

            Guid dialogueID = await BaseViewModel.DialogService.ShowInderminate(AppResources.TitleFirmwareUpdate, AppResources.MessageUpdatingFirmwareMayTakeFewMinutes);
            _firmwareUpdateProcessDialogueID = dialogueID;
            // The device's own model number is passed, so the firmware chosen matches the model
            // the device reports.
            await this.DeviceInfo.Device.UpdateFirmware(this.DeviceInfo.Device.Properties.ModelNumber.Value, System.Threading.CancellationToken.None);
            await BaseViewModel.NavigationService.HideDialog();
        }

        /// <summary>
        /// Resets the header to the manufacturer state. Exceptions are logged, and the progress
        /// dialog is closed before an error message is shown.
        /// </summary>
        private async Task ManufacturerHeaderTapped()
        {
            try
            {

                // The indeterminate dialog stays up across every device command below, and each
                // exit path closes it before its message.
                await BaseViewModel.DialogService.ShowInderminate("", AppResources.MessageUploadingManifactureHeader);

                if (await StopAndLaunchLogger())
                {
                    // Only a device whose IsFlashMemory has a value of false takes this branch; a
                    // device with no value goes to the else branch and receives STOPLGR.
                    if (DeviceInfo.Device.Properties.IsFlashMemory != null && !DeviceInfo.Device.Properties.IsFlashMemory.Value)
                    {
                        byte[] fourBytes = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
                        // addr runs from 0 to 508 in steps of 4, so 128 writes fill the first 512
                        // bytes with 0xFF.
                        for (short addr = 0; addr < 512; addr += 4)
                        {
                            CommandWRITE commandWrite = new CommandWRITE(null, addr, fourBytes);
                            CommandResponse response = await ((Device)ConnectedDevice).ExecuteCommand(commandWrite, System.Threading.CancellationToken.None);
                            // The first failed write ends the reset, and any bytes already written
                            // stay at 0xFF.
                            if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                            {
                                await BaseViewModel.NavigationService.HideDialog();
                                await BaseViewModel.NavigationService.PopAllPopup();
                                await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorCorruptingHeader, "", AppResources.ButtonOK);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // For flash-memory devices the reset is only this extra stop, sent after
                        // StopAndLaunchLogger has already stopped and relaunched the logger.
                        CommandSTOPLGR commandSTOPLGR = new CommandSTOPLGR(null);
                        CommandResponse response = await ((Device)this.ConnectedDevice).ExecuteCommand(commandSTOPLGR, System.Threading.CancellationToken.None);
                        if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            await BaseViewModel.NavigationService.HideDialog();
                            await BaseViewModel.NavigationService.PopAllPopup();
                            await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorCorruptingHeader, "", AppResources.ButtonOK);
                            return;
                        }
                    }
                }
                else
                {
                    // StopAndLaunchLogger has already shown its error dialog, so nothing more runs
                    // here.
                    return;
                }

                // Reached only when StopAndLaunchLogger returns true and the header work succeeded.
                await BaseViewModel.NavigationService.HideDialog();
                await BaseViewModel.NavigationService.PopAllPopup();

                if (DevicePlatform.MacCatalyst == Microsoft.Maui.Devices.DeviceInfo.Current.Platform)
                {
                    //Fix for Mac
                    await BaseViewModel.DialogService.Hide();
                }

                await BaseViewModel.DialogService.ShowMessage(AppResources.TitleHeaderReset, AppResources.MessageManufacturerHeaderLoaded, "", AppResources.ButtonOK);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the user then sees the same error text
                // as for a failed write.
                ApplicationLogger._LogError(this, "Error occure while writing manufacturer header: " + ex.Message);
                await BaseViewModel.NavigationService.HideDialog();
                await BaseViewModel.NavigationService.PopAllPopup();
                await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorCorruptingHeader, "", AppResources.ButtonOK);
            }
        }

        /// <summary>
        /// Leaving view mode publishes a message that hides the device menu; entering view mode
        /// publishes nothing.
        /// </summary>
        private void ConfigurationViewModeChanged(ConfigurationViewModeChangedMessage obj)
        {
            if (!obj.IsViewMode)
            {
                GalraLio.AppMessenger.Publish(new ToggleVisibilityForDeviceMenuMessage(false));
            }
        }

        /// <summary>
        /// Refreshes the state-machine UI on every event, then picks a dialog based on the event
        /// kind. Failure, user-action and operation-not-allowed events always show a dialog, except
        /// a user stop during a firmware update. Button-push events show one only while
        /// isShowingStateMachineStatus is true. Events not listed only refresh the UI.
        /// </summary>
        private void LoggingStateMachineStateChanged(LoggerStateChangedMessage obj)
        {
            UpdateStateMachineUI();

            // The model is checked against a fixed number; a match swaps in wiper wording for the
            // user start and stop messages.
            bool isWiper = ConnectedDevice.Properties.ModelNumber.Value == 8193;
            switch (obj.Event)
            {
                case LoggertStateChangedEvent.LoggingStartActionFailed:
                case LoggertStateChangedEvent.LoggingPauseActionFailed:
                case LoggertStateChangedEvent.LoggingRestartActionFailed:
                case LoggertStateChangedEvent.LoggingStopActionFailed:

                    ShowStateMachineMessage(AppResources.TitleError, AppResources.MessageErrorPerformingOperation);
                    break;
                case LoggertStateChangedEvent.LoggingStartedOnButtonPush:
                    // isShowingStateMachineStatus is true from the moment ShowProcessing runs or a
                    // stop popup opens until the user dismisses the result dialog, so button-push
                    // events are shown only during that window.
                    if (isShowingStateMachineStatus)
                        ShowStateMachineMessage(AppResources.TitleLoggingStarted, AppResources.MessageLoggeStartedLoggingFromDevice);
                    break;
                case LoggertStateChangedEvent.LoggingRestartedOnButtonPush:
                    if (isShowingStateMachineStatus)
                        ShowStateMachineMessage(AppResources.TitleLoggingStarted, AppResources.MessageLoggerResumedLoggingFromDevice);
                    break;
                case LoggertStateChangedEvent.LoggingPausedOnButtonPush:
                    if (isShowingStateMachineStatus)
                        ShowStateMachineMessage(AppResources.TitleLoggingStopped, AppResources.MessageLoggePausedLoggingFromDevice);
                    break;
                case LoggertStateChangedEvent.LoggingStoppedOnButtonPush:
                    if (isShowingStateMachineStatus)
                        ShowStateMachineMessage(AppResources.TitleLoggingStopped, AppResources.MessageLoggerStoppedFromDevice);
                    break;

                case LoggertStateChangedEvent.LoggingStartedOnUserAction:
                    ShowStateMachineMessage(AppResources.TitleSuccess, isWiper
                                        ? AppResources.MessageWiperStartedWiping
                                        : AppResources.MessageLoggerStartedLogging);
                    break;
                case LoggertStateChangedEvent.LoggingRestartedOnUserAction:
                    ShowStateMachineMessage(AppResources.TitleSuccess, AppResources.MessageLoggerResumedLogging);
                    break;
                case LoggertStateChangedEvent.LoggingPausedOnUserAction:
                    ShowStateMachineMessage(AppResources.TitleSuccess, AppResources.MessageLoggerPausedLogging);
                    break;
                case LoggertStateChangedEvent.LoggingStoppedOnUserAction:
                    if (!IsFirmwareUpdating)//No need to show this message when firmware is updating
                        ShowStateMachineMessage(AppResources.TitleSuccess, isWiper
                                            ? AppResources.MessageWiperStoppedWiping
                                        : AppResources.MessageLoggerStoppedLogging);
                    break;
                case LoggertStateChangedEvent.OperationNotAllowed:
                    ShowStateMachineMessage(AppResources.TitleError, AppResources.MessageOperationNotAllowed);
                    break;

            }

        }

        /// <summary>
        /// Acts as a toggle: AwaitingButtonStart or Stopped starts logging, Running offers pause or stop,
        /// NotConfigured offers configuration, and Paused is refused.
        /// </summary>
        private async Task StopLoggerTappedAsync()
        {
            // The state is read once at the start; later changes while a popup is open do not
            // change which branch ran.
            var state = (this.DeviceInfo.Device as Device).LoggerLogginState;
            if ((state == LoggerLoggingState.AwaitingButtonStart || state == LoggerLoggingState.Stopped))
            {
                // StopLoggerIsEnabled also controls starting, so a disabled control refuses both
                // directions with the same message.
                if (StopLoggerIsEnabled)
                {
                    await StartLogger();
                    // The analytics event and the menu refresh happen after StartLogger returns,
                    // whatever the outcome of the restart.
                    SetMixpanelEvent("HC_Start_Logger");
                    UpdateLoggerLoggingStatusAction();
                }
                else
                {
                    this.ShowStateMachineMessage(AppResources.TitleError, AppResources.MessageOperationNotAllowed);
                }
            }
            else if (state == LoggerLoggingState.Logging)
            {
                if (!StopLoggerIsEnabled)
                {
                    ShowStateMachineMessage(AppResources.TitleError, AppResources.MessageOperationNotAllowed);
                    return;
                }
                // Devices that allow a button restart and are not USB loggers get a popup offering
                // pause or stop; all others get a popup that offers only stop.
                if (DeviceInfo.Device.Properties.IsAllowedButtonRestart.Value && !UtilityMethods.IsUSBLogger(DeviceInfo.Device.Properties.ModelNumber.Value))
                {
                    // Set before the popup opens, so button-push events that arrive while the user
                    // is choosing still produce a dialog.
                    isShowingStateMachineStatus = true;
                    Func<StopLoggerBtnRestartUserChoice, Task> OnResult = async result =>
                    {
                        await BaseViewModel.NavigationService.HideDialog();

                        if (result == StopLoggerBtnRestartUserChoice.Pause)
                        {
                            // Pause is offered only in this popup, since the other popup has no
                            // pause choice.
                            await PauseLogger();
                        }
                        else if (result == StopLoggerBtnRestartUserChoice.Stop)
                        {
                            await StopLogger();
                        }

                        // The flag is cleared and the menu icon refreshed whatever the user chose,
                        // including closing the popup without acting.
                        isShowingStateMachineStatus = false;
                        UpdateLoggerLoggingStatusAction();
                    };
                    await BaseViewModel.NavigationService.NavigateToAsync<StopLoggerCmdBtnRestartViewModel>(OnResult, NordeTor.UI.Services.NavigationService.DisplayType.Popup);
                }
                else
                {
                    isShowingStateMachineStatus = true;
                    Func<StopLoggerUserChoice, Task> OnResult = async result =>
                    {
                        await BaseViewModel.NavigationService.HideDialog();

                        if (result == StopLoggerUserChoice.Stop)
                        {
                            // Only the stop outcome is kept in _resultValue; the pause branch
                            // above keeps no result.
                            _resultValue = await StopLogger();
                        }

                        isShowingStateMachineStatus = false;
                        UpdateLoggerLoggingStatusAction();
                    };
                    await BaseViewModel.NavigationService.NavigateToAsync<StopLoggerCmdViewModel>(OnResult, NordeTor.UI.Services.NavigationService.DisplayType.Popup);
                }
            }
            else if (state == LoggerLoggingState.NotConfigured)
            {
                ShowConfigureLoggerForStartMessage();
            }
            else if (state == LoggerLoggingState.Paused)
            {
                ShowStateMachineMessage(AppResources.TitleError, AppResources.MessageOperationNotAllowed);
            }
        }

        /// <summary>
        /// async void, so callers cannot await it; the current dialog is hidden first, and choosing
        /// yes runs ConfigureAndStartTappedAsync.
        /// </summary>
        private async void ShowConfigureLoggerForStartMessage()
        {
            await BaseViewModel.NavigationService.HideDialog();
            await BaseViewModel.DialogService.ShowMessage(AppResources.TitleInformation, AppResources.MessageConfigureLoggerForStart, "", AppResources.ButtonYes
                , AppResources.ButtonNo, async result =>
                {
                    if (result)
                    {
                        await ConfigureAndStartTappedAsync();
                    }
                });
        }

        private async Task ShowProcessing()
        {
            // Setting the flag here makes button-push events that arrive during the operation
            // visible until the result dialog is dismissed.
            isShowingStateMachineStatus = true;
            await BaseViewModel.DialogService.ShowMessage("", AppResources.MessageProcessing);
        }

        /// <summary>
        /// async void, so callers go on at once. Any open dialog, such as the processing message,
        /// is hidden first, and isShowingStateMachineStatus is cleared only when the user presses
        /// OK.
        /// </summary>
        private async void ShowStateMachineMessage(string title, string message)
        {
            await BaseViewModel.NavigationService.HideDialog();
            await BaseViewModel.DialogService.ShowMessage(title, message, "", AppResources.ButtonOK
                , new Action(() =>
                {
                    isShowingStateMachineStatus = false;
                })
            );
        }

        private async Task<bool> StopLogger()
        {
            // Hides the popup or dialog first so that the processing message replaces it, then
            // returns the boolean from StopLogging.
            await BaseViewModel.NavigationService.HideDialog();
            await ShowProcessing();
            return await (this.DeviceInfo.Device as Device).StopLogging();

        }

        private async Task PauseLogger()
        {
            await BaseViewModel.NavigationService.HideDialog();
            await ShowProcessing();
            // The analytics event is recorded after PauseLogging completes, whatever its outcome.
            await (this.DeviceInfo.Device as Device).PauseLogging();
            RecordEvent("Pause_Or_Restart_Logger");
        }

        private async Task StartLogger()
        {
            // Starting calls RestartLogging. Unlike stop and pause, no HideDialog comes first;
            // StopLoggerTappedAsync reaches it with no popup open.
            await ShowProcessing();
            await (this.DeviceInfo.Device as Device).RestartLogging();
        }

        /// <summary>
        /// Does nothing when Menus is null or has no item whose CommandParam is StartStopLogger.
        /// </summary>
        private void UpdateLoggerLoggingStatusAction()
        {

            if (Menus != null)
            {
                var selectedMenuItem = Menus.FirstOrDefault(x => x.CommandParam == "StartStopLogger");
                if (selectedMenuItem != null)
                {
                    // The helper returns a pair in which Item1 becomes the menu icon and Item2 the
                    // menu text, both chosen from the current logging state.
                    var image = AppUtilities.GetImageBasedOnLoggerStatus((this.DeviceInfo.Device as Device).LoggerLogginState, this.DeviceInfo.Device);
                    selectedMenuItem.Icon = image.Item1;
                    selectedMenuItem.Text = image.Item2;
                }
            }
        }

        /// <summary>
        /// Builds the upload request from the device's properties and returns the upload status,
        /// which is null for gateway devices.
        /// </summary>
        public async Task<BulkConfigureUploadStatusChangedMessage> ProcessUploadConfiguration(Device device, bool isFromBulkConfig = false)
        {
            var blob = new DevicePropertyToObjectService<ConfigurationPostRequest>(LorraVex.NorsaFen.Current.Logger).Convert(device);

            // Any queued request with the same serial number is removed first, so the queue does
            // not keep an older copy while this one is sent; a failed send adds the new one back.
            if (_configuraionUploadQueue.Exist(blob.serial_number))
            {
                _configuraionUploadQueue.RemoveItemFromQueue(blob.serial_number);
            }

            blob.launch_agent = AppUtilities.GetLaunchAgent();
            // Blocks on the result of UploadConfiguration, so this returns only after the upload
            // attempt and any dialogs it shows have completed.
            return UploadConfiguration(device, blob, isFromBulkConfig)?.Result;
        }

        /// <summary>
        /// Checks run in order: gateways return null; the network is probed only when an account is
        /// signed in; an unreachable network queues the request; with no account the device counts
        /// as configured but nothing is uploaded; otherwise the upload runs. When
        /// isFromBulkConfigure is true, all dialogs are skipped and only the returned message
        /// reports the outcome.
        /// </summary>
        private async Task<BulkConfigureUploadStatusChangedMessage> UploadConfiguration(Device device, ConfigurationPostRequest configuration, bool isFromBulkConfigure)
        {
            var logger = LorraVex.NorsaFen.Current.Logger;
            var modelNumber = device.Properties.ModelNumber.Value;
            if (device.IsGateway)
                return null;

            var networkService = LorraVex.NorsaFen.Current.GetInstance<LorraVex.Platform.Network.INetworkService>();
            // With no account the && stops before the probe, so isNetworkUnreachable is false and
            // the no-account branch below handles that case.
            var isNetworkUnreachable = _accountService.Account != null && !await networkService.IsReachable("https://www.google.com", 5000);
            if (isNetworkUnreachable)
            {
                if (!isFromBulkConfigure)
                {
                    await BaseViewModel.DialogService.ShowMessage(AppResources.MessageNoInternetTitle, AppResources.MessageNoInternet, "", AppResources.ButtonOK
                    , ResetConfigurationProcessFlag(IsGoBackOnDefaultConfigure), TextAlignment.Center);
                }

                _logger.Debug("Network Unreachable, adding configuration in Queue..");

                // Queued requests are reported with IsUploadSuccess false and IsUploadInProgress
                // true, the same pair the failure path returns.
                AddFailedConfigurationInUploadQueue(configuration, modelNumber);
                return new BulkConfigureUploadStatusChangedMessage()
                {
                    ErrorMessage = AppResources.MessageNoInternet,
                    IsUploadSuccess = false,
                    IsUploadInProgress = true
                };
            }

            try
            {
                // With no account the request is neither uploaded nor queued, yet the result still
                // says IsUploadInProgress true.
                if (_accountService.Account == null)
                {
                    if (!isFromBulkConfigure)
                    {
                        await BaseViewModel.NavigationService.HideDialog();
                        await BaseViewModel.NavigationService.PopAllPopup();

                        // The title says success because the device was configured; the text says
                        // whether a password was reset or the logger was configured.
                        await BaseViewModel.DialogService.ShowMessage(AppResources.TitleSuccess
                   , IsResetPasswordProtectConfigTapped ? AppResources.MessagePasswordReset : AppResources.MessageLoggerConfiguredSuccessfully, "", AppResources.ButtonNameOk, ResetConfigurationProcessFlag(IsGoBackOnDefaultConfigure));
                        // Cleared after its message is shown, so the next configuration gets the
                        // normal text.
                        IsResetPasswordProtectConfigTapped = false;
                    }
                    return new BulkConfigureUploadStatusChangedMessage()
                    {
                        ErrorMessage = AppResources.MessageLoggerConfiguredSuccessfully,
                        IsUploadSuccess = false,
                        IsUploadInProgress = true
                    };
                }

                if (!isFromBulkConfigure)
                {
                    await BaseViewModel.DialogService.ShowInderminate("", AppResources.MessageConfiguring, AppResources.UploadingConfiguration);
                }


                // The model number is sent as a string, together with the account service.
                await LorraVex.NorsaFen.Current.GetInstance<IConfigurationUploadService>().UploadConfiguration(configuration, modelNumber.ToString(), _accountService);

                if (!isFromBulkConfigure)
                {
                    await BaseViewModel.NavigationService.HideDialog();
                    await BaseViewModel.NavigationService.PopAllPopup();

                    await BaseViewModel.DialogService.ShowMessage(AppResources.TitleSuccess
                        , AppResources.MessageLoggerConfiguredAndConfigurationUploaded, "", AppResources.ButtonOK
                        , ResetConfigurationProcessFlag(IsGoBackOnDefaultConfigure));
                }

                // This is the only path that returns IsUploadSuccess true.
                return new BulkConfigureUploadStatusChangedMessage()
                {
                    ErrorMessage = AppResources.MessageLoggerConfiguredAndConfigurationUploaded,
                    IsUploadSuccess = true,
                    IsUploadInProgress = false
                };
            }
            catch (Exception ex)
            {
                // Single-device callers see a dialog; bulk callers get only the returned message.
                if (!isFromBulkConfigure)
                {
                    await BaseViewModel.NavigationService.HideDialog();
                    await BaseViewModel.NavigationService.PopAllPopup();

                    await BaseViewModel.DialogService.ShowMessage(AppResources.TitleConfigurationUpload,
                                                                AppResources.ConfigurationUploadMessage, "", AppResources.ButtonOK
                                    , ResetConfigurationProcessFlag(IsGoBackOnDefaultConfigure));
                }
                logger.Error($"DeviceDetailsViewModel.UploadConfiguration: failed to upload logger configuration for {configuration.serial_number}");
                // A failed upload is queued for a later retry, and the result below reports it as
                // still in progress, not uploaded.
                AddFailedConfigurationInUploadQueue(configuration, modelNumber);
                // The full exception is written at verbose level, after the error line that names
                // the serial number.
                logger.Verbose(ex.ToString());

                return new BulkConfigureUploadStatusChangedMessage()
                {
                    ErrorMessage = AppResources.ConfigurationUploadMessage,
                    IsUploadSuccess = false,
                    IsUploadInProgress = true
                };
            }
        }

        /// <summary>
        /// Adds the request to the upload queue under its model number, and Commit is called right
        /// after each Add.
        /// </summary>
        private void AddFailedConfigurationInUploadQueue(ConfigurationPostRequest configurationPostRequest, short modelNumber)
        {
            LorraVex.NorsaFen.Current.Logger.Debug($"DeviceDetailsViewModel.AddFailedConfigurationInUploadQueue: Adding failed conifiguration to the ConigQueue => {configurationPostRequest.serial_number}");
            _configuraionUploadQueue.Add(configurationPostRequest, modelNumber.ToString());
            _configuraionUploadQueue.Commit();
        }

        /// <summary>
        /// Does nothing when _analyticsDispatcher is null; otherwise each event is tagged with
        /// Scene set to Connected.
        /// </summary>
        private void RecordEvent(string eventName)
        {
            _analyticsDispatcher?.RecordEvent(eventName, new Dictionary<string, string>() {
                    { "Scene","Connected" }
                });
        }
    }
}
