/*
 * Manages the device-details menu for shuttles, calibration entries and developer tools. It
 * enables or disables calibration entries based on device status, runs shuttle start and clock
 * sync behind yes/no dialogs, and appends developer-only menu entries. Entries are matched by
 * their CommandParam string, so the calibration toggles and the cpm callback only affect entries
 * already present in Menus. After their dialog task completes, the shuttle actions clear
 * _isMenuTapped, and OnDisAppearing clears it along with _onConnectedDevicePage.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Helpers;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.ViewModels.HoboFileViewer;
using NordeTor.UI.ViewModels.USBDeviceViewModels;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;
using NordeTor.UI.Converters;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Utilities;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using NordeTor.BL.Models;
using LorraVex.Devices.Properties;
using LorraVex.Devices.Connection;
using System.Text.Json;
using NordeTor.BL.Services;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.States;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels
{
    public partial class DeviceDetailsViewModel : BaseFileExportViewModel
    {
        #region Private Methods

        private void SetCalibrationActionEnabled()
        {
            // The status is read once, so every entry below gets the same value: true makes an
            // entry enabled and clickable, false turns both off.
            bool isStopped = IsStoppedState();
            // Each lookup below checks with Any before calling First. A null Menus therefore skips
            // the entry, and if a CommandParam appears twice, only the first match is updated.
            if(UtilityMethods.IsMBusLogger(ConnectedDevice)){
                if (Menus?.Any(x => x.CommandParam == "MBUSConductivityCalibration") == true)
                {
                    var connectedDeviceMenu = Menus.First(x => x.CommandParam == "MBUSConductivityCalibration");
                    connectedDeviceMenu.IsEnabled = connectedDeviceMenu.IsClickAllowed = isStopped;
                }
                if (Menus?.Any(x => x.CommandParam == "MBUSResetUserCalibration") == true)
                {
                    var connectedDeviceMenu = Menus.First(x => x.CommandParam == "MBUSResetUserCalibration");
                    connectedDeviceMenu.IsEnabled = connectedDeviceMenu.IsClickAllowed = isStopped;
                }
                if (Menus?.Any(x => x.CommandParam == "MBUSWaterLevelCalibration") == true)
                {
                    var connectedDeviceMenu = Menus.First(x => x.CommandParam == "MBUSWaterLevelCalibration");
                    connectedDeviceMenu.IsEnabled = connectedDeviceMenu.IsClickAllowed = isStopped;
                }
                if (Menus?.Any(x => x.CommandParam == "DOConcentrationCalibration") == true)
                {
                    var connectedDeviceMenu = Menus.First(x => x.CommandParam == "DOConcentrationCalibration");
                    connectedDeviceMenu.IsEnabled = connectedDeviceMenu.IsClickAllowed = isStopped;
                }
                if (Menus?.Any(x => x.CommandParam == "DOPercentSaturationCalibration") == true)
                {
                    var connectedDeviceMenu = Menus.First(x => x.CommandParam == "DOPercentSaturationCalibration");
                    connectedDeviceMenu.IsEnabled = connectedDeviceMenu.IsClickAllowed = isStopped;
                }
            }
            // This is checked separately from the MBus branch, so a device that is an MBus logger
            // and has one of these five model numbers gets both groups of entries updated.
            if (UtilityMethods.IsEqualsToAny<short>(ConnectedDevice.Properties.ModelNumber.Value,
                8970,
                8971,
                2502,
                8972,
                8973
                ))
                {
                    if (Menus?.Any(x => x.CommandParam == "PARUserFactorCalibration") == true)
                    {
                        var connectedDeviceMenu = Menus.First(x => x.CommandParam == "PARUserFactorCalibration");
                        connectedDeviceMenu.IsEnabled = connectedDeviceMenu.IsClickAllowed = isStopped;
                    }
                    if (Menus?.Any(x => x.CommandParam == "VelravikCalibrationConstant") == true)
                    {
                        var connectedDeviceMenu = Menus.First(x => x.CommandParam == "VelravikCalibrationConstant");
                        connectedDeviceMenu.IsEnabled = connectedDeviceMenu.IsClickAllowed = isStopped;
                    }
                }
        }

        private bool IsStoppedState()
        {
            // True only when the status is LoggingReady or LoggingInProgress (Device.Status gives
            // STOPPED and CONFIGURED_LOGGING for them); every other status disables the
            // calibration entries.
            return UtilityMethods.IsEqualsToAny(ConnectedDevice.Status, DeviceStatus.STOPPED, DeviceStatus.CONFIGURED_LOGGING);
        }

        private async Task ExecuteShuttleStartAsync()
        {
            // The callback acts only when the user chooses Yes. Choosing No leaves the device
            // untouched, but execution still continues to the line that clears _isMenuTapped.
            await DialogService.ShowMessage(AppResources.ShuttleStart, AppResources.MessageStartShuttleWhenFilesAreReadout, "", AppResources.ButtonYes, AppResources.ButtonNo, async (choice) =>
           {
               if (choice)
               {
                   // The preferred configuration time zone is copied onto the shared
                   // ConfigureDeviceOperation instance before the launch call.
                   ConfigureDeviceOperation.Instance.ConfigurationTimeZoneID = Preferences.TimeZoneIdForConfiguration;
                   // The indeterminate popup's id is stored on ConfigurationViewModel and is not
                   // closed in this method, so the popup stays open when this callback finishes.
                   this.ConfigurationViewModel.ConfigurationPopupId = await DialogService.ShowInderminate(string.Empty, AppResources.MessagePreparingForShuttleStart);
                   _deviceService.LaunchShuttle(GalraLio.Session.ConnectedDevice.Device, this.ConnectedDevice.Properties.BanksWritten.Value);
                   // Written banks are re-read from the device after the launch. LastLaunched is
                   // built from the device's StartTimeTZ property as "<LastInitialized text> :
                   // <StartTimeTZ value>".
                   this.ShuttleWrittenBanks = await this.ConnectedDevice.GetShuttleWrittenBanks();
                   this.LastLaunched = $"{AppResources.LastInitialized} : {GalraLio.Session.ConnectedDevice.Device.Properties["StartTimeTZ"]}";
                   SetMixpanelEvent("HC_Shuttle_Start");
               }
           });
            _isMenuTapped = false;
        }

       private async Task ExecuteShuttleSyncClockAsync()
       {
            // The clock delta is turned into text by shuttleClockToTimeConverter using the current
            // UI culture, and then ". " and the confirmation question are appended to it.
            await DialogService.ShowMessage(AppResources.ShuttleSyncClock, (string)shuttleClockToTimeConverter.Convert(this.ShuttleClockDelta, null, null, System.Globalization.CultureInfo.CurrentUICulture) + ". " + AppResources.AreYouSureShuttleSyncClock, "", AppResources.ButtonYes, AppResources.ButtonNo, async (choice) =>
            {
                if (choice)
                {
                    // SetShuttleClock's bool result selects both the title and the body of the
                    // follow-up message: true shows the success text, false shows the failure
                    // text. The event is recorded in either case.
                    var status = await _deviceService.SetShuttleClock(GalraLio.Session.ConnectedDevice.Device);
                    _logger.Debug($"Shuttle clock Sync status - {status}");
                    await DialogService.ShowMessage(status ? AppResources.TitleSuccess : AppResources.TitleError, status ? AppResources.ShuttleClockSyncSuccess : AppResources.ShuttleClockSyncFailed, "",AppResources.ButtonOK);
                    SetMixpanelEvent("HC_Shuttle_Sync_Clock");
                }
            });
            _isMenuTapped = false;
        }

        private async Task GoToShuttleDownloadFilesPage()
        {
            // The event is recorded before navigation starts, so it is sent even if the navigation
            // itself does not complete.
            SetMixpanelEvent("HC_Shuttle_Download_Files_Page");
            await NavigationService.NavigateToAsync<ShuttleDownloadFilesListViewModel>(DisplayType.Page);
        }


        private void AddDeveloperOptionsAction()
        {
            // Nothing is added unless developer mode is on. Entries are appended without clearing
            // Menus, so calling this twice adds a second copy of each entry.
            if (IsDeveloperModeOn)
            {
                if (ConnectedDevice.Properties.DeviceType.Value == DeviceType.Shuttle)
                {
                    Menus.Add(new ConnectedDeviceMenu { Text = "Erase Shuttle Header", CommandParam = "DevelopmentEraseShuttleHeader" });
                    Menus.Add(new ConnectedDeviceMenu { Text = "HOBO Shuttle Datetime Helper", CommandParam = "DevelopmentShuttleDatetimeHelper" });
                    Menus.Add(new ConnectedDeviceMenu { Text = "HOBO Shuttle Delay Fix", CommandParam = "DevelopmentShuttleDelayFix" });
                }
                else
                {
                    // Only model 0x2001 gets the live-data and download entries in this branch;
                    // every other non-shuttle model starts with the generic developer entries.
                    if (ConnectedDevice.Properties.ModelNumber.Value == 0x2001)
                    {
                        Menus.Add(new ConnectedDeviceMenu
                        {
                            Icon = "\uE01A",
                            Text = AppResources.ViewLiveDataLabel,
                            CommandParam = "LiveData"
                        });
                        // IsClickAllowed and IsEnabled copy IsReadOutEnabled as it is at this
                        // moment; this method does not apply later changes of that property to the
                        // entry.
                        Menus.Add(new ConnectedDeviceMenu
                        {
                            Icon = "\uE02A",
                            Text = AppResources.DownloadDataLabel,
                            CommandParam = "Readout",
                            IsClickAllowed = this.IsReadOutEnabled,
                            IsEnabled = this.IsReadOutEnabled
                        });
                    }

                    Menus.Add(new ConnectedDeviceMenu { Text = "Readout Logger", CommandParam = "DevelopmentReadout" });
                    Menus.Add(new ConnectedDeviceMenu { Text = "Command Utility", CommandParam = "StartCommandUtility" });
                    // The entry is added disabled, so it appears in the menu but cannot be used
                    // until its IsEnabled is set elsewhere.
                    Menus.Add(new ConnectedDeviceMenu { Text = AppResources.LabelPickFwFile, CommandParam = "ForcedFirmware", IsEnabled = false });
                    Menus.Add(new ConnectedDeviceMenu { Text = "Write", CommandParam = "WriteLogger" });
                    Menus.Add(new ConnectedDeviceMenu { Text = "WRITE CORRUPT HDR", CommandParam = "WriteCurruptHeader" });
                    Menus.Add(new ConnectedDeviceMenu { Text = "WRITE MANF HDR", CommandParam = "WriteManfHeader" });
                    Menus.Add(new ConnectedDeviceMenu { Text = "DUMP RAW HDR", CommandParam = "DumpRawHeader" });
                    // The two attached-device entries are added only for MBus loggers, which is
                    // the same test that gates the MBus calibration entries.
                    if (UtilityMethods.IsMBusLogger(ConnectedDevice))
                    {
                        Menus.Add(new ConnectedDeviceMenu { Text = "Enumerate Device", CommandParam = "EnumerateDevice" });
                        Menus.Add(new ConnectedDeviceMenu { Text = "Reset Attached Device", CommandParam = "ResetAttachedDevice" });
                    }
                    Menus.Add(new ConnectedDeviceMenu { Text = "Reset", CommandParam = "Reset" });
                    Menus.Add(new ConnectedDeviceMenu { Text = "Reset Password Protect Config", CommandParam = "ResetPasswordProtectConfig" });
                }
            }
        }

        public override void OnDisAppearing()
        {
            // The base handler runs first, then both page flags are cleared, so a later return to
            // the page starts with _isMenuTapped and _onConnectedDevicePage both false.
            base.OnDisAppearing();
            _onConnectedDevicePage = false;
            _isMenuTapped = false;
        }

        /// <summary>
        /// Callback for a yes/no result: on true it runs ItemTappedCommand with the
        /// MBUSConductivityCalibration entry, just as a tap on that entry would. First throws
        /// InvalidOperationException when Menus has no such entry, so the entry must already be
        /// present. False does nothing.
        /// </summary>
        private void cpm(bool res)
        {
            if (res == true)
                this.ItemTappedCommand.Execute(this.Menus.First(x => x.CommandParam == "MBUSConductivityCalibration"));
        }
        #endregion
    }
}
