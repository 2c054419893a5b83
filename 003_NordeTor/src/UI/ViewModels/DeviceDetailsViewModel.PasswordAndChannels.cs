/*
 * Handles a receiver-side memory download, the configuration-lock password flow, resetting
 * conductivity calibration, and counting how many measurements a profile will log. The download
 * checks hardware and firmware to decide whether faster download may be used and asks the user to
 * confirm when it cannot. It then stops keep-alive and idle watching and offloads with a token
 * that the progress dialog's tap cancels. The password check opens a popup bound to this view
 * model. Validating that popup continues with default-profile configuration or
 * configure-and-start, chosen by the flag the check stored.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Helpers;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex.Commands;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Devices.Readout;
using LorraVex.Logs;
using LorraVex.Sensors;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using LorraVex.Utilities;
using System.Diagnostics;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels;

public partial class DeviceDetailsViewModel : BaseFileExportViewModel
{
    #region Private Methods

    private async Task CustomRXDownload()
    {
        try
        {
            var hwVersion = ConnectedDevice.Properties.RXHardwareVersion.Value;
            var fwVersion = ConnectedDevice.Properties.RXFirmwareVersion.Value;
            // The parse result is ignored, so if the firmware string does not parse, version stays
            // 0 and A.2 hardware takes the not-supported path.
            float.TryParse(fwVersion, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out float version);
            bool isFasterDownloadSupported = true;

            // Both branches complete this source: the dialog callback supplies the user's choice,
            // otherwise it is set to true at once, so the await below only waits while the dialog
            // is open.
            TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();
            // Example: hardware "a.2" with firmware "2.8" matches, because case is ignored and 2.8
            // < 2.9, so faster download is turned off and the user is asked; "A.2" with "3.0"
            // skips the dialog.
            if (hwVersion.Equals("A.2", StringComparison.OrdinalIgnoreCase) && version < 2.9)
            {
                isFasterDownloadSupported = false;
                await DialogService.ShowMessage(AppResources.FasterDownloadNotSupportedTitle, AppResources.FasterDownloadNotSupportedMessage, string.Empty, AppResources.ButtonNameProceed, AppResources.ButtonNameCancel, taskCompletionSource.SetResult, Microsoft.Maui.TextAlignment.Center);
            }
            else
            {
                taskCompletionSource.SetResult(true);
            }
            _logger.Debug($"Faster download is supported? {isFasterDownloadSupported}. hw Version {hwVersion}, fw version {fwVersion}");

            bool shouldProceed = await taskCompletionSource.Task;
            if (shouldProceed)
            {
                // A fresh token source is made for each download; only the tap callback of the
                // indeterminate dialog cancels it.
                CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

                // The tap callback reuses the shared state-changed message and stamps it with this
                // dialog's ID so subscribers switch that dialog to a cancelling state, then
                // cancels the offload token.
                _readoutUpdateProcessDialogueID = await DialogService.ShowInderminate(string.Empty, AppResources.MessagePreparingForReadout + " " + Name, AppResources.MessageTapToCancel, () =>
                  {
                      _readoutDialogStateChangedMessage.Message = AppResources.MessageCancellingReadout + " " + Name;
                      _readoutDialogStateChangedMessage.Description = "";
                      _readoutDialogStateChangedMessage.IsInderminate = true;
                      _readoutDialogStateChangedMessage.ID = _readoutUpdateProcessDialogueID;
                      GalraLio.AppMessenger.Publish(_readoutDialogStateChangedMessage);
                      cancellationTokenSource.Cancel();
                  });

                // Keep-alive and the idle observer are stopped before the offload begins; nothing
                // in this method starts them again.
                await ((Device)ConnectedDevice).KeepAliveOperation.StopTask();
                _applicationIdleObserverService.Stop();

                RXOffloadMemoryOperation rXOffloadMemoryOperation = new RXOffloadMemoryOperation(_logger);

                await rXOffloadMemoryOperation.OffloadMemoryDataAsync((Device)ConnectedDevice, isFasterDownloadSupported, cancellationTokenSource.Token);
            }

        }
        catch (Exception ex)
        {
            // Any exception, including one raised during the offload, hides the dialog and shows a
            // generic readout error. Choosing Cancel at the confirmation just returns without an
            // error.
            await NavigationService.HideDialog();
            _logger.Error($"Error while parsing RX offloaded file. => {Environment.NewLine}{ex}");
            await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorErrorReadingOutLogger, "", AppResources.ButtonOK);
        }
    }
    /// <summary>
    /// The flag is kept in a field for OnValidateConfigPasswordTapped, so this must run first.
    /// Returns true only when the lock is enabled and the popup was opened; a missing lock property
    /// counts as unlocked.
    /// </summary>
    private async Task<bool> IsConfigPasswordRequired(bool isDefaultProfileConfiguration = false)
    {
        _isDefaultProfileConfiguration = isDefaultProfileConfiguration;

        bool passwordRequired = GalraLio.Session.ConnectedDevice.Device.Properties.IsConfigLockEnabled?.Value ?? false;

        if (passwordRequired)
        {
            // Clears any previous error and entry so the popup opens blank.
            Error = string.Empty;
            Password = string.Empty;
            await NavigationService.NavigateToAsync("ConfigPasswordPopup", DisplayType.Popup, this);
        }
        
        return passwordRequired;
    }
    private async Task OnValidateConfigPasswordTapped()
    {
        Error = string.Empty;

        // An empty entry never passes, even if the stored password is empty; the comparison is
        // ordinal and case-sensitive.
        if (!string.IsNullOrEmpty(Password) && Password.Equals(GalraLio.Session.ConnectedDevice.Device.Properties.ConfigPassword.Value))
        {
            // The popup is closed before the configuration continues.
            await NavigationService.RemoveModalPageAsync();

            if (_isDefaultProfileConfiguration)
                await ConfigureLoggerWithDefaultProfileAsync(false);
            else
                await ConfigureAndStartTappedAsync();
        }
        else
        {
            Error = AppResources.TitleInvalidPassword;
        }        
    }
    private void OnCancelTapped(object obj)
    {
        // Not awaited, so the handler returns before the popup is removed.
        NavigationService.RemoveModalPageAsync();
    }

    private async Task ExecuteResetUserCalibration()
    {
        await DialogService.ShowInderminate(string.Empty, AppResources.ResetConductivityCalibrationMessage);

        // Despite the name, these are the channel objects whose sensor type is Conductivity.
        var electricalOrdinals = ConnectedDevice.Properties.Channels.Where(x => x.Value.SensorSpec.SensorType == SensorType.Conductivity).Select(x => x.Value);
        foreach (var ordinal in electricalOrdinals)
        {
            // The command takes a zero-based index, so ordinal 1 is sent as 0. The local
            // calibration is then replaced with a new default one.
            await (ConnectedDevice as Device).ExecuteCommand(new CommandRESETPARAMS(_logger, (short)(ordinal.Ordinal - 1)));
            (ordinal as ElectricalConductivityChannel).ConductivityCalbration = new ConductivityCalibration();
        }
        await DialogService.Hide();
        await DialogService.ShowMessage(AppResources.ResetConductivityCalibrationLabel, AppResources.ResetConductivityCalibrationSuccessMessage, string.Empty, AppResources.ButtonOK);
    }
    /// <summary>
    /// Counts logged measurements as logging channels plus one extra per enabled statistic per
    /// channel that carries statistics, plus derived channels on fixed-ordinal models. Example: 5
    /// logging channels with average and max on gives 5 + 5×2 = 15 before derived channels. On a
    /// dynamic-ordinal model where 1 of those has a listed sensor ID, the total is 5 + 4×2 = 13.
    /// </summary>
    private int NumberofChannelsLogging(ProfileInfoModel piModel, IDevice device, bool _isFromBulkConfig)
    {
        var statsCalculation = 0;
        var deviceProperties = device?.Properties;
        int noOfChannelsLogging = piModel.Channels.Count(x => x.IsLoggingEnabled);
        if (piModel.LoggingMode.LogStatsAvg)
            statsCalculation++;
        if (piModel.LoggingMode.LogStatsMax)
            statsCalculation++;
        if (piModel.LoggingMode.LogStatsMin)
            statsCalculation++;
        if (piModel.LoggingMode.LogStatsStdDev)
            statsCalculation++;

        _logger.Debug($"Total Channels Logging => {noOfChannelsLogging} and Stats count => {statsCalculation}");

        if (statsCalculation > 0)
        {
            int excludedChannelCount = noOfChannelsLogging;
            if (UtilityMethods.IsLoggerHasDynamicOrdinals((int)piModel.ModelNumber))
            {
                // On dynamic-ordinal models, channels with these sensor IDs are logged without
                // statistics and are left out of the multiplication.
                int channelsWithoutStats = piModel.Channels.Count(x => UtilityMethods.IsEqualsToAny((int)x.SensorId, new[] { 267, 271, 96, 274, 30583 }) && x.IsLoggingEnabled);
                excludedChannelCount = noOfChannelsLogging - channelsWithoutStats;
            }
            _logger.Debug($"Channels with Stats => {excludedChannelCount}");
            noOfChannelsLogging += excludedChannelCount * statsCalculation;
        }
        // Derived channels are added only for models without dynamic ordinals. Bulk config reads
        // the channels from the model's JSON file, named from the model number and ordered by key.
        // Otherwise they come from the connected device, which may be null and then adds 0.
        if (!UtilityMethods.IsLoggerHasDynamicOrdinals((int)piModel.ModelNumber))
        {
            if(_isFromBulkConfig)
            {
                var listOfLoggedProducts = new JsonPropertyParser(_logger).ParseLoggerJsonFile(string.Concat(piModel.ModelNumber, ".json"), false)
                        .Where(c => (c.Value.PropertyValueType == PropertyValueType.Channel))
                        .OrderBy(c => c.Key).Select(c => (c.Value as IDeviceProperty<IChannel>).Value).ToList();
                noOfChannelsLogging = noOfChannelsLogging + CalculateDerivedChannelsForBulkConfig(listOfLoggedProducts);
            }
            else
                noOfChannelsLogging = noOfChannelsLogging + CalculateDerivedChannelsForBulkConfig(deviceProperties?.Channels?.Select(x => x?.Value)?.ToList());
        }
        _logger.Debug($"Total Measurements logging =>{noOfChannelsLogging}");
        return noOfChannelsLogging;
    }

    /// <summary>
    /// Specific conductivity derived channels count only when logging is enabled, while every other
    /// derived channel always counts. A null or empty list gives 0.
    /// </summary>
    private int CalculateDerivedChannelsForBulkConfig(List<IChannel> channels)
    {
        var channelCount = 0;
        if (channels == null || channels.Count == 0)
        {
            return channelCount;
        }
        foreach (var channel in channels.Where(x => x.IsDerived).Select(x => x))
        {
            if (channel.SensorSpec.SensorType == SensorType.SpecificConductivity)
            {
                if (channel.IsLoggingEnabled)
                    channelCount++;
            }
            else
                channelCount++;
        }
        return channelCount;
    }

    #endregion
}
