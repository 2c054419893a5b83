using LorraVex.Bulk;
namespace NordeTor.BL.Interfaces
{
    /// <summary>
    /// Defines the type of service provided by the platform BL
    /// </summary>
    public interface IBulkUploadService:IBulkOperationService
    {
        /// <summary>
        /// Raised when an item is taken off the queue.
        /// </summary>
        event EventHandler<IWorkItem> WorkItemDequeued;
        /// <summary>
        /// Queues a file on disk for upload; the result tells whether it was added.
        /// </summary>
        bool Add(string path, long readoutStartTime, string username, string password);
        bool Add(IWorkItem item);
        void StartExecution();
        bool UploadIsInProgress { get; }
        void ResetUploadQueue();
        /// <summary>
        /// Holds off running the queue without clearing it.
        /// </summary>
        void HoldOffQueueExecution();
        /// <summary>
        /// Finds a queued item by its file name.
        /// </summary>
        IWorkItem GetWorkItem(string name);
    }
}
