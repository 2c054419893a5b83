/*
 * Declares the local store for cloud account data. Organization responses are saved in bulk, then
 * read back per user UUID, per organization UUID, or as a device's data plan.
 */
using NordeTor.UI.Models.Database;
using LorraVex;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Cloud.Services;
using LorraVex.Common.Cloud.HOBOlink;

namespace NordeTor.UI.Services.DatabaseService;

/// <summary>
/// Keeps the cloud account's organizations and the data plans of their devices.
/// </summary>
public interface IUserOrganizationsService
{
    Task SaveUserOrganizationsInfo(List<UserOrganizationsResponseModel> userOrganizationsResponseModel);

    Task<UserModel> GetUserOrganizationsByUuid(Guid guid);

    Task<OrganizationModel?> GetOrganization(Guid orgUuid);

    /// <summary>
    /// A data plan can be looked up by serial number and organization id together, or by serial
    /// number alone; both overloads may return null.
    /// </summary>
    Task<DataPlanDetailModel?> GetDeviceDataPlan(string deviceSerialNo, long organizationId);

    Task<DataPlanDetailModel?> GetDeviceDataPlan(string serialNumber);

    /// <summary>
    /// Attaches the plan returned by an activation response to the device with this serial number.
    /// </summary>
    Task AddDataPlanForDevice(string serialNumber, ActivateDataPlanResponseModel activateDataPlanResponseModel);

    Task LogoutDBCleanup();
}
