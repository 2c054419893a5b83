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
    InvalidAuth,

    /// <summary>
    /// No network interface, and the cellular reception/data states the status icons show. No
    /// file gives their values: the next ones are assigned.
    /// </summary>
    NotExist,
    FullReceptionData,
    FullReceptionNoData,
    PartReceptionData,
    NoReceptionNoData
}
