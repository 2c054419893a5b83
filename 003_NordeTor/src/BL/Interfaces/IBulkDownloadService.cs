/*
 * Bulk operation service that takes work items, starts running them, and reports whether bulk
 * configuration is in progress.
 */
using LorraVex.Bulk;
namespace NordeTor.BL.Interfaces
{
    public interface IBulkDownloadService : IBulkOperationService
    {
        bool Add(IWorkItem workItem);
        void StartExecution();

        bool IsBulkConfigurationInProgress { get; }
    }
}
