/*
 * Internal gateway Wi-Fi connection outcomes; INVALID_PASSWORD is 0 and so is the default value.
 */
namespace LorraVex.Devices.Configuration.Gateway;

internal enum WifiConnectionState
{
    INVALID_PASSWORD,
    CONNECTED,
    CONNECTION_TIMEOUT,
    UNKNOWN,
    NETWORK_FOUND
}
