/*
 * Reports network access, cellular-only status and the active connection profiles. It tests
 * whether a URL is reachable within a millisecond timeout (default 5000) and raises a bool event
 * when connectivity changes.
 */
namespace LorraVex.Platform.Network;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public interface INetworkService
{
    bool HasNetworkAccess();
    Task<bool> IsReachable(string url = "https://www.google.com", int msTimeout = 5000);
    bool IsCellularOnly();
    event EventHandler<bool> ConnectivityChanged;
    IList<NetworkProfile> ConnectionProfiles { get; }
}

public enum NetworkProfile
{
    Unknown,
    Bluetooth,
    Cellular,
    Ethernet,
    WiFi
}
