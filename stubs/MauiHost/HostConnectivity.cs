// Stands in for the Windows platform's Connectivity: network state from this machine's network
// interfaces.
using System.Net.NetworkInformation;
using Microsoft.Maui.Networking;

namespace MauiHost
{
    /// <summary>
    /// Reports internet access while any network interface other than loopback is up.
    /// </summary>
    sealed class HostConnectivity : IConnectivity
    {
        EventHandler<ConnectivityChangedEventArgs> _connectivityChanged;

        public IEnumerable<ConnectionProfile> ConnectionProfiles =>
            UpInterfaces().Select(n => n.NetworkInterfaceType switch
            {
                NetworkInterfaceType.Wireless80211 => ConnectionProfile.WiFi,
                NetworkInterfaceType.Ethernet or NetworkInterfaceType.GigabitEthernet or NetworkInterfaceType.FastEthernetT
                    or NetworkInterfaceType.FastEthernetFx or NetworkInterfaceType.Ethernet3Megabit => ConnectionProfile.Ethernet,
                NetworkInterfaceType.Wwanpp or NetworkInterfaceType.Wwanpp2 => ConnectionProfile.Cellular,
                _ => ConnectionProfile.Unknown
            }).Distinct().ToList();

        /// <summary>
        /// Only Internet or None is reported in this stub, from whether any non-loopback interface
        /// is up, whereas MAUI on Windows also reports Local and ConstrainedInternet from the
        /// connection's connectivity level.
        /// </summary>
        public NetworkAccess NetworkAccess => UpInterfaces().Any() ? NetworkAccess.Internet : NetworkAccess.None;

        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add
            {
                if (_connectivityChanged is null)
                {
                    NetworkChange.NetworkAvailabilityChanged += OnNetworkAvailabilityChanged;
                }

                _connectivityChanged += value;
            }
            remove
            {
                _connectivityChanged -= value;

                if (_connectivityChanged is null)
                {
                    NetworkChange.NetworkAvailabilityChanged -= OnNetworkAvailabilityChanged;
                }
            }
        }

        void OnNetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e) =>
            _connectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));

        static IEnumerable<NetworkInterface> UpInterfaces() =>
            NetworkInterface.GetAllNetworkInterfaces().Where(n =>
                n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
    }
}
