/*
 * Prepares the connected-device page. When the page appears, it loads deployment details, an
 * optional data-plan warning for the current organization, shuttle bank data and the phone's
 * coordinates. Separately, it builds the page's list of action menu entries. Each entry carries a
 * CommandParam string that identifies its action, and the calibration helpers and
 * SetClearAlarmsEnabled find entries by that string, so the strings must match across methods. The
 * coordinates fetched on appearing are cached in a field that UpdateDeviceLocation reuses, and
 * because ConstructActionMenus replaces Menus with a new collection, the helpers that edit Menus
 * only affect the list built most recently.
 */
using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices.Marshalling;
using System.Windows.Input;
using NordeTor.UI.Models.Database;
using Syncfusion.Maui.Gauges;

namespace NordeTor.UI.ViewModels;




public partial class DeviceDetailsViewModel : BaseFileExportViewModel
{
    /// <summary>
    /// Runs each time the page appears. The page flag and the sensor status are reset before the
    /// connected-device check, so they are reset even when no device is connected.
    /// </summary>
    public override async void OnAppearing()
    {
        base.OnAppearing();
        _onConnectedDevicePage = true;
        SensorCapStatus = string.Empty;
        if (GalraLio.Session.ConnectedDevice == null)
        {
            return;
        }

        var device = GalraLio.Session.ConnectedDevice.Device;

        // The warning is cleared before any lookup, so a warning from an earlier visit stays
        // hidden when this device is a gateway, is in recovery, has no organization or has no plan
        // info.
        DisplayDataPlanWarning = false;
        DataPlanWarningInfo = new DataPlanInfoModel();

        // Shuttle info tag data is read only for a USB logger that was launched from a shuttle;
        // both conditions must hold.
        if (UtilityMethods.IsUSBLogger(device.Properties.ModelNumber.Value) && UtilityMethods.IsLaunchedFromShuttle(device))
        {
            GetDataFromShuttleInfoTag(device);
        }

        // Gateways and devices in recovery mode skip this block, so DeploymentDate and
        // DeploymentNumber keep whatever values they already had.
        if (!device.Advertisement.IsGateway && !device.Advertisement.IsInRecoveryMode)
        {
            DeploymentDate = device.Properties.StartTimeWithTimeZoneConsidered?.Value ?? "";
            // If LaunchCount is null the whole chain is null and the text becomes empty; otherwise
            // the count is shown as digits, e.g. 3 gives "3".
            DeploymentNumber = device.Properties.LaunchCount?.Value.ToString() ?? "";

            if (LorraVex.NorsaFen.IsNghlUser)
            {
                // The organization is matched by name against the stored current organization. A
                // missing user, a missing list or no matching name all give null, and then no
                // data-plan request is made.
                var orgId = GalraLio.Session.CurrentNghlUser?.Organizations?.Find(x => x.Name == SecureStorageUtility.NghlCurrentOrg)?.ID;
                if (orgId.HasValue)
                {
 
                    var info = await _userOrganizationsService.GetDeviceDataPlan(device.Properties.SerialNumber.Value, orgId.Value);
                    if (info != null)
                    {
                        DataPlanWarningInfo = new DataPlanInfoModel();
                        // The plan end date arrives as a Unix timestamp; it becomes a
                        // DateTimeOffset and then its DateTime, which drops the offset.
                        var warning = AppUtilities.PrepareDataPlanWarningMessage(info.PlanEndDate.UnixTimeStampToDateTimeOffset().DateTime);
                        // The warning is applied only when its Value is non-empty, and the banner
                        // shows only when its Key is also non-empty; a warning with text but an
                        // empty Key replaces the info without showing it.
                        if (warning != null && !string.IsNullOrEmpty(warning.Value))
                        {
                            DisplayDataPlanWarning = !string.IsNullOrEmpty(warning.Key);
                            DataPlanWarningInfo = warning;
                        }
                    }
                }
            }
        }

        if (device.Properties.DeviceType.Value == DeviceType.Shuttle)
        {
            // The written banks and the formatted revision apply only to shuttles.
            var shuttleWrittenBanks = await device.GetShuttleWrittenBanks();
            ShuttleWrittenBanks = shuttleWrittenBanks;
            Version = DeviceInfo.Device.FormattedRevision();
        }
        // The coordinates are fetched last and cached for UpdateDeviceLocation, so every field
        // above is already set even if this call is slow or throws.
        coordinates = await LorraVex.NorsaFen.Current.GetInstance<ILocationService>().GetCoordinates();
    }

