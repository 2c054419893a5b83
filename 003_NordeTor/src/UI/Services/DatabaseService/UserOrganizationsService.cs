/*
 * Keeps a local SQLite copy of the signed-in account's organizations, their devices and each
 * device's data plan in step with an organizations response, and reads plans back per device.
 * SaveUserOrganizationsInfo loads or builds the user and passes it to AddOrganizationAndDevices,
 * which calls AddOrRemoveDevices per organization, which in turn merges plan records through
 * AddDataPlanInformation; the user graph is then written with its children. The saved user becomes
 * the session's current user, which GetUserOrganizationsByUuid and AddDataPlanForDevice also read
 * and refresh, and the current organization's keys are copied into static settings.
 * LogoutDBCleanup empties the five tables.
 */
using NordeTor.BL.Helpers;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Services.SqliteService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Cloud.Services;
using LorraVex.Common.Cloud.HOBOlink;
using System.Linq.Expressions;

namespace NordeTor.UI.Services.DatabaseService;

public class UserOrganizationsService : IUserOrganizationsService
{
    private readonly ISqliteRepository<UserModel> _userModelRepository;
    private readonly ISqliteRepository<DataPlanDetailModel> _dataPlanRepository;
    private readonly ISqliteRepository<OrganizationModel> _organizationRepository;
    private readonly ISqliteRepository<DeviceModel> _deviceRepository;
    /// <summary>
    /// Used only by LogoutDBCleanup to clear its table.
    /// </summary>
    private readonly ISqliteRepository<UserOrganizationModel> _userOrganizationModel;
    private readonly IAccountService _accountService;

    public UserOrganizationsService(
        ISqliteRepository<UserModel> userModelRepository,
        ISqliteRepository<DataPlanDetailModel> dataPlanRepository,
        ISqliteRepository<OrganizationModel> organizationRepository,
        ISqliteRepository<DeviceModel> deviceRepository,
        ISqliteRepository<UserOrganizationModel> userOrganizationModel
        )
    {
        _userModelRepository = userModelRepository;
        _dataPlanRepository = dataPlanRepository;
        _organizationRepository = organizationRepository;
        _deviceRepository = deviceRepository;
        // The account service comes from a static global rather than the constructor, so
        // SaveUserOrganizationsInfo reads whatever account that global holds at call time.
        _accountService = NorsaFen.Current.CloudManager.HOBOlink;
        _userOrganizationModel = userOrganizationModel;
    }

    public async Task SaveUserOrganizationsInfo(List<UserOrganizationsResponseModel> userOrganizationsResponseModel)
    {
        // The cast throws InvalidCastException if the current account is not a HOBOlinkAccount.
        var user = await GetUser((HOBOlinkAccount)_accountService.Account);
        ApplicationLogger._LogInfo(this, "Saving user. " + user.FirstName + " " + user.LastName, nameof(SaveUserOrganizationsInfo));

        // Must be read before AddOrganizationAndDevices, which replaces a null Organizations list
        // with an empty one; a null list is taken to mean the user was not loaded from storage, so
        // it is inserted rather than upserted.
        bool isNewUser = user.Organizations == null;

        await AddOrganizationAndDevices(userOrganizationsResponseModel, user);

        if (isNewUser)
        {
            await _userModelRepository.AddRecordWithChildren(user);
        }
        else
        {
            await _userModelRepository.AddOrUpdateRecordWithChildren(user);
        }

        // The session user is replaced only after the write succeeds; an exception from either
        // repository call leaves the previous session user in place.
        GalraLio.Session.CurrentNghlUser = user;

        // Update security keys after values retrieved from Org API call
        UserOrganizationsResponseModel? org = userOrganizationsResponseModel?.Find(x => x?.Uuid == NorsaFen.NghlCurrentOrgUuid);
        // If the response is null or holds no organization matching the current Uuid, org is null,
        // so both keys become null and purchasing falls back to false.
        NorsaFen.CurrentNghlOrgPassKey = org?.PassKey;
        NorsaFen.CurrentNghlOrgGatewayToken = org?.GatewayToken;
        NorsaFen.AllowPurchaseFromHcForCurrentOrg = org?.AllowPurchaseFromHc ?? false;
    }

