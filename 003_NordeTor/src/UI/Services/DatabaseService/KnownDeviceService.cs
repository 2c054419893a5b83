/*
 * Reads and writes known devices in SQLite. Each device row stores a GroupID pointing into the
 * groups table, not the group name. Reading loads both tables and resolves each GroupID to a name
 * in memory. Updating turns a group name back into an ID before saving by serial number. Deleting
 * all devices and updating one both publish ApplicationSettingsChangedMessage for
 * "ConnectedDevices", so listeners can refresh.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Services.SqliteService;

namespace NordeTor.UI.Services.DatabaseService
{
    public class KnownDeviceService : IKnownDevicesService
    {
        private readonly ISqliteRepository<GroupsDBModel> _groupsRepository;
        private readonly ISqliteRepository<KnownDevicesDBModel> _knownDevicesRepository;

        public KnownDeviceService(ISqliteRepository<GroupsDBModel> groupsRepository,
                                    ISqliteRepository<KnownDevicesDBModel> knownDevicesRepository)
        {
            _groupsRepository = groupsRepository;
            _knownDevicesRepository = knownDevicesRepository;
        }

        /// <summary>
        /// Never returns null. On an exception it returns whichever devices were converted before
        /// the failure, which may be none.
        /// </summary>
        public async Task<List<KnownDevice>> GetKnownDevicesAsync()
        {
            List<KnownDevice> devices = new List<KnownDevice>();
            try
            {
                IEnumerable<KnownDevicesDBModel> knownDBDevices = await _knownDevicesRepository.GetAllRecords();
                // Loads every group once, so the per-device name lookup below runs in memory with
                // no query per device.
                IEnumerable<GroupsDBModel> groups = await _groupsRepository.GetAllRecords();

                foreach (KnownDevicesDBModel item in knownDBDevices)
                {
                    devices.Add(new KnownDevice()
                    {
                        Name = item.Name,
                        SerialNumber = item.SerialNumber,
                        IsFavourites = item.IsFavourites,
                        GroupName = item.GroupID != null ? groups.FirstOrDefault(x => x.ID == item.GroupID)?.GroupName : null
                    });
                }
            }
            catch (Exception e)
            {
                this._LogError("Exception while GetKnownDevicesAsync. " + e.Message + " \n " + e.StackTrace, "");
            }
            return devices;
        }


        public async Task<bool> DeleteAllKnownDevicesAsync()
        {
            try
            {
                // Removes every known device row with no WHERE clause. The settings message is
                // published only when this statement succeeds.
                await _knownDevicesRepository.ExecuteQuery("DELETE FROM KnownDevicesDBModel ");
                GalraLio.AppMessenger.Publish(new ApplicationSettingsChangedMessage(changedProperty: "ConnectedDevices"));
                return true;
            }
            catch (Exception e)
            {
                this._LogError("Exception while DeleteAllKnownDevices. " + e.Message + " \n " + e.StackTrace, "");
                return false;
            }
        }

        public async Task<int> GetCountOfKnownDevicesAsync()
        {
            try
            {
                // Returns 0 if counting throws, so 0 can also mean "unknown".
                return await _knownDevicesRepository.GetNumberOfRecords();
            }
            catch (Exception e)
            {
                this._LogError("Exception while GetCountOfKnownDevicesAsync. " + e.Message + " \n " + e.StackTrace, "");
                return 0;
            }
        }

        /// <summary>
        /// Upserts by SerialNumber, which is the match key and is not itself changed on update.
        /// Returns true once the save and notification finish, false on any exception.
        /// </summary>
        public async Task<bool> UpdateKnownDeviceAsync(KnownDevice knownDevice)
        {
            try
            {
                var groups = await _groupsRepository.GetAllRecords();

                // Example: groups {ID 3 "Lab"} and GroupName "Lab" give groupID 3. A blank name,
                // or a name with no matching group such as "Office", gives null, and the device is
                // saved with no group.
                long? groupID = (string.IsNullOrWhiteSpace(knownDevice.GroupName)) ? null
                                : groups.FirstOrDefault(x => x.GroupName == knownDevice.GroupName)?.ID;

                KnownDevicesDBModel? existingRecord = null;
                try
                {
                    // Fetch the existing record
                    existingRecord = (await _knownDevicesRepository
                                        .FindRecords(x => x.SerialNumber == knownDevice.SerialNumber))?.FirstOrDefault();
                    if (existingRecord != null)
                    {
                        existingRecord.Name = knownDevice.Name;
                        existingRecord.IsFavourites = knownDevice.IsFavourites;
                        // Replaces any earlier group, so clearing GroupName on the DTO removes the
                        // device from its group.
                        existingRecord.GroupID = groupID;
                    }
                    else
                    {
                        existingRecord = new KnownDevicesDBModel()
                        {
                            Name = knownDevice.Name,
                            SerialNumber = knownDevice.SerialNumber,
                            IsFavourites = knownDevice.IsFavourites,
                            GroupID = groupID,
                        };
                    }

                }
                catch (InvalidOperationException e)
                {
                    this._LogError("Existing Record not found on DB. " + e.Message + " \n " + e.StackTrace, "");
                }

                // Saving happens outside the inner try, so it also runs when the lookup threw
                // InvalidOperationException.
                await _knownDevicesRepository.AddOrUpdateRecordWithChildren(existingRecord);
                // Published after the save so listeners that reload devices see the updated row.
                GalraLio.AppMessenger.Publish(new ApplicationSettingsChangedMessage(changedProperty: "ConnectedDevices"));
                return true;
            }
            catch (Exception e)
            {
                this._LogError("Exception while UpdateKnownDeviceAsync. " + e.Message + " \n " + e.StackTrace, "");
                return false;
            }
        }
    }
}
