/*
 * Gives the Wi-Fi signal strength and the current network.
 */
using NordeTor.UI.Models;
namespace NordeTor.UI.Interfaces
{
    public interface IWIFIHelper
    {
        int GetWifiSignalStrength();
        WIFINetwork GetCurrentNetwork();
    }
}
