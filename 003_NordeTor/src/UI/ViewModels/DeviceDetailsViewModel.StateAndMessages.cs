/*
 * Keeps the connected-device screen in step with the logger: it toggles and saves favourite status
 * together with the device's name and group, updates battery text, alarm flags, header and data
 * state, and the menu entries these enable, and shows firmware, calibration, low-battery and
 * storage-permission dialogs. The methods share the Menus collection and find entries by their
 * CommandParam string ("AddToFav", "Readout", "ClearLoggerAlarms", "StartStopLogger",
 * "CalibrateLogger"), so those keys must match the ones used when the menu is built. Several
 * dialogs call back into tap handlers (firmware, calibration, readout) when the user confirms.
 * Analytics for changed configuration properties are recorded separately, and any failure there is
 * logged rather than thrown.
 */
using CommunityToolkit.Mvvm.Messaging;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Converters.BatteryConverters;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.HoboFileViewer;
using NordeTor.UI.Services.PermissionService;
using LorraVex;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using LorraVex.Devices.States;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.Platform;
using Microsoft.Maui.Controls;
using Font = Microsoft.Maui.Graphics.Font;
using Colors = Microsoft.Maui.Graphics.Colors;
using Microsoft.Maui.ApplicationModel;
using LorraVex.Sensors;

namespace NordeTor.UI.ViewModels;

public partial class DeviceDetailsViewModel : BaseFileExportViewModel
{
    /// <summary>
    /// Flips the favourite flag and saves it through UpdatePreferencesMyDevices before touching the
    /// menu. It then swaps the "AddToFav" entry's icon and label so the entry offers the opposite
    /// action, and records a matching analytics event. First throws if that entry is not in Menus.
    /// </summary>
    private void FavouriteTapped()
    {
        (DeviceInfo as DeviceInfoViewModel)!.IsFavourite = !(DeviceInfo as DeviceInfoViewModel)!.IsFavourite;
        UpdatePreferencesMyDevices();
        var menu = Menus.First(x => x.CommandParam == "AddToFav");
        if ((DeviceInfo as DeviceInfoViewModel)!.IsFavourite)
        {
            menu.Icon = "\ue017";
            menu.Text = AppResources.RemoveFavouriteLabel;
            SetMixpanelEvent("HC_Add_Favorites");
            return;
        }
        menu.Icon = "\ue016";
        menu.Text = AppResources.AddFavouriteLabel;
        SetMixpanelEvent("HC_Remove_Favorites");
    }


    /// <summary>
    /// Acts only when the device reports a newer firmware and is not in recovery mode.
    /// _isFWUpdateOffered is set before the battery check, so the offer counts as made whichever
    /// dialog appears.
    /// </summary>
    private async Task ShowFirmWareUpdateMessage()
    {
        if (DeviceInfo?.Device?.IsNewVersionAvailable == true && !IsInRecoveryMode)
        {
            _isFWUpdateOffered = true;
            if (!IsLowBattery)
            {
                // With enough battery, OK hides the dialog and starts the firmware flow, and
                // Cancel does nothing.
                await DialogService.ShowMessage(AppResources.TitleNewFirmwareAvailable, AppResources.MessageNewFirmwareAvailable,
                    "", AppResources.ButtonOK, AppResources.ButtonNameCancel, async result =>
                    {
                        if (result)
                        {
                            await NavigationService.HideDialog();
                            await FirmwareTappedAsync();
                        }
                    }, TextAlignment.Center);
                return;
            }

            // On low battery only a warning with a single OK button is shown, and no update can be
            // started from it.
            await DialogService.ShowMessage(AppResources.TitleNewFirmwareAvailable,
                AppResources.MessageFirmwareUpdateLowBatteryWarning,
                "", AppResources.ButtonOK, null, TextAlignment.Center, false);
        }
    }

