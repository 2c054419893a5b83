/*
 * Bulk operation service that takes work items, starts them, and reports whether export is
 * running.
 */
using LorraVex.Bulk;
namespace NordeTor.BL.Interfaces
{
    public interface IBulkExportService : IBulkOperationService
    {
        bool Add(IWorkItem workItem);
        void StartExecution();

        bool IsBulkExportInProgress { get; }
    }
}