    private async Task AddOrganizationAndDevices(List<UserOrganizationsResponseModel> userOrganizationsResponseModel, UserModel userModel)
    {
        // Initialize the list if it is null
        userModel.Organizations ??= [];

        foreach (UserOrganizationsResponseModel org in userOrganizationsResponseModel)
        {
            // Each response organization is looked up by Uuid in storage first, so an organization
            // shared by several users is reused instead of duplicated.
            var organizations = await _organizationRepository.FindRecordsWithChildren(o => o.Uuid == org.Uuid);
            var organizationModel = organizations.FirstOrDefault();

            if (organizationModel == null)
            {
                ApplicationLogger._LogInfo(this, "Creating new Organization. " + org.Name, nameof(AddOrganizationAndDevices));
                // Create a new organization model
                organizationModel = new OrganizationModel
                {
                    Name = org.Name,
                    Uuid = org.Uuid,
                    GatewayToken = org.GatewayToken,
                    PassKey = org.PassKey,
                    AllowPurchaseFromHc = org.AllowPurchaseFromHc
                };

                // Initialize Devices if it is null
                organizationModel.Devices ??= [];

                // A new organization only gets its device sync when the response lists devices;
                // with an empty or null list it is added with no devices.
                if (org.Devices != null && org.Devices.Any())
                {
                    await AddOrRemoveDevices(userModel, org, organizationModel);
                }

                if (!userModel.Organizations.Exists(o => o.Uuid == organizationModel.Uuid))
                {
                    userModel.Organizations.Add(organizationModel);
                }
            }
            else
            {
                ApplicationLogger._LogInfo(this, "Existing Organization found. " + org.Name, nameof(AddOrganizationAndDevices));
                // The stored organization and the user's own entry can be separate objects; the
                // flag is set on whichever one ends up in the user's list.
                var organization = userModel.Organizations.FirstOrDefault(o => o.Uuid == organizationModel.Uuid);
                if (organization == null)
                {
                    organizationModel.AllowPurchaseFromHc = org.AllowPurchaseFromHc;
                    userModel.Organizations.Add(organizationModel);
                }
                else
                {
                    ApplicationLogger._LogInfo(this, $"Purchase from HC status is {org.AllowPurchaseFromHc} for Organization: {org.Name}", nameof(AddOrganizationAndDevices));
                    organization.AllowPurchaseFromHc = org.AllowPurchaseFromHc;
                }

                // After the branch above the user's list always holds an entry with this Uuid, so
                // devices are synced on that entry; unlike a new organization, this runs even for
                // an empty device list, which clears the devices.
                var organizationToDelete = userModel.Organizations.Find(o => o.Uuid == org.Uuid);
                if (organizationToDelete != null)
                {
                    await AddOrRemoveDevices(userModel, org, organizationToDelete);
                }
            }
        }
    }

