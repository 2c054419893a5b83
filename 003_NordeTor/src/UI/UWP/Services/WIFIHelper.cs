/*
 * Reads the current internet connection profile to report the connected Wi-Fi SSID and a signal
 * strength as a percentage of five bars.
 */
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using Windows.Networking.Connectivity;

namespace NordeTor.UI.UWP.Services;

public class WIFIHelper : IWIFIHelper
{
    private const int maxBarSignalStrength = 5;

    public WIFINetwork? GetCurrentNetwork()
    {
        var connectionProfile = NetworkInformation.GetInternetConnectionProfile();

        // Returns null when there is no internet connection or when it is not over WLAN.
        if (connectionProfile == null || !connectionProfile.IsWlanConnectionProfile) 
        {
            return null;
        }

        var wifiDetails = new WIFINetwork
        {
            SSID = connectionProfile.WlanConnectionProfileDetails.GetConnectedSsid()
        };

        return wifiDetails;
    }

    public int GetWifiSignalStrength()
    {
        var connectionProfile = NetworkInformation.GetInternetConnectionProfile();
        // A missing profile or a missing bar count converts to 0.
        var signalStrength = Convert.ToInt32(connectionProfile?.GetSignalBars());

        // Integer math on five bars, e.g. 3 bars gives 3*100/5 = 60.
        return signalStrength * 100 / maxBarSignalStrength;
    }
}
