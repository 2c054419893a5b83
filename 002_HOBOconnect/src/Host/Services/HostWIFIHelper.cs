using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;

namespace HOBOconnect.Host.Services;

/// <summary>
/// Wi-Fi details on this host, which has no Wi-Fi connection profile to read: as on Windows with
/// no Wi-Fi internet connection, there is no network and no signal.
/// </summary>
public class HostWIFIHelper : IWIFIHelper
{
    public WIFINetwork? GetCurrentNetwork()
    {
        return null;
    }

    public int GetWifiSignalStrength()
    {
        return 0;
    }
}
