/*
 * Queues readout uploads by file name, start time and credentials. It fills the queue from stored
 * readouts, returning names, and aborts an upload by its work item name.
 */
using LorraVex.Bulk;
namespace NordeTor.BL.Interfaces
{
    public interface IUploadReadoutQueueService
    {
        IBulkUploadService _bulkUploadService { get; }
        void AddReadoutToQueue(string fileName, long readoutStartTime, string username, string password);
        IEnumerable<string> PopulateReadoutFilesQueue(string username=null,string password=null);
        void AbortUpload(string workItemName);
    }
}
