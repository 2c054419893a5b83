/*
 * Reports connectivity changes: each platform network status change is passed to the base class's
 * OnConnectivityChanged together with the current HasNetworkAccess result.
 */
using Windows.Networking.Connectivity;
using LorraVex.Common.Platform.Network;
using LorraVex.Platform.Network;

namespace LorraVex.UWP.Network
{
    internal class NetworkService : BaseNetworkService, INetworkService
    {
        public NetworkService()
        {
            NetworkInformation.NetworkStatusChanged += NetworkInformationNetworkStatusChanged;
        }

        private void NetworkInformationNetworkStatusChanged(object sender)
        {
            OnConnectivityChanged(this, HasNetworkAccess());
        }
    }
}