    /// <summary>
    /// Makes the organization's device list mirror the response: devices whose serial number is
    /// missing from the response are removed, and listed devices with a matching plan get that
    /// plan. A non-null but empty response list deletes every stored device of the organization; a
    /// null list changes nothing.
    /// </summary>
    private async Task AddOrRemoveDevices(UserModel userModel, UserOrganizationsResponseModel org, OrganizationModel organizationModel)
    {
        if (org.Devices != null)
        {
            if (org.Devices != null && org.Devices.Any())
            {
                // Initialize Devices if it is null
                organizationModel.Devices ??= [];

                var dataPlans = await AddDataPlanInformation(org);

                List<string> currentDevicesSerialumber = org.Devices.Select(s => s.SerialNumber).ToList();

                // Lazily evaluated, so it is read at the delete loop after new devices are added;
                // those new devices carry serials from the response and so are never selected.
                IEnumerable<DeviceModel> devicesToDelete = organizationModel.Devices.Where(d => !currentDevicesSerialumber.Contains(d.SerialNumber));

                // Devices without a plan in the response are neither added nor updated, but stay
                // if their serial is listed.
                foreach (var device in org.Devices.Where(c => c.DataPlan != null).ToList())
                {
                    // A plan matches only when Uuid, start and end all agree; for example a stored
                    // plan with Uuid U, start 1000 and end 2000 matches a response plan
                    // U/1000/2000 but not U/1000/3000. A null start or end in the response is
                    // stored as 0 yet compared as null, which never equals a long.
                    var dataPlanInformation = dataPlans.FirstOrDefault(dataPlan => dataPlan.Uuid == device.DataPlan.Uuid
                            && dataPlan.PlanStartDate == device.DataPlan.PlanStartDateMillis
                            && dataPlan.PlanEndDate == device.DataPlan.PlanEndDateMillis
                    );

                    DeviceModel deviceModel = organizationModel.Devices.Find(d => d.SerialNumber == device.SerialNumber);

                    // With no matching plan an existing device keeps its old plan and a new serial
                    // is not added.
                    if (dataPlanInformation != null)
                    {
                        if (deviceModel == null)
                        {
                            var newDevice = new DeviceModel
                            {
                                SerialNumber = device.SerialNumber,
                                DataPlan = dataPlanInformation,
                            };
                            organizationModel.Devices.Add(newDevice);
                        }
                        else
                        {
                            deviceModel.DataPlan = dataPlanInformation;
                        }
                    }
                }

                // ToList copies the selection first, because removing from the list being
                // enumerated would throw.
                foreach (var deviceToDelete in devicesToDelete.ToList())
                {
                    organizationModel.Devices.Remove(deviceToDelete);
                    await _deviceRepository.DeleteRecordWithChildren(deviceToDelete);
                }

                // Add the organization to the user's Organizations list if it doesn't already exist
                if (!userModel.Organizations.Exists(o => o.Uuid == organizationModel.Uuid))
                {
                    userModel.Organizations.Add(organizationModel);
                }
            }
            else
            {
                // Delete the devices from the db
                foreach (var deviceToDelete in organizationModel.Devices)
                {
                    await _deviceRepository.DeleteRecordWithChildren(deviceToDelete);
                }
                organizationModel.Devices?.Clear();
            }
        }
    }

    /// <summary>
    /// Returns every stored plan plus new unsaved ones for this organization's devices, so
    /// AddOrRemoveDevices can match response plans against it. Stored plans found for a device
    /// already in storage are updated in place and written; new plans are only collected and are
    /// not written to the repository in this method.
    /// </summary>
    private async Task<IEnumerable<DataPlanDetailModel>> AddDataPlanInformation(UserOrganizationsResponseModel org)
    {
        var dataPlans = GetDataPlansByOrganization(org);
        // Returning early skips loading the whole plan table when no device in the response has a
        // plan with a Uuid.
        if (dataPlans.Count == 0)
        {
            return [];
        }

        IEnumerable<DataPlanDetailModel> existingDataPlans = await _dataPlanRepository.GetAllRecords();

        List<DataPlanDetailModel> newDataPlansToAdd = [];

        foreach (var dp in dataPlans)
        {
            var dataPlan = dp.Item1;
            var devices = await _deviceRepository.FindRecords(x => x.SerialNumber == dp.Item2);
            var device = devices?.FirstOrDefault();

            long startDate = dataPlan.PlanStartDateMillis ?? 0;
            long endDate = dataPlan.PlanEndDateMillis ?? 0;
            bool isRenewalPaid = dataPlan.IsRenewalPaid ?? false;

            // An existing plan counts only if the device with this serial is already stored and
            // the plan row points at that device's ID; a device seen for the first time therefore
            // always yields a new plan object.
            var existingDataPlan = existingDataPlans.FirstOrDefault(d => d.Uuid == dataPlan.Uuid && device != null && d.DeviceId == device.ID);
            if (existingDataPlan == null)
            {
                newDataPlansToAdd.Add(new DataPlanDetailModel
                {
                    Uuid = dataPlan.Uuid ?? Guid.Empty,
                    IsRenewalPaid = isRenewalPaid,
                    ProductCode = dataPlan.ProductCode,
                    MaxNumberOfSensors = dataPlan.MaxNumberOfSensors ?? 0,
                    FastestLoggingIntervalInMinutes = dataPlan.FastestLoggingIntervalInMinutes ?? 0,
                    PlanStartDate = startDate,
                    PlanEndDate = endDate,
                    Status = dataPlan.Status
                });
            }
            else
            {
                existingDataPlan.PlanStartDate = startDate;
                existingDataPlan.PlanEndDate = endDate;
                existingDataPlan.Status = dataPlan.Status;
                existingDataPlan.IsRenewalPaid = isRenewalPaid;
                existingDataPlan.MaxNumberOfSensors = dataPlan.MaxNumberOfSensors ?? 0;
                existingDataPlan.FastestLoggingIntervalInMinutes = dataPlan.FastestLoggingIntervalInMinutes ?? 0;
                await _dataPlanRepository.UpdateRecord(existingDataPlan);
            }
        }
        // The result spans the whole plan table, not just this organization, so the later match by
        // Uuid and dates may pick a plan stored for another device.
        return existingDataPlans.Concat(newDataPlansToAdd);
    }

