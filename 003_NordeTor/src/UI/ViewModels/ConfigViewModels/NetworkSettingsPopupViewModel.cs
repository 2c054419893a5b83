/*
 * Backs a popup that edits a gateway device's network setup: either Ethernet with DHCP or static
 * addresses, or Wi-Fi with a network name and password. UpdateValues copies the connected device's
 * network properties into the bindable fields, builds the summary text in ConfigurationValue and
 * validates. SaveProperty validates again and, only when that passes, writes the fields for the
 * selected type back to the device properties. Validate keeps IsError and Error current and passes
 * the outcome on through the base class. CurrentNetworkCommand offers the phone's own Wi-Fi
 * network as a shortcut for filling in the network name.
 */
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using System.Collections.Generic;
using System.Net;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    using Command = NordeTor.UI.Utilities.Command;

    public class NetworkSettingsPopupViewModel : InfoConfigViewCellViewModel
    {
        /// <summary>
        /// Used by UpdateValues to read the phone's current Wi-Fi network.
        /// </summary>
        private readonly IWIFIHelper _wifiHelper;
        private GatewayNetworkType _networkType;
        private int _networkTypeSelectedIndex;
        private string _networkName;
        private string _networkPassword;
        private bool _isDHCP;
        private string _macAddress;
        private string _ipAddress;
        private string _subnetMask;
        private string _router;
        private string _dnsMask1;
        private string _dnsMask2;
        private string _dnsMask3;
        private string _currentNetwork;
        private bool _isCurrentNetworkAvailable;
        private List<string> _networkTypes;

        public GatewayNetworkType NetworkType
        {
            get => _networkType;
            set
            {
                // NetworkType and NetworkTypeSelectedIndex mirror each other. Each pushes into the
                // other only when SetProperty reports a change, so the echo finds the value
                // already stored and the pair settles after one round.
                if (SetProperty(ref _networkType, value))
                    NetworkTypeSelectedIndex = (int)_networkType;
            }
        }

        public int NetworkTypeSelectedIndex
        {
            get => _networkTypeSelectedIndex;
            set
            {
                if (SetProperty(ref _networkTypeSelectedIndex, value))
                {
                    NetworkType = (GatewayNetworkType)_networkTypeSelectedIndex;
                }
            }
        }

        public string NetworkName
        {
            get => _networkName;
            set => SetProperty(ref _networkName, value);
        }

        public string NetworkPassword
        {
            get => _networkPassword;
            set => SetProperty(ref _networkPassword, value);
        }

        public bool IsDHCP
        {
            get => _isDHCP;
            set => SetProperty(ref _isDHCP, value);
        }

        public string MACAddress
        {
            get => _macAddress;
            set => SetProperty(ref _macAddress, value);
        }

        public string IPAddress
        {
            get => _ipAddress;
            set => SetProperty(ref _ipAddress, value);
        }

        public string SubnetMask
        {
            get => _subnetMask;
            set => SetProperty(ref _subnetMask, value);
        }

        public string Router
        {
            get => _router;
            set => SetProperty(ref _router, value);
        }

        public string DNSMask1
        {
            get => _dnsMask1;
            set => SetProperty(ref _dnsMask1, value);
        }

        public string DNSMask2
        {
            get => _dnsMask2;
            set => SetProperty(ref _dnsMask2, value);
        }

        public string DNSMask3
        {
            get => _dnsMask3;
            set => SetProperty(ref _dnsMask3, value);
        }

        public string CurrentNetwork
        {
            get => _currentNetwork;
            set => SetProperty(ref _currentNetwork, value);
        }

        public bool IsCurrentNetworkAvailable
        {
            get => _isCurrentNetworkAvailable;
            set => SetProperty(ref _isCurrentNetworkAvailable, value);
        }

        public List<string> NetworkTypes
        {
            get => _networkTypes;
            set => SetProperty(ref _networkTypes, value);
        }

        public ICommand CurrentNetworkCommand { get; set; }

        public NetworkSettingsPopupViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
        {
            CurrentNetworkCommand = new Command(CurrentNetworkTapped, false);
            _wifiHelper = Bootstrapper.Container.GetInstance<IWIFIHelper>();
            // Picker labels in index order. NetworkTypeSelectedIndex is cast straight to
            // GatewayNetworkType, so this order has to match the enum's integer values.
            NetworkTypes = [AppResources.LabelEthernet.Trim(),
                AppResources.LabelWiFi.Trim()
                ];
            // Runs last because it needs _wifiHelper already resolved.
            UpdateValues();
        }

        /// <summary>
        /// Takes the name from the phone's current network and clears the password, so the user has
        /// to type the password for that network.
        /// </summary>
        private void CurrentNetworkTapped(object obj)
        {
            NetworkName = CurrentNetwork;
            NetworkPassword = "";
        }

        /// <summary>
        /// Checks only the fields the chosen type uses and stops at the first failure, leaving one
        /// message in Error. Ethernet with DHCP passes without checks. Static Ethernet needs an IP
        /// address, a subnet mask and a router, each parseable by IPAddress.TryParse; the three DNS
        /// fields may be empty but must parse when filled. Any non-Ethernet type is treated as
        /// Wi-Fi: a network name is required and the password must be 8 to 63 characters, so 7
        /// characters fail and 63 pass.
        /// </summary>
        public override bool Validate()
        {
            // The error state is cleared first, so a form that failed before becomes valid once it
            // is fixed.
            IsError = false;
            Error = "";
            if (NetworkType == GatewayNetworkType.Ethernet)
            {
                if (!IsDHCP)
                {
                    if (string.IsNullOrEmpty(IPAddress) || (IPAddress.Length > 0 && !System.Net.IPAddress.TryParse(IPAddress, out System.Net.IPAddress parsedIP)))
                    {
                        IsError = true;
                        Error = $"{AppResources.LabelIPAddress} {AppResources.ErrorInvalidAddress}";
                    }
                    else if (string.IsNullOrEmpty(SubnetMask) || (SubnetMask.Length > 0 && !System.Net.IPAddress.TryParse(SubnetMask, out System.Net.IPAddress parsedMask)))
                    {
                        IsError = true;
                        Error = $"{AppResources.LabelSubnetMask} {AppResources.ErrorInvalidAddress}";
                    }
                    else if (string.IsNullOrEmpty(Router) || (Router.Length > 0 && !System.Net.IPAddress.TryParse(Router, out System.Net.IPAddress parsedRouter)))
                    {
                        IsError = true;
                        Error = $"{AppResources.LabelRouterAddress} {AppResources.ErrorInvalidAddress}";
                    }
                    else if (DNSMask1.Length > 0 && !System.Net.IPAddress.TryParse(DNSMask1, out System.Net.IPAddress parsedDNS1))
                    {
                        IsError = true;
                        Error = $"{AppResources.LabelDNSMask}1 {AppResources.ErrorInvalidAddress}";
                    }
                    else if (DNSMask2.Length > 0 && !System.Net.IPAddress.TryParse(DNSMask2, out System.Net.IPAddress parsedDNS2))
                    {
                        IsError = true;
                        Error = $"{AppResources.LabelDNSMask}2 {AppResources.ErrorInvalidAddress}";
                    }
                    else if (DNSMask3.Length > 0 && !System.Net.IPAddress.TryParse(DNSMask3, out System.Net.IPAddress parsedDNS3))
                    {
                        IsError = true;
                        Error = $"{AppResources.LabelDNSMask}3 {AppResources.ErrorInvalidAddress}";
                    }
                }
            }
            else
            {
                if (string.IsNullOrEmpty(NetworkName))
                {
                    IsError = true;
                    Error = AppResources.ErrorInvalidWIFISSID;
                }
                else
                {
                    if (string.IsNullOrEmpty(NetworkPassword) || NetworkPassword.Length < 8 || NetworkPassword.Length > 63)
                    {
                        IsError = true;
                        Error = AppResources.ErrorInvalidWIFIPassword;
                    }
                }
            }
            // The UI refresh and the base-class error publication run on both outcomes, after
            // IsError has its final value.
            NotifyUIForUpdate();
            CompareErrorStateAndPublishMessage();
            return !IsError;
        }

        public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
        {
            // Ignores refreshes unless this cell belongs to the connected device, matched as model
            // number and serial number joined by a hyphen.
            if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
                return;
            // Messages naming a single changed key are skipped; only full refreshes reload the
            // network fields.
            if (message != null && !string.IsNullOrEmpty(message.KeyChanged)) { return; }
            base.UpdateValues(message);
            var device = GalraLio.Session.ConnectedDevice.Device;
            // A device without a network type property keeps its current field values and summary.
            if (device.Properties.GatewayNetworkType == null) { return; }
            var network = _wifiHelper.GetCurrentNetwork();
            if (network != null)
            {
                // The SSID is shown with surrounding double quotes stripped.
                CurrentNetwork = network.SSID.Trim('"');
                IsCurrentNetworkAvailable = true;
            }
            else
                IsCurrentNetworkAvailable = false;
            // Setting NetworkType also moves the picker index through the mirrored setter.
            NetworkType = device.Properties.GatewayNetworkType.Value;
            NetworkName = device.Properties.SSID.Value;
            NetworkPassword = device.Properties.WiFiPassword.Value;
            IsDHCP = device.Properties.IsDHCPEnabled.Value;
            MACAddress = device.Properties.MACAddress.Value;
            IPAddress = device.Properties.IPAddress.Value;
            SubnetMask = device.Properties.SubnetMask.Value;
            Router = device.Properties.RouterAddress.Value;
            DNSMask1 = device.Properties.DNSMask1.Value;
            DNSMask2 = device.Properties.DNSMask2.Value;
            DNSMask3 = device.Properties.DNSMask3.Value;

            // Builds the summary. Wi-Fi shows the network name. Ethernet shows only the DHCP label
            // when DHCP is on, and otherwise the IP and router addresses. Any other type leaves
            // the summary empty.
            var config = "";
            if (NetworkType == GatewayNetworkType.WIFI)
                config = $"{AppResources.LabelWiFi}\n{AppResources.LabelSSID}{device.Properties.SSID.Value}";
            else if (NetworkType == GatewayNetworkType.Ethernet)
            {
                if (IsDHCP)
                    config = $"{AppResources.LabelDHCPEnabled}";
                else
                    config = $"{AppResources.LabelEthernet}\n{AppResources.LabelIPAddress}{device.Properties.IPAddress.Value}\n{AppResources.LabelRouterAddress}{device.Properties.RouterAddress.Value}";
            }
            ConfigurationValue = config;
            // Validating the freshly loaded values lets the cell show an error for a stored setup
            // that is already invalid.
            Validate();
        }

        public override void SaveProperty()
        {
            // Nothing is written when validation fails; the first error found is shown in a dialog
            // instead.
            if (!Validate())
            {
                DialogService.ShowMessage(AppResources.TitleInvalidData, Error, "", AppResources.ButtonOK);
                return;
            }
            var device = GalraLio.Session.ConnectedDevice.Device;
            // The network type is always written, then only that type's fields, so saving Wi-Fi
            // leaves the stored Ethernet settings as they were, and the reverse. Static addresses
            // are written even when DHCP is on.
            device.Properties.GatewayNetworkType.Value = NetworkType;
            if (NetworkType == GatewayNetworkType.WIFI)
            {
                device.Properties.SSID.Value = NetworkName;
                device.Properties.WiFiPassword.Value = NetworkPassword;
            }
            else
            {
                device.Properties.IsDHCPEnabled.Value = IsDHCP;
                device.Properties.IPAddress.Value = IPAddress;
                device.Properties.SubnetMask.Value = SubnetMask;
                device.Properties.RouterAddress.Value = Router;
                device.Properties.DNSMask1.Value = DNSMask1;
                device.Properties.DNSMask2.Value = DNSMask2;
                device.Properties.DNSMask3.Value = DNSMask3;
            }
        }
    }
}