    /// <summary>
    /// Writes the phone's position into the device's location properties when capture is requested
    /// and coordinates exist; in every other case it writes the defaults. For example,
    /// captureLocationData false gives SendLocation false, latitude 0 and longitude 0. This method
    /// never sets SendLocation to true itself.
    /// </summary>
    private async Task UpdateDeviceLocation(IDevice device, bool captureLocationData)
    {
        try
        {
            if (captureLocationData)
            {
                // Fetches again when the fetch in OnAppearing gave null or has not finished yet; a
                // result here is cached for later calls.
                if (coordinates == null)
                {
                    coordinates = await LorraVex.NorsaFen.Current.GetInstance<ILocationService>().GetCoordinates();
                }

                if(coordinates != null)
                {
                    device.Properties.SetValue("LoggerLocationLatitude", coordinates.Latitude);
                    device.Properties.SetValue("LoggerLocationLongitude", coordinates.Longitude);
                }
                else
                {
                    SetDefaultValuesForLocation(device);
                }
            }
            else
            {
                SetDefaultValuesForLocation(device);
            }
        }
        catch (Exception)
        {
            SetDefaultValuesForLocation(device);
            throw;
        }

    }

    private void SetDefaultValuesForLocation(IDevice device)
    {
        // Location sending is switched off together with zeroing the coordinates, so the device
        // does not send the 0, 0 position.
        device.Properties.SetValue("SendLocation", false);
        // The 0d literals make the property receive a double, the same type as the coordinate
        // values written above.
        device.Properties.SetValue("LoggerLocationLatitude", 0d);
        device.Properties.SetValue("LoggerLocationLongitude", 0d);
    }


