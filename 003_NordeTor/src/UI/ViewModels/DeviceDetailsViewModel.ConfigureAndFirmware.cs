/*
 * Prepares and starts logger configuration, and runs firmware updates from a picked file. On the
 * configure path, LoggerConfigureChecks runs first; it stops on unsupported, sensorless or
 * uncalibrated devices and handles sensor cap state. ConfigureConfirmationPopupActionAsync then
 * asks before overwriting a logger that still holds data, and either navigates to the
 * configuration page or returns true to its caller. The shared flags _isDefaultConfigOnExpiry and
 * _isMsgAlreadyShown carry state between these steps: the first makes the flow return a result
 * instead of navigating, and the second keeps the data warning from being shown twice. On the
 * firmware path, the firmware type list feeds an option popup, a file is picked, the logger is
 * stopped and read out if needed, and the bytes go to the firmware manager, with the outcome
 * reported through _updateFirmwareUsingPickFileOption.
 */
using System.ComponentModel;
using System.Diagnostics.Contracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Models;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Constants;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.ViewModels.HoboFileViewer;
using NordeTor.UI.Views;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Connection;
using LorraVex.Firmware;
using LorraVex.Sensors;
using LorraVex.Services.USBLoggerService;
using LorraVex.Utilities;
using NordeTor.UI.Controls;
using NordeTor.UI.Enums;
using LorraVex.Devices.Properties;
using ApplicationLogger = NordeTor.BL.Helpers.ApplicationLogger;
using PubSub;
using Microsoft.Maui.Platform;
using NordeTor.UI.Services;
using NordeTor.BL.Services;
using System.IO.Compression;
using Syncfusion.Maui.ListView;
using CommunityToolkit.Maui.Core;
using System;
using System.Net.Http;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using NordeTor.UI.ViewModels.ConfigViewModels;
using LorraVex;
using static NordeTor.UI.Utilities.Bootstrapper;
using RXStationType = LorraVex.HoboTalk.RXStationType;
using LightInject;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels
{
    public partial class DeviceDetailsViewModel : BaseFileExportViewModel
    {
        /// <summary>
        /// Copies the profile's display, alarm, Bluetooth and soil settings into the device's
        /// properties. The model number decides which properties are written. A model not listed in
        /// the switch gets no writes at all. The StealthMode and AudibleAlarms lookups are cast
        /// with "as", so a device must expose them as IDeviceProperty&lt;bool&gt;; otherwise the
        /// assignment hits a null reference.
        /// </summary>
        private void FillProfileInfo(ProfileInfoModel profileInfoModel, IDevice device)
        {
            short modelNo = device.Properties.ModelNumber.Value;
            // A null nullable flag counts as false, so an unset profile value turns the matching
            // Bluetooth mode off rather than leaving it untouched.
            var isBluetoothAlwaysOn = profileInfoModel.IsBluetoothAlwaysOn.HasValue && profileInfoModel.IsBluetoothAlwaysOn.Value;
            var isWaterDetectBleOn = profileInfoModel.IsWaterDetectBleOn.HasValue && profileInfoModel.IsWaterDetectBleOn.Value;
            _logger.Debug($"Profile: IsShowLED/LCD:{profileInfoModel.IsShowLCD}, IsAudibleAlarm:{profileInfoModel.IsAudibleAlarmOn}, " +
                $"IsBluetoothAlwaysOn:{isBluetoothAlwaysOn}, WaterDetectBleOn:{isWaterDetectBleOn}");
            switch (modelNo)
            {
                case 9218:
                case 9219:
                    (device["StealthMode"] as IDeviceProperty<bool>).Value = profileInfoModel.IsShowLCD;
                    (device["AudibleAlarms"] as IDeviceProperty<bool>).Value = profileInfoModel.IsAudibleAlarmOn;
                    break;
                case 4356:
                case 4357:
                    (device["StealthMode"] as IDeviceProperty<bool>).Value = profileInfoModel.IsShowLCD;
                    (device["AudibleAlarms"] as IDeviceProperty<bool>).Value = profileInfoModel.IsAudibleAlarmOn;
                    // Unlike 9218/9219, these models also take the Bluetooth-always-on flag as
                    // PowerSaveBLEMode.
                    device.Properties.SetValue("PowerSaveBLEMode", isBluetoothAlwaysOn);
                    break;
                case 8705:
                case 8706:
                case 8961:
                case 8962:
                case 8963:
                case 8964:
                case 8965:
                case 8966:
                case 8967:
                case 8970:
                case 8971:
                case 9472:
                case 9476:
                    (device["StealthMode"] as IDeviceProperty<bool>).Value = profileInfoModel.IsShowLED;
                    device.Properties.SetValue("PowerSaveBLEMode", isBluetoothAlwaysOn);
                    break;
                case 2502:
                case 8707:
                case 8708:
                case 8709:
                    (device["StealthMode"] as IDeviceProperty<bool>).Value = profileInfoModel.IsShowLED;
                    // The two check-boxes map to PowerSavingMode as follows: neither gives 0,
                    // Bluetooth only gives 1, water detect only gives 2. When both are set, no
                    // branch matches and PowerSavingMode keeps its current value, while the two
                    // BLE mode flags below are still written as true.
                    if (!isBluetoothAlwaysOn && !isWaterDetectBleOn)
                    {
                        //None of the  check-boxes are selected
                        device.Properties.SetValue("PowerSavingMode", 0);
                    }
                    else if (isBluetoothAlwaysOn && !isWaterDetectBleOn)
                    {
                        //Bluetooth always on case
                        device.Properties.SetValue("PowerSavingMode", 1);
                    }
                    else if (!isBluetoothAlwaysOn && isWaterDetectBleOn)
                    {
                        //WaterDetectBleOn always on case
                        device.Properties.SetValue("PowerSavingMode", 2);
                    }
                    // Both BLE mode flags are written in every case of this group, independently
                    // of the PowerSavingMode mapping above.
                    device.Properties.SetValue("PowerSaveBLEMode", isBluetoothAlwaysOn);
                    device.Properties.SetValue("WaterDetectBLEMode", isWaterDetectBleOn);
                    break;
                case 8968:
                case 8969:
                case 8972:
                case 8973:
                case 8974:
                    //Write the soil type to device
                    _logger.Debug($"Profile: Soil Type:{profileInfoModel.SoilType}, " +
                        $"PercentFieldCapacityEnabled:{profileInfoModel.IsPercentFieldCapacityEnabled}, " +
                        $"{(profileInfoModel.FieldCapacityValue.HasValue ? $"Field Capacity:{(float)profileInfoModel.FieldCapacityValue.Value}" : "")}");
                    // The soil type is written before field capacity and the percent flag, so all
                    // three describe the same soil profile when sent.
                    device.Properties.SoilType.Value = profileInfoModel.SoilType;
                    // A missing field capacity leaves the device's existing value in place; the
                    // percent-enabled flag below is written regardless.
                    if (profileInfoModel.FieldCapacityValue.HasValue)
                    {
                        device.Properties.SetValue("FieldCapacity", (float)profileInfoModel.FieldCapacityValue.Value);
                    }
                    device.Properties.SetValue("PercentFieldCapacityEnabled", profileInfoModel.IsPercentFieldCapacityEnabled);
                    (device["StealthMode"] as IDeviceProperty<bool>).Value = profileInfoModel.IsShowLED;
                    device.Properties.SetValue("PowerSaveBLEMode", isBluetoothAlwaysOn);
                    break;
                // Model 9222 only gets the field capacity settings; stealth and Bluetooth modes
                // are not written for it.
                case 9222:
                    if (profileInfoModel.FieldCapacityValue.HasValue)
                    {
                        device.Properties.SetValue("FieldCapacity", (float)profileInfoModel.FieldCapacityValue.Value);
                    }
                    device.Properties.SetValue("PercentFieldCapacityEnabled", profileInfoModel.IsPercentFieldCapacityEnabled);
                    break;
            }
        }

        /// <summary>
        /// Decides whether configuration may continue for the connected device, showing any
        /// blocking or advisory dialog itself. A false result means the caller must stop. Some
        /// branches wait on a dialog callback through a TaskCompletionSource, so the result is
        /// known only after the user answers. Along the way it may reset _isDefaultConfigOnExpiry
        /// and set _isMsgAlreadyShown, and later steps read both.
        /// </summary>
        private async Task<bool> LoggerConfigureChecks()
        {
            if (GalraLio.Session.ConnectedDevice == null)
                return false;
            var connectedDevice = GalraLio.Session.ConnectedDevice.Device;
            // RX devices are accepted only as the FiveModePlus station type; any other RX station
            // ends the check with an error dialog.
            if (connectedDevice.Properties.DeviceType.Value == DeviceType.RX && connectedDevice.Properties.RXStationType.Value != RXStationType.FiveModePlus)
            {
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.RXUnsupportedModelMessage, "", ((x) =>
                {

                }), Microsoft.Maui.TextAlignment.Center, AppResources.ButtonOK);
                return false;
            }

            // Model 10241 cannot be configured without an external sensor attached.
            if (connectedDevice.Properties.ModelNumber.Value == 10241 && IsExternalSensorConnected == false)
            {
                await DialogService.ShowMessage(AppResources.NoSensorTitle, AppResources.NoSensorMessage, "", AppResources.ButtonNameOk, null, Microsoft.Maui.TextAlignment.Center, false);
                return false;
            }

            // An uncalibrated 9472 is blocked. The dialog offers calibration, but the check
            // returns false right away without waiting for the user's choice.
            if (connectedDevice.Properties.ModelNumber.Value == 9472 && !connectedDevice.Properties.IsCalibrated.Value)
            {
                await DialogService.ShowMessage(AppResources.TitleNoCalibration, AppResources.MessageCalibrationRequired, "", AppResources.ButtonOK, AppResources.ButtonNameCancel, async (result) =>
                {
                    if (result == true) await CalibrateTappedAsync();
                }, Microsoft.Maui.TextAlignment.Center);
                return false;
            }

            // Cleared on every pass that gets this far, so an earlier run's answer to the
            // old-calibration dialog does not suppress the data warning this time.
            _isMsgAlreadyShown = false;
            TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();
            // For model 2345 the sensor cap state is checked in order: missing, then expired, then
            // uninitialized. The first condition that holds decides the result.
            if (connectedDevice.Properties.ModelNumber.Value == 2345)
            {
                U26SensorCapService u26Service = NorsaFen.Current.GetInstance<U26SensorCapService>();
                string capMissingMessage = string.Empty;
                string capMissingConfigPopupMessage = string.Empty;

                if (u26Service.IsCapMissing)
                {
                    capMissingMessage = AppResources.DOSensorCapMissingMessage;
                    capMissingConfigPopupMessage = AppResources.DOSensorCapMissingConfigPopupMessage;
                }
                else if (u26Service.IsCapExpired)
                {
                    capMissingMessage = AppResources.DOSensorCapExpiredMessage;
                    capMissingConfigPopupMessage = AppResources.DOSensorCapExpiredConfigPopupMessage;
                }

                // A missing or expired cap only informs. Once OK is pressed the check completes
                // with true, so configuration continues and the uninitialized and calibration
                // checks below are skipped.
                if (!string.IsNullOrWhiteSpace(capMissingMessage))
                {
                    await DialogService.ShowMessage(capMissingMessage, capMissingConfigPopupMessage,
                        "", AppResources.ButtonNameOk,
                        () =>
                        {
                            taskCompletionSource.SetResult(true);
                        }, Microsoft.Maui.TextAlignment.Center, false);
                    return await taskCompletionSource.Task;
                }

                // Uninitialized cap: choosing initialize makes the result equal the initialization
                // outcome, with a failure dialog when it returns false; choosing No gives false.
                if (u26Service.IsCapUninitialized)
                {
                    capMissingMessage = AppResources.DOSensorCapUninitializedMessage;
                    capMissingConfigPopupMessage = AppResources.DOSensorCapUninitializedConfigPopupMessage;

                    await DialogService.ShowMessage(capMissingMessage, capMissingConfigPopupMessage,
                        "", AppResources.ButtonNameYesInitialize,
                        AppResources.ButtonNo,
                        async (result) =>
                        {
                            if (result)
                            {
                                var isInitialized = await u26Service.InitializeSensorCapAsync((Device)connectedDevice);
                                if (!isInitialized)
                                {
                                    await DialogService.ShowMessage(AppResources.SensorCapInitializationFailureTitle,
                                        AppResources.SensorCapInitializationFailureMessage, "",
                                        AppResources.ButtonNameOk, null, Microsoft.Maui.TextAlignment.Center, false);
                                }

                                taskCompletionSource.SetResult(isInitialized);
                            }
                            else
                            {
                                taskCompletionSource.SetResult(false);
                            }
                        }, Microsoft.Maui.TextAlignment.Center);
                    return await taskCompletionSource.Task;
                }                                                  
            }

            // Model 9472, and MBus loggers with at least one conductivity channel, are checked for
            // an outdated calibration. Every other device clears _isDefaultConfigOnExpiry in the
            // else branch.
            if (AppSession.Current.ConnectedDevice.Device.Properties.ModelNumber.Value == 9472 ||
                                    (UtilityMethods.IsMBusLogger((AppSession.Current.ConnectedDevice.Device)) &&
                                    AppSession.Current.ConnectedDevice.Device.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType == SensorType.Conductivity)))
            {
                string oldCalibrationMessage = null;
                bool isCalibrationOld;
                // A device without the IsCalibrationOld property is treated as having a current
                // calibration.
                isCalibrationOld = connectedDevice.Properties.IsCalibrationOld?.Value ?? false;
                oldCalibrationMessage = AppSession.Current.ConnectedDevice.Device.Properties.ModelNumber.Value == 9472 ?
                                            AppResources.MessageOldCalibration : AppResources.MessageOldConductivityCalibration;

                if (isCalibrationOld)
                {
                    // Calibrate runs calibration and then ends with false. Configure marks the
                    // data warning as handled and runs the confirmation flow immediately, passing
                    // its result back as this check's result.
                    await DialogService.ShowMessage(AppResources.TitleOldCalibration, oldCalibrationMessage, "", AppResources.ButtonCalibrate, AppResources.ButtonConfigure, async (result) =>
                {
                    {
                        if (result == true)
                        {
                            await CalibrateTappedAsync();
                            taskCompletionSource.SetResult(false);
                        }
                        else
                        {
                            _isMsgAlreadyShown = true;
                            taskCompletionSource.SetResult(await ConfigureConfirmationPopupActionAsync(true));
                        }
                    }
                }, Microsoft.Maui.TextAlignment.Center);
                    // A 9472 with a current calibration falls through to true without clearing
                    // _isDefaultConfigOnExpiry, unlike devices outside this group.
                    return await taskCompletionSource.Task;
                }
            }
            else
            {
                _isDefaultConfigOnExpiry = false;
            }
            return true;
        }

        /// <summary>
        /// Entry point for a manual configure. Clearing _isDefaultConfigOnExpiry first makes the
        /// confirmation flow navigate to the configuration page instead of returning true.
        /// </summary>
        private async Task ConfigureAndStartTappedAsync()
        {
            // Reset before each configure attempt so a series name warning from an earlier session
            // does not carry over.
            DynamicSensorConfig.SeriesNameWarning = 0;
            _isDefaultConfigOnExpiry = false;
            if (!await LoggerConfigureChecks())
                return;

            // If the old-calibration dialog already ran the confirmation flow, it is run again
            // without the "logger contains data" question, so the user is not asked twice.
            await ConfigureConfirmationPopupActionAsync(!_isMsgAlreadyShown);
            ApplicationLogger._LogInfo(this, "CONFIGURE LOGGER ended", "ConfigureAndStartTappedAsync");
        }

        /// <summary>
        /// Runs the configure checks with _isDefaultConfigOnExpiry set and returns whether
        /// configuring may proceed, asking for confirmation only when the logger still holds data.
        /// Every path that needs no question completes with true. The flag is cleared before
        /// returning, so later manual configures are unaffected.
        /// </summary>
        private async Task<bool> StartConfigureWithDefaultProfile()
        {
            _isDefaultConfigOnExpiry = true;

            if (!await LoggerConfigureChecks())
                return false;

            TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();
            // The nested checks mirror the condition in ConfigureConfirmationPopupActionAsync, but
            // without its model 8193 exclusion. Readout must be enabled, the device must not be
            // waiting on a push button or delayed start, it must be not read out or just powered,
            // and it must not be a gateway.
            if (IsReadOutEnabled == true)
            {
                if (DeviceInfo.Device.Properties.IsAwaitingPushButtonStart == null ||
                (!(DeviceInfo.Device.Properties.IsAwaitingPushButtonStart.Value == true)))
                {
                    if (DeviceInfo.Device.Properties.IsAwaitingDelayedStart == null ||
                        (!(DeviceInfo.Device.Properties.IsAwaitingDelayedStart.Value == true)))
                    {
                        if (DeviceInfo.Device.Properties.IsNotReadOut.Value == true || DeviceInfo.Device.Properties.IsJustPowered.Value == true)
                        {
                            if (!DeviceInfo.Device.Properties.IsGateway.Value)
                            {
                                // LoggerConfigureChecks clears _isDefaultConfigOnExpiry for
                                // devices outside the calibration group, so those always see the
                                // question. For a 9472 it stays set, and the question appears only
                                // if the old-calibration dialog did not already lead to it.
                                if (!_isDefaultConfigOnExpiry ||
                                    //when only calibration checkbox is selected and logger shows U30 calibrated message.
                                    (GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value == 9472 &&
                                     !_isMsgAlreadyShown))
                                {
                                    await DialogService.ShowMessage(AppResources.TitleConfigureQuestion,
                                    AppResources.MessageTheLoggerContains, "", AppResources.ButtonYes, AppResources.ButtonNo,
                                    ((bool choice) => {
                                        taskCompletionSource.SetResult(choice);

                                        // Declining also clears _isMenuTapped, as the confirmation
                                        // flow does on No.
                                        if (!choice)
                                            _isMenuTapped = choice;


                                    }), Microsoft.Maui.TextAlignment.Center);
                                }
                                else
                                {
                                    taskCompletionSource.SetResult(true);
                                }
                            }
                            else
                            {
                                taskCompletionSource.SetResult(true);
                            }

                        }
                        else
                        {
                            taskCompletionSource.SetResult(true);
                        }
                    }
                    else
                    {
                        taskCompletionSource.SetResult(true);
                    }
                }
                else
                {
                    taskCompletionSource.SetResult(true);
                }
            }
            else
            {
                taskCompletionSource.SetResult(true);
            }

            var confPopup = await taskCompletionSource.Task;
            // Cleared even on a true result, so only this method's own run sees default mode.
            _isDefaultConfigOnExpiry = false;
            return confPopup;
        }

        /// <summary>
        /// Asks whether to reconfigure a logger that still holds data, then either returns or
        /// navigates. In default mode (_isDefaultConfigOnExpiry set) it returns true once the user
        /// agrees or no question is needed. Otherwise it opens the configuration page and returns
        /// false, so a true result always means "caller applies the configuration". The parameter
        /// allows the question to be suppressed when it was already shown.
        /// </summary>
        private async Task<bool> ConfigureConfirmationPopupActionAsync(bool _isShowMsgLoggerContainsData)
        {
            bool isDefaultConfigureProceed = false;
            TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();

            if (IsReadOutEnabled == true &&
            (DeviceInfo.Device.Properties.IsAwaitingPushButtonStart == null ||
            (!(DeviceInfo.Device.Properties.IsAwaitingPushButtonStart.Value == true))) &&
            (DeviceInfo.Device.Properties.IsAwaitingDelayedStart == null ||
            (!(DeviceInfo.Device.Properties.IsAwaitingDelayedStart.Value == true))) &&
            (DeviceInfo.Device.Properties.IsNotReadOut.Value == true || DeviceInfo.Device.Properties.IsJustPowered.Value == true) &&
            GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value != 8193 &&
            !DeviceInfo.Device.Properties.IsGateway.Value &&
            _isShowMsgLoggerContainsData)
            {
                await DialogService.ShowMessage(AppResources.TitleConfigureQuestion, AppResources.MessageTheLoggerContains, "", AppResources.ButtonYes, AppResources.ButtonNo,
                async (bool choice) =>
                {
                    if (choice)
                    {
                        // Runs before any navigation or return, so the gateway-logger flag is
                        // settled before the configuration page or the caller reads the device.
                        SetIntitialValuesBeforeMovingInConfigurationMode();

                        if (_isDefaultConfigOnExpiry)
                        {
                            taskCompletionSource.SetResult(choice);
                        }
                        else
                        {
                            // MBus channels are locked before the configuration page opens.
                            await LockMBUSChannels();
                            // On iOS the navigation is started without awaiting it, so the
                            // completion source is set to false while the page may still be
                            // opening.
                            if (Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS)
                            {
                                NavigationService.NavigateToAsync<ConfigurationViewModel>(false, DisplayType.Page);
                            }
                            else
                            {
                                await NavigationService.NavigateToAsync<ConfigurationViewModel>(false, DisplayType.Page);
                            }
                            taskCompletionSource.SetResult(false);
                        }
                    }
                    else
                    {
                        // On No, nothing is configured and _isMenuTapped is cleared.
                        _isMenuTapped = choice;
                        taskCompletionSource.SetResult(false);
                    }


                }, Microsoft.Maui.TextAlignment.Center);
                isDefaultConfigureProceed = await taskCompletionSource.Task;
                return isDefaultConfigureProceed;
            }
            else{
                // Default mode without a question: the initial values are set, and the method
                // returns true with no navigation and no channel lock.
                if (_isDefaultConfigOnExpiry)
                {
                    SetIntitialValuesBeforeMovingInConfigurationMode();
                    return _isDefaultConfigOnExpiry;
                }
                SetIntitialValuesBeforeMovingInConfigurationMode();
                await LockMBUSChannels();
                await NavigationService.NavigateToAsync<ConfigurationViewModel>(false, DisplayType.Page);
                return isDefaultConfigureProceed;
            }
        }



        /// <summary>
        /// Locks the MBus channels through the device's sensor info operation. Non-MBus loggers,
        /// and devices without that operation, are left alone.
        /// </summary>
        private async Task LockMBUSChannels()
        {
            if (UtilityMethods.IsMBusLogger(ConnectedDevice) &&
                (ConnectedDevice as Device).SensorInfoOperation != null)
            {
                await (ConnectedDevice as Device).SensorInfoOperation.LockMBUSChannels();
            }
        }

        /// <summary>
        /// For non-gateway devices, turns off IsGatewayLogger on BLE-controlled devices when data
        /// will not be uploaded. That is the case when the user is not logged in, when the upload
        /// preference is off for a non-Nghl user, or when an Nghl user's device does not have
        /// upload enabled; a missing IsUploadDataEnabled counts as off. Devices without the
        /// IsGatewayLogger property are not changed.
        /// </summary>
        private void SetIntitialValuesBeforeMovingInConfigurationMode()
        {
            //cellular gateway is not used by Connect
            if (!IsGateway) {
                if (!Utilities.AppUtilities.IsLoggedInToHOBOLink() || (((!NorsaFen.IsNghlUser) && (!Utilities.Preferences.UploadData))
                    || (NorsaFen.IsNghlUser && DeviceInfo.Device.Properties.IsUploadDataEnabled?.Value != true)))
                {
                    if (IsBleControlled && DeviceInfo.Device.Properties.IsGatewayLogger != null)
                        DeviceInfo.Device.Properties.IsGatewayLogger.Value = false;
                }
            }
        }

        /// <summary>
        /// Replaces any open dialog with a progress indicator while the device fixes its logger
        /// state, then hides it. An exception from the fix leaves the indicator shown, because the
        /// final hide is skipped.
        /// </summary>
        private async Task FixMX2001LoggerState()
        {
            await HideDialog();
            await DialogService.ShowInderminate(string.Empty, AppResources.MessageFixingLoggerState, string.Empty, null,
                    Microsoft.Maui.TextAlignment.Center);
            await (DeviceInfo.Device as Device).FixMX2001LoggerState();
            await HideDialog();
        }

        /// <summary>
        /// Adds the four selectable firmware types to AvailableFirmware. OptionKey and Value hold
        /// the enum names, so SelectedFirmwareCommandHandler can parse the choice back into a
        /// FirmwareType. Only the display text differs for the radio types. The items are added on
        /// a thread-pool task, so the method returns before the list is filled.
        /// </summary>
        private void GenerateFWTypesOptions()
        {
            Task.Run(() =>
            {
                AvailableFirmware.Add(new OptionItem()
                {
                    IsCheckVisible = false,
                    Option = FirmwareType.ND.ToString(),
                    OptionKey = FirmwareType.ND.ToString(),
                    Value = FirmwareType.ND.ToString()
                });
                AvailableFirmware.Add(new OptionItem()
                {
                    IsCheckVisible = false,
                    Option = "Radio V1",
                    OptionKey = FirmwareType.RadioV1.ToString(),
                    Value = FirmwareType.RadioV1.ToString()
                });
                AvailableFirmware.Add(new OptionItem()
                {
                    IsCheckVisible = false,
                    Option = "Radio V2",
                    OptionKey = FirmwareType.RadioV2.ToString(),
                    Value = FirmwareType.RadioV2.ToString()
                });
                AvailableFirmware.Add(new OptionItem()
                {
                    IsCheckVisible = false,
                    Option = "Radio Secure",
                    OptionKey = FirmwareType.RadioSecure.ToString(),
                    Value = FirmwareType.RadioSecure.ToString()
                });
            });
        }

        /// <summary>
        /// Tracks the low-battery state only while a firmware update runs. Not charging and below
        /// threshold sets the flag. Charging clears it. Discharging above the threshold leaves it
        /// unchanged.
        /// </summary>
        private void OnBatteryInfoChanged(object sender, EventArgs e)
        {
            if (IsFirmwareUpdating)
            {
                if ((_deviceBatteryService.State != DeviceBatteryState.Charging) && (IsBatteryLevelBelowThreashold()))
                {
                    HasDeviceBatteryLowMessageShownOnDialogue = true;
                    return;
                }

                if (_deviceBatteryService.State == DeviceBatteryState.Charging)
                {
                    HasDeviceBatteryLowMessageShownOnDialogue = false;
                }
            }
        }

        /// <summary>
        /// Scales ChargeLevel by 100 before comparing, so a charge level of 0.15 becomes 15 and is
        /// checked against AppConstants.WeakMobileBatteryThreashold as a percentage.
        /// </summary>
        private bool IsBatteryLevelBelowThreashold()
        {
            var batteryLevel = _deviceBatteryService.ChargeLevel;
            batteryLevel *= 100;
            return batteryLevel < AppConstants.WeakMobileBatteryThreashold;
        }

        /// <summary>
        /// Shows the firmware type list in a searchable popup. The choice is delivered through
        /// SelectedFirmwareCommand, not as a return value of this method.
        /// </summary>
        private async Task PickFirmwareFile()
        {
            OptionPopupInfo optionPopupInfo = new OptionPopupInfo
            {
                Options = AvailableFirmware,
                PopupTitle = "Select Firmware",
                CallBackCommand = SelectedFirmwareCommand,
                HidePopupOnSave = true,
                HeightRequest = -1,
                IsSaveButtonVisible = true,
                IsCancelButtonVisible = true,
                IsSearchBarVisible = true,
                DelayInRenderingTheOptionsInMs = 500,
                UseCollectionView = true,
            };

            await NavigationService.NavigateToAsync<OptionSelectionPopupViewModel>(optionPopupInfo, DisplayType.Popup);
        }

        /// <summary>
        /// On Mac, an information message is shown first and the picker opens only after OK. The
        /// completion source turns that callback into the returned bytes. Other platforms open the
        /// picker directly.
        /// </summary>
        private async Task<byte[]> PickFile()
        {
            if (_platformInfo.CurrentPlatform == LorraVex.Platform.Platform.Mac)
            {
                TaskCompletionSource<byte[]> taskCompletion = new TaskCompletionSource<byte[]>();
                await DialogService.ShowMessage(AppResources.TitleInformation, AppResources.MessageFilePickerInfo, string.Empty,
                    AppResources.ButtonNameOk, async () =>
                    {
                        byte[] bytes = await OpenFilePickerAsync();
                        taskCompletion.SetResult(bytes);

                    }, Microsoft.Maui.TextAlignment.Center, false);
                return await taskCompletion.Task;
            }
            return await OpenFilePickerAsync();
        }

        /// <summary>
        /// Returns null when the user cancels the picker; otherwise it returns the whole file read
        /// through _fileService.
        /// </summary>
        private async Task<byte[]> OpenFilePickerAsync()
        {
            byte[]? fileData = null;
            FileResult? fileResult = await FilePicker.PickAsync(new PickOptions
            {
                PickerTitle = "Please select a firmware file", 
            });
            if (fileResult != null)
            {
                fileData = await _fileService.ReadFileAsync(fileResult.FullPath);
            }
            return fileData;
        }

        /// <summary>
        /// Runs a firmware update with the chosen type and a picked file, and always completes
        /// _updateFirmwareUsingPickFileOption: true after the firmware manager finishes, false on
        /// cancel, on a failed stop, or on any exception. TrySetResult keeps a second completion
        /// from throwing.
        /// </summary>
        private async Task SelectedFirmwareCommandHandler(IOptionItem selectedFirmware)
        {
            try
            {
                // Enum.Parse throws for a value that is not a FirmwareType name; the catch below
                // turns that into a false result.
                FirmwareType selectedFirmwareType = (FirmwareType)(Enum.Parse(typeof(FirmwareType), selectedFirmware.Value.ToString()));
                byte[]? fileData = await PickFile();
                // A cancelled pick ends the update without stopping the logger.
                if (fileData == null)
                {
                    _updateFirmwareUsingPickFileOption.TrySetResult(false);
                    return;
                }
                // A logger that is not sleeping must be stopped first. If the stop reports
                // failure, the update is abandoned with false before any readout.
                bool shouldReturn = ((DeviceInfo.Device as Device).LoggerLogginState != LoggerLoggingState.Sleep);
                if (shouldReturn)
                {
                    shouldReturn = !await StopLoggerBeforeFirmwareUpdate();
                }
                if (shouldReturn)
                {
                    _updateFirmwareUsingPickFileOption.TrySetResult(false);
                    return;
                }
                // Data is read out before flashing so it is collected before the firmware manager
                // runs.
                await ReadoutDataBeforeFirmwareUpdate();

                await DialogService.Hide();
                // The dialog ID is kept so the progress dialog can be referenced while
                // UpdateFirmWare runs.
                _firmwareUpdateProcessDialogueID = await DialogService.ShowInderminate(string.Empty, AppResources.MessageStartingFirmwareUpdate, string.Empty,
                    null, Microsoft.Maui.TextAlignment.Center);

                // Runs with CancellationToken.None, so the update cannot be cancelled from here
                // once started.
                await _firmwareManager.UpdateFirmWare(ConnectedDevice, fileData, selectedFirmwareType, CancellationToken.None);

                await DialogService.Hide();
                _updateFirmwareUsingPickFileOption.TrySetResult(true);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, ex.Message, "", "SelectedFirmwareCommandHandler");
                _updateFirmwareUsingPickFileOption.TrySetResult(false);
            }
        }
        /// <summary>
        /// Starts a forced firmware update once storage permission has been granted; without it the
        /// method returns silently. A sleeping logger updates at once. Any other state first needs
        /// the user to confirm, and Cancel does nothing. Exceptions are logged and not rethrown.
        /// </summary>
        private async Task ForceFWUpdateTapped()
        {
            try
            {
                bool permissionGranted = await _permissionService.CurrentPermissionStatus(AppPermission.Storage) == AppPermissionStatus.Granted;

                ApplicationLogger._LogInfo(this, $"ForceFWUpdateTapped => Permissions info received {permissionGranted}", "ForceFWUpdateTapped");
                if (!permissionGranted)
                    return;

                if ((DeviceInfo.Device as Device).LoggerLogginState == LoggerLoggingState.Sleep)
                {
                    await UpdateFirmware(true);
                }
                else
                {
                    await DialogService.ShowMessage(AppResources.TitleInformation, AppResources.MessageFirmwareProcessInfo,
                                            string.Empty, AppResources.ButtonNameProceed,
                                            AppResources.ButtonNameCancel, async (result) =>
                                            {

                                                if (result == true)
                                                {
                                                    await UpdateFirmware(true);
                                                }
                                            }, Microsoft.Maui.TextAlignment.Center);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, ex.Message, "", "ForceFWUpdateTapped");
            }
        }

        /// <summary>
        /// Opens the file picker popup and waits for its callback to supply the selected FileData.
        /// The callback is set on the container's FilePickerPopupViewModel instance before
        /// navigating, so the popup has it when it opens. The returned task completes only when
        /// that callback is invoked. A second invocation makes SetResult throw, and that is caught
        /// and logged instead of surfacing to the popup.
        /// </summary>
        private async Task<FileData> GetFileDataFromFilePiker()
        {
            TaskCompletionSource<FileData> taskCompletion = new TaskCompletionSource<FileData>();
            Action<FileData> copletitionCallback = new Action<FileData>((data) =>
            {
                try
                {
                    taskCompletion.SetResult(data);
                }
                catch (Exception ex)
                {
                    ApplicationLogger._LogError(this, "DeviceDetailsViewModel:ForceFWUpdateTappedSetResult failed", ex.ToString(), "GetFileDataFromFilePiker");
                }
            });

            Container.GetInstance<FilePickerPopupViewModel>().FileSelected = copletitionCallback;

            await NavigationService.NavigateToAsync<FilePickerPopupViewModel>(DisplayType.Popup);

            return await taskCompletion.Task;
        }
    }
}
