using LorraVex.Common.Platform.Network;
using LorraVex.Platform.Network;
using Microsoft.Maui.Networking;

namespace LorraVex.Platform.Host
{
    /// <summary>
    /// Network service of a host without the Windows network API: forwards the connectivity
    /// changes that the host reports as connectivity notifications.
    /// </summary>
    internal class HostNetworkService : BaseNetworkService, INetworkService
    {
        public HostNetworkService()
        {
            // The handler stays subscribed for the lifetime of the process.
            Connectivity.ConnectivityChanged += ConnectivityConnectivityChanged;
        }

        private void ConnectivityConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            OnConnectivityChanged(this, HasNetworkAccess());
        }
    }
}
