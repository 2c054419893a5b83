using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using LorraVex.Cloud.Extensions;
using LorraVex.Cloud.Services;
using LorraVex.Cloud.Upload;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.Network;
using LorraVex.Utilities;

namespace LorraVex.Cloud.HOBOlink;

/// <summary>
/// Signs in to HOBOlink with the password grant and keeps the signed-in account and the endpoints
/// of the selected environment. Every call returns a CloudResult, so callers never see an
/// exception; a sign-in result is also published as a CloudConnectionStatusChangeMessage.
/// </summary>
public class HOBOlinkAccountService : IAccountService
{
    private readonly IWebService _webService;
    private readonly ILogger _logger;

    /// <summary>
    /// Reply of the token endpoint.
    /// </summary>
    private class TokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("user_id")]
        public long UserId { get; set; }

        [JsonProperty("passkey")]
        public int PassKey { get; set; }

        [JsonProperty("user_migration_status")]
        public string UserMigrationStatus { get; set; }
    }

    public HOBOlinkAccountService(IWebService webService, ILogger logger)
    {
        _webService = webService;
        _logger = logger;
        ChangeEnvironment(NorsaFen.Current.Environment);
    }

    /// <summary>
    /// The signed-in account; null until a sign-in succeeds and again after Logout.
    /// </summary>
    public IAccount Account { get; private set; }

    public (double Latitude, double Longitude) UserLocation { get; set; }

    public Dictionary<string, string> Urls { get; private set; }

    public string WebServiceUrl { get; private set; }

    private CloudType CurrentCloudType => NorsaFen.Current.IsNghlEnvironment() ? CloudType.NGHLHOBOlink : CloudType.HOBOlink;

    #region Sign in

    /// <summary>
    /// Asks the token endpoint for a token with the user's credentials. Only a 200 reply with a
    /// token signs the user in; the account in place is kept on any failure.
    /// </summary>
    public async Task<CloudResult> Login(string userName, string password)
    {
        CloudResult cloudResult;

        try
        {
            var parameters = new Dictionary<string, string>()
            {
                { Definitions.HTTP_HEADER_GRANT_TYPE_KEY, Definitions.HTTP_HEADER_GRANT_TYPE_VALUE },
                { Definitions.HTTP_HEADER_CLIENT_ID_KEY, Definitions.HTTP_HEADER_CLIENT_ID_VALUE },
                { Definitions.HTTP_HEADER_CLIENT_SECRETE_KEY, Definitions.HTTP_HEADER_CLIENT_SECRETE_VALUE },
                { Definitions.HTTP_HEADER_USER_NAME_KEY, userName },
                { Definitions.HTTP_HEADER_PASSWORD_KEY, password }
            };

            var response = await _webService.Receive<TokenResponse>(Urls[Definitions.API_TOKEN], RequestMethod.POST, new FormUrlEncodedContent(parameters));
            var status = response.Status.ToCloudConnectionStatus();
            var token = response.ParsedObject;

            if (status == CloudConnectionStatus.LoggedIn && !string.IsNullOrEmpty(token?.AccessToken))
            {
                Account = new HOBOlinkAccount(token.UserId, userName, token.PassKey, password, token.AccessToken, token.UserMigrationStatus,
                    CurrentCloudType, CloudConnectionStatus.LoggedIn);
                cloudResult = new CloudResult(CloudConnectionStatus.LoggedIn, CurrentCloudType, string.Empty, Account);
            }
            else
            {
                // A 200 reply without a token is not a sign-in.
                cloudResult = new CloudResult(status == CloudConnectionStatus.LoggedIn ? CloudConnectionStatus.Invalid_Credentials : status,
                    CurrentCloudType, response.Content);
            }

            _logger.Information($"HOBOlinkAccountService.Login: {cloudResult.Result}");
        }
        catch (Exception ex)
        {
            cloudResult = ToCloudResult("Login", ex);
        }

        Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
        return cloudResult;
    }

    /// <summary>
    /// Signs in only when the credentials are those of the account already signed in online;
    /// the names given replace the ones held.
    /// </summary>
    public CloudResult OfflineLogin(string userName, string password, int userId, string firstName, string lastName)
    {
        if (Account == null || Account.UserId != userId || Account.Username != userName || Account.Password != password)
        {
            return new CloudResult(CloudConnectionStatus.Invalid_Credentials, CurrentCloudType, string.Empty);
        }

        if (Account is HOBOlinkAccount account)
        {
            account.FirstName = firstName;
            account.LastName = lastName;
        }

        return new CloudResult(CloudConnectionStatus.LoggedIn, CurrentCloudType, string.Empty, Account);
    }

    /// <summary>
    /// The token endpoint takes the password grant only, so a new token is asked for with the
    /// credentials of the signed-in account.
    /// </summary>
    public Task<CloudResult> RefreshToken()
    {
        if (Account == null)
        {
            return Task.FromResult(new CloudResult(CloudConnectionStatus.Invalid_Credentials, CurrentCloudType, string.Empty));
        }

        return Login(Account.Username, Account.Password);
    }

    public void SetAccountDetails(IAccount account)
    {
        Account = account;
    }

    public void Logout()
    {
        _logger.Information("HOBOlinkAccountService.Logout");
        Account = null;
    }

    #endregion Sign in

    #region Account requests

    public Task<CloudResult> CreateAccount(Dictionary<string, object> keyValuePairs)
    {
        return SendAccountRequest("CREATE_ACCOUNT", keyValuePairs, CloudConnectionStatus.NotActivated);
    }

    public Task<CloudResult> ActivateAccount(Dictionary<string, object> keyValuePairs)
    {
        return SendAccountRequest("ACTIVATE_ACCOUNT", keyValuePairs, CloudConnectionStatus.Activated);
    }

    public Task<CloudResult> GeneratePasswordResetRequest(Dictionary<string, object> keyValuePairs)
    {
        return SendAccountRequest("PASSWORD_RESET_REQUEST", keyValuePairs, CloudConnectionStatus.ResetPasswordRequested);
    }

    public Task<CloudResult> GeneratePasswordResetRequestForLocalUser(Dictionary<string, object> keyValuePairs)
    {
        return SendAccountRequest("LOCAL_USER_PASSWORD_RESET_REQUEST", keyValuePairs, CloudConnectionStatus.ResetPasswordRequested);
    }

    public Task<CloudResult> VerifyPasswordResetRequest(Dictionary<string, object> keyValuePairs)
    {
        return SendAccountRequest("VERIFY_PASSWORD_RESET_REQUEST", keyValuePairs, CloudConnectionStatus.VerifiedResetPasswordRequest);
    }

    public Task<CloudResult> ResendAccountActivationCode(Dictionary<string, object> keyValuePairs)
    {
        return SendAccountRequest("RESEND_ACTIVATION_CODE", keyValuePairs, CloudConnectionStatus.ActivationCodeRequested);
    }

    /// <summary>
    /// Posts the pairs as JSON to the endpoint under urlKey; a 2xx reply gives successStatus,
    /// any other reply its mapped status with the body as message.
    /// </summary>
    private async Task<CloudResult> SendAccountRequest(string urlKey, Dictionary<string, object> keyValuePairs, CloudConnectionStatus successStatus)
    {
        try
        {
            var json = JsonConvert.SerializeObject(keyValuePairs);
            var response = await _webService.Receive<object>(Urls[urlKey], RequestMethod.POST, Definitions.Content_Type_Application_Json, json);

            _logger.Information($"HOBOlinkAccountService.{urlKey}: {response.Status}");

            var succeeded = (int)response.Status >= 200 && (int)response.Status <= 299;
            return new CloudResult(succeeded ? successStatus : response.Status.ToCloudConnectionStatus(), CurrentCloudType, response.Content);
        }
        catch (Exception ex)
        {
            return ToCloudResult(urlKey, ex);
        }
    }

    /// <summary>
    /// Server errors keep their status and the parsed ServiceError; a failed connection is a
    /// NetworkError, a cancelled request Cancelled, anything else Unknown.
    /// </summary>
    private CloudResult ToCloudResult(string caller, Exception exception)
    {
        _logger.Error($"HOBOlinkAccountService.{caller}: Exception {exception.Message} with stacktrace {exception.StackTrace}");

        switch (exception)
        {
            case ServerErrorException serverError:
                var parsed = JsonExtensions.TryDeserializeObject(serverError.Content, out ServiceError responseError);
                var status = serverError.StatusCode == HttpStatusCode.BadRequest ? CloudConnectionStatus.BadRequest : CloudConnectionStatus.ServerError;
                return new CloudResult(status, CurrentCloudType, serverError.Content, parsed ? responseError : null);
            case TaskCanceledException:
                return new CloudResult(CloudConnectionStatus.Cancelled, CurrentCloudType, string.Empty);
            case HttpRequestException:
                return new CloudResult(CloudConnectionStatus.NetworkError, CurrentCloudType, string.Empty);
            default:
                return new CloudResult(CloudConnectionStatus.Unknown, CurrentCloudType, string.Empty);
        }
    }

    #endregion Account requests

    #region Environment

    /// <summary>
    /// Points the service at the environment's server: WebServiceUrl, the NGHL paths of
    /// HOBOlinkConstants and every entry of Urls. customURL is the HOBOlink server for CustomURL; a
    /// custom address other than the default one serves the NGHL paths too.
    /// </summary>
    public void ChangeEnvironment(CloudEnvironment newEnvironment, string customURL = "")
    {
        var nghlHost = "cloud-platform.example/";
        switch (newEnvironment)
        {
            case CloudEnvironment.Development:
                WebServiceUrl = "https://dev.webservice.example/";
                break;
            case CloudEnvironment.DevelopmentRC:
                WebServiceUrl = "https://rc.webservice.example/";
                break;
            case CloudEnvironment.QA:
                WebServiceUrl = "https://qa.webservice.example/";
                break;
            case CloudEnvironment.StandBy:
                WebServiceUrl = "https://standby.webservice.example/";
                break;
            case CloudEnvironment.Stagging:
                WebServiceUrl = "https://stg.webservice.example/";
                break;
            case CloudEnvironment.CustomURL:
                WebServiceUrl = customURL;
                break;
            case CloudEnvironment.NHGL_Dev:
                nghlHost = "dev." + nghlHost;
                break;
            case CloudEnvironment.NGHL_Staging:
                nghlHost = "stg." + nghlHost;
                break;
            default:
                WebServiceUrl = HOBOlinkConstants.SERVER_PATH;
                break;
        }

        var isCustomNghl = !string.IsNullOrEmpty(customURL) && customURL != HOBOlinkConstants.SERVER_PATH;
        HOBOlinkConstants.NGHL_SERVER_PATH = isCustomNghl ? customURL : "https://api." + nghlHost;
        HOBOlinkConstants.NGHL_LOGIN_API = (isCustomNghl ? customURL : "https://" + nghlHost) + "hc/";
        HOBOlinkConstants.NGHL_DATAPLAN_RENEW_SERVER_PATH = (isCustomNghl ? customURL : "https://" + nghlHost) + "dataplans/renew/";

        // NGHL environments keep their whole API on the NGHL server.
        if (newEnvironment == CloudEnvironment.NHGL_Dev || newEnvironment == CloudEnvironment.NGHL_Staging || newEnvironment == CloudEnvironment.NGHL_Production)
        {
            WebServiceUrl = HOBOlinkConstants.NGHL_SERVER_PATH;
        }

        // {0}/{1} are filled in by the callers with string.Format; UPLOAD_CONFIGURATION gets the
        // user id appended.
        Urls = new Dictionary<string, string>()
        {
            { Definitions.API_TOKEN, WebServiceUrl + "oauth/token" },
            { "CREATE_ACCOUNT", WebServiceUrl + "v1/account" },
            { "ACTIVATE_ACCOUNT", WebServiceUrl + "v1/account/activate" },
            { "RESEND_ACTIVATION_CODE", WebServiceUrl + "v1/account/activate/resend" },
            { "PASSWORD_RESET_REQUEST", WebServiceUrl + "v1/account/password/reset" },
            { "LOCAL_USER_PASSWORD_RESET_REQUEST", WebServiceUrl + "v1/account/password/reset/local" },
            { "VERIFY_PASSWORD_RESET_REQUEST", WebServiceUrl + "v1/account/password/reset/verify" },
            { Definitions.UPLOAD_CONFIGURATION, WebServiceUrl + "v1/configurations/user/" },
            { Definitions.PUT_CONFIGURATION, WebServiceUrl + "v1/loggers" },
            { Definitions.UPLOAD_READOUT, WebServiceUrl + "v1/readouts/{0}" },
            { Definitions.DATE_RANGE_UPLOAD_READOUT, WebServiceUrl + "v1/readouts/{0}/range" },
            { Definitions.GET_FIRMWARE_VERSIONS, HOBOlinkConstants.NGHL_SERVER_PATH + "v1/firmware/versions?loggers={0}&all={1}" },
            { Definitions.GET_FIRMWARE, HOBOlinkConstants.NGHL_SERVER_PATH + "v1/firmware/{0}" }
        };

        _logger.Information($"HOBOlinkAccountService.ChangeEnvironment: {newEnvironment} {WebServiceUrl}");
    }

    #endregion Environment
}
