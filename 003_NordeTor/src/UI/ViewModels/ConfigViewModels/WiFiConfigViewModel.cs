/*
 * Lets the user set the Wi-Fi network name and password held in the connected device's properties,
 * and offers the phone's current network as a one-tap choice. The constructor wires the commands
 * and resolves services. It starts an iOS location-permission check in the background, because iOS
 * 13 and later need that permission before the current SSID can be read. It then loads values
 * through SetDefaultValues and UpdateValues. Assigning NetworkName or NetworkPassword revalidates
 * at once, and SaveProperty writes trimmed values to the device only when validation passes. The
 * test-connection button stays hidden because ShouldShowTestConnection returns false, although its
 * handler still opens a cancellable dialog and publishes a start message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using LightInject;
using NordeTor.UI.Interfaces;
using LorraVex.Devices.Properties;
using LorraVex;
using LorraVex.Platform;
using NordeTor.UI.Utilities;
using NordeTor.BL.Messages;
using NordeTor.BL.Helpers;
using CommunityToolkit.Maui.Core;
using NordeTor.UI.Models;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.Resources;
using Microsoft.Maui.Devices;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    [ExcludeFromCodeCoverage]
    public class WiFiConfigViewModel : ConfigViewCellViewModel
    {
        private readonly IWIFIHelper _wifiHelper;
        private readonly IPlatformInfo _platformInfo;
        private readonly IPermissionService _permissionService;
        private readonly IPlatformService _platformService;
        /// <summary>
        /// SSID of the phone's current network with surrounding quotes removed; it is set only when
        /// that network could be read, and CurrentNetworkTapped copies it into NetworkName.
        /// </summary>
        private string _currentNetworkName;
        /// <summary>
        /// Lowest iOS major version at which location permission is checked before the SSID is
        /// read.
        /// </summary>
        private const int MajorVersion = 13;
        #region Properties
        private string _networkName;
        public string NetworkName
        {
            get
            { return _networkName; }
            set
            {
                // Each assignment, including loads in UpdateValues, also rebuilds the cell's
                // summary text and runs Validate, which can change IsError and publish a message.
                SetProperty(ref _networkName, value);
                ConfigurationValue = AppResources.LabelSSID + NetworkName;
                Validate();
            }
        }
        private string _networkPassword;
        public string NetworkPassword
        {
            get
            { return _networkPassword; }
            set
            {
                // Like the name, each password change revalidates immediately.
                SetProperty(ref _networkPassword, value);
                Validate();
            }
        }

        private string _currentNetwork;

        public string CurrentNetwork
        {
            get
            { return _currentNetwork; }
            set
            {
                SetProperty(ref _currentNetwork, value);
            }
        }

        private bool _isCurrentNetworkAvailable;

        public bool IsCurrentNetworkAvailable
        {
            get
            { return _isCurrentNetworkAvailable; }
            set
            {
                SetProperty(ref _isCurrentNetworkAvailable, value);
            }
        }

        private bool _isTestConnectionCommandVisible;
        public bool IsTestConnectionCommandVisible
        {
            get { return _isTestConnectionCommandVisible; }
            set { SetProperty(ref _isTestConnectionCommandVisible, value); }
        }

        #endregion

        #region Commands

        public ICommand CurrentNetworkCommand { get; set; }
        public ICommand TestWifiConnectionCommand { get; set; }
        #endregion

        #region Constructor

        public WiFiConfigViewModel(Dictionary<string, object> config
                                           , List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
        {
            CurrentNetworkCommand = new Command(CurrentNetworkTapped);
            TestWifiConnectionCommand = new AsyncCommand(HandleTestConnectionCommand);
            _wifiHelper = Bootstrapper.Container.GetInstance<IWIFIHelper>();
            _platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>();

            _permissionService = Bootstrapper.Container.GetInstance<IPermissionService>();
            _platformService = Bootstrapper.Container.GetInstance<IPlatformService>();
            // A constructor cannot await, so the permission flow runs on its own and may show
            // dialogs after construction has finished.
            CommandUtility.SafeFireAndForget(RequestLocationPermissionForiOSPlatform());
            SetTestConnectionVisible();
            // Runs the base defaults and then loads the device and network values through
            // UpdateValues.
            SetDefaultValues();
        }

        #endregion

        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            UpdateValues();
        }

        public bool ShouldShowTestConnection()
        {
            //Disable Wi-Fi testing until further notice.
            return false;
        }

        public void SetTestConnectionVisible()
        {
            IsTestConnectionCommandVisible = ShouldShowTestConnection();
        }

        private async Task HandleTestConnectionCommand()
        {
            await TestWifiConnection();
        }

        #region Private Methods

        /// <summary>
        /// Replaces the SSID, clears the password and saves at once. If no current network was ever
        /// read, NetworkName becomes null; when the device's network type is Wi-Fi, validation then
        /// fails and nothing is written.
        /// </summary>
        private void CurrentNetworkTapped(object obj)
        {
            NetworkName = _currentNetworkName;
            NetworkPassword = "";
            SaveProperty();

        }

        private void ReadCurrentlyConnectedWifiNetWorkInformation(bool isLocationPermissionGranted = true)
        {

            // Without permission the helper is not queried, and the network is treated as
            // unavailable.
            var wifiNetwork = isLocationPermissionGranted ? _wifiHelper.GetCurrentNetwork() : null;
            if (wifiNetwork != null && !string.IsNullOrEmpty(wifiNetwork.SSID))
            {
                // Trim('"') removes surrounding quotes, so "\"Home\"" becomes Home.
                _currentNetworkName = wifiNetwork.SSID.Trim('"');
                CurrentNetwork = AppResources.LabelCurrentNetwork + " " + _currentNetworkName;
                IsCurrentNetworkAvailable = true;
            }
            else
                IsCurrentNetworkAvailable = false;

        }

        #endregion
        #region Helpers

        //Required for iOS
        public async Task RequestLocationPermissionForiOSPlatform()
        {
            // Only iOS 13 and later take part; on other platforms this method does nothing.
            if (IsLocationPermissionRequired())
            {
                // Granted reads the network at once. Denied and Disabled only offer to open
                // location settings and do not read again afterwards. Unknown asks first, and on
                // OK requests permission and passes the result on, so a refusal marks the network
                // as unavailable.
                switch (await _permissionService.CurrentPermissionStatus(AppPermission.Location))
                {
                    case AppPermissionStatus.Granted:
                        ReadCurrentlyConnectedWifiNetWorkInformation();
                        break;
                    case AppPermissionStatus.Denied:
                        await DialogService.ShowMessage(AppResources.TitleInformation,
                                AppResources.MessageEnableLocationPermissionForCurrentWifiNetWork, string.Empty,
                                AppResources.ButtonOpenSettings, AppResources.ButtonNameCancel, async (result) =>
                                {
                                    if (result)
                                        _platformService.OpenLocationSettings();
                                });
                        break;
                    case AppPermissionStatus.Disabled:
                        await DialogService.ShowMessage(AppResources.TitleInformation,
                                AppResources.MessageEnableLocationServiceForCurrentWifiNetWork, string.Empty,
                                AppResources.ButtonOpenSettings, AppResources.ButtonNameCancel, async (result) =>
                                {
                                    if (result)
                                        _platformService.OpenLocationSettings();
                                });
                        break;
                    case AppPermissionStatus.Unknown:
                        await DialogService.ShowMessage(AppResources.TitleInformation,
                             AppResources.MessageRequestLocationPermissionForCurrentWifiNetWork, string.Empty,
                             AppResources.ButtonNameOk, AppResources.ButtonNameCancel, async (result) =>
                             {
                                 if (result)
                                     ReadCurrentlyConnectedWifiNetWorkInformation(await RequestLocationPermissionAsync());
                             });
                        break;
                }
            }
        }
        private bool IsLocationPermissionRequired()
        {
            return _platformInfo.CurrentPlatform == Platform.iOS &&
                    _platformInfo.SystemVersion.Major >= MajorVersion;
        }

        /// <summary>
        /// Request Location permission
        /// </summary>
        /// <returns>Returns true if permission is granted else false</returns>
        private async Task<bool> RequestLocationPermissionAsync()
        {
            return await _permissionService.RequestPermissionAsync(AppPermission.Location);
        }
        #endregion

        public override async void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
        {
            #region Method Variables

            // Skips the update unless this cell belongs to the connected device, identified as
            // "model-serial" in UniqueStr.
            if (this.UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
                return;

            // A message that names a changed key is ignored; only a null message or a blank key
            // reloads the values.
            if (message != null && !string.IsNullOrEmpty(message.KeyChanged))
                return;
            #endregion

            if (_wifiHelper == null)
                return;

            var device = GalraLio.Session.ConnectedDevice.Device;

            // Platforms that need no permission are treated as granted.
            var isLocationPermissionGranted = !IsLocationPermissionRequired() ||
                (await _permissionService.CurrentPermissionStatus(AppPermission.Location) ==
                        AppPermissionStatus.Granted);

            // On Mac Catalyst the current network is never read.
            if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            {
                IsCurrentNetworkAvailable = false;
            }
            else
            {
                ReadCurrentlyConnectedWifiNetWorkInformation(isLocationPermissionGranted);
            }

            // Going through the setters revalidates and overwrites any unsaved edits with the
            // device's stored values.
            NetworkName = device.Properties.SSID.Value;
            NetworkPassword = device.Properties.WiFiPassword.Value;

            ConfigurationValue = AppResources.LabelSSID + device.Properties.SSID.Value;
        }

        #region Validate
        /// <summary>
        /// Checks only when the device's selected network type is Wi-Fi. A blank SSID is an error,
        /// and a password that is not blank must be 8 to 63 characters after trimming: "  abc1234
        /// " trims to 7 and fails. An empty or whitespace-only password passes. IsError is cleared
        /// first, while Error keeps its old text. The UI notification and the error-state message
        /// run on every call, valid or not.
        /// </summary>
        public override bool Validate()
        {
            IsError = false;
            if (GalraLio.Session.ConnectedDevice.Device.Properties.SelectedNetworkType.Value == GatewayNetworkType.WIFI)
            {
                if (string.IsNullOrWhiteSpace(NetworkName))
                {
                    IsError = true;
                    Error = AppResources.ErrorInvalidWIFISSID;
                }
                else if (!string.IsNullOrWhiteSpace(NetworkPassword))
                {
                    if ((NetworkPassword.Trim().Length < 8) || (NetworkPassword.Trim().Length > 63))
                    {
                        IsError = true;
                        Error = AppResources.ErrorInvalidWIFIPassword;
                    }
                }
            }
            NotifyUIForUpdate();
            CompareErrorStateAndPublishMessage();
            return !IsError;
        }

        #endregion

        #region Save
        public override void SaveProperty()
        {
            // The summary is updated before validation, so the typed name shows even when saving
            // is refused.
            ConfigurationValue = AppResources.LabelSSID + NetworkName;//Show Value on UI.
            if (!Validate())
                return;

            var connectedDevice = GalraLio.Session.ConnectedDevice.Device;

            // Values are trimmed on save, so a password of spaces alone passes validation and is
            // stored as "".
            connectedDevice.Properties.SSID.Value = string.IsNullOrEmpty(NetworkName) ? "" : NetworkName.Trim();
            connectedDevice.Properties.WiFiPassword.Value = string.IsNullOrEmpty(NetworkPassword) ? "" : NetworkPassword.Trim();
        }
        #endregion

        private async Task TestWifiConnection()
        {
            // The cancel callback reads dialogId only when it is tapped, so it sees the id
            // assigned once the dialog has opened.
            Guid dialogId = Guid.Empty;
            var tokenSource = new CancellationTokenSource();
            var selectedDevice = GalraLio.Session.ConnectedDevice.Device;

            Guid id = await DialogService.ShowInderminate(string.Empty, AppResources.LabelTestingWifiConnection, AppResources.MessageTapToCancel,
                                                      new Action(() =>
                                                      {
                                                          // The check on IsCancellationRequested makes only
                                                          // the first tap publish the aborting text and cancel
                                                          // the token.
                                                          if (tokenSource != null && !tokenSource.IsCancellationRequested)
                                                          {
                                                              DialogStateChangedMessage dialogue = new DialogStateChangedMessage()
                                                              {
                                                                  Message = AppResources.MessageAbortingWifiTestConnection,
                                                                  Description = "",
                                                                  IsInderminate = true,
                                                                  ID = dialogId
                                                              };
                                                              GalraLio.AppMessenger.Publish(dialogue);
                                                              tokenSource.Cancel();
                                                          }
                                                      }));
            dialogId = id;
            // Publishing the start message with the dialog's id is the last step; this method
            // awaits no result and never passes the token on.
            GalraLio.AppMessenger.Publish(new GatewayNetworkSettingConfigurationStarted(dialogId));
        }
    }
}
