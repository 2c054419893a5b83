using NordeTor.UI.Models;

namespace NordeTor.UI.Services.DatabaseService
{
    /// <summary>
    /// Remembers the loggers seen or connected before.
    /// </summary>
    public interface IKnownDevicesService
    {
        Task<List<KnownDevice>> GetKnownDevicesAsync();

        Task<bool> DeleteAllKnownDevicesAsync();

        Task<int> GetCountOfKnownDevicesAsync();

        Task<bool> UpdateKnownDeviceAsync(KnownDevice knownDevice);
    }
}
