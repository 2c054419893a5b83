/*
 * Sets up the connected-device detail screen, tears it down when the connection closes, and routes
 * action-menu taps to their handlers. SetupDetailScreen resets per-connection flags, records the
 * device in the shared session, subscribes to messenger events and fills header, battery, shuttle,
 * gateway and version state from the device's cached properties. CloseConnection undoes this in
 * reverse: it removes the same subscriptions, disconnects the device, navigates back to root,
 * clears the session device and resets the same flags. Between the two, SensorStatusUpdated
 * rebuilds the action menu, and MenuClicked maps each menu item's command string to one action.
 */
using System.Text;
using NordeTor.UI.Converters;
using NordeTor.UI.Constants;
using NordeTor.UI.Converters.DeviceStatusConverters;
using NordeTor.UI.Models;
using LorraVex;
using LorraVex.Utilities;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Helpers;
using LorraVex.Devices.Connection;
using LorraVex.Devices;
using LorraVex.Devices.States;
using LorraVex.Devices.Readout;
using CommunityToolkit.Maui.Core.Primitives;
using CommunityToolkit.Maui.Core.Extensions;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Services.USBLoggerService;
using LorraVex.Devices.Properties;
using LorraVex.Firmware;
using Microsoft.Maui.ApplicationModel;
using LorraVex.Devices.Configuration;
using NordeTor.UI.Resources;
using LorraVex.Services;
using NordeTor.UI.Services;
using NordeTor.UI.Models.Database;
using LorraVex.Sensors;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.ViewModels.Settings;
using NordeTor.BL.Messages;
using NordeTor.UI.ViewModels.HoboFileViewer;
using Sentry;
using NordeTor.BL.Models;
using LorraVex.HOBO;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels
{
    public partial class DeviceDetailsViewModel : BaseFileExportViewModel
    {

        /// <summary>
        /// Runs as async void, so callers cannot await it or observe its exceptions. Every step
        /// after the Validate await runs only once the profile lookup finishes.
        /// </summary>
        public async void SetupDetailScreen(IDeviceInfo deviceInfo)
        {
            // These resets mirror the flags that CloseConnection clears, so no warning or sensor
            // state from an earlier device shows on this screen.
            _isFWUpdateOffered = false;
            _isLowBatteryWarningMessageDisplayed = false;
            IsLowBattery = false;
            _isLoggerStateFixed = false;
            SensorListData?.Clear();
            PhysicalSensors = null;
            IsExternalSensorConnected = false;
            // The serial number and the session device are published first, because later steps
            // and the message handlers read the connected device from the session.
            NorsaFen.Current.ConnectedDeviceSerialNumber = deviceInfo.Device.Properties.SerialNumber.Value;
            GalraLio.Session.ConnectedDevice = deviceInfo;
            var device = DeviceInfo.Device;
            if (device["MaintainVisualAlarm"] != null)
            {
                // This is true only when clearing is allowed and the MaintainVisualAlarm byte
                // equals 1. A null IsClearingAlarmAllowed counts as false. For example, allowed =
                // true with a byte of 0 gives false.
                AllowsClearAlarm = ((device.Properties.IsClearingAlarmAllowed?.Value ?? false) && (device["MaintainVisualAlarm"] as IDeviceProperty<byte>).Value == 1);
            }

            // Copy Static Sensor data
            if (deviceInfo is DeviceInfoViewModel deviceInfoViewModel && deviceInfoViewModel.SensorListData?.Any() == true)
            {
                // The incoming view model's list is used only when it has entries. Otherwise the
                // list stays cleared from above.
                SensorListData = deviceInfoViewModel.SensorListData;
            }

            // Open dialogs and popups are closed before the configuration view model leaves
            // file-view mode and is bound to the live device.
            BaseViewModel.NavigationService.HideDialog();
            BaseViewModel.NavigationService.PopAllPopup();
            ConfigurationViewModel.IsHoboFileViewMode = false;
            ConfigurationViewModel.SetupDevice(deviceInfo.Device);

            // Each subscription here has a matching Unsubscribe in CloseConnection. A handler
            // added to one list must be added to the other, or it keeps receiving messages after
            // disconnect.
            NorsaFen.Current.Subscribe<DeviceConnectionStateChangedMessege>(DeviceConnectionStateChanged_Handler);
            NorsaFen.Current.Subscribe<HeaderStateMessage>(HeaderStateChanged_Handler);
            NorsaFen.Current.Subscribe<OffloadResultMessage>(OffloadResultChanged_Handler);
            NorsaFen.Current.Subscribe<FirmwareUpdateStatusMessage>(FirmwareUpdateStatus_Handler);
            NorsaFen.Current.Subscribe<ConfigurationProgressStatus>(ConfigurationCompleted_Handler);
            NorsaFen.Current.Subscribe<LoggerStateChangedMessage>(LoggingStateMachineStateChanged);
            NorsaFen.Current.Subscribe<SensorStatusUpdateMessage>(SensorStatusUpdated);
            NorsaFen.Current.Subscribe<LoggerStateMachineInitialisedMessage>(LoggerStateMachineInitializedStateChanged);
            NorsaFen.Current.Subscribe<ExportStatusMessage>(ExportStatus_Handler);
            NorsaFen.Current.Subscribe<LorraVex.Devices.Calibration.Conductivity.ConductivityCalibrationMessage>(ConductivityCalibration_Handler);

            // The header, battery and shuttle values below come from properties already cached on
            // the device. Nothing is fetched from the logger at this point.
            UpdatePreferencesMyDevices();

            // Cached Status Info before fetching logger information.
            UpdateHeaderAndDataState(device.Properties.HeaderState.Value);
            // IsShuttle must be set before the battery update, because it picks BatteryPercentage
            // for shuttles and Battery for every other device type.
            IsShuttle = device.Properties.DeviceType.Value == DeviceType.Shuttle;

            // Cached Status Info before fetching logger information.
            UpdateBatteryStatus(IsShuttle ? device.Properties.BatteryPercentage.Value : device.Properties.Battery.Value);
            Status = string.Empty;
            if (IsShuttle)
            {
                // A delta of int.MinValue is shown as 0 rather than as a large negative number.
                ShuttleClockDelta = device.Properties.ShuttleClockDelta.Value == int.MinValue ? 0 : device.Properties.ShuttleClockDelta.Value;
                ShuttleMaxBanks = device.Properties.NumberOfBanks.Value;
                ShuttleWrittenBanks = device.Properties.BanksWritten.Value;
                // The memory figure is derived from the written and maximum bank counts set on the
                // two lines above.
                DMemory = GetAvailableMemoryPercentage(ShuttleWrittenBanks, ShuttleMaxBanks);
                ShuttleLastLaunchDate = device.Properties.StartTime.Value.ToLocalTime();
                // StartTimeTZ is the string that GetDataFromShuttleInfoTag writes as the formatted
                // launch time plus a zone abbreviation.
                LastLaunched = $"{AppResources.LastInitialized} : {device.Properties["StartTimeTZ"]}";
            }
            else
            {
                // Non-shuttle devices always show a zero clock delta.
                ShuttleClockDelta = 0;
            }
            // Sets the device's SendLocation property from the stored profile before any later
            // step relies on it.
            await Validate(device);

            IsGateway = device.Properties.IsGateway.Value;
            IsWiperObstructed = false;
            IsUSBControlled = device.Properties.IsUSBControlled.Value;
            IsRxStation = device.Properties.DeviceType.Value == DeviceType.RX;
            IsNewVersionAvailable = device.IsNewVersionAvailable;
            IsInRecoveryMode = deviceInfo.IsInRecoveryMode;
            NRssi = device.Properties.Rssi.Value;
            // Gateways and devices in recovery mode skip this block, so their deployment date and
            // number are not assigned here.
            if (!IsGateway && !IsInRecoveryMode)
            {
                DeploymentDate = device.Properties.StartTimeWithTimeZoneConsidered?.Value ?? "";
                DeploymentNumber = device.Properties.LaunchCount?.Value.ToString() ?? "";
            }
            DeveloperToolsViewModel.ConnectedDevice = device;
            // The status stays null when the cloud manager, HOBOlink or its account is absent, or
            // when the account is not a HOBOlinkAccount. The gateway warning is raised only when a
            // status exists.
            string migrationStatus = NorsaFen.Current.CloudManager?.HOBOlink?.Account is not HOBOlinkAccount account ? null : account.UserMigrationStatus;
            if (IsGateway && migrationStatus != null)
            {
                ShouldDisplayGatewayMigrationWarning = true;
            }

            // The notification is raised by hand after the flags above change, so bindings re-read
            // ShowDeployment. The action menu is then built from the same final state.
            OnPropertyChanged(nameof(ShowDeployment));
            ConstructActionMenus();
            (DeviceInfo as DeviceInfoViewModel).DeviceStatus = DeviceInfo.DeviceStatus;

            // A device in recovery mode gets only the recovery dialog. Its Version is blanked and
            // Status shows the recovery title instead of the header checks.
            if (!DeviceInfo.IsInRecoveryMode)
            {
                // A new header takes precedence. The corrupt-header prompt appears only when the
                // header is corrupt and the data is not. Answering yes starts a readout.
                if (device.Properties.HeaderState.Value == HeaderState.NewHeader)
                {
                    BaseViewModel.DialogService.ShowMessage(AppResources.TitleNewLoggerDetected, AppResources.MessageNewLoggerDetected, "", AppResources.ButtonOK);
                }
                else if (IsHeaderCurrupt && !IsDataCurrupt)
                {
                    BaseViewModel.DialogService.ShowMessage(AppResources.TitleCorruptHeaderDetected, AppResources.ErrorCorruptHeaderDetected
                            , "", AppResources.TitleReadout, AppResources.ButtonNo
                            , async (result) => { if (result) await ReadoutTapped(); });
                }

                Version = device.FormattedRevision();
                IsLocked = device.Properties.IsPasswordLocked.Value;
            }
            else
            {
                BaseViewModel.DialogService.ShowMessage(AppResources.TitleRecoveryIsRequired, AppResources.MessageRecoveryIsRequired, "", AppResources.ButtonOK);
                Version = "";
                Status = AppResources.TitleRecoveryIsRequired;
            }

            // For gateways this overrides any Version set above with "--". Status comes from the
            // device status, except for the one model-number case below.
            if (!device.Properties.IsGateway.Value)
                ConfigurationViewModel.SelectedTimeZone = TimeZoneInfo.Local.Id;
            else
            {
                Version = "--";
                // For this model number, a status of RunningDisabled or MFGRunningDisabled is
                // shown as the FTD2xxNotInstalled text instead.
                if (device.Properties.ModelNumber.Value == 8193
                    && device.Status.IsEqualsToAny(new[] { DeviceStatus.RunningDisabled, DeviceStatus.MFGRunningDisabled }))
                {
                    Status = DeviceStatusToDisplayValueConverter.Convert(DeviceStatus.FTD2xxNotInstalled);
                }
                else
                {
                    Status = DeviceStatusToDisplayValueConverter.Convert(device.Status);
                }
                GatewaySummary = AppResources.LabelLoggersInRange + (DeviceInfo as DeviceInfoViewModel).LoggersInRange;
            }

           
            // TimeSpan.FromHours(6).TotalSeconds is 21600, so with the preference set the idle
            // limit becomes 21600 seconds instead of the connected timeout constant.
            if (Preferences.ShouldDisableShortInactivityTimer)
            {
                _applicationIdleObserverService.ChangeMaxIdleTime((int)TimeSpan.FromHours(6).TotalSeconds);
            }
            else
            {
                _applicationIdleObserverService.ChangeMaxIdleTime(AppConstants.ConnectedTimoutTimeInSeconds);
            }
            // The observer started here is stopped first in CloseConnection, even when that call
            // returns early.
            _applicationIdleObserverService.Start();

            ApplicationLogger._LogInfo(this, $"Header State: {device.Properties.HeaderState?.Value}", nameof(SetupDetailScreen));
            ApplicationLogger._LogInfo(this, $"Is Just Powered : {device.Properties.IsJustPowered?.Value}", nameof(SetupDetailScreen));
            ApplicationLogger._LogInfo(this, $"Is Not Readout : {device.Properties.IsNotReadOut?.Value}", nameof(SetupDetailScreen));
            // Real-time property subscriptions come last and are removed in CloseConnection before
            // the device disconnects.
            SubscribeRealTimeDeviceProperties();
        }

        /// <summary>
        /// Loads all profile records and takes the first whose model number matches. SendLocation
        /// becomes that profile's CaptureLocationData, or false when no profile matches. If the
        /// lookup throws, the error is logged and SendLocation keeps whatever value it had.
        /// </summary>
        private async Task Validate(IDevice device)
        {
            try
            {
                var profileInfo = (await _profileInfoRepository.GetAllRecords()).FirstOrDefault(x => x.ModelNumber == device.Properties.ModelNumber.Value);

                if (profileInfo != null)
                    device.Properties.SetValue("SendLocation", profileInfo.CaptureLocationData);
                else
                    device.Properties.SetValue("SendLocation", false);
            }
            catch (Exception ex) { ApplicationLogger._LogError(_logger, "DeviceDetailsViewModel.Validate", ex.Message, nameof(Validate)); }
        }


        /// <summary>
        /// The raw bytes come from the session's connected device, while the time zone id comes
        /// from the device parameter, so the session device must already be set. The launch time is
        /// read as an Int32 at offset 4 and the launch count as a UInt16 at offset 2. The results
        /// are stored as the StartTimeTZ string and the LaunchCount property.
        /// </summary>
        private void GetDataFromShuttleInfoTag(IDevice device)
        {
            byte[] rawInfoTagData = GalraLio.Session.ConnectedDevice.Device.Properties.ShuttleInfo?.Value;
            int shuttleLaunchTime = UtilityMethods.ConvertBytesToInt32(rawInfoTagData, 4);
            DateTime launchTStartimeime = UtilityMethods.ConvertHWSTimeToCalendar(shuttleLaunchTime, device.Properties.StartTimezoneId.Value);
            int launchCount = (int)UtilityMethods.ConvertBytesToUInt16(GalraLio.Session.ConnectedDevice.Device.Properties.ShuttleInfo?.Value, 2);
            var timeZone = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneAbbrivationById(device.Properties.StartTimezoneId.Value, launchTStartimeime);
            // The stored text has the form MM/dd/yyyy HH:mm:ss followed by a space and the zone
            // abbreviation. This is the form SetupDetailScreen shows for shuttles.
            device.Properties.SetValue("StartTimeTZ", launchTStartimeime.ToString("MM/dd/yyyy HH:mm:ss") + " " + timeZone);
            device.Properties.SetValue("LaunchCount", launchCount);
        }

        /// <summary>
        /// Builds the dissolved-oxygen sensor cap text shown in SensorCapStatus. At most one cap
        /// problem is reported, checked in the order missing, uninitialized, expired.
        /// ConnectedDevice is cast to Device, which throws InvalidCastException if it is another
        /// type.
        /// </summary>
        private async Task ReadU26StatusAsync()
        {
            StringBuilder sensorCapSection = new StringBuilder();
            U26SensorCapService u26Service = NorsaFen.Current.GetInstance<U26SensorCapService>();
            if (await u26Service.ReadStatusBitFromLoggerAsync((LorraVex.Devices.Device)ConnectedDevice))
            {
                if (u26Service.IsCapMissing)
                {
                    sensorCapSection.AppendLine(AppResources.DOSensorCapMissingMessage);
                }
                else if (u26Service.IsCapUninitialized)
                {
                    sensorCapSection.AppendLine(AppResources.DOSensorCapUninitializedMessage);
                }
                else if (u26Service.IsCapExpired)
                {
                    sensorCapSection.AppendLine(AppResources.DOSensorCapExpiredMessage);
                }
            }
            // The name aside, this is true when no cap problem line was added, which includes the
            // case where the status bit read failed. Only then are the cap dates requested.
            bool isCapDatesRead = string.IsNullOrWhiteSpace(sensorCapSection.ToString());
            if (isCapDatesRead)
            {
                isCapDatesRead = await u26Service.ReadSensorCapDatesAsync((LorraVex.Devices.Device)ConnectedDevice);
            }
            // Three date lines are added only when the date read succeeds. If it fails with no
            // problem found, SensorCapStatus ends up empty.
            if (isCapDatesRead)
            {
                sensorCapSection.AppendLine($"{AppResources.DOCapExpiresMessage} {u26Service.CapExpirationDate}");
                sensorCapSection.AppendLine($"{AppResources.DOCapInitializedMessage} {u26Service.CapStartDate}");
                sensorCapSection.AppendLine($"{AppResources.DOCapManufacturedMessage} {u26Service.CapManufacturedDate}");
            }
            // Trim drops the trailing newline that AppendLine leaves after the last line.
            SensorCapStatus = sensorCapSection.ToString().Trim();
        }

        /// <summary>
        /// UI-bound state is reset through the main thread, while the teardown runs on a
        /// thread-pool task. The returned task yields false when nothing is connected or a close is
        /// already running. Otherwise it yields the result of the disconnect call.
        /// </summary>
        public Task<bool> CloseConnection()
        {
            ApplicationLogger._LogInfo(this, "Close Connection Called", nameof(CloseConnection));
            MainThread.BeginInvokeOnMainThread(() =>
            {
                IsAlarmed = false;
                SensorListData?.Clear();

            });
            return Task.Run(async () =>
            {
                ApplicationLogger._LogInfo(this, "Close Connection Executing On Different Thhread", nameof(CloseConnection));

                // The idle observer is stopped before the guard check, so it stops even when this
                // call returns false.
                _applicationIdleObserverService.Stop();
                if (DeviceInfo == null || _isClosing)
                {
                    return false;
                }
                // This guard is set before the first await, so a repeated close request made
                // during the disconnect dialog or navigation falls into the early return above. It
                // is cleared again after navigation back to root has finished, or when the
                // teardown throws.
                _isClosing = true;
                try
                {

                // The disconnecting dialog reads the serial number from the session device, which
                // is cleared only after navigation completes further down.
                await BaseViewModel.DialogService.ShowInderminate("", AppResources.MessageDisconnecting + GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value);

                // Handlers are removed before the disconnect call, so messages published during
                // the disconnect no longer reach this view model.
                NorsaFen.Current.Unsubscribe<LoggerStateChangedMessage>(LoggingStateMachineStateChanged);
                NorsaFen.Current.Unsubscribe<DeviceConnectionStateChangedMessege>(DeviceConnectionStateChanged_Handler);
                NorsaFen.Current.Unsubscribe<HeaderStateMessage>(HeaderStateChanged_Handler);
                NorsaFen.Current.Unsubscribe<OffloadResultMessage>(OffloadResultChanged_Handler);
                NorsaFen.Current.Unsubscribe<FirmwareUpdateStatusMessage>(FirmwareUpdateStatus_Handler);
                NorsaFen.Current.Unsubscribe<SensorStatusUpdateMessage>(SensorStatusUpdated);
                NorsaFen.Current.Unsubscribe<LoggerStateMachineInitialisedMessage>(LoggerStateMachineInitializedStateChanged);
                NorsaFen.Current.Unsubscribe<ConfigurationProgressStatus>(ConfigurationCompleted_Handler);
                NorsaFen.Current.Unsubscribe<ExportStatusMessage>(ExportStatus_Handler);
                NorsaFen.Current.Unsubscribe<LorraVex.Devices.Calibration.Conductivity.ConductivityCalibrationMessage>(ConductivityCalibration_Handler);
                GalraLio.AppMessenger.Unsubscribe<DeviceConfigurationValuesUpdatedMessage>();
                UnSubscribeRealTimeDeviceProperties();

                // The disconnect result is kept and returned only after navigation and the flag
                // resets have run.
                bool result = await _deviceService.Disconnect(DeviceInfo.Device);

                // Any running sensor firmware write is cancelled through its token after the
                // disconnect.
                _sensorFwWriteOperationCancellationTokenSouece?.Cancel();

                // Dialog, modal page and navigation stack are cleared in that order before the
                // session device is set to null.
                await BaseViewModel.NavigationService.HideDialog();
                await BaseViewModel.NavigationService.RemoveModalPageAsync();
                await BaseViewModel.NavigationService.PopToRoot();
                GalraLio.Session.ConnectedDevice = null;
                _isClosing = false;
                // If any awaited step above throws, the finally block still clears _isClosing, but
                // these resets are skipped and the exception faults the returned task.
                _isLowBatteryWarningMessageDisplayed = false;
                IsLowBattery = false;
                isReadingOut = false;
                _isCalibrationMessageShown = false;
                _isLoggerStateFixed = false;
                ShouldShowSensorStatus = false;
                IsExternalSensorConnected = false;
                IsWiperObstructed = false;
                // Other listeners are told the connection closed only after every reset is done.
                GalraLio.AppMessenger.Publish(new ClosingDeviceConnectionMessage(false));
                ApplicationLogger._LogInfo(this, "Close Connection Completed", nameof(CloseConnection));
                return result;
                }
                finally
                {
                    _isClosing = false;
                }

            });

        }

        /// <summary>
        /// Records the event under the "Connected" category with the device's analytics properties,
        /// so it needs DeviceInfo to be non-null.
        /// </summary>
        private void SetMixpanelEvent(string eventName)
        {
            BaseViewModel.RecordMixpanelEvent(eventName, "Connected", BaseViewModel.GetDeviceAnalyticsProperties(DeviceInfo.Device));
        }

        /// <summary>
        /// A sensor plugged in or removed changes which calibrations the logger offers, so the
        /// action menu is rebuilt. Messages that report no change are ignored. Every message says
        /// whether a sensor is on the logger's M-Bus, which an MX801 needs to be configured.
        /// </summary>
        private void SensorStatusUpdated(SensorStatusUpdateMessage obj)
        {
            // This runs for every message before the early return, so the flag stays current even
            // when the action menu is left alone. A null device gives false.
            IsExternalSensorConnected = DeviceInfo?.Device?.Properties.SensorPorts.Any(sp => sp.Value.PortType == SensorPortType.MBUS) == true;
            if (!obj.IsSensorStatusChanged)
            {
                return;
            }

            // The rebuild is posted to the main thread, because this handler may be called from
            // another thread.
            MainThread.BeginInvokeOnMainThread(ConstructActionMenus);
        }


        /// <summary>
        /// _isMenuTapped drops any tap that arrives while an earlier action is still being awaited.
        /// An empty or whitespace command returns before the flag is set. An unknown command
        /// matches no case and does nothing.
        /// </summary>
        private async Task MenuClicked(ConnectedDeviceMenu connectedDeviceMenu)
        {

            string param = connectedDeviceMenu.CommandParam;
            if (!_isMenuTapped)
            {
                if (string.IsNullOrWhiteSpace(param))
                    return;
                _isMenuTapped = true;
                try
                {
                ApplicationLogger._LogInfo(this, $"{param} Tapped", nameof(MenuClicked));
                switch (param)
                {
                    case "RXDownload":
                        await CustomRXDownload();
                        break;
                    case "Configure":
                        {
                            // When the password check returns true, the configure flow stops and
                            // no analytics event is recorded.
                            if (await IsConfigPasswordRequired())
                                break;
                            ApplicationLogger._LogInfo(this, $"CONFIGURE LOGGER started", nameof(MenuClicked));
                            SetMixpanelEvent("HC_Configure_Logger");
                            await ConfigureAndStartTappedAsync();
                            break;
                        }
                    case "LiveData":
                        SetMixpanelEvent("HC_Live_Data");
                        await BaseViewModel.NavigationService.NavigateToAsync<LiveDataViewModel>(DisplayType.Page);
                        break;
                    case "AddToFav":
                        FavouriteTapped();
                        break;
                    case "StartStopLogger":
                        await StopLoggerTappedAsync();
                        break;
                    case "CalibrateLogger":
                        SetMixpanelEvent("HC_Calibrate_Logger");
                        await CalibrateTappedAsync();
                        break;
                    case "Readout":
                        SetMixpanelEvent("HC_Download_Data");
                        await ReadoutTappedAsync();
                        break;
                    case "FirmwareUpdate":
                        SetMixpanelEvent("HC_Firmware_Update");
                        await FirmwareTappedAsync();
                        break;
                    case "LockUnlockLogger":
                        await LockTapped();
                        break;
                    // Beep and illuminate share one path and record the same illuminate event.
                    case "BeepLogger":
                    case "IlluminateLogger":
                        SetMixpanelEvent("HC_Illuminate_Logger");
                        PageCommandTapped();
                        break;
                    case "RecoverLogger":
                        SetMixpanelEvent("HC_Recover_Logger");
                        await RecoverLoggerTappedAsync();
                        break;
                    case "ClearLoggerAlarms":
                        SetMixpanelEvent("HC_Clear_Alarm");
                        await ClearAlramsAsync();
                        break;
                    case "ClearAudibleAlarm":
                        SetMixpanelEvent("HC_Clear_Audible_Alarm");
                        await AlarmTapped();
                        break;

                    case "MBUSConductivityCalibration":
                        // Calibration items add a calibrationType entry to the analytics
                        // properties, then open the calibration screen for that type.
                        BaseViewModel.RecordMixpanelEvent("HC_MBUS_Conductivity_Calibration", "Connected", BaseViewModel.GetDeviceAnalyticsProperties(DeviceInfo.Device, ("calibrationType", LorraVex.Devices.Calibration.CalibrationType.ConductivityCalibration.ToString())));
                        await NavigateToCalibrationScreen(LorraVex.Devices.Calibration.CalibrationType.ConductivityCalibration);
                        break;
                    case "MBUSWaterLevelCalibration":
                        BaseViewModel.RecordMixpanelEvent("HC_MBUS_Waterlevel_Calibration", "Connected", BaseViewModel.GetDeviceAnalyticsProperties(DeviceInfo.Device, ("calibrationType", LorraVex.Devices.Calibration.CalibrationType.RefWaterLevelCalibration.ToString())));
                        await NavigateToCalibrationScreen(LorraVex.Devices.Calibration.CalibrationType.RefWaterLevelCalibration);
                        break;
                    case "DOPercentSaturationCalibration":
                        BaseViewModel.RecordMixpanelEvent("HC_DO_Percent_Saturation_Calibration", "Connected", BaseViewModel.GetDeviceAnalyticsProperties(DeviceInfo.Device, ("calibrationType", LorraVex.Devices.Calibration.CalibrationType.DOPercentSaturationCalibration.ToString())));
                        await NavigateToCalibrationScreen(LorraVex.Devices.Calibration.CalibrationType.DOPercentSaturationCalibration);
                        break;
                    case "PARUserFactorCalibration":
                        SetMixpanelEvent("HC_PAR_User_Factor_Calibration");
                        // These two items open named popups rather than a calibration screen.
                        await BaseViewModel.NavigationService.NavigateToAsync("PARUserCalibrationFactorPopup", DisplayType.Popup);
                        break;
                    case "VelravikCalibrationConstant":
                        SetMixpanelEvent("HC_Velravik_Calibration_Constant");
                        await BaseViewModel.NavigationService.NavigateToAsync("VelravikCalibrationConstantPopup", DisplayType.Popup);
                        break;
                    case "DOConcentrationCalibration":
                        BaseViewModel.RecordMixpanelEvent("HC_DO_Concentration_Calibration", "Connected", BaseViewModel.GetDeviceAnalyticsProperties(DeviceInfo.Device, ("calibrationType", LorraVex.Devices.Calibration.CalibrationType.DOConcentrationCalibration.ToString())));
                        await NavigateToCalibrationScreen(LorraVex.Devices.Calibration.CalibrationType.DOConcentrationCalibration);
                        break;
                    case "DevelopmentReadout":
                        // Developer-tool items run the command first and record the event after
                        // it, the reverse of most items above.
                        DeveloperToolsViewModel.ReadoutNavigationCommand.Execute(null);
                        SetMixpanelEvent("HC_Dev_Readout_Logger");
                        break;
                    case "StartCommandUtility":
                        DeveloperToolsViewModel.NavigateToCommandUtilityCommand.Execute(null);
                        SetMixpanelEvent("HC_Dev_Command_Utility_Start");
                        break;
                    case "ForcedFirmware":
                        ForceFWUpdateCommand.Execute(null);
                        SetMixpanelEvent("HC_Forced_Firmware_Update");
                        break;
                    case "WriteLogger":
                        DeveloperToolsViewModel.WriteBytesCommand.Execute(null);
                        SetMixpanelEvent("HC_Dev_Write_Logger");
                        break;
                    case "WriteCurruptHeader":
                        DeveloperToolsViewModel.CorruptHeaderCommand.Execute(null);
                        SetMixpanelEvent("HC_Dev_Write_Corrupt_Logger");
                        break;
                    case "WriteManfHeader":
                        DeveloperToolsViewModel.ManufacturerHeaderCommand.Execute(null);
                        SetMixpanelEvent("HC_Dev_Write_Manf_Header");
                        break;
                    case "DumpRawHeader":
                        DeveloperToolsViewModel.DumpRawHeaderCommand.Execute(null);
                        SetMixpanelEvent("HC_Dev_Dump_Raw_Header");
                        break;
                    case "EnumerateDevice":
                        DeveloperToolsViewModel.EnumerateDeviceCommand.Execute(null);
                        SetMixpanelEvent("HC_Dev_Enumerate_Device");
                        break;
                    case "ResetAttachedDevice":
                        DeveloperToolsViewModel.ResetAttachedDeviceCommand.Execute(null);
                        SetMixpanelEvent("HC_Dev_Reset_Attached_Device");
                        break;
                    case "Reset":
                        DeveloperToolsViewModel.ResetCommand.Execute(null);
                        SetMixpanelEvent("HC_Dev_Reset");
                        break;
                    case "StartLoggerWithDefaultProfile":
                        SetMixpanelEvent("HC_Start_With_Saved_Configuration");
                        // This differs from Configure: the analytics event is recorded before the
                        // password check. The check is told this is the saved-configuration path,
                        // so a correct password resumes it.
                        if (await IsConfigPasswordRequired(isDefaultProfileConfiguration: true))
                            break;
                        await ConfigureLoggerWithDefaultProfileAsync(false);
                        break;
                    case "MBUSResetUserCalibration":
                        SetMixpanelEvent("HC_Reset_Conductivity_Calibration");
                        await ExecuteResetUserCalibration();
                        break;
                    case "ResetPasswordProtectConfig":
                        // Both flags are set before the reset command runs, because they tell the
                        // following configuration flow not to go back and that the reset was
                        // requested.
                        IsGoBackOnDefaultConfigure = false;
                        IsResetPasswordProtectConfigTapped = true;
                        DeveloperToolsViewModel.ResetPasswordProtectConfigCommand.Execute(null);
                        SetMixpanelEvent("HC_Dev_Reset_Password_Protect_Config");
                        break;
                    // The shuttle items record no analytics event here.
                    case "shuttleStart":
                        await ExecuteShuttleStartAsync();
                        break;
                    case "shuttleSyncClock":
                        await ExecuteShuttleSyncClockAsync();
                        break;
                    case "shuttleDownloadFile":
                        await GoToShuttleDownloadFilesPage();
                        break;

                }
                }
                finally
                {
                    // The flag is cleared when the switch completes, whether or not an awaited
                    // action throws.
                    _isMenuTapped = false;
                }
            }
        }
    }
}