    private async Task ShowCalibrationErrorMessage()
    {
        // The menu-tap flag is reset whether or not the dialog ends up being shown.
        _isMenuTapped = false;
        // The dialog appears only when some channel has an ms10 sensor and the device is not an
        // MBus logger. Confirming it starts calibration.
        if (ConnectedDevice.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType == SensorType.ms10) && !ConnectedDevice.IsMBusLogger())
        {
            _isCalibrationMessageShown = true;
            await DialogService.ShowMessage(AppResources.TitleNoCalibration, AppResources.MessageNoCalibration,
                "", AppResources.ButtonOK, AppResources.ButtonNameCancel, async result => { if (result) await CalibrateTappedAsync(); }, TextAlignment.Center);

        }
    }

    private async Task ShowCalibrationWarningMessage()
    {
        // MBus loggers get this warning only when a channel has an ms10 sensor; all other loggers
        // always get it.
        if (AppSession.Current.ConnectedDevice.Device.IsMBusLogger())
        {
            if (!AppSession.Current.ConnectedDevice.Device.Properties.Channels.Any(x =>
                    x.Value.SensorSpec.SensorType == SensorType.ms10))
                return;
        }

        // Model 9472 gets the general old-calibration text, and every other model gets the
        // conductivity text.
        var message = AppSession.Current.ConnectedDevice.Device.Properties.ModelNumber.Value == 9472
            ? AppResources.MessageOldCalibration
            : AppResources.MessageOldConductivityCalibration;
        _isCalibrationMessageShown = true;
        await DialogService.ShowMessage(AppResources.TitleOldCalibration, message,
            "", AppResources.ButtonOK, null, TextAlignment.Center, false);
    }

    /// <summary>
    /// Maps the header state to flags. For example, Corrupt sets IsHeaderCurrupt and still allows
    /// readout, which ReadOut then does as a forced offload. InvalidData and NoHeader both disable
    /// readout.
    /// </summary>
    private void UpdateHeaderAndDataState(HeaderState newState)
    {
        IsHeaderCurrupt = newState == HeaderState.Corrupt;
        IsDataCurrupt = newState == HeaderState.InvalidData;
        IsReadOutEnabled = newState != HeaderState.NoHeader && !IsDataCurrupt;
        ApplicationLogger._LogInfo(this, $"IsReadOutEnabled: {IsReadOutEnabled}", nameof(UpdateHeaderAndDataState));
        // The Readout menu may not exist yet, so a missing entry is skipped. When it exists, its
        // enabled and clickable states are both set to the same readout flag.
        var readoutMenu = Menus?.FirstOrDefault(x => x.CommandParam == "Readout");
        if (readoutMenu != null)
            readoutMenu.IsClickAllowed = readoutMenu.IsEnabled = IsReadOutEnabled;
    }

    /// <summary>
    /// Returns a callback for a dialog button rather than running anything right away. When
    /// invoked, it starts a background task and returns without waiting for it.
    /// </summary>
    private Action ResetConfigurationProcessFlag(bool isSuccess = false)
    {
        return () =>
        {
            Task.Run(async () =>
            {
                ApplicationLogger._LogInfo(this, $"ResetConfigurationProcessFlag: On Ok Clicked IsSuccess --> {isSuccess}", nameof(ResetConfigurationProcessFlag));

                if (isSuccess)
                {
                    // Navigating back is awaited before the flags below change, and it happens
                    // only on success.
                    await NavigationService.NavigateBack();
                }

                ConfigurationViewModel.IsConfigurationIsInProcess = false;
                IsGoBackOnDefaultConfigure = true;
            });

        };
    }


    /// <summary>
    /// Looks only at properties whose IsModified is true. PowerSave keys match by substring, while
    /// StealthMode and AudibleAlarms need an exact key. Any exception is caught and logged, so the
    /// caller never sees an analytics failure.
    /// </summary>
    private void RecordEvents(IDeviceProperties devicePropertiesList)
    {
        try
        {
            var modifiedProperties = devicePropertiesList.Where(d => d.Value?.IsModified == true);
            if (modifiedProperties.Any(d => d.Key.Contains("PowerSaveBLEMode")))
                RecordEvent("Bluetooth_Power_Save");

            if (modifiedProperties.Any(d => d.Key.Contains("PowerSavingMode")))
                RecordEvent("Bluetooth_Power_Saving");

            if (modifiedProperties.Any(d => d.Key.Equals("StealthMode")))
            {
                var mode = modifiedProperties.FirstOrDefault(d => d.Key.Equals("StealthMode"));
                // The property is treated as a bool: true records Stealth_Mode_On and false
                // records Stealth_Mode_Off.
                var key = ((mode.Value as IDeviceProperty<bool>)!).Value ? "Stealth_Mode_On" : "Stealth_Mode_Off";
                RecordEvent(key);
            }

            if (modifiedProperties.Any(c => c.Key.Equals("AudibleAlarms")))
            {
                var mode = modifiedProperties.FirstOrDefault(d => d.Key.Equals("AudibleAlarms"));
                if (mode.Value != null)
                {
                    // The alarm event is sent with "Yes" or "No" plus a fixed "Connected" scene.
                    var key = ((mode.Value as IDeviceProperty<bool>)!).Value ? "Yes" : "No";
                    var analyticsData = new Dictionary<string, string>
                            { 
                                { "Scene", "Connected" },
                                { "AudibleAlarm", key } 
                            };
                    _analyticsDispatcher.RecordEvent("Audible_Alarm", analyticsData);
                }
            }

            // Only for MX2001 models. A change to WaterDensity alone passes the outer check, but
            // the event is sent only when ReferenceWaterLevel itself is among the modified
            // properties. The reported values are read from the device's current properties.
            if (DeviceInfo.Device.Properties.ModelNumber.Value.IsMX2001())
            {
                if (modifiedProperties.Any(c => c.Key.Contains("ReferenceWaterLevel")) || modifiedProperties.Any(c => c.Key.Contains("WaterDensity")))
                {
                    var refernceWaterLevel = modifiedProperties.FirstOrDefault(d => d.Key.Equals("ReferenceWaterLevel")); ;
                    if (refernceWaterLevel.Value != null)
                    {
                        _analyticsDispatcher?.RecordEvent("Configure_Water_Level_Params", new Dictionary<string, string>
                        {
                            {"Scene" , "Connected"},
                            {"Water_Density_KGM3",  DeviceInfo.Device!.Properties.WaterDensity!.Value.ToString()},
                            {"Reference_Water_Level_Meters", DeviceInfo.Device!.Properties.ReferenceWaterLevel!.Value.ToString()}
                        });
                    }
                }
            }
            // Any modified property whose PropertyName contains "Description" counts as a label
            // change.
            if (modifiedProperties.Any(d => d.Value.PropertyName.Contains("Description")))
                RecordEvent("Config_Label_Changed");
        }
        catch (Exception ex)
        {
            NorsaFen.Current.Logger.Error("DeviceDetailsViewModel.RecordEvents: failed to record event  " + ex.ToString());
        }
    }

    /// <summary>
    /// Refreshes the display name, using the description or else the serial number, along with the
    /// group and the clear-alarm menu. It then saves the group and the known-device record,
    /// including the favourite flag, and blocks until both writes finish.
    /// </summary>
    internal void UpdatePreferencesMyDevices()
    {
        IDeviceService deviceService = Bootstrapper.Container.GetInstance<IDeviceService>();
        Name = DeviceInfo!.Device!.Properties!.Description != null ? DeviceInfo!.Device!.Properties!.Description.Value : string.Empty;
        var groupName = DeviceInfo.Device.Properties.GroupName?.Value;
        (DeviceInfo as DeviceInfoViewModel)!.DeviceName = !string.IsNullOrEmpty(Name) ? Name : (DeviceInfo as DeviceInfoViewModel)!.Device!.Properties.SerialNumber.Value;
        (DeviceInfo as DeviceInfoViewModel)!.Group = groupName;
        DeviceInfo.Group = groupName;
        if (DeviceInfo!.Device["MaintainVisualAlarm"] != null)
        {
            // Clearing is allowed only when the device permits it and the MaintainVisualAlarm byte
            // equals 1. A missing IsClearingAlarmAllowed counts as false.
            AllowsClearAlarm = (DeviceInfo.Device.Properties.IsClearingAlarmAllowed?.Value ?? false) &&
                               ((DeviceInfo.Device["MaintainVisualAlarm"] as IDeviceProperty<byte>)!).Value == 1;
            if (Menus != null)
            {
                if (!AllowsClearAlarm)
                {
                    // The existence check runs now, but the removal is posted to the main thread
                    // because Menus drives the UI.
                    bool CheckExist = Menus.Any(z => z.CommandParam == "ClearLoggerAlarms");

                    if (CheckExist == true)
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            Menus.Remove(Menus.First(x => x.CommandParam == "ClearLoggerAlarms"));
                        });
                }
                if (AllowsClearAlarm)
                {
                    bool CheckExist = Menus.Any(z => z.CommandParam == "ClearLoggerAlarms");
                    if (CheckExist == false)
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            // Inserted at index 4, with enabled and clickable mirroring the
                            // current IsAlarmed. Insert throws if Menus holds fewer than four
                            // items when the posted action runs.
                            Menus.Insert(4, new ConnectedDeviceMenu { Icon = "\ue002", Text = AppResources.ClearLoggerAlarmsLabel, IsClickAllowed = IsAlarmed, IsEnabled = IsAlarmed, CommandParam = "ClearLoggerAlarms" });
                        });
                }
            }
        }
        // The group is added or updated before the known-device record is written. Wait holds the
        // calling thread until both have completed.
        Task.Run(async () =>
        {
            await _deviceGroupsService.AddOrUpdateGroupAsync(groupName);
            await _knownDevicesService.UpdateKnownDeviceAsync(new KnownDevice
            {
                SerialNumber = DeviceInfo!.Device!.Properties!.SerialNumber.Value,
                Name = !string.IsNullOrEmpty(Name) ? Name : DeviceInfo!.Device!.Properties!.SerialNumber.Value,
                GroupName = groupName,
                IsFavourites = (DeviceInfo as DeviceInfoViewModel)!.IsFavourite,
            });
        }).Wait();
    }

    private bool CompareDevice(KnownDevice device)
    {
        // Devices are matched by serial number alone.
        return (DeviceInfo as DeviceInfoViewModel)!.SerialNumber == device.SerialNumber;
    }

    /// <summary>
    /// Stores the raw value and converts it, together with the device, into the percentage string.
    /// USB-powered devices show a message instead of a number. Otherwise "##.00" gives two decimals
    /// with no leading zero, for example 3.456 becomes "3.46" and 0.5 becomes ".50".
    /// </summary>
    private void UpdateBatteryStatus(double batteryStat)
    {
        DBattery = batteryStat;
        BatteryPercentage = (string)batteryToImageConverter.Convert(DBattery, null, DeviceInfo.Device, CultureInfo.CurrentUICulture);
        if (DeviceInfo.Device.Properties.IsUSBPowered.Value)
        {
            Battery = AppResources.MessageUSBPowered;
            return;
        }
        Battery = String.Format("{0:##.00}", DBattery);
    }

    private async Task ShowLowBatteryWarningMessage()
    {
        // Model 8193 gets its own text. Other models get the replaceable or non-replaceable
        // battery text based on their model number.
        var message =
            DeviceInfo.Device.Properties.ModelNumber.Value == 8193
            ? AppResources.MessageLowBatteryWarningWiper
            : DeviceInfo.Device.Properties.ModelNumber.Value.IsBatteryReplaceable()
                ? AppResources.MessageLowBatteryWarning
                : AppResources.MessageLowBatteryForNonReplaceableBatteryWarning;

        await DialogService.ShowMessage(AppResources.TitleLowBattery, message,
        "", AppResources.ButtonOK, null, TextAlignment.Center, false);
    }

    /// <summary>
    /// This method maps the state machine to Start, Stop and Calibrate logger.
    /// </summary>
    private void UpdateStateMachineUI()
    {
        // Gateways have no logger state machine, so the menu is left alone.
        if (IsGateway) return;
        (ConnectedDevice as LorraVex.Devices.Device)!.SetLoggerStateMachineState();
        // LoggingState is read only after the state machine state has been recomputed from the
        // device.
        LoggingState = (ConnectedDevice as LorraVex.Devices.Device)!.LoggerLogginState;
        // Start and stop are enabled only when the current state allows one of the listed
        // triggers.
        StopLoggerIsEnabled = CanStateMachineBeTriggered();
        if (Menus != null)
        {
            var stopStartLoggerMenu = Menus.FirstOrDefault(x => x.CommandParam == "StartStopLogger");
            // For USB Phoenix loggers, the start/stop entry is added when the logger is not
            // logging, using an icon and label chosen from the state, and removed while it is
            // logging. For other models the existing entry just gets its enabled state updated.
            if (((IProperties)ConnectedDevice!.Properties).ModelNumber.Value.IsUSBPhoenixLogger())
            {
                if (!LoggingState.IsEqualsToAny(LoggerLoggingState.Logging, LoggerLoggingState.Logging))
                {
                    if (stopStartLoggerMenu == null)
                    {
                        var icon = AppUtilities.GetImageBasedOnLoggerStatus(LoggingState, ConnectedDevice!);
                        stopStartLoggerMenu = new ConnectedDeviceMenu { Icon = icon.iconFile, Text = icon.buttonText, CommandParam = "StartStopLogger", IsEnabled = StopLoggerIsEnabled }; ;
                        Menus.Add(stopStartLoggerMenu);
                    }
                }
                else
                {
                    if (stopStartLoggerMenu != null)
                        Menus.Remove(stopStartLoggerMenu);
                }
            }
            else
            {
                if (stopStartLoggerMenu != null)
                    stopStartLoggerMenu.IsEnabled = StopLoggerIsEnabled;
            }
        }

        // For models 2345 and 297, calibration is enabled only while the logger is stopped.
        if (((IProperties)ConnectedDevice!.Properties).ModelNumber.Value.IsEqualsToAny((short)2345, (short)297) && Menus != null)
        {
            if (Menus.Any(x => x.CommandParam == "CalibrateLogger"))
                Menus.First(x => x.CommandParam == "CalibrateLogger").IsEnabled = LoggingState == LoggerLoggingState.Stopped;
        }
    }

    private bool CanStateMachineBeTriggered()
    {
        // Each transition is a tuple whose first item is the trigger. The result is true when at
        // least one allowed transition uses RTC sync, stop, or start triggers.
        var currentValidStateTransitions = (ConnectedDevice as LorraVex.Devices.Device)!.GetValidTransitionsForCurrentState();
        return currentValidStateTransitions.Any() && currentValidStateTransitions.Exists(t => t.Item1 is Trigger.RTCSynchronized or Trigger.LoggerStopEv or Trigger.StoppedCollecting or Trigger.StoppedInRecord or Trigger.LoggerStartEv);
    }

    private void ProcessAlarms()
    {
        // A missing alarm property or a null array means there is no alarm.
        if (DeviceInfo.Device.Properties.Alarms == null || DeviceInfo.Device.Properties.Alarms.Value == null)
        {
            IsAlarmed = false;
            return;
        }

        var alarmState = DeviceInfo.Device.Properties.Alarms.Value;
        // Each array index is a channel, and the value 1 means alarmed. A sensor is marked only
        // when the model supports detailed alarm status and a sensor with that Ordinal exists. For
        // example, [0,1] marks the sensor with Ordinal 1, and IsAlarmed becomes true.
        for (var i = 0; i < alarmState.Length; i++)
        {
            if (alarmState[i] == 1 && DeviceInfo.Device.Properties.ModelNumber.Value.LoggerSupportsDetailedAlarmStatus() && SensorListData != null && SensorListData.Any(x => x.Ordinal == i))
            {
                SensorListData.First(x => x.Ordinal == i).IsAlarmed = true;
            }
        }
        // This method sets sensors' IsAlarmed but never clears it. The overall flag is true if any
        // channel equals 1.
        IsAlarmed = alarmState.Any(c => c == 1);
    }

    private async Task ReadOut(CancellationToken token)
    {
        ApplicationLogger._LogInfo(this, $"Readout Called: Is Data Corrupt: {IsDataCurrupt}, Is Header Corrupt: {IsHeaderCurrupt}", nameof(ReadOut));
        // Corrupt data stops the readout before isReadingOut is set, so no readout is marked as
        // running.
        if (IsDataCurrupt) return;

        isReadingOut = true;

        // A corrupt header needs the forced offload. A normal header uses the regular offload.
        // Both honour the token for cancellation.
        if (IsHeaderCurrupt)
        {
            await ((LorraVex.Devices.Device)ConnectedDevice).ForceOffloadDeviceMemory(token);
        }
        else
        {
            await ((LorraVex.Devices.Device)ConnectedDevice).OffloadDeviceMemory(token);
        }
    }

    private async Task ManageStoragePermissionMessages(AppPermissionStatus permissionStatus)
    {
        // When the platform says a rationale should be shown, the user is sent to the app's
        // permission settings. Otherwise the permission is requested in place, and readout
        // restarts if it is granted.
        if (await _permissionService.ShouldShowRationale(AppPermission.Storage))
        {
            await DialogService.ShowMessage(AppResources.TitleReadout, AppResources.MessageReadoutRationaleStoragePermissions,
                "", AppResources.ButtonOpenSettings, AppResources.ButtonNameCancel, result =>
                {
                    if (result)
                    {
                        _platformService.OpenPermissionsSettings();
                    }
                }, TextAlignment.Center);

        }
        else
        {
            await DialogService.ShowMessage(AppResources.TitleReadout, AppResources.MessageReadoutGrantStoragePermissions,
                "", AppResources.ButtonTextGrantPermission, AppResources.ButtonNameCancel, async result =>
                {
                    if (result)
                    {
                        var isStorageGranted = await _permissionService.RequestPermissionAsync(AppPermission.Storage);
                        if (isStorageGranted)
                        {
                            await ReadoutTappedAsync();
                        }
                    }
                }, TextAlignment.Center);
        }
    }
}
