namespace LorraVex.Devices.Configuration.Gateway;

/// <summary>
/// Defines the return codes for requests from the Server.
/// </summary>
public enum GATEWAY_RESPONSE_CODE
{
    #pragma warning disable SA1602 // Enumeration items should be documented
    /// <summary>
    /// Codes 0 to 3 are general request results, and the gateway-specific codes start at 32768, so
    /// the two ranges never overlap.
    /// </summary>
    OK = 0,
    ERROR = 1,
    NOT_FOUND = 2, // Resource requested not found
    PARAM_INVALID = 3, // One of the parameters was invalid (e.g. HB-UIS-xxxx user entered a code for another CX? )
    NO_NAME_SET = 32768,
    /// <summary>
    /// The gateway codes from here on follow 32768 (NO_NAME_SET) with a gap, as 32769 and 32770 are
    /// unused.
    /// </summary>
    PACKETS_MISSING = 32771,
    ERROR_SAVING = 32772,
    NO_NETWORK = 32773,
    NO_ITC = 32774,
    ITC_AUTH_FAILURE = 32775,
    ITC_ACCOUNT_INVALID = 32776,
    WRONG_PREVILEGE = 32777,
    GATEWAY_NAME_INVALID = 32778,
    CONFIG_ID_INVALID = 32779, // configurationID is <= 0
    NO_CONFIG = 32780, // No configuration set. Attach a logger and do a Configure operation
    DATE_TIME_INVALID = 32781, // iOS device date and time is incorrect. This is a SYNC error message.
    #pragma warning restore SA1602 // Enumeration items should be documented
}
