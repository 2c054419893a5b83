namespace LorraVex.Devices.States;

/// <summary>
/// Represents the Gateway Network Status.
/// </summary>
public enum GatewayNetworkStatus
{
    /// <summary>
    /// No internet or mobile data
    /// </summary>
    NoInternet,

    /// <summary>
    /// Internet but connection is unstable
    /// </summary>
    Unstable,

    /// <summary>
    /// Connected to internet
    /// </summary>
    Stable,

    /// <summary>
    /// Invalid authentication
    /// </summary>
    InvalidAuth
}
