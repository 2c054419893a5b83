/*
 * Calls the organisation, permission and data-plan endpoints of the HOBOlink cloud and turns each
 * reply into a CloudResult. Each method builds a path under NGHL_SERVER_PATH and sends it through
 * the web service. The current account's token goes in a Bearer header, and the HTTP status is
 * mapped to a connection status. Errors inside each try become results: HttpRequestException gives
 * ServerError, TaskCanceledException gives Cancelled, and anything else gives Unknown, each with
 * null data. Every method except GetUserPermissions publishes the result as a
 * CloudConnectionStatusChangeMessage on both success and failure.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using LorraVex.Abstractions.Cloud;
using LorraVex.Cloud;
using LorraVex.Cloud.Extensions;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Cloud.Services;
using LorraVex.Cloud.Upload;
using LorraVex.Logs;
using LorraVex.Platform.Network;
using LorraVex.Utilities;

namespace LorraVex.Common.Cloud.HOBOlink;

internal class OrganisationService : IOrganisationService
{
    private readonly ILogger _logger;
    private readonly IWebService _webService;
    /// <summary>
    /// Resolved once when the service is built. The token itself is read on each request, so every
    /// call uses whatever token the account holds at that moment.
    /// </summary>
    private readonly IAccountService _accountService;

    public OrganisationService(ILogger logger, IWebService webService)
    {
        _logger = logger;
        _webService = webService;
        _accountService = NorsaFen.Current.CloudManager.HOBOlink;
    }

    /// <summary>
    /// Gets a list of organizations that user has access to
    /// </summary>
    /// <returns></returns>
    public async Task<CloudResult> GetUserOrganisations()
    {
        // Assigned on every path through the try and its catches, then returned once.
        CloudResult cloudResult;

        try
        {
            string path = HOBOlinkConstants.NGHL_SERVER_PATH + "v1/user/organisations";
            // The token is read inside the try. If Account is null, the NullReferenceException
            // lands in the general catch and yields Unknown.
            WebServiceResponse<UserOrganizationsResponseModel> serverResult = await _webService.Receive<UserOrganizationsResponseModel>(path, RequestMethod.GET, "application/json", string.Empty, new Dictionary<string, string>() { { "Bearer", _accountService.Account.AuthToken } });

            // The list is parsed from the raw Content rather than taken from the typed result. If
            // parsing fails, the HTTP-derived status is kept but the data is null.
            var parsedObject = serverResult.Content.TryDeserializeObject<List<UserOrganizationsResponseModel>>(out var organizations);
            cloudResult = new CloudResult(serverResult.Status.ToCloudConnectionStatus(), CloudType.NGHLHOBOlink, string.Empty, parsedObject ? organizations : null);
            // Subscribers are told of every outcome, including each failure case below.
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
        }
        catch (HttpRequestException ex)
        {
            _logger.Error("GetUserOrganizations: Exception occured while getting the organizations. Exception " + ex.Message + " with stacktrace " + ex.StackTrace);
            // Network-level failures map to ServerError with no data.
            cloudResult = new CloudResult(CloudConnectionStatus.ServerError, CloudType.NGHLHOBOlink, string.Empty, null);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
        }
        catch (TaskCanceledException ex)
        {
            _logger.Error("GetUserOrganizations: Request cancelled by user." + ex.Message);
            // This catch sits before the general Exception catch, as C# requires for a more
            // specific type, so cancellation is reported as Cancelled and not Unknown.
            cloudResult = new CloudResult(CloudConnectionStatus.Cancelled, CloudType.NGHLHOBOlink, string.Empty, null);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
        }
        catch (Exception ex)
        {
            _logger.Error("HOBOLinkAccount.GetUsersOrganizations: Exception occurent while getting organization. Exception " + ex.Message + " with stacktrace " + ex.StackTrace);
            // Any other error, parsing included, is reported as Unknown.
            cloudResult = new CloudResult(CloudConnectionStatus.Unknown, CloudType.NGHLHOBOlink, string.Empty, null);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
        }

        return cloudResult;
    }

    /// <summary>
    ///  Get the information about given organization
    /// </summary>
    /// <param name="orgUUID">UUID of the organization</param>
    /// <returns></returns>
    public async Task<CloudResult> GetUserOrganisationByOrgUuid(Guid orgUUID)
    {
        CloudResult cloudResult;

        try
        {
            // The Guid is formatted in its default hyphenated form and appended to the path.
            string path = string.Format(HOBOlinkConstants.NGHL_SERVER_PATH + "v1/user/organisation/{0}", orgUUID);
            WebServiceResponse<UserOrganizationsResponseModel> serverResult = await _webService.Receive<UserOrganizationsResponseModel>(path, RequestMethod.GET, "application/json", string.Empty, new Dictionary<string, string>() { { "Bearer", _accountService.Account.AuthToken } });

            var parsedObject = serverResult.Content.TryDeserializeObject<UserOrganizationsResponseModel>(out var organization);
            // The single organisation is wrapped in a list, so callers get the same data shape as
            // from GetUserOrganisations. On a parse failure the list is empty rather than null.
            var userOrganizationsResponseModels = new List<UserOrganizationsResponseModel>();
            if (parsedObject)
            {
                userOrganizationsResponseModels.Add(organization);
            }

            cloudResult = new CloudResult(serverResult.Status.ToCloudConnectionStatus(), CloudType.NGHLHOBOlink, string.Empty, userOrganizationsResponseModels);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
        }
        catch (HttpRequestException ex)
        {
            _logger.Error("GetUserOrganisationByOrgUuid: Exception occured while getting the organizations. Exception " + ex.Message + " with stacktrace " + ex.StackTrace);
            cloudResult = new CloudResult(CloudConnectionStatus.ServerError, CloudType.NGHLHOBOlink, string.Empty, null);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
        }
        catch (TaskCanceledException ex)
        {
            _logger.Error("GetUserOrganisationByOrgUuid: Request cancelled by user." + ex.Message);
            cloudResult = new CloudResult(CloudConnectionStatus.Cancelled, CloudType.NGHLHOBOlink, string.Empty, null);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
        }
        catch (Exception ex)
        {
            _logger.Error("HOBOLinkAccount.GetUserOrganisationByOrgUuid: Exception occurent while getting organization. Exception " + ex.Message + " with stacktrace " + ex.StackTrace);
            cloudResult = new CloudResult(CloudConnectionStatus.Unknown, CloudType.NGHLHOBOlink, string.Empty, null);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
        }

        return cloudResult;
    }

    /// <summary>
    /// Changes the current working organization for the user. Any operations in all apps will be
    /// scoped to this new organization unless changed later by calling this endpoint.
    /// </summary>
    /// <param name="currentOrganization">UUID of the current organization</param>
    /// <param name="newOrganization">UUID og the new organization</param>
    /// <returns></returns>
    public async Task<CloudResult> SwitchOrganisation(Guid currentOrganization, Guid newOrganization)
    {
        try
        {
            // Both Guids are sent as strings under snake_case keys, and the dictionary is
            // serialized to a JSON object.
            Dictionary<object, object> requestPayload = new Dictionary<object, object>()
            {
                {"current_organisation", currentOrganization.ToString() },
                {"new_organisation", newOrganization.ToString() }
            };
            string path = HOBOlinkConstants.NGHL_SERVER_PATH + "v1/user/switch-organisation";
            WebServiceResponse<Dictionary<string, string>> serverResult = await _webService.Receive<Dictionary<string, string>>(path, RequestMethod.POST, "application/json", JsonConvert.SerializeObject(requestPayload), new Dictionary<string, string>() { { "Bearer", _accountService.Account.AuthToken } });

            // Unlike the GET calls, the data here comes from the web service's ParsedObject and is
            // not parsed again from Content.
            CloudResult cloudResult = new CloudResult(serverResult.Status.ToCloudConnectionStatus(), CloudType.NGHLHOBOlink, string.Empty, serverResult.ParsedObject);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
            return cloudResult;
        }
        catch (HttpRequestException ex)
        {
            _logger.Error("SwitchOrganization: Exception occured while switching the organizations. Exception " + ex.Message + " with stacktrace " + ex.StackTrace);
            // Each catch builds, publishes and returns its own result directly, because there is
            // no shared variable after the try.
            CloudResult cloudResult = new CloudResult(CloudConnectionStatus.ServerError, CloudType.NGHLHOBOlink, string.Empty, null);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
            return cloudResult;
        }
        catch (TaskCanceledException ex)
        {
            _logger.Error("SwitchOrganization: Request cancelled by user." + ex.Message);
            CloudResult cloudResult = new CloudResult(CloudConnectionStatus.Cancelled, CloudType.NGHLHOBOlink, string.Empty, null);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
            return cloudResult;
        }
        catch (Exception ex)
        {
            _logger.Error("SwitchOrganization: Exception occured switching organization. Exception " + ex.Message + " with stacktrace " + ex.StackTrace);
            CloudResult cloudResult = new CloudResult(CloudConnectionStatus.Unknown, CloudType.NGHLHOBOlink, string.Empty, null);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
            return cloudResult;
        }
    }

    /// <summary>
    /// Activate data plan for the device(serialNumber) owned by the user using the given coupon code.
    /// </summary>
    /// <param name="serialNumber">Serial number of the device</param>
    /// <param name="couponCode">The coupon code</param>
    /// <returns></returns>
    public async Task<CloudResult> ActivateDataPlanForDeviceUsingCouponCode(string serialNumber, string couponCode, string dataPlanType)
    {
        try
        {
            Dictionary<object, object> requestPayload;
            // With no plan type, the payload carries serial number and coupon code. With a plan
            // type, the coupon code is left out and only serial number and plan type are sent.
            if (string.IsNullOrEmpty(dataPlanType))
            {
                requestPayload = new Dictionary<object, object>()
            {
                {"serial_number", serialNumber },
                {"coupon_code", couponCode }
            };
            }
            else
            {
                requestPayload = new Dictionary<object, object>()
                    {
                        {"serial_number", serialNumber },
                        {"data_plan_type", dataPlanType }
                    };
            }
            string path = HOBOlinkConstants.NGHL_SERVER_PATH + "v1/logger/activate";
            WebServiceResponse<ActivateDataPlanResponseModel> serverResult = await _webService.Receive<ActivateDataPlanResponseModel>(path, RequestMethod.POST, "application/json", JsonConvert.SerializeObject(requestPayload), new Dictionary<string, string>() { { "Bearer", _accountService.Account.AuthToken } });

            // The data comes from ParsedObject, as in SwitchOrganisation.
            CloudResult cloudResult = new CloudResult(serverResult.Status.ToCloudConnectionStatus(), CloudType.NGHLHOBOlink, string.Empty, serverResult.ParsedObject);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
            return cloudResult;
        }
        catch (HttpRequestException ex)
        {
            _logger.Error($"ActivateDataPlanForDeviceUsingCouponCode: Exception occured while activating data plan for device {serialNumber}. Exception {ex.Message} with stacktrace {ex.StackTrace}");
            CloudResult cloudResult = new CloudResult(CloudConnectionStatus.ServerError, CloudType.NGHLHOBOlink, string.Empty, null);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
            return cloudResult;
        }
        catch (TaskCanceledException ex)
        {
            _logger.Error("ActivateDataPlanForDeviceUsingCouponCode: Request cancelled by user." + ex.Message);
            CloudResult cloudResult = new CloudResult(CloudConnectionStatus.Cancelled, CloudType.NGHLHOBOlink, string.Empty, null);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
            return cloudResult;
        }
        catch (ServerErrorException ex)
        {
            // ServerErrorException is caught before the general catch so that its error body can
            // be turned into a ServiceError.
            _logger.Error($"ActivateDataPlanForDeviceUsingCouponCode: ServerErrorException occured while activating data plan for device {serialNumber}. Exception {ex.Message} with stacktrace {ex.StackTrace}");
            CloudResult cloudResult;
            if (!string.IsNullOrWhiteSpace(ex.Content))
            {
                // A non-blank body is parsed as ServiceError, and the exception message becomes
                // the result message. If parsing fails, the data is null but the message is still
                // kept.
                bool parsedObject = ex.Content.TryDeserializeObject(out ServiceError serviceError);
                cloudResult = new CloudResult(CloudConnectionStatus.ServerError, CloudType.NGHLHOBOlink, ex.Message, parsedObject ? serviceError : null);
            }
            else
            {
                // An empty or whitespace-only body gives a plain ServerError with no message and
                // no data.
                cloudResult = new CloudResult(CloudConnectionStatus.ServerError, CloudType.NGHLHOBOlink, string.Empty, null);
            }

            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
            return cloudResult;
        }
        catch (Exception ex)
        {
            _logger.Error($"ActivateDataPlanForDeviceUsingCouponCode: Exception occured while activating data plan for device {serialNumber}. Exception {ex.Message} with stacktrace {ex.StackTrace}");
            // All other failures, including JSON serialization of the payload, are reported as
            // Unknown.
            CloudResult cloudResult = new CloudResult(CloudConnectionStatus.Unknown, CloudType.NGHLHOBOlink, string.Empty, null);
            Messenger.Current.Publish(new CloudConnectionStatusChangeMessage(cloudResult));
            return cloudResult;
        }
    }

    /// <summary>
    ///     Used to get a list of user permissions for the mobile app
    /// </summary>
    /// <returns></returns>
    public async Task<CloudResult> GetUserPermissions()
    {
        // The errors here map the same way as in the other methods, but no status message is
        // published for any outcome, so listeners are not told of this call.
        CloudResult cloudResult;

        try
        {
            string path = HOBOlinkConstants.NGHL_SERVER_PATH + "v1/user/permissions";
            WebServiceResponse<UserPermissionsResponseModel> serverResult = await _webService.Receive<UserPermissionsResponseModel>(path, RequestMethod.GET, "application/json", string.Empty, new Dictionary<string, string>() { { "Bearer", _accountService.Account.AuthToken } });

            // Parsed from Content as a single object that holds the permission strings.
            var parsedObject = serverResult.Content.TryDeserializeObject<UserPermissionsResponseModel>(out var userPermissions);
            cloudResult = new CloudResult(serverResult.Status.ToCloudConnectionStatus(), CloudType.NGHLHOBOlink, string.Empty, parsedObject ? userPermissions : null);
        }
        catch (HttpRequestException ex)
        {
            _logger.Error("GetUserPermissions: Exception occured while getting user permissions. Exception " + ex.Message + " with stacktrace " + ex.StackTrace);
            cloudResult = new CloudResult(CloudConnectionStatus.ServerError, CloudType.NGHLHOBOlink, string.Empty, null);
        }
        catch (TaskCanceledException ex)
        {
            _logger.Error("GetUserPermissions: Request cancelled by user." + ex.Message);
            cloudResult = new CloudResult(CloudConnectionStatus.Cancelled, CloudType.NGHLHOBOlink, string.Empty, null);
        }
        catch (Exception ex)
        {
            _logger.Error("GetUserPermissions: Exception occurent while getting user permissions. Exception " + ex.Message + " with stacktrace " + ex.StackTrace);
            cloudResult = new CloudResult(CloudConnectionStatus.Unknown, CloudType.NGHLHOBOlink, string.Empty, null);
        }

        return cloudResult;
    }
}

/// <summary>
/// JSON shape of one organisation. Each property maps to the key named in its JsonProperty, for
/// example "UUID" to Uuid.
/// </summary>
public class UserOrganizationsResponseModel
{
    [JsonProperty("UUID")]
    public Guid Uuid { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("gatewayToken")]
    public string GatewayToken { get; set; }

    [JsonProperty("passKey")]
    public string PassKey { get; set; }

    /// <summary>
    /// Each device pairs a serial number with its data plan.
    /// </summary>
    [JsonProperty("devices")]
    public Device[] Devices { get; set; }

    [JsonProperty("allowPurchaseFromHC")]
    public bool AllowPurchaseFromHc { get; set; }
}

public class Device
{
    [JsonProperty("serialNumber")]
    public string SerialNumber { get; set; }

    [JsonProperty("dataPlan")]
    public DataPlan DataPlan { get; set; }
}

/// <summary>
/// Most fields are nullable and marked NullValueHandling.Ignore, so a JSON null leaves them unset
/// and serialization skips them when null. maxNumSensors and status lack that setting, so they are
/// written even when null.
/// </summary>
public class DataPlan
{
    [JsonProperty("dataPlanUuid", NullValueHandling = NullValueHandling.Ignore)]
    public Guid? Uuid { get; set; }

    [JsonProperty("renewalPaid", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsRenewalPaid { get; set; }

    [JsonProperty("productCode", NullValueHandling = NullValueHandling.Ignore)]
    public string ProductCode { get; set; }

    [JsonProperty("maxNumSensors")]
    public long? MaxNumberOfSensors { get; set; }

    [JsonProperty("fastestLoggingIntervalMins", NullValueHandling = NullValueHandling.Ignore)]
    public long? FastestLoggingIntervalInMinutes { get; set; }

    /// <summary>
    /// Plan start and end are kept as raw millisecond counts, with no conversion here.
    /// </summary>
    [JsonProperty("planStartDateMillis", NullValueHandling = NullValueHandling.Ignore)]
    public long? PlanStartDateMillis { get; set; }

    [JsonProperty("planEndDateMillis", NullValueHandling = NullValueHandling.Ignore)]
    public long? PlanEndDateMillis { get; set; }

    [JsonProperty("status")]
    public string Status { get; set; }
}

/// <summary>
/// Permissions arrive as plain strings, and this model does not check their values.
/// </summary>
public class UserPermissionsResponseModel
{
    [JsonProperty("permissions")]
    public string[] Permissions { get; set; }
}
