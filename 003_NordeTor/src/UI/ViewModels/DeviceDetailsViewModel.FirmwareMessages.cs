/*
 * Turns firmware-update and device messages into dialogs and progress updates for the device
 * details page. A firmware status message with a non-OK status ends the update with an error
 * dialog. An OK status either ends it with a result dialog or rewrites the shared
 * _readoutDialogStateChangedMessage and publishes it through the messenger. While a sensor is
 * bootloading, its port's job info drives the progress and the final result, and
 * _isSensorBootloading links the in-process call to the completion call. The connection-state
 * handler does nothing in recovery mode, and the calibration handler reloads the deployment fields
 * once calibration ends.
 */
using CommunityToolkit.Maui.Core;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using LorraVex.Devices;
using LorraVex.Devices.Calibration.Conductivity;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Properties;
using LorraVex.Firmware;
using LorraVex.Sensors;
using PubSub;
using System.Linq;

namespace NordeTor.UI.ViewModels;

public partial class DeviceDetailsViewModel : HoboFileViewer.BaseFileExportViewModel
{
    /// <summary>
    /// Each terminal branch first hides the progress dialog and then shows a message whose OK
    /// callback clears IsFirmwareUpdating. SubStatus is tested before FirmwareUpdateStatus, so a
    /// connection-lost or cancelled substatus takes priority over any specific failure kind. For
    /// example, a message with SubStatus STATUS_CANCELLED and FirmwareUpdateStatus DOWNLOAD_FAILED
    /// shows the cancelled text, not the not-found text.
    /// </summary>
    private async Task DisplayFirmwareUpdateStatusMessages(FirmwareUpdateStatusMessage obj)
    {
        if (obj.Status != LorraVex.Common.STATUS_CODES.STATUS_OK)
        {
            // Either the connection-lost substatus or the DEVICE_DISCONNETED update status counts
            // as a disconnect; the connection is closed from the dialog callback.
            if (obj.SubStatus == LorraVex.Common.STATUS_CODES.STATUS_DEVICE_CONNECTION_LOST || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorDeviceDisconnectedWhileFirmwareUpdate, "", AppResources.ButtonNameOk, async () =>
                {
                    IsFirmwareUpdating = false;
                    await CloseConnection();
                }, TextAlignment.Center);
            }
            else if (obj.SubStatus == LorraVex.Common.STATUS_CODES.STATUS_CANCELLED)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorFirmwareUpdateCancelled, "", AppResources.ButtonNameOk, async () =>
                {
                    IsFirmwareUpdating = false;
                    await CloseConnection();
                }, TextAlignment.Center);
            }
            else if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.INTERNET_NOT_AVAILABLE)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.MessageNoInternetTitle, AppResources.ErrorInternetNotAvailable, "", AppResources.ButtonNameOk, () =>
                {
                    IsFirmwareUpdating = false;
                }, TextAlignment.Center);
                _applicationIdleObserverService.Start();
            }
            else if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.DOWNLOAD_FAILED)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorFirmwareNotFound, "", AppResources.ButtonNameOk, () =>
                {
                    IsFirmwareUpdating = false;
                }, TextAlignment.Center);
                _applicationIdleObserverService.Start();
            }
            else if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.SERVER_UNAVAILABLE)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorWebServicesDown, "", AppResources.ButtonNameOk, () =>
                {
                    IsFirmwareUpdating = false;
                }, TextAlignment.Center);
                _applicationIdleObserverService.Start();
            }
            else if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.SENSOR_FW_BOOTLOAD_FAILED)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorSensorBootloadFailed, "", AppResources.ButtonNameOk, () =>
                {
                    IsFirmwareUpdating = false;
                }, TextAlignment.Center);
                _applicationIdleObserverService.Start();
            }
            else if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.SENSOR_FW_IMAGE_UPLOAD_FAILED)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorSensorFwImageUploadFailed, "", AppResources.ButtonNameOk, () =>
                {
                    IsFirmwareUpdating = false;
                }, TextAlignment.Center);
                _applicationIdleObserverService.Start();
            }
            else
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorFirmwareUpdateFailed, "", AppResources.ButtonNameOk, () =>
                {
                    IsFirmwareUpdating = false;
                    CloseConnection();
                }, TextAlignment.Center);
            }
        }
        else if (obj.Status == LorraVex.Common.STATUS_CODES.STATUS_OK)
        {
            // Clearing IsNewVersionAvailable hides the new-version state once the device reports
            // it needs nothing; the connection is closed on dismissal.
            if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.FIRMWARE_UP_TO_DATE)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleFirmwareUptoDate, AppResources.MessageFirmwareUptoDate, "", AppResources.ButtonNameOk, () =>
                {
                    IsFirmwareUpdating = false;
                    CloseConnection();
                }, TextAlignment.Center);
                IsNewVersionAvailable = false;
            }
            else if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.COMPLETED)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleFirmwareUptoDate, AppResources.MessageFirmwwareUpdatedSuccessfully, "", AppResources.ButtonNameOk, () =>
                {
                    IsFirmwareUpdating = false;
                }, TextAlignment.Center);
                // Version is re-read from the device revision after completion so the page shows
                // the newly installed firmware.
                Version = DeviceInfo.Device.FormattedRevision();
                IsNewVersionAvailable = false;
                _applicationIdleObserverService.Start();
            }
            else if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.FW_UPDATE_SENSOR_FIRMWARE_TRANSFER_COMPLETE)
            {
                await NavigationService.HideDialog();
                // The text depends on the device model number: 9219 selects the model-specific
                // transfer message, and any other value selects the general one.
                await DialogService.ShowMessage(AppResources.TitleFirmwareTransferSuccess, (DeviceInfo.Device.Properties as IProperties).ModelNumber.Value == 9219 ? AppResources.MessageFirmwareTransferSuccessMX1102Specific : AppResources.MessageFirmwareTransferSuccess, "", AppResources.ButtonNameOk, () =>
                {
                    IsFirmwareUpdating = false;
                    CloseConnection();
                }, TextAlignment.Center);
            }
            else
            {
                // These statuses set the progress bar to indeterminate because they carry no
                // usable percentage. Others, such as UPDATING_PIC or SENSOR_FW_UPLOADING_IMAGE,
                // show a determinate bar driven by obj.Percentage.
                if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.DOWNLOADING_PIC
                    || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.DOWNLOADING_RADIO
                    || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.INITIATING_PIC_UPDATE
                    || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.INITIATING_RADIO_UPDATE
                    || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.FW_UPDATE_RECOVERY_INITIATING_RADIO_FIRMWARE_UPDATE
                    || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.FW_UPDATE_IN_PROGRESS_STATUS
                    || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.SENSOR_FW_BOOTLOADING_IMAGE
                    || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.DOWNLOADING_SENSOR_FW)
                {
                    _readoutDialogStateChangedMessage.IsInderminate = true;
                }
                else
                {
                    _readoutDialogStateChangedMessage.IsInderminate = false;
                }

                // One message instance is reused for every update, so each field is reassigned on
                // each call to keep no stale values. The ID ties the update to the firmware-update
                // dialog.
                _readoutDialogStateChangedMessage.Percentage = obj.Percentage;
                _readoutDialogStateChangedMessage.ID = _firmwareUpdateProcessDialogueID;
                _readoutDialogStateChangedMessage.Description = "";

                // Picks the dialog text. The PIC, radio or sensor label is inserted into a shared
                // format string, so INITIATING_RADIO_UPDATE gives the initiating text with the
                // radio label.
                switch (obj.FirmwareUpdateStatus)
                {
                    case FIRMWARE_UPDATE_STATUS.DOWNLOADING_PIC:
                        _readoutDialogStateChangedMessage.Message = string.Format(AppResources.MessageDownloadingFirmware, AppResources.LabelPic);
                        break;

                    case FIRMWARE_UPDATE_STATUS.DOWNLOADING_RADIO:
                        _readoutDialogStateChangedMessage.Message = string.Format(AppResources.MessageDownloadingFirmware, AppResources.LabelRadio);
                        break;

                    case FIRMWARE_UPDATE_STATUS.INITIATING_PIC_UPDATE:
                    case FIRMWARE_UPDATE_STATUS.INITIATING_RADIO_UPDATE:
                        _readoutDialogStateChangedMessage.Message = string.Format(AppResources.MessageInitiatingFirmwareUpdate, obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.INITIATING_PIC_UPDATE ? AppResources.LabelPic : AppResources.LabelRadio);
                        break;

                    // The recovery path reuses the radio initiating text.
                    case FIRMWARE_UPDATE_STATUS.FW_UPDATE_RECOVERY_INITIATING_RADIO_FIRMWARE_UPDATE:
                        _readoutDialogStateChangedMessage.Message = string.Format(AppResources.MessageInitiatingFirmwareUpdate, AppResources.LabelRadio);
                        break;

                    case FIRMWARE_UPDATE_STATUS.FW_UPDATE_IN_PROGRESS_STATUS:
                        _readoutDialogStateChangedMessage.Message = AppResources.MessageFinalisingFirmwareUpdate;
                        break;

                    case FIRMWARE_UPDATE_STATUS.UPDATING_PIC:
                    case FIRMWARE_UPDATE_STATUS.UPDATING_RADIO:
                        _readoutDialogStateChangedMessage.Message = string.Format(AppResources.MessageUpdatingFirmware, obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.UPDATING_PIC ? AppResources.LabelPic : AppResources.LabelRadio);
                        break;
                    case FIRMWARE_UPDATE_STATUS.SENSOR_FW_UPLOADING_IMAGE:
                        _readoutDialogStateChangedMessage.Message = AppResources.MessageUploadingSensorFWImage;
                        break;
                    // After the text is set, the sensor job state is checked. That check may
                    // overwrite these fields with the job's own percentage, or close the dialog
                    // and show the result.
                    case FIRMWARE_UPDATE_STATUS.SENSOR_FW_BOOTLOADING_IMAGE:
                        _readoutDialogStateChangedMessage.Message = AppResources.MessageBootLoadingSensor;
                        await DisplaySenorFirmwareUpdateProgressAsync();
                        break;
                    case FIRMWARE_UPDATE_STATUS.DOWNLOADING_SENSOR_FW:
                        _readoutDialogStateChangedMessage.Message = string.Format(AppResources.MessageDownloadingFirmware,AppResources.LabelSensor);
                        break;
                    // Any progress status not listed falls back to the generic updating text.
                    default:
                        _readoutDialogStateChangedMessage.Message = AppResources.MessageUpdatingFirmware;
                        break;
                }

                // Message is rebuilt on every call, so the charger line is appended each time to
                // keep it visible once the low-battery notice has been shown.
                if (HasDeviceBatteryLowMessageShownOnDialogue)
                {
                    _readoutDialogStateChangedMessage.Message = _readoutDialogStateChangedMessage.Message + Environment.NewLine + AppResources.MessageChargerUnplugged;
                }

                // Publishing happens only after every field is set, so subscribers get one
                // consistent state per status message.
                GalraLio.AppMessenger.Publish(_readoutDialogStateChangedMessage);
                
            }
        }
    }

    /// <summary>
    /// Inspects SDI ports whose connected sensor serial number matches _sensorSerialNumFWUpdating.
    /// A port whose OperationStatus or JobInfo is null is skipped. An in-process job sets the
    /// progress fields. A completed bootload job shows the result dialog only if an in-process
    /// bootload was seen on an earlier call, which is marked by _isSensorBootloading.
    /// </summary>
    private async Task DisplaySenorFirmwareUpdateProgressAsync()
    {
        // If several ports match, each is handled in turn, and later ports overwrite the progress
        // fields set by earlier ones.
        foreach (var port in ConnectedDevice.Properties.SensorPorts.Where(sp => sp.Value.PortType == SensorPortType.Sdi && sp.Value.ConnectedSensor.SerialNumber == _sensorSerialNumFWUpdating).Select(sp => sp.Value))
        {
            var sensorOperationStatus = port.ConnectedSensor.OperationStatus;
            if (sensorOperationStatus?.JobInfo != null)
            {
                ApplicationLogger._LogInfo(this, $"Job State: {sensorOperationStatus.JobInfo.JobState}", nameof(DisplaySenorFirmwareUpdateProgressAsync));

                // For an in-process job, the percentage comes from JobInfo.Status, for example a
                // Status of 40 shows 40. Only a Bootload job sets _isSensorBootloading; other job
                // types show the same text without it.
                if (sensorOperationStatus.JobInfo.JobState == LorraVex.Devices.States.JobState.InProcess)
                {
                    if (sensorOperationStatus.JobInfo.JobType == LorraVex.Devices.States.JobType.Bootload)
                    {
                        _isSensorBootloading = true;
                        _readoutDialogStateChangedMessage.IsInderminate = false;
                        _readoutDialogStateChangedMessage.Percentage = sensorOperationStatus.JobInfo.Status;
                        _readoutDialogStateChangedMessage.ID = _firmwareUpdateProcessDialogueID;
                        _readoutDialogStateChangedMessage.Description = "";
                        _readoutDialogStateChangedMessage.Message = AppResources.MessageSensorBootloading;
                    }
                    else
                    {
                        _readoutDialogStateChangedMessage.IsInderminate = false;
                        _readoutDialogStateChangedMessage.Percentage = sensorOperationStatus.JobInfo.Status;
                        _readoutDialogStateChangedMessage.ID = _firmwareUpdateProcessDialogueID;
                        _readoutDialogStateChangedMessage.Description = "";
                        _readoutDialogStateChangedMessage.Message = AppResources.MessageSensorBootloading;
                    }
                }
                else if (sensorOperationStatus != null && sensorOperationStatus.JobInfo?.JobState == LorraVex.Devices.States.JobState.Complete && _isSensorBootloading && sensorOperationStatus.JobInfo.JobType == LorraVex.Devices.States.JobType.Bootload)
                {
                    // The flag is cleared before the awaits, so a later call arriving while the
                    // result dialog is open does not match this branch again.
                    _isSensorBootloading = false;
                    if (sensorOperationStatus.JobInfo.ToJobStatus() == LorraVex.Devices.States.JobStatus.Success)
                    {
                        await NavigationService.HideDialog();
                        await DialogService.ShowMessage(AppResources.TitleFirmwareUptoDate, AppResources.MessageSensorFWUpdateComplete, "", AppResources.ButtonNameOk, () =>
                        {
                            _isSensorBootloading = false;
                        }, TextAlignment.Center);
                    }
                    else
                    {
                        // Maps the failure kind to its text; WriteFailed and Error share the
                        // bootload-failed text. Any unlisted status leaves an empty body under the
                        // title.
                        string message = string.Empty;
                        switch (sensorOperationStatus.JobInfo.ToJobStatus())
                        {
                            case LorraVex.Devices.States.JobStatus.WriteFailed:
                                message = AppResources.ErrorSensorBootloadFailed;
                                break;
                            case LorraVex.Devices.States.JobStatus.Timeout:
                                message = AppResources.ErrorBootloadOperationTimedout;
                                break;
                            case LorraVex.Devices.States.JobStatus.TransferFailed:
                                message = AppResources.ErrorSensorImageUploadFailed;
                                break;
                            case LorraVex.Devices.States.JobStatus.CRCFailed:
                                message = AppResources.ErrorSensorFwCRCFailed;
                                break;
                            case LorraVex.Devices.States.JobStatus.Error:
                                message = AppResources.ErrorSensorBootloadFailed;
                                break;
                            default:
                                message = "";
                                break;
                        }
                        await NavigationService.HideDialog();
                        await DialogService.ShowMessage(AppResources.TitleFirmwareUptoDate, message, "", AppResources.ButtonNameOk, () =>
                        {
                            _isSensorBootloading = false;
                        }, TextAlignment.Center);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles connection changes outside the firmware flow. In recovery mode it returns at once,
    /// so neither dialog nor CloseConnection runs. ShowMessage is not awaited, so the handler
    /// returns before the user responds.
    /// </summary>
    private void DeviceConnectionStateChanged_Handler(DeviceConnectionStateChangedMessege obj)
    {
        if (DeviceInfo != null && DeviceInfo.IsInRecoveryMode)
        {
            Console.WriteLine("Ignoring the state changed handler in the recovery mode.");
            return;
        }
        // A command timeout offers a Close button, and a lost connection shows the closed message.
        // Both close the connection from the callback, and any other status is ignored.
        if (obj.Status == LorraVex.Common.STATUS_CODES.STATUS_COMMAND_TIMED_OUT)
        {
            BaseViewModel.DialogService.ShowMessage("", AppResources.ErrorUnableConnectTime, AppResources.ButtonClose, null, async () =>
            {
                await CloseConnection();
            }, TextAlignment.Center);
        }
        else if (obj.Status == LorraVex.Common.STATUS_CODES.STATUS_DEVICE_CONNECTION_LOST)
        {
            BaseViewModel.DialogService.ShowMessage("", AppResources.MessageConnectionClosed, "", null, async () =>
            {
                await CloseConnection();
            }, TextAlignment.Center);
        }
    }

    /// <summary>
    /// Stores the calibration flag. When calibration stops, it reloads the deployment date and
    /// launch count from the device.
    /// </summary>
    private void ConductivityCalibration_Handler(ConductivityCalibrationMessage msg)
    {
        _isConductivityCalibrationRunning = msg.IsCalibrating;
        if (!msg.IsCalibrating)
        {
            // A null property yields an empty string. For example, a LaunchCount value of 3
            // becomes "3".
            DeploymentDate = ConnectedDevice.Properties.StartTimeWithTimeZoneConsidered?.Value ?? "";
            DeploymentNumber = ConnectedDevice.Properties.LaunchCount?.Value.ToString() ?? "";
        }
    }
}
