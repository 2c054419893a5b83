using System.Collections.Concurrent;
using System.Drawing;
using CommunityToolkit.Mvvm.ComponentModel;
#if IOS || ANDROID
using CommunityToolkit.Maui.Views;
#endif
using Microsoft.Maui.Controls;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using NordeTor.BL.Models;
using NordeTor.BL.Helpers;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Views;
using NordeTor.UI.ViewModels.HoboFileViewer;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using Syncfusion.Maui.Buttons;
#if WINDOWS
using Windows.Networking;
#endif
using LorraVex.Devices;
using LorraVex.Common;
using NordeTor.BL.Messages;
using LorraVex.Sensors;
using System.Diagnostics;
using LorraVex.Devices.Properties;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.States;
using LorraVex.Utilities;
using SkiaSharp;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Utilities;
using Syncfusion.Maui.Core;
using SQLite;
using NordeTor.UI.Models.Database;
using LorraVex.Devices.Readout;


#if WINDOWS || ANDROID
using Colors = Microsoft.Maui.Graphics.Colors;
#endif


namespace NordeTor.UI.ViewModels
{
    public partial class DeviceDetailsViewModel : BaseFileExportViewModel
    {
        void OffloadResultChanged_Handler(OffloadResultMessage obj)
        {
            Task.Run(async () =>
            {
                ApplicationLogger._LogInfo(this, $"Readout status {obj.Status} & {obj.SubStatus} & {obj.ReadoutStatus}", nameof(OffloadResultChanged_Handler));

                if (obj.SubStatus == STATUS_CODES.STATUS_DEVICE_DISCONNECTED)
                {
                    TaskCompletionSource<bool> okayPressed = new TaskCompletionSource<bool>();

                    await NavigationService.HideDialog();

                    await DialogService.ShowMessage(AppResources.TitleReadoutFailed, AppResources.ErrorDeviceConnectionLost, "", AppResources.ButtonOK, () =>
                    {
                        isReadingOut = false;
                        okayPressed.TrySetResult(true);
                    });

                    await okayPressed.Task;

                    await NavigationService.NavigateBack();
                }
                else
                {
                    if (obj.ReadoutStatus == READOUT_STATUS.COMPLETED && obj.Status == STATUS_CODES.STATUS_OK)
                    {
                        try
                        {
                            var deviceData = (DeviceInfo.Device as Device).DeviceMemory.GetHeaderAndDeviceData(UtilityMethods.IsUSeriesLogger(DeviceInfo.Device.Properties.ModelNumber.Value) ? DeviceInfo.Device.Properties.StartOfData.Value : 0);

                            if ((DeviceInfo.Device as Device).DeviceMemory.IsHeaderAvailable && !(DeviceInfo.Device as Device).DeviceMemory.IsDataAvailable)
                            {
                                await NavigationService.HideDialog();
                                await DialogService.ShowMessage(AppResources.TitleReadout, AppResources.WarningNoDataAvailable, "", AppResources.ButtonOK);
                            }
                            else
                            {
                                if (deviceData != null)
                                {
                                    var filename = !string.IsNullOrEmpty(DeviceInfo.Device.Properties.Description?.Value) ? DeviceInfo.Device.Properties.Description.Value : DeviceInfo.Device.Properties.SerialNumber.Value;

                                    if (IsHeaderCurrupt)
                                    {
                                        var name = "CORRUPT_" + FileUtility.GetHoboFileName(filename, DateTime.Now) + (IsRxStation ? ".rxhobo" : ".hobo");

                                        await _fileService.PickSaveFile(deviceData, name, "");

                                        await NavigationService.HideDialog();
                                        await DialogService.ShowMessage(AppResources.TitleReadout, AppResources.MessageReadoutCompleted, "", AppResources.ButtonOK);
                                    }
                                    else
                                    {
                                        string selectedTimeZone = DeviceInfo.Device.Properties.StartTimezoneId.Value;

                                        ExportFileName = filename;

                                        var service = LorraVex.NorsaFen.Current.GetInstance<ITimeZoneService>();
                                            
                                        TimeZoneInfo info = service.GetTimeZoneInfoById(selectedTimeZone);

                                        string suggestedName = FileUtility.GetHoboFileName(filename, DateTime.Now, TimeZoneInfo.Local, info) + (IsRxStation ? ".rxhobo" : ".hobo");

                                        var fileData = await _fileService.PickSaveFile(deviceData, suggestedName, string.Empty);

                                        if (!IsFirmwareUpdating)
                                            await NavigationService.HideDialog();

                                        bool isUploadDataEnabled = ConnectedDevice.Properties.IsUploadDataEnabled?.Value ?? false;

                                        if (!IsFirmwareUpdating && !_isLoggerStateFixed && (DeviceInfo.Device.Properties.IsGatewayLogger?.Value
                                                                           ?? ((!LorraVex.NorsaFen.Current.IsNghlEnvironment() || (LorraVex.NorsaFen.Current.IsNghlEnvironment() && !isUploadDataEnabled)) && !Preferences.UploadData)))
                                        {
                                            await DialogService.ShowMessage(AppResources.TitleReadout, AppResources.MessageReadoutCompleted, "", AppResources.ButtonNameExportAndShare, AppResources.ButtonNameDone, async (result) =>
                                            {
                                                if (result)
                                                {
                                                    ExecuteExportDefault(fileData).Invoke();
                                                }
                                                else
                                                {
                                                    await HideDialog();
                                                }
                                            });
                                            isReadingOut = false;
                                            return;
                                        }

                                        bool isNghlUploadEnabled = LorraVex.NorsaFen.IsNghlUser && isUploadDataEnabled;

                                        await _hoboFileInfoService.AddOrUpdateDataFile(new HoboFileInfoModel
                                        { FileName = suggestedName, SerialNumber = ConnectedDevice.Properties.SerialNumber.Value, FileUploadStatus = FileUploadStatus.Default, UserId = isNghlUploadEnabled ? Guid.Parse(SecureStorageUtility.NghlUuid) : Guid.Empty, OrganizationId = isNghlUploadEnabled ? Guid.Parse(SecureStorageUtility.NghlCurrentOrgUuid) : Guid.Empty });

                                        if (UtilityMethods.IsUSBLogger(obj.Device.Properties.ModelNumber.Value) || IsRxStation)
                                        {
                                            if (!IsFirmwareUpdating)
                                            {
                                                await DialogService.ShowMessage(AppResources.TitleReadout, AppResources.MessageReadoutCompleted, "", AppResources.ButtonNameExportAndShare, AppResources.ButtonNameDone, async (result) =>
                                                {
                                                    if (result)
                                                    {
                                                        ExecuteExportDefault(fileData).Invoke();
                                                    }
                                                    else
                                                    {
                                                        await HideDialog();
                                                    }
                                                });
                                            }
                                        }
                                        else
                                        {
                                            await UploadReadoutToHobolink(fileData, suggestedName, ConnectedDevice.Properties.SerialNumber.Value);
                                        }
                                    }
                                }
                                else
                                {
                                    await NavigationService.HideDialog();
                                    await DialogService.ShowMessage(AppResources.TitleReadout, AppResources.ErrorErrorReadingOutLogger, "", AppResources.ButtonOK);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ApplicationLogger._LogError(this, $"Caught exception while downloading data. {ex.Message}.", ex.StackTrace, nameof(OffloadResultChanged_Handler));

                            await NavigationService.HideDialog();
                            await DialogService.ShowMessage(AppResources.TitleReadout, AppResources.ErrorErrorReadingOutLogger, "", AppResources.ButtonOK);
                        }
                        finally
                        {
                            isReadingOut = false;
                        }
                    }
                    else if (obj.ReadoutStatus == READOUT_STATUS.PREPARING || obj.ReadoutStatus == READOUT_STATUS.FINISHING)
                    {
                        string commonMessage = obj.ReadoutStatus == READOUT_STATUS.PREPARING
                            ? AppResources.MessagePreparingForReadout
                            : AppResources.MessageFinishingReadout;

                        _readoutDialogStateChangedMessage.Message = commonMessage + " " + Name;
                        _readoutDialogStateChangedMessage.Description = IsFirmwareUpdating || _isLoggerStateFixed ? "" : AppResources.MessageTapToCancel;
                        _readoutDialogStateChangedMessage.IsInderminate = true;
                        _readoutDialogStateChangedMessage.ID = _readoutUpdateProcessDialogueID;

                        if (HasDeviceBatteryLowMessageShownOnDialogue)
                        {
                            _readoutDialogStateChangedMessage.Message += Environment.NewLine + AppResources.MessageChargerUnplugged;
                        }

                        GalraLio.AppMessenger.Publish(_readoutDialogStateChangedMessage);
                    }
                    else if (obj.SubStatus == STATUS_CODES.STATUS_CANCELLED)
                    {
                        await NavigationService.HideDialog();
                        await DialogService.ShowMessage(AppResources.TitleReadoutCancelled, AppResources.MessageReadoutCancelled, "", AppResources.ButtonOK, async () =>
                        {
                            isReadingOut = false;
                        });
                    }
                    else if (obj.Status != STATUS_CODES.STATUS_OK)
                    {
                        await NavigationService.HideDialog();
                        await DialogService.ShowMessage(AppResources.TitleReadoutFailed, AppResources.ErrorErrorWhileReadingData, "", AppResources.ButtonOK, () =>
                        {
                            isReadingOut = false;
                        });
                    }
                    else
                    {

                        _readoutDialogStateChangedMessage.Percentage = obj.Percentage;
                        _readoutDialogStateChangedMessage.Message = AppResources.MessageReadingOut + " " + Name;
                        _readoutDialogStateChangedMessage.Description = IsFirmwareUpdating || _isLoggerStateFixed ? "" : AppResources.MessageTapToCancel;
                        _readoutDialogStateChangedMessage.IsInderminate = false;
                        _readoutDialogStateChangedMessage.ID = _readoutUpdateProcessDialogueID;

                        if (HasDeviceBatteryLowMessageShownOnDialogue)
                        {
                            _readoutDialogStateChangedMessage.Message += Environment.NewLine + AppResources.MessageChargerUnplugged;
                        }

                        GalraLio.AppMessenger.Publish(_readoutDialogStateChangedMessage);
                    }
                }
            });
        }
            
        Action ExecuteExportDefault(FileData fileData)
        {
            return () =>
            {
                Task.Run(async () =>
                {
                    await HideDialog();
                    await ExportDefault(fileData, Preferences.DefaultExportFormat);
                });
            };
        }

        void HeaderStateChanged_Handler(HeaderStateMessage obj)
        {
            HeaderState headerState = obj.State;
            UpdateHeaderAndDataState(headerState);

            if (IsHeaderCurrupt)
                RecordEvent("Corrupt_Header");
        }

        async void OnApplicationIdle(ApplicationIdleMessage obj)
        {
            if (_isTimerRunning || DeviceInfo == null)
            {
                return;
            }

            TimeSpan countDownTimer = TimeSpan.FromMinutes(1);
            var dialogStateID = await DialogService.ShowMessage(AppResources.MessageTitleTimedOutCloseConnection, string.Format(AppResources.MessageTimedOutCloseConnection, countDownTimer.ToString(@"mm\:ss")), string.Empty, AppResources.ButtonStayConnected, AppResources.ButtonCloseConnection, (result) =>
            {
                if (!result)
                {
                    _isTimerRunning = false;
                    CloseConnection();
                }
                else
                {
                    _isTimerRunning = false;
                }
            });
            DialogStateChangedMessage applicationIdleDilogMessageState = new DialogStateChangedMessage() { ID = dialogStateID };

            _isTimerRunning = true;

            while (_isTimerRunning)
            {
                await Task.Delay(1000);

                countDownTimer = countDownTimer.Subtract(TimeSpan.FromSeconds(1));
                applicationIdleDilogMessageState.Message = string.Format(AppResources.MessageTimedOutCloseConnection, countDownTimer.ToString(@"mm\:ss"));

                GalraLio.AppMessenger.Publish(applicationIdleDilogMessageState);

                if (countDownTimer <= TimeSpan.Zero)
                {
                    _isTimerRunning = false;
                    await CloseConnection();
                    break;
                }
            }
        }

        void SubscribeRealTimeDeviceProperties()
        {
            try
            {
                if (DeviceInfo.Device.Properties.IsGateway.Value)
                {
                    DeviceInfo.Device.Properties.LoggersInRange.Subscribe(HandleLoggersInRangeChanged);
                    DeviceInfo.Device.Properties.GatewayNetworkStatus.Subscribe(HandleGatewayNetworkStatusChanged);
                    DeviceInfo.Device.Properties.GatewayNetworkType.Subscribe(HandleGatewayNetworkTypeChanged);
                    DeviceInfo.Device.Properties.GatewayVersion.Subscribe(HandleGatewayVersionChanged);
                }
                else
                {
                    DeviceInfo.Device.Properties.IsLogging.Subscribe(HandleIsLoggingChanged);
                    DeviceInfo.Device.Properties.SensorReadings?.Subscribe(HandleSensorReadingChanged);
                    DeviceInfo.Device.Properties.Rssi.Subscribe(HandleRssiChanged);
                    DeviceInfo.Device.Properties.Memory.Subscribe(HandleMemoryChanged);
                    DeviceInfo.Device.Properties.Battery.Subscribe(HandleBatteryChanged);
                    DeviceInfo.Device.Properties.IsAlarmChirping.Subscribe(HandleIsAlarmChirpingChanged);
                    DeviceInfo.Device.Properties.IsLowBattery.Subscribe(HandleIsLowBatteryChanged);

                    if (UtilityMethods.IsMBusLogger(DeviceInfo.Device) || DeviceInfo.Device.Properties.ModelNumber.Value == 9472)
                    {
                        DeviceInfo.Device.Properties.IsCalibrationFactory.Subscribe(HandleIsCalibrationFactoryChanged);
                        DeviceInfo.Device.Properties.IsCalibrationOld.Subscribe(HandleIsCalibrationOldChanged);
                        DeviceInfo.Device.Properties.PHCalibrations?.Subscribe(HandlePHCalibrationsChanged);
                    }

                    if (DeviceInfo.Device.Properties.ModelNumber.Value == 8193)
                    {
                        ((IDeviceProperty<bool>)(object)DeviceInfo.Device["IsObstructed"]).Subscribe(HandleWiperObstructedChanged);
                    }

                }

                if (DeviceInfo.Device.Properties.DeviceType.Value == DeviceType.Shuttle)
                {
                    DeviceInfo.Device.Properties.ShuttleClockDelta.Subscribe(HandleShuttleClockDeltaChanged);
                    DeviceInfo.Device.Properties.BanksWritten.Subscribe(HandleShuttleBankChanged);
                    DeviceInfo.Device.Properties.BatteryPercentage.Subscribe(HandleBatteryChanged);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, ex.Message, "", nameof(SubscribeRealTimeDeviceProperties));
            }
        }

        void UnSubscribeRealTimeDeviceProperties()
        {
            try
            {
                if (DeviceInfo.Device.Properties.IsGateway.Value)
                {
                    DeviceInfo.Device.Properties.LoggersInRange.Unsubscribe(HandleLoggersInRangeChanged);
                    DeviceInfo.Device.Properties.GatewayNetworkStatus.Unsubscribe(HandleGatewayNetworkStatusChanged);
                    DeviceInfo.Device.Properties.GatewayNetworkType.Unsubscribe(HandleGatewayNetworkTypeChanged);
                    DeviceInfo.Device.Properties.GatewayVersion.Unsubscribe(HandleGatewayVersionChanged);
                }
                else
                {
                    DeviceInfo.Device.Properties.IsLogging.Unsubscribe(HandleIsLoggingChanged);
                    if (DeviceInfo.Device.Properties.SensorReadings != null)
                    {
                        DeviceInfo.Device.Properties.SensorReadings.Unsubscribe(HandleSensorReadingChanged);
                    }
                    DeviceInfo.Device.Properties.Rssi.Unsubscribe(HandleRssiChanged);
                    DeviceInfo.Device.Properties.Memory.Unsubscribe(HandleMemoryChanged);
                    DeviceInfo.Device.Properties.Battery.Unsubscribe(HandleBatteryChanged);
                    DeviceInfo.Device.Properties.IsAlarmChirping.Unsubscribe(HandleIsAlarmChirpingChanged);
                    DeviceInfo.Device.Properties.IsLowBattery.Unsubscribe(HandleIsLowBatteryChanged);

                    if (UtilityMethods.IsMBusLogger(DeviceInfo.Device.Properties.ModelNumber.Value) || DeviceInfo.Device.Properties.ModelNumber.Value == 9472)
                    {
                        DeviceInfo.Device.Properties.IsCalibrationFactory.Unsubscribe(HandleIsCalibrationFactoryChanged);
                        DeviceInfo.Device.Properties.IsCalibrationOld.Unsubscribe(HandleIsCalibrationOldChanged);
                        DeviceInfo.Device.Properties.PHCalibrations?.Unsubscribe(HandlePHCalibrationsChanged);
                    }

                    if (DeviceInfo.Device.Properties.ModelNumber.Value == 8193)
                    {
                        ((IDeviceProperty<bool>)(object)DeviceInfo.Device["IsObstructed"]).Unsubscribe(HandleWiperObstructedChanged);
                    }

                }

                if (DeviceInfo.Device.Properties.DeviceType.Value == DeviceType.Shuttle)
                {
                    DeviceInfo.Device.Properties.BanksWritten.Unsubscribe(HandleShuttleBankChanged);
                    DeviceInfo.Device.Properties.ShuttleClockDelta.Unsubscribe(HandleShuttleClockDeltaChanged);
                    DeviceInfo.Device.Properties.BatteryPercentage.Unsubscribe(HandleBatteryChanged);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, ex.Message, "", nameof(UnSubscribeRealTimeDeviceProperties));
            }
        }

        void HandleShuttleBankChanged(DevicePropertyChangedMessage<int> message)
        {
            ShuttleWrittenBanks = DeviceInfo.Device.Properties.BanksWritten.Value;
        }

        void HandleGatewayVersionChanged(DevicePropertyChangedMessage<string> obj)
        {
            if (DeviceInfo?.Device?.Properties?.GatewayVersion?.Value != null)
            {
                //remove control characters from version. The Version control is hiding the entire string after these characters.
                string version = $"v{DeviceInfo.Device.Properties.GatewayVersion.Value.Trim()}";
                Version = !string.IsNullOrEmpty(version) && version.Contains("\0")
                ? version.Replace("\0", " ")
                : version;
            }
        }

        void HandleGatewayNetworkTypeChanged(DevicePropertyChangedMessage<GatewayNetworkType> obj)
        {
            if (DeviceInfo != null && obj != null && obj.Property?.Value is not null)
            {
                DeviceInfo.NetworkType = obj.Property.Value;
            }
        }

        void HandleGatewayNetworkStatusChanged(DevicePropertyChangedMessage<GatewayNetworkStatus> obj)
        {
            if (DeviceInfo != null && obj != null && obj.Property?.Value is not null)
            {
                DeviceInfo.NetworkStatus = obj.Property.Value;
            }
        }

        void HandleLoggersInRangeChanged(DevicePropertyChangedMessage<int> obj)
        {
            if (DeviceInfo != null && obj != null && obj.Property?.Value is not null)
            {
                DeviceInfo.LoggersInRange = obj.Property.Value;
                GatewaySummary = AppResources.LabelLoggersInRange + obj.Property.Value.ToString();
            }
        }
    }
}