    /// <summary>
    /// Rebuilds Menus from scratch. Entries appear in the order they are added, and the device type
    /// picks one of three branches: shuttle, model 8193, or all other devices. The last branch
    /// splits again into gateway or RX station, recovery mode, and regular logger. Developer
    /// options are appended at the end for every case except recovery mode; the gateway branch adds
    /// them itself before returning.
    /// </summary>
    private void ConstructActionMenus()
    {
        Menus = new ObservableCollection<ConnectedDeviceMenu>();

        
        // Shuttles get only the three shuttle actions. Sync clock starts disabled.
        if (ConnectedDevice.Properties.DeviceType.Value == DeviceType.Shuttle)
        {
            Menus.Add(new ConnectedDeviceMenu { Icon = "\uE069", Text = AppResources.ShuttleDownloadFile, CommandParam = "shuttleDownloadFile"});
            Menus.Add(new ConnectedDeviceMenu { Icon = "\uE068", Text = AppResources.ShuttleStart, CommandParam = "shuttleStart"});
            Menus.Add(new ConnectedDeviceMenu { Icon = "\uE06A", Text = AppResources.ShuttleSyncClock, CommandParam = "shuttleSyncClock", IsEnabled = false});
        }
        else if (ConnectedDevice.Properties.ModelNumber.Value == 8193)
        {
            Menus.Add(new ConnectedDeviceMenu { Icon = "\uE03C", Text = AppResources.ConfigureAndStartLabel, CommandParam = nameof(LoggerPropertyConstants.Configure) });
            // The icon and the text of the favourite entry both depend on IsFavourite, so they
            // always switch together.
            Menus.Add(new ConnectedDeviceMenu { Icon = ((DeviceInfo as DeviceInfoViewModel).IsFavourite ? "\uE017" : "\uE016"), Text = ((DeviceInfo as DeviceInfoViewModel).IsFavourite ? AppResources.RemoveFavouriteLabel : AppResources.AddFavouriteLabel), CommandParam = "AddToFav" });
            var locked = ConnectedDevice.Properties.IsPasswordLocked.Value;
            Menus.Add(new ConnectedDeviceMenu { Icon = locked ? "\uE01E" : "\uE02E", Text = locked ? AppResources.LockLoggerLabel : AppResources.UnlockWiperLabel, CommandParam = "LockUnlockLogger" });
            // The firmware entry exists only when a newer version is available, and it is added
            // disabled.
            if (ConnectedDevice.IsNewVersionAvailable)
            {
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE018", Text = AppResources.FirmwareUpdateLabel, CommandParam = "FirmwareUpdate", IsEnabled = false });
            }

            Menus.Add(new ConnectedDeviceMenu { Icon = "\uE01D", Text = AppResources.IlluminateDeviceLabel, CommandParam = "IlluminateLogger" });
            // The start/stop entry gets its icon and text as a pair chosen from the logger's
            // logging state; it is added disabled.
            var result = AppUtilities.GetImageBasedOnLoggerStatus((ConnectedDevice as Device).LoggerLogginState, ConnectedDevice);
            Menus.Add(new ConnectedDeviceMenu { Icon = result.Item1, Text = result.Item2, CommandParam = "StartStopLogger", IsEnabled = false });
        }
        else
        {
            if (ConnectedDevice.Properties.IsGateway.Value || IsRxStation)
            {
                // Text is chosen in order: USB-controlled gives the connection label, otherwise
                // configure-and-start, and an RX station overrides both with the cellular settings
                // label. The entry stays disabled while the gateway migration warning is shown.
                var configureText = IsUSBControlled ? AppResources.ConfigureConnectionLabel : AppResources.ConfigureAndStartLabel;

                if (IsRxStation)
                {
                    configureText = AppResources.CellularConnectionSettingsLabel;
                }

                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE03C", Text = configureText, CommandParam = nameof(LoggerPropertyConstants.Configure), IsEnabled = !ShouldDisplayGatewayMigrationWarning});
                if (IsRxStation)
                {
                    Menus.Add(new ConnectedDeviceMenu { Icon = "\uE02A", Text = AppResources.DownloadDataLabel, CommandParam = "RXDownload" });
                }

                
                
                // Gateways and RX stations return here, so none of the logger entries below are
                // added for them.
                AddDeveloperOptionsAction();
                return;
            }

            if (IsInRecoveryMode)
            {
                // Recovery mode shows only the recover entry and returns before the developer
                // options.
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE03C", Text = AppResources.ButtonRecoverLogger, CommandParam = "RecoverLogger" });
                return;
            }

            Menus.Add(new ConnectedDeviceMenu { Icon = "\uE03C", Text = AppResources.ConfigureAndStartLabel, CommandParam = nameof(LoggerPropertyConstants.Configure) });
            if (ConnectedDevice.Properties.ModelNumber.Value.IsDefaultProfileFeatureAvailable())
            {
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE029", Text = AppResources.StartWithDefaultProfileText, CommandParam = "StartLoggerWithDefaultProfile" });
            }
            Menus.Add(new ConnectedDeviceMenu { Icon = "\uE01A", Text = AppResources.ViewLiveDataLabel, CommandParam = nameof(LoggerPropertyConstants.LiveData) });
            // Download is both clickable and enabled only when readout is enabled.
            Menus.Add(new ConnectedDeviceMenu { Icon = "\uE02A", Text = AppResources.DownloadDataLabel, CommandParam = nameof(LoggerPropertyConstants.Readout), IsClickAllowed = IsReadOutEnabled, IsEnabled = IsReadOutEnabled });
            if (AllowsClearAlarm)
            {
                // Once added, this entry's state is refreshed later by SetClearAlarmsEnabled,
                // which looks it up by its CommandParam.
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE002", Text = AppResources.ClearLoggerAlarmsLabel, IsClickAllowed = IsAlarmed, IsEnabled = IsAlarmed, CommandParam = "ClearLoggerAlarms" });
            }
            // A null audible-alarm property counts as not supported.
            if(ConnectedDevice.Properties.IsAudibleAlarmSupported?.Value??false)
            {
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE002", IsClickAllowed = IsAlarmChirping, IsEnabled = IsAlarmChirping, Text = AppResources.ClearAudibleAlarmText, CommandParam = "ClearAudibleAlarm" });
            }

            Menus.Add(new ConnectedDeviceMenu { Icon = ((DeviceInfo as DeviceInfoViewModel).IsFavourite ? "\uE017" : "\uE016"), Text = ((DeviceInfo as DeviceInfoViewModel).IsFavourite ? AppResources.RemoveFavouriteLabel : AppResources.AddFavouriteLabel), CommandParam = "AddToFav" });
            var locked = ConnectedDevice.Properties.IsPasswordLocked.Value;
            // USB-controlled loggers get no lock or unlock entry.
            if (!IsUSBControlled)
            {
                Menus.Add(new ConnectedDeviceMenu { Icon = locked ? "\uE01E" : "\uE02E", Text = locked ? AppResources.LockLoggerLabel : AppResources.UnlockLoggerLabel, CommandParam = "LockUnlockLogger" });
            }

            if (ConnectedDevice.IsNewVersionAvailable)
            {
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE018", Text = AppResources.FirmwareUpdateLabel, CommandParam = "FirmwareUpdate", IsEnabled = false });
            }

            if (ConnectedDevice.Properties.ModelNumber.Value == 9472)
            {
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE038", Text = AppResources.CalibrateLoggerLabel, CommandParam = "CalibrateLogger" });
            }

            if (UtilityMethods.IsMX2001(ConnectedDevice.Properties.ModelNumber.Value))
            {
                // The enabled state of this calibration entry comes from
                // IsMX2001CalibrationEnabled, not from the stopped state used by the other
                // calibration entries.
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE037", Text = AppResources.CalibrateLoggerLabel, CommandParam = "CalibrateLogger", IsEnabled = IsMX2001CalibrationEnabled() });
            }

            if (ConnectedDevice.Properties.ModelNumber.Value.IsEqualsToAny(new short[] { 2345, 297 }))
            {
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE066", Text = AppResources.CalibrateLoggerLabel, CommandParam = "CalibrateLogger", IsEnabled = IsStoppedState() });
            }


            // These helpers test Menus at once but add or remove entries through
            // BeginInvokeOnMainThread; when called from another thread, their entries can land
            // after the start/stop and developer entries.
            if (UtilityMethods.IsMBusLogger(ConnectedDevice))
            {
                AddConductivityCalibrationMenu();
                AddWaterLevelCalibrationMenu();
                AddDOCalibrationMenu();
            }

            if (ConnectedDevice.Properties.ModelNumber.Value.IsEqualsToAny(new short[] { 8970, 8971,
                8972, 8973 }))
            {
                // Both calibration entries for these four models are enabled only while the logger
                // is stopped.
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE079", Text = AppResources.UserCalibrationFactor, CommandParam = "PARUserFactorCalibration", IsEnabled = IsStoppedState() });
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE078", Text = AppResources.VelravikCalibrationconstant, CommandParam = "VelravikCalibrationConstant", IsEnabled = IsStoppedState() });
            }

            if (ConnectedDevice.Properties.ModelNumber.Value == 2502)
            {
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE079", Text = AppResources.UserCalibrationFactor, CommandParam = "PARUserFactorCalibration", IsEnabled = IsStoppedState() });
            }

            if (AppUtilities.IsBeepSupported(ConnectedDevice.Properties.ModelNumber.Value))
            {
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE02C", Text = AppResources.BeepLoggerLabel, CommandParam = "BeepLogger" });
            }

            if (AppUtilities.IsIlluminationSupported(ConnectedDevice.Properties.ModelNumber.Value))
            {
                Menus.Add(new ConnectedDeviceMenu { Icon = "\uE01D", Text = AppResources.IlluminateLoggerLabel, CommandParam = "IlluminateLogger" });
            }

            var imageResult = AppUtilities.GetImageBasedOnLoggerStatus((ConnectedDevice as Device).LoggerLogginState, ConnectedDevice);
            Menus.Add(new ConnectedDeviceMenu { Icon = imageResult.Item1, Text = imageResult.Item2, CommandParam = "StartStopLogger", IsEnabled = false });
        }

        // Shuttles, model 8193 and regular loggers reach this shared call.
        AddDeveloperOptionsAction();
    }