    private async Task<UserModel> GetUser(HOBOlinkAccount hoboLinkAccount)
    {
        // A stored user is loaded with children so its organizations and devices can be merged
        // rather than rebuilt; names are refreshed from the account either way.
        var existingUser = (await _userModelRepository.FindRecordsWithChildren(user => user.Uuid == hoboLinkAccount.Uuid)).FirstOrDefault();
        if (existingUser == null)
        {
            existingUser = new()
            {
                Uuid = hoboLinkAccount.Uuid,
                FirstName = hoboLinkAccount.FirstName,
                LastName = hoboLinkAccount.LastName,
            };
        }
        else
        {
            existingUser.FirstName = hoboLinkAccount.FirstName;
            existingUser.LastName = hoboLinkAccount.LastName;
        }
        return existingUser;
    }

    /// <summary>
    /// Falls back to the existing session user when no stored user has this Uuid, so the result can
    /// be a different user or null.
    /// </summary>
    public async Task<UserModel> GetUserOrganizationsByUuid(Guid guid)
    {
        // Find Records from dB
        var user = (await _userModelRepository.FindRecordsWithChildren(user => user.Uuid == guid)).FirstOrDefault();

        if (user != null)
        {
            GalraLio.Session.CurrentNghlUser = user;
        }
        return GalraLio.Session.CurrentNghlUser;
    }

    public async Task<OrganizationModel?> GetOrganization(Guid orgUuid)
    {
        return (await _organizationRepository.FindRecords(o => o.Uuid == orgUuid)).FirstOrDefault();
    }

    /// <summary>
    /// This method gets the device's current data plan
    /// </summary>
    /// <returns>Plan details</returns>
    public async Task<DataPlanDetailModel?> GetDeviceDataPlan(string serialNumber, long orgId)
    {
        // The device lookup by itself does not fill DataPlan here, so the plan is fetched by
        // DataPlanId when that id is positive; with an id of 0 the null DataPlan is returned.
        var devices = await _deviceRepository.FindRecords(d => d.SerialNumber == serialNumber && d.OrganizationId == orgId);
        var device = devices.FirstOrDefault();
        if (device != null)
        {
            if (device.DataPlan == null && device.DataPlanId > 0)
            {
                var dataPlans = await _dataPlanRepository.FindRecords(x => x.ID == device.DataPlanId);
                return dataPlans?.FirstOrDefault();
            }
            return device.DataPlan;
        }
        return null;
    }

    /// <summary>
    /// Same as the overload above but without the organization filter, so the first stored device
    /// with this serial in any organization is used.
    /// </summary>
    public async Task<DataPlanDetailModel?> GetDeviceDataPlan(string serialNumber)
    {
        var devices = await _deviceRepository.FindRecords(d => d.SerialNumber == serialNumber);
        var device = devices.FirstOrDefault();
        if (device != null)
        {
            if (device.DataPlan == null && device.DataPlanId > 0)
            {
                var dataPlans = await _dataPlanRepository.FindRecords(x => x.ID == device.DataPlanId);
                return dataPlans?.FirstOrDefault();
            }
            return device.DataPlan;
        }
        return null;
    }

