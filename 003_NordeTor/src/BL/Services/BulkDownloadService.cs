/*
 * Queues work items on a bulk operation queue taken from AppSession and relays their progress. Add
 * rejects null items and names already queued, subscribes StatusChanged to each item's status
 * event, and then queues it. StartExecution runs the queue on a worker thread when the queue is
 * idle and holds items. When the queue reports RanToCompletion, the completion handler starts
 * another run if items remain, or else raises ExecutionCompleted. Abort aborts every listed item,
 * resets the queue and cancels the current token.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Helpers;
using LorraVex.Bulk;
using LorraVex.Logs;
using LorraVex.Bulk.WorkItems;
using LorraVex.Devices;
using LorraVex.Sensors;

namespace NordeTor.BL.Services
{
    public class BulkDownloadService : IBulkDownloadService
    {
        private readonly IBulkOperationQueue _bulkConfigurationQueue;
        private readonly ILogger _logger;
        /// <summary>
        /// Replaced with a new source on each queue start, so a source cancelled by Abort is not
        /// reused for the next run.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public int Count => _bulkConfigurationQueue.Count;

        public bool SaveToDisk { get; set; }
        public bool IsBulkConfigurationInProgress => _bulkConfigurationQueue.IsExecutionStarted;

        public event System.EventHandler<BulkOperationQueueStatus> ExecutionCompleted;
        public event System.EventHandler<WorkItemStatus> StatusChanged;

        /// <summary>
        /// Serializes the duplicate-name lookup in IsWorkItemAlreadyExists.
        /// </summary>
        protected object _lockIsWorkItemExistsInQueue = new object();
        protected object _lockSerializeFileWriteOperation = new object();

        public BulkDownloadService(IWorkItemSerialization workItemSerialization, IWorkItemFactory workItemFactory)
        {
            _bulkConfigurationQueue = AppSession.Current.GetSdkServiceInstance<IBulkOperationQueue>();
            _bulkConfigurationQueue.ExecutionCompleted += BulkOperationQueue_ExecutionCompleted;
            _cancellationTokenSource = new CancellationTokenSource();
            _logger = AppSession.Current.GetSdkServiceInstance<ILogger>();
        }

        void BulkOperationQueue_ExecutionCompleted(object sender, BulkOperationQueueStatus bulkOperationQueueStatus)
        {
            _logger.Information($"Bulk Configurations Execution {bulkOperationQueueStatus}");
            // Only RanToCompletion leads to a restart or to ExecutionCompleted; any other status
            // is only logged.
            if (bulkOperationQueueStatus == BulkOperationQueueStatus.RanToCompletion)
            {
                RestartQueueExecution();
              
            }
        }

        private void RestartQueueExecution()
        {
            // Runs the queue again when it is idle and still holds items. Otherwise subscribers
            // get ExecutionCompleted with RanToCompletion, and the queue itself is the sender.
            if (!_bulkConfigurationQueue.IsExecutionStarted && _bulkConfigurationQueue.Count > 0)
            {
                _cancellationTokenSource = new CancellationTokenSource();
                _bulkConfigurationQueue.ExecuteAsync(_cancellationTokenSource.Token);
            }
            else ExecutionCompleted?.Invoke(_bulkConfigurationQueue, BulkOperationQueueStatus.RanToCompletion);
        }

        private void WorkItem_WorkItemStatusChanged(object sender, WorkItemStatus e)
        {
            StatusChanged?.Invoke(sender, e);
        }

        public void Abort()
        {
            foreach (IWorkItem workItem in GetAllWorkItems())
            {
                workItem.Abort();
            }

            _bulkConfigurationQueue.ResetOnCancelation();
            _cancellationTokenSource.Cancel();
        }

        public bool Add(IWorkItem workItem)
        {
            if (workItem == null)
                return false;
            ApplicationLogger._LogInfo(this, $"BulkConfigureService : Work item added for {workItem.Name}");
            // Duplicates are judged by Name, so an item with the same name as a queued one is
            // rejected and Add returns false without touching the queue.
            if (IsWorkItemAlreadyExists(workItem.Name))
                return false;
            AddWorkItemToBulkOperationQueue(workItem);
            return true;
        }

        private void AddWorkItemToBulkOperationQueue(IWorkItem workItem)
        {
            // Removing the handler before adding it keeps one subscription per item, so
            // StatusChanged fires once per change even if the same item passes through here again.
            workItem.WorkItemStatusChanged -= WorkItem_WorkItemStatusChanged;
            workItem.WorkItemStatusChanged += WorkItem_WorkItemStatusChanged;
            _bulkConfigurationQueue.Add(workItem);
        }

        public void StartExecution()
        {
            if (!_bulkConfigurationQueue.IsExecutionStarted && _bulkConfigurationQueue.Count > 0)
            {
                // The token source is created inside the worker task, and the start is logged
                // right away without waiting for the run.
                Task.Run(() =>
                {
                    _cancellationTokenSource = new CancellationTokenSource();
                    _bulkConfigurationQueue.ExecuteAsync(_cancellationTokenSource.Token);
                });
                _logger.Information("Bulk Configurations Execution Started");
            }
        }

        private bool IsWorkItemAlreadyExists(string name)
        {
            lock (_lockIsWorkItemExistsInQueue)
            {
                var workItems = _bulkConfigurationQueue.GetAllWorkItems();
                // A null or empty listing means there can be no duplicate.
                if (workItems == null || !workItems.Any()) return false;
                return workItems.Any(c => c.Name == name);
            }
        }

        public IEnumerable<IWorkItem> GetAllWorkItems()
        {
            return _bulkConfigurationQueue.GetAllWorkItems();
        }

        public void SerializeQueue()
        {

        }

        public Task DeserializeQueueAsync()
        {
            return Task.FromResult(true);
        }
    }
}