    /// <summary>
    /// Keeps the clear-alarms entry in step with IsAlarmed and does nothing when Menus is null or
    /// the entry was never added. IsEnabled and IsClickAllowed are always set to the same value.
    /// </summary>
    private void SetClearAlarmsEnabled()
    {
        if (Menus != null) {
            if (Menus.Any(x => x.CommandParam == "ClearLoggerAlarms"))
            {
                var item = Menus.First(x => x.CommandParam == "ClearLoggerAlarms");
                item.IsEnabled = item.IsClickAllowed = IsAlarmed;
            }
        }
    }
    /// <summary>
    /// Water-level calibration is present only while some channel has the water depth sensor
    /// type.
    /// </summary>
    private void AddWaterLevelCalibrationMenu()
    {
        if (ConnectedDevice.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType == SensorType.WaterDepth))
        {
            // This guard stops duplicates when the method is called again on a list that already
            // has the entry.
            if (!Menus.Any(x => x.CommandParam == "MBUSWaterLevelCalibration"))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Menus.Add(new ConnectedDeviceMenu { Icon = "\uE037", Text = AppResources.ConfigNameCTDWaterLevelCalibration, IsClickAllowed = IsStoppedState(), IsEnabled = IsStoppedState(), CommandParam = "MBUSWaterLevelCalibration" });
                });
            }
        }
        else
        {
            // The entry is removed when no channel has the water-depth type any more, so repeated
            // calls make the list follow the current channels.
            if (Menus.Any(x => x.CommandParam == "MBUSWaterLevelCalibration"))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Menus.Remove(Menus.FirstOrDefault(x => x.CommandParam == "MBUSWaterLevelCalibration"));
                });
            }
        }
    }

    /// <summary>
    /// Adds or removes two entries based on whether any channel is a conductivity sensor.
    /// Calibration is enabled only while stopped, while reset is always enabled. Each entry is
    /// checked on its own, so a missing one is added even when the other already exists.
    /// </summary>
    private void AddConductivityCalibrationMenu()
    {
        if (ConnectedDevice.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType == SensorType.Conductivity))
        {
            if (!Menus.Any(x => x.CommandParam == "MBUSConductivityCalibration"))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // IsStoppedState is read when the queued action runs, not when the presence
                    // check above was made.
                    Menus.Add(new ConnectedDeviceMenu { Icon = "\uE064", Text = AppResources.ConfigNameMXCTDCalibration, IsClickAllowed = IsStoppedState(), IsEnabled = IsStoppedState(), CommandParam = "MBUSConductivityCalibration" });
                });
            }

            if (!Menus.Any(x => x.CommandParam == "MBUSResetUserCalibration"))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Menus.Add(new ConnectedDeviceMenu { Icon = "\uE063", Text = AppResources.ResetConductivityCalibrationLabel, CommandParam = "MBUSResetUserCalibration" });
                });
            }
        }
        else
        {
            if (Menus.Any(x => x.CommandParam == "MBUSConductivityCalibration"))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // If the entry is already gone when this runs, FirstOrDefault gives null and
                    // Remove just returns false.
                    Menus.Remove(Menus.FirstOrDefault(x => x.CommandParam == "MBUSConductivityCalibration"));
                });
            }
            if (Menus.Any(x => x.CommandParam == "MBUSResetUserCalibration"))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Menus.Remove(Menus.FirstOrDefault(x => x.CommandParam == "MBUSResetUserCalibration"));
                });
            }
        }
    }

    /// <summary>
    /// A single percent-saturation channel brings in two entries, saturation calibration and
    /// concentration calibration, and both are enabled only while the logger is stopped.
    /// </summary>
    private void AddDOCalibrationMenu()
    {
        if (ConnectedDevice.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType == SensorType.PercentSaturation))
        {
            if (!Menus.Any(x => x.CommandParam == "DOPercentSaturationCalibration"))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Menus.Add(new ConnectedDeviceMenu { Icon = "\uE066", Text = AppResources.TitleDOPercentSaturationCalibration, IsClickAllowed = IsStoppedState(), IsEnabled = IsStoppedState(), CommandParam = "DOPercentSaturationCalibration" });
                });
            }

            if (!Menus.Any(x => x.CommandParam == "DOConcentrationCalibration"))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Menus.Add(new ConnectedDeviceMenu { Icon = "\uE066", Text = AppResources.TitleDOConcentrationCalibration, IsClickAllowed = IsStoppedState(), IsEnabled = IsStoppedState(), CommandParam = "DOConcentrationCalibration" });
                });
            }
        }
        else
        {
            // Each entry is removed separately, so this also cleans up a list where only one of
            // the two entries exists.
            if (Menus.Any(x => x.CommandParam == "DOPercentSaturationCalibration"))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Menus.Remove(Menus.FirstOrDefault(x => x.CommandParam == "DOPercentSaturationCalibration"));
                });
            }
            if (Menus.Any(x => x.CommandParam == "DOConcentrationCalibration"))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Menus.Remove(Menus.FirstOrDefault(x => x.CommandParam == "DOConcentrationCalibration"));
                });
            }
        }
    }
    
}
