/*
 * Bulk operation service that queues devices with their passwords and reports whether offload is
 * running.
 */
using LorraVex.Devices;


namespace NordeTor.BL.Interfaces
{
    public interface IBulkOffloadService : IBulkOperationService
    {
        bool Add(IDevice device, string password);

        bool IsOffloadIsInProgress { get; }
    }
}
