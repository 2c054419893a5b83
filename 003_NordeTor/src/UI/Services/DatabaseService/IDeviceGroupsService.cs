namespace NordeTor.UI.Services.DatabaseService
{
    /// <summary>
    /// Keeps the names of the groups devices are sorted into.
    /// </summary>
    public interface IDeviceGroupsService
    {
        Task<List<string>?> GetAllDeviceGroupsAsync();

        Task AddOrUpdateGroupAsync(string groupName);

        Task<bool?> DeleteDeviceGroupAsync(string groupName, string exceptDeviceSSN);
    }
}
