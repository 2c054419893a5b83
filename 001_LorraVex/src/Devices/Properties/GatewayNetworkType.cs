namespace LorraVex.Devices.Properties;

/// <summary>
/// Represents the type of network the Gateway supports and currently connected to.
/// </summary>
public enum GatewayNetworkType
{
    /// <summary>
    /// Ethernet.
    /// </summary>
    Ethernet,

    /// <summary>
    /// WIFI.
    /// </summary>
    WIFI,

    /// <summary>
    /// Unkknown.
    /// </summary>
    Unknown,
    /// <summary>
    /// Ethernet with an address from DHCP, and a cellular modem. No file gives their values: the
    /// next ones are assigned.
    /// </summary>
    DHCP,
    Modem
}