    public async Task AddDataPlanForDevice(string serialNumber, ActivateDataPlanResponseModel activateDataPlanResponseModel)
    {
        DataPlan? dataPlan = activateDataPlanResponseModel.SubscribedDataPlanInfo;

        var userData = GalraLio.Session.CurrentNghlUser;

        // First throws when no organization of the session user has the name kept in secure
        // storage.
        var currentOrg = userData.Organizations.First(x => x.Name == SecureStorageUtility.NghlCurrentOrg);
        if (currentOrg != null && dataPlan != null)
        {
            // Without a plan Uuid the lookup is skipped; with one, an existing plan is found only
            // through an already stored device with this serial.
            var planDetails = dataPlan.Uuid != null ? await GetDataPlan(dataPlan, serialNumber) : null;
            if (planDetails == null)
            {
                var dataPlanDetail = new DataPlanDetailModel
                {
                    Uuid = dataPlan.Uuid.Value,
                    IsRenewalPaid = dataPlan?.IsRenewalPaid ?? false,
                    ProductCode = dataPlan.ProductCode,
                    MaxNumberOfSensors = dataPlan?.MaxNumberOfSensors ?? 0,
                    FastestLoggingIntervalInMinutes = dataPlan?.FastestLoggingIntervalInMinutes ?? 0,
                    PlanStartDate = dataPlan?.PlanStartDateMillis ?? 0,
                    PlanEndDate = dataPlan?.PlanEndDateMillis ?? 0
                };
                DataPlanDetailModel addedDataPlan = dataPlanDetail;
                //Add the new device along with its associated data plan detail.
                await _deviceRepository.AddRecordWithChildren(new DeviceModel
                {
                    SerialNumber = serialNumber,
                    DataPlan = addedDataPlan,
                    OrganizationId = currentOrg.ID
                }, false);
            }
            else
            {
                // The plan already exists, so the new device row only references it by ID.
                await _deviceRepository.AddRecord(new DeviceModel
                {
                    SerialNumber = serialNumber,
                    DataPlanId = planDetails.ID,
                    OrganizationId = currentOrg.ID
                });
            }

            // Reloads the user from storage so the session reflects the device just added;
            // Guid.Parse throws if the stored Uuid is not a valid GUID.
            await GetUserOrganizationsByUuid(Guid.Parse(SecureStorageUtility.NghlUuid));
        }
    }

    public async Task LogoutDBCleanup()
    {
        // The deletes run in order; an exception stops the rest and is only logged, so earlier
        // tables may already be empty.
        try
        {
            await _userModelRepository.ExecuteQuery("Delete from UserModel");
            await _organizationRepository.ExecuteQuery("Delete from OrganizationModel");
            await _deviceRepository.ExecuteQuery("Delete from DeviceModel");
            await _dataPlanRepository.ExecuteQuery("Delete from DataPlanDetailModel");
            await _userOrganizationModel.ExecuteQuery("Delete from UserOrganizationModel");
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this, "Exception caught in deleting the table data. " + ex.Message, ex.StackTrace ?? "",
                nameof(LogoutDBCleanup));
        }
    }

    /// <summary>
    /// Finds the stored plan with this Uuid attached to the stored device with this serial; any
    /// exception is logged and, like a missing device or plan, gives null.
    /// </summary>
    private async Task<DataPlanDetailModel?> GetDataPlan(DataPlan dataPlan, string serialNum)
    {
        try
        {
            var devices = await _deviceRepository.FindRecords(x => x.SerialNumber == serialNum);
            var device = devices?.FirstOrDefault();
            if (device == null)
            {
                return null;
            }

            return (await _dataPlanRepository.FindRecords(d => d.Uuid == dataPlan.Uuid && d.DeviceId == device.ID))?.FirstOrDefault();
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this, $"Data plan record not found with Uuid: {dataPlan.Uuid} {ex.Message}", "", nameof(GetDataPlan));
        }
        return null;
    }

    /// <summary>
    /// Pairs each device's plan with its serial number, skipping devices whose plan is null or has
    /// no Uuid; callers ensure Devices is not null.
    /// </summary>
    private List<(DataPlan?, string)> GetDataPlansByOrganization(UserOrganizationsResponseModel userOrganizationsResponseModel) =>
        [.. userOrganizationsResponseModel.Devices
            .Where(device => device.DataPlan != null && device.DataPlan.Uuid.HasValue)
            .Select(dataPlan => (dataPlan.DataPlan, dataPlan.SerialNumber))];
}
