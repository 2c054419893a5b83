namespace LorraVex.Cloud.HOBOlink;

/// <summary>
/// Server paths and keys of the cloud. The paths follow the selected CloudEnvironment: the account
/// service sets them in ChangeEnvironment, so a read always sees the environment in use.
/// </summary>
public static class HOBOlinkConstants
{
    /// <summary>
    /// Default web service endpoint (production); every path below ends with a slash.
    /// </summary>
    public const string SERVER_PATH = "https://webservice.example/";

    /// <summary>
    /// Base of the NGHL REST API, e.g. "v1/user/organisations" is appended to it.
    /// </summary>
    public static string NGHL_SERVER_PATH { get; internal set; } = "https://api.cloud-platform.example/";

    /// <summary>
    /// NGHL sign-in page; the caller appends its platform name, and the site itself is this path
    /// without "/hc".
    /// </summary>
    public static string NGHL_LOGIN_API { get; internal set; } = "https://cloud-platform.example/hc/";

    /// <summary>
    /// Data plan renewal page; the caller appends the logger serial number.
    /// </summary>
    public static string NGHL_DATAPLAN_RENEW_SERVER_PATH { get; internal set; } = "https://cloud-platform.example/dataplans/renew/";

    /// <summary>
    /// Token of the open firmware API, sent under a "Bearer" header.
    /// </summary>
    public const string OPEN_API_ACCESS_TOKEN = "YOUR_OPEN_API_ACCESS_TOKEN";

    public const string MIXPANEL_PROJECT_TOKEN = "YOUR_MIXPANEL_PROJECT_TOKEN";
}
