/*
 * Turns configuration progress messages from the device layer into feedback on the device details
 * screen. One handler reads each message's progress state. While work runs, it updates one shared
 * dialog-state object and publishes it through the app messenger so the open progress dialog can
 * redraw. On a finished or error state, it closes dialogs and popups, then shows a result alert
 * chosen by device kind (shuttle, logger or gateway) and, for gateways, by the network status
 * bits. The same dialog-state instance is reused for every message, so a field set by one message
 * stays in place until a later message overwrites it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Syncfusion.Maui.Picker;
using NordeTor.BL.Messages;
using NordeTor.UI.Helpers;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Models;
using LorraVex.Utilities;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using CommunityToolkit.Maui.Core.Extensions;
using NordeTor.BL.Helpers;
using NordeTor.UI.Models;
using NordeTor.UI.Controls;
using Microsoft.Maui;
using NordeTor.UI.Views;
using NordeTor.UI.Utilities;
using System.Text.Json;

namespace NordeTor.UI.ViewModels{
    public partial class DeviceDetailsViewModel : BaseFileExportViewModel
    {
        #region UIDispatcherMethod
        /// <summary>
        /// Dispatches on msg.ProgressState. FINISHED and ERROR end the run with an alert, while
        /// STARTED and DETERMINISTIC refresh and republish the progress state. Any other state only
        /// resets the ID and IsInderminate below and publishes nothing.
        /// </summary>
        private async void ConfigurationCompleted_Handler(ConfigurationProgressStatus msg)
        {
            // While a conductivity calibration runs, every progress message is dropped here, so no
            // dialog state is touched or published and no alert appears.
            if (_isConductivityCalibrationRunning)
                return;

            // Every message first tags the shared state with the configuration popup ID and marks
            // it indeterminate. The publishing branches clear IsInderminate again, so a gateway
            // configure state that matches no branch leaves it true and publishes nothing.
            _configurationDialogStateChanged.ID = ConfigurationViewModel.ConfigurationPopupId;
            _configurationDialogStateChanged.IsInderminate = true;

            if (msg.ProgressState == ConfigurationProgressStatus.PROGRESS_STATE.FINISHED)
            {
                _logger.Debug("Configuration Progress is Finished.");
                // The progress dialog and every popup are closed before any alert, so the result
                // alert appears with no progress popup still open.
                await NavigationService.HideDialog();
                await NavigationService.PopAllPopup();
                // Cleared on every finished run, shuttle or not.
                _isLoggerStateFixed = false;
                // A shuttle run ends with a single success alert and skips the event recording, UI
                // refresh and idle-observer restart further down.
                if (IsShuttle)
                {
                    await DialogService.ShowMessage(AppResources.TitleSuccess, AppResources.StartShuttleCompleted, "", AppResources.ButtonNameOk);
                }
                else
                {
                    // The upload path needs a non-gateway, non-USB logger plus either the app-wide
                    // upload preference or the device's own upload flag. A null
                    // IsUploadDataEnabled counts as false through the ?. operator and the == true
                    // comparison.
                    if (DeviceInfo.IsGateway == false && !UtilityMethods.IsUSBLogger(DeviceInfo.Device.Properties.ModelNumber.Value)
                        && (Preferences.UploadData || GalraLio.Session.ConnectedDevice.Device.Properties.IsUploadDataEnabled?.Value == true))
                    {
                        // Both values come from the session's connected device rather than from
                        // DeviceInfo and fall back to an empty string when the property is null.
                        // For example, a LaunchCount of 7 becomes "7".
                        DeploymentDate = GalraLio.Session.ConnectedDevice.Device.Properties.StartTimeWithTimeZoneConsidered?.Value ?? "";
                        DeploymentNumber = GalraLio.Session.ConnectedDevice.Device.Properties.LaunchCount?.Value.ToString() ?? "";
                        // On this path upload processing takes the place of a success alert, so no
                        // configured-successfully message is shown here.
                        await this.ProcessUploadConfiguration(DeviceInfo.Device as Device, false);
                    }
                    else if (DeviceInfo.IsGateway == false)
                    {
                        // Same deployment values as the upload path, read for loggers that do not
                        // upload.
                        DeploymentDate = GalraLio.Session.ConnectedDevice.Device.Properties.StartTimeWithTimeZoneConsidered?.Value ?? "";
                        DeploymentNumber = GalraLio.Session.ConnectedDevice.Device.Properties.LaunchCount?.Value.ToString() ?? "";
                    
                        ApplicationLogger._LogInfo(this, $"Before popup IsGoBackOnDefaultConfigure --> {IsGoBackOnDefaultConfigure}");
                        // One specific model number selects an alternate success text and every
                        // other model gets the logger text. A tapped password reset overrides
                        // both.
                        var msgToShow = DeviceInfo.Device.Properties.ModelNumber.Value == 0x2001 ? AppResources.MessageWiperConfiguredSuccessfully : AppResources.MessageLoggerConfiguredSuccessfully;
                        // ResetConfigurationProcessFlag runs while the arguments are built, before
                        // the alert is displayed, and its result is passed as the alert's last
                        // argument.
                        await DialogService.ShowMessage(AppResources.TitleSuccess, IsResetPasswordProtectConfigTapped ? AppResources.MessagePasswordReset : msgToShow, "", AppResources.ButtonNameOk, ResetConfigurationProcessFlag(IsGoBackOnDefaultConfigure));

                        // Cleared only after the alert is awaited, so the reset text applies to
                        // exactly one success message.
                        IsResetPasswordProtectConfigTapped = false;
                    }
                    else
                    {
                        // Starts from the plain success text and swaps it only when the status is
                        // not exactly NETWORK_CONNECTED, so NETWORK_CONNECTED combined with other
                        // bits still enters the checks. The Ethernet bit is tested first and wins
                        // over any Wi-Fi bit: a status with ETHERNET_CONNECTED and
                        // WIFI_INVALID_PASSWORD set shows the Wi-Fi-and-Ethernet text. If no
                        // tested bit is set, the success text stays.
                        var msgToShowOnAlert = AppResources.MessageGatewayConfiguredSuccessfully;
                        if (msg.GatewayNetworkStatus != ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.NETWORK_CONNECTED)
                        {
                            if ((msg.GatewayNetworkStatus & ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.ETHERNET_CONNECTED) != 0)
                            {
                                msgToShowOnAlert = AppResources.MessageGatewayConfiguredViaWifiAndEthernetFailed;
                            }

                            else if ((msg.GatewayNetworkStatus & ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_INVALID_PASSWORD) != 0)
                            {
                                msgToShowOnAlert = AppResources.MessageGatewayConfiguredWifiInvalidPassword;
                            }

                            else if ((msg.GatewayNetworkStatus & ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_INVALID_CREDENTIALS) != 0)
                            {
                                msgToShowOnAlert = AppResources.MessageGatewayConfiguredWifiInvalidCreds;
                            }

                            else if ((msg.GatewayNetworkStatus & ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_IP_ADDRESS_NOT_OBTAINED) != 0)
                            {
                                msgToShowOnAlert = AppResources.MessageGatewayConfiguredWifiErrorObtainingIPAddress;
                            }
                        }
                        // Gateways always pass true to ResetConfigurationProcessFlag, whereas the
                        // logger path passes IsGoBackOnDefaultConfigure.
                        await DialogService.ShowMessage(AppResources.TitleSuccess, msgToShowOnAlert, "", AppResources.ButtonNameOk, ResetConfigurationProcessFlag(true));
                    }
                    // Event recording, the state-machine UI refresh and the idle-observer restart
                    // run only after the logger or gateway alert has been awaited.
                    if (DeviceInfo != null)
                    {
                        RecordEvents(DeviceInfo.Device?.Properties);
                    }
                    UpdateStateMachineUI();
                    _applicationIdleObserverService.Start();
                }
                // Runs on every finished message, shuttle included.
                UpdatePreferencesMyDevices();
            }

            else if (msg.ProgressState == ConfigurationProgressStatus.PROGRESS_STATE.ERROR ||
               msg.ProgressState == ConfigurationProgressStatus.PROGRESS_STATE.ERROR)
            {
                // Logs every status field of the failure before the dialogs close, because the
                // alerts shown below carry none of these details.
                _logger.Debug($"Configuration Progress is {msg.ProgressState}. Configure status {msg.ConfigureState}. Progress state {msg.ProgressError}. Command Name {msg.CommandName}. Exception msg {msg.ExceptionMessage}");
                await NavigationService.HideDialog();
                await NavigationService.PopAllPopup();

                if (DeviceInfo.IsGateway == true)
                {
                    // This block handles a gateway that is not connected. When none of the
                    // combinations below match, the plain gateway failure is shown.
                    if ((msg.GatewayNetworkStatus & ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.NETWORK_CONNECTED) == 0)
                    {
                        // Each Ethernet case needs both the Ethernet-configured bit and a second
                        // bit, so a lone Wi-Fi failure bit without Ethernet configured falls
                        // through to the command-error checks and then to the plain failure.
                        if ((msg.GatewayNetworkStatus & ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.ETHERNET_CONNECTED) != 0
                            && (msg.GatewayNetworkStatus & ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_INVALID_PASSWORD) != 0)
                        {
                            await DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageNetworkNotConnectedViaEthernetAndWiFiPassInvalid, "", AppResources.ButtonOK, ResetConfigurationProcessFlag());
                        }
                        else if ((msg.GatewayNetworkStatus & ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.ETHERNET_CONNECTED) != 0
                            && (msg.GatewayNetworkStatus & ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_INVALID_CREDENTIALS) != 0)
                        {
                            await DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageNetworkNotConnectedViaEthernetAndWiFiCredsInvalid, "", AppResources.ButtonOK, ResetConfigurationProcessFlag());
                        }
                        else if ((msg.GatewayNetworkStatus & ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.ETHERNET_CONNECTED) != 0
                            && (msg.GatewayNetworkStatus & ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_IP_ADDRESS_NOT_OBTAINED) != 0)
                        {
                            await DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageNetworkNotConnectedViaEthernetAndWiFiIPAddressNotAssigned, "", AppResources.ButtonOK, ResetConfigurationProcessFlag());
                        }
                        else if ((msg.GatewayNetworkStatus & ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.ETHERNET_CONNECTED) != 0
                            && (msg.GatewayNetworkStatus & ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.ETHERNET_CONNECTED) != 0)
                        {
                            await DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageNetworkNotConnectedViaEthernetAndWiFi, "", AppResources.ButtonOK, ResetConfigurationProcessFlag());
                        }
                        else if (msg.GatewayNetworkStatus.HasFlag(ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.CONFIGURATION_FAILED)
                            && msg.GatewayNetworkStatus.HasFlag(ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.CHANGING_OPESTATE))
                        {

                            // CONFIGURATION_FAILED with CHANGING_OPESTATE,
                            // CHANGING_OPESTATE_FAILED alone, CONFIGURATION_FAILED alone and the
                            // final else all show the same generic gateway failure text.
                            await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorGatewayConfigurationFailed, "", AppResources.ButtonOK, ResetConfigurationProcessFlag());
                        }
                        else if (msg.GatewayNetworkStatus.HasFlag(ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.CHANGING_OPESTATE_FAILED))
                        {
                            await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorGatewayConfigurationFailed, "", AppResources.ButtonOK, ResetConfigurationProcessFlag());

                        }
                        else if (msg.GatewayNetworkStatus.HasFlag(ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.CONFIGURATION_FAILED))
                        {

                            await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorGatewayConfigurationFailed, "", AppResources.ButtonOK, ResetConfigurationProcessFlag());
                        }
                        else
                        {
                            await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorGatewayConfigurationFailed, "", AppResources.ButtonOK, ResetConfigurationProcessFlag());
                        }
                    }
                    else if (msg.ConfigureState == ConfigurationProgressStatus.CONFIGURE_STATUS.HOBOLINK_ACCOUNT_NOT_CONFIGIRED_ERROR)
                    {
                        // Reached only when NETWORK_CONNECTED is set, so the
                        // account-not-configured text appears only for a gateway that did reach
                        // the network.
                        await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorVELRAVIKCloudAccountNotSetup, "", AppResources.ButtonOK, ResetConfigurationProcessFlag());
                    }
                    else
                    {
                        // A connected gateway with any other configure state gets the generic
                        // gateway failure text.
                        await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorGatewayConfigurationFailed, "", AppResources.ButtonOK, ResetConfigurationProcessFlag());
                    }
                }
                else
                {
                    // Non-gateway devices, shuttles included, get one generic error text whatever
                    // the status bits, and reset with IsGoBackOnDefaultConfigure as on the logger
                    // success path.
                    await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorErrorConfigureDevice, "", AppResources.ButtonOK, ResetConfigurationProcessFlag(IsGoBackOnDefaultConfigure));
                }
                // Restarted on every error path, gateway or not, after the alert is awaited.
                _applicationIdleObserverService.Start();
            }

            else if (msg.ProgressState == ConfigurationProgressStatus.PROGRESS_STATE.STARTED)
            {
                // STARTED always sets the logger text, even for a shuttle or gateway. Later
                // DETERMINISTIC messages may overwrite Message.
                _configurationDialogStateChanged.Percentage = msg.ProgressPercentage;
                _configurationDialogStateChanged.IsInderminate = false;
                _configurationDialogStateChanged.Message = AppResources.MessageConfiguringLogger;
                // Publishes the shared instance. The handler keeps no per-message copy, so any
                // later change to its fields is made on that same object.
                GalraLio.AppMessenger.Publish(_configurationDialogStateChanged);
            }

            else if (msg.ProgressState == ConfigurationProgressStatus.PROGRESS_STATE.DETERMINISTIC)
            {
                _logger.Debug($"Configuration Status : {msg.ConfigureState}");
                // Cleared up front so that a non-gateway device, or a gateway step that sets no
                // description, does not keep the previous step's text.
                _configurationDialogStateChanged.Description = string.Empty;

                if (DeviceInfo.IsGateway == true)
                {
                    // Each gateway step copies the message's percentage and sets step-specific
                    // text. The first three steps change only Description, so Message keeps
                    // whatever an earlier step set, such as MessageConfiguringWIFI after
                    // CONFIGURING_WIFI.
                    if (msg.ConfigureState == ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_IPADDRESS)
                    {
                        _configurationDialogStateChanged.Percentage = msg.ProgressPercentage;
                        _configurationDialogStateChanged.IsInderminate = false;
                        _configurationDialogStateChanged.Description = AppResources.MessageObtainingIPAddress;
                        GalraLio.AppMessenger.Publish(_configurationDialogStateChanged);
                    }
                    else if (msg.ConfigureState == ConfigurationProgressStatus.CONFIGURE_STATUS.CONNECTING_TO_WIFI)
                    {
                        _configurationDialogStateChanged.Percentage = msg.ProgressPercentage;
                        _configurationDialogStateChanged.IsInderminate = false;
                        _configurationDialogStateChanged.Description = AppResources.MessageWaitingForNetwork;
                        GalraLio.AppMessenger.Publish(_configurationDialogStateChanged);
                    }

                    else if (msg.ConfigureState == ConfigurationProgressStatus.CONFIGURE_STATUS.CHECK_WIFICONNECTION)
                    {
                        _configurationDialogStateChanged.Percentage = msg.ProgressPercentage;
                        _configurationDialogStateChanged.IsInderminate = false;
                        _configurationDialogStateChanged.Description = AppResources.MessageConnectingToWIFI;
                        GalraLio.AppMessenger.Publish(_configurationDialogStateChanged);
                    }

                    else if (msg.ConfigureState == ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI)
                    {
                        // The Wi-Fi step sets both lines of text: the step title in Message and
                        // the credentials detail in Description.
                        _configurationDialogStateChanged.Percentage = msg.ProgressPercentage;
                        _configurationDialogStateChanged.IsInderminate = false;
                        _configurationDialogStateChanged.Message = AppResources.MessageConfiguringWIFI;
                        _configurationDialogStateChanged.Description = AppResources.MessageConfiguringWIFIcredentials;
                        GalraLio.AppMessenger.Publish(_configurationDialogStateChanged);
                    }
                    else if (msg.ConfigureState == ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_ETHERNET)
                    {
                        // The Ethernet step sets only Message, so Description stays empty from the
                        // reset above.
                        _configurationDialogStateChanged.Percentage = msg.ProgressPercentage;
                        _configurationDialogStateChanged.IsInderminate = false;
                        _configurationDialogStateChanged.Message = AppResources.MessageConfiguringEthernet;
                        GalraLio.AppMessenger.Publish(_configurationDialogStateChanged);
                    }
                    else if (msg.ConfigureState == ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_NAME)
                    {
                        // Name, account and finalising steps each set a new Message and leave
                        // Description empty.
                        _configurationDialogStateChanged.Percentage = msg.ProgressPercentage;
                        _configurationDialogStateChanged.IsInderminate = false;
                        _configurationDialogStateChanged.Message = AppResources.MessageConfiguringGatewayName;
                        _configurationDialogStateChanged.Description = string.Empty;
                        GalraLio.AppMessenger.Publish(_configurationDialogStateChanged);
                    }
                    else if (msg.ConfigureState == ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_HOBOLINK_ACCOUNT)
                    {
                        _configurationDialogStateChanged.Percentage = msg.ProgressPercentage;
                        _configurationDialogStateChanged.IsInderminate = false;
                        _configurationDialogStateChanged.Message = AppResources.MessageConfiguringVELRAVIKCloudAccount;
                        _configurationDialogStateChanged.Description = string.Empty;
                        GalraLio.AppMessenger.Publish(_configurationDialogStateChanged);
                    }
                    else if (msg.ConfigureState == ConfigurationProgressStatus.CONFIGURE_STATUS.FINAlISING_CONFIGURATION)
                    {
                        _configurationDialogStateChanged.Percentage = msg.ProgressPercentage;
                        _configurationDialogStateChanged.IsInderminate = false;
                        _configurationDialogStateChanged.Message = AppResources.MessageFinalisingConfiguration;
                        _configurationDialogStateChanged.Description = string.Empty;
                        GalraLio.AppMessenger.Publish(_configurationDialogStateChanged);
                    }

                }
                else
                {
                    // For loggers and shuttles, every deterministic message is published with its
                    // percentage copied as is, for example 40 stays 40. The text is picked by
                    // IsShuttle.
                    _configurationDialogStateChanged.Percentage = msg.ProgressPercentage;
                    _configurationDialogStateChanged.IsInderminate = false;
                    _configurationDialogStateChanged.Message = IsShuttle ? AppResources.MessageStartingShuttle : AppResources.MessageConfiguringLogger;
                    GalraLio.AppMessenger.Publish(_configurationDialogStateChanged);
                }
            }
        }
        #endregion
    }
}
