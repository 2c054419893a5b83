using LorraVex.Bulk;
namespace NordeTor.BL.Interfaces
{
    /// <summary>
    /// Defines the type of service provided by the platform BL
    /// </summary>
    public interface IBulkOperationService
    {
        /// <summary>
        /// Raised once the queue finishes running.
        /// </summary>
        event EventHandler<BulkOperationQueueStatus> ExecutionCompleted;
        event EventHandler<WorkItemStatus> StatusChanged;

        int Count { get; }
        /// <summary>
        /// Controls whether the queue is persisted to disk.
        /// </summary>
        bool SaveToDisk { get; set; }
        void Abort();
        void SerializeQueue();
        /// <summary>
        /// Restores queued items saved by SerializeQueue.
        /// </summary>
        Task DeserializeQueueAsync();
        IEnumerable<IWorkItem> GetAllWorkItems();
    }
}
