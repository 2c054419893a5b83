/*
 * Outcome of authenticating with a logger: success, rejection, no response, or a failed key
 * exchange. AUTHENTICATED is 0, so it is also the default value.
 */
namespace LorraVex.Devices.Connection;

/// <summary>
/// Encapsulates the possible authentication states.
/// </summary>
public enum LOGGER_AUTHENTICATION_STATUS
{
    #pragma warning disable SA1602 // Enumeration items should be documented
    AUTHENTICATED,
    AUTHENTICATION_FAILED,
    DEVICE_NOT_RESPONDING,
    FAILED_TO_EXCHANGE_KEYS
    #pragma warning restore SA1602 // Enumeration items should be documented
}
