/*
 * Keeps the list of device group names in a SQLite table. Adding skips blank or already present
 * names. Deleting first asks the known-devices service whether any device other than the given one
 * still uses the group, and refuses if so. Read errors are logged and produce an empty list.
 */
using NordeTor.BL.Helpers;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Services.SqliteService;

namespace NordeTor.UI.Services.DatabaseService
{
    public class DeviceGroupsService : IDeviceGroupsService
    {
        private readonly ISqliteRepository<GroupsDBModel> _groupsRepository;
        private readonly IKnownDevicesService _knownDevicesService;

        public DeviceGroupsService(IKnownDevicesService knownDevicesService,
                                    ISqliteRepository<GroupsDBModel> groupsRepository)
        {
            _knownDevicesService = knownDevicesService;
            _groupsRepository = groupsRepository;
        }

        public async Task<List<string>?> GetAllDeviceGroupsAsync()
        {

            try
            {
                // Projects each row to its name only, so callers get names in the repository's
                // return order with no ids.
                List<string> devicesGroups = (await _groupsRepository.GetAllRecords())
                                                .Select(x => x.GroupName)!
                                                .ToList()!;
                return devicesGroups;
            }
            catch (Exception e)
            {
                this._LogError("Exception while GetAllDeviceGroupsAsync. " + e.Message + " \n " + e.StackTrace, "");
                return new List<string>();
            }
        }

        public async Task AddOrUpdateGroupAsync(string groupName)
        {
            try
            {
                // The duplicate check uses List<string>.Contains, an exact, case-sensitive
                // comparison, so "Lab" and "lab" count as two groups. Because the listing returns
                // an empty list on failure, a failed read lets the name through to the insert.
                if (string.IsNullOrWhiteSpace(groupName) || (await GetAllDeviceGroupsAsync()).Contains(groupName))
                {
                    return;
                }
                var group = new GroupsDBModel()
                {
                    GroupName = groupName
                };

                // Adds a row only; an existing group is never renamed or updated here.
                await _groupsRepository.AddRecord(group);
            }
            catch (Exception e)
            {
                this._LogError("Exception while AddOrUpdateGroupAsync. " + e.Message + " \n " + e.StackTrace, "");
            }
        }

        /// <summary>
        /// Returns false when the group is still in use, true after deletion, and null when an
        /// exception occurs. The three-state result tells callers which case happened.
        /// </summary>
        public async Task<bool?> DeleteDeviceGroupAsync(string groupName, string exceptDeviceSSN)
        {
            try
            {
                List<KnownDevice>? knownDevices = await _knownDevicesService.GetKnownDevicesAsync();

                // Check if for any other device knownDevices
                if (knownDevices?.Any(x => x.GroupName == groupName && x.SerialNumber != exceptDeviceSSN) ?? false)
                {
                    this._LogError("Group is being used for some different device as well. So Can't Delete the Group " + groupName, "");
                    return false;
                }

                // Looks up the single row with this exact name and deletes it.
                await _groupsRepository.DeleteRecord(await _groupsRepository.GetRecord(x => x.GroupName == groupName)!);
                return true;
            }
            catch (Exception e)
            {
                this._LogError("Exception while DeleteDeviceGroupAsync. " + e.Message + " \n " + e.StackTrace, "");
                return null;
            }
        }
    }
}
