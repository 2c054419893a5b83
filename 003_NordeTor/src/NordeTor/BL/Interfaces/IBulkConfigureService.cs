/*
 * Bulk operation service that takes work items, starts them, and reports whether configuration is
 * in progress.
 */
using NordeTor.BL.Interfaces;
using LorraVex.Bulk;

namespace NordeTor.BL.Interfaces
{
    public interface IBulkConfigureService : IBulkOperationService
    {
        bool Add(IWorkItem workItem);
        void StartExecution();

        bool IsBulkConfigurationInProgress { get; }
    }
}
