/*
 * Queues work items on a bulk operation queue taken from AppSession and relays their status
 * changes through StatusChanged. Add rejects null items and names already queued, hooks the item's
 * status event and queues it. StartExecution starts a run on a worker thread only when the queue
 * is idle and holds items. On a RanToCompletion report, the completion handler runs the queue
 * again if items remain, or else raises ExecutionCompleted. Abort aborts every listed item, resets
 * the queue and then cancels the current token.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Helpers;
using LorraVex.Bulk;
using LorraVex.Logs;

namespace NordeTor.BL.Services
{
    class BulkConfigureService : IBulkConfigureService
    {
        public int Count => _bulkConfigurationQueue.Count;

        public bool SaveToDisk { get; set; }
        public bool IsBulkConfigurationInProgress => _bulkConfigurationQueue.IsExecutionStarted;

        public event System.EventHandler<BulkOperationQueueStatus> ExecutionCompleted;
        public event System.EventHandler<WorkItemStatus> StatusChanged;



        protected readonly object _lockIsWorkItemExistsInQueue = new object();
        protected readonly object _lockSerializeFileWriteOperation = new object();
        private readonly IBulkOperationQueue _bulkConfigurationQueue;
        private readonly ILogger _logger;
        /// <summary>
        /// A new source is created on every start, so a source already cancelled by Abort is never
        /// reused for a later run.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;


        public BulkConfigureService(IWorkItemSerialization workItemSerialization, IWorkItemFactory workItemFactory)
        {
            _bulkConfigurationQueue = AppSession.Current.GetSdkServiceInstance<IBulkOperationQueue>();
            _bulkConfigurationQueue.ExecutionCompleted += BulkOperationQueue_ExecutionCompleted;
            _cancellationTokenSource = new CancellationTokenSource();
            _logger = AppSession.Current.GetSdkServiceInstance<ILogger>();
        }

        void BulkOperationQueue_ExecutionCompleted(object sender, BulkOperationQueueStatus bulkOperationQueueStatus)
        {
            _logger.Information($"Bulk Configurations Execution {bulkOperationQueueStatus}");
            // Only RanToCompletion continues to a restart or to ExecutionCompleted; other statuses
            // are just logged.
            if (bulkOperationQueueStatus == BulkOperationQueueStatus.RanToCompletion)
            {
                RestartQueueExecution();
            }
        }

        private void RestartQueueExecution()
        {
            // Runs again when the queue is idle and still has items. Otherwise it raises
            // ExecutionCompleted with RanToCompletion and the queue as the sender.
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
            // Items are matched by Name. If an item named the same is already listed, Add returns
            // false and the queue is left unchanged.
            if (IsWorkItemAlreadyExists(workItem.Name))
                return false;

            AddWorkItemToBulkOperationQueue(workItem);
            return true;
        }

        private void AddWorkItemToBulkOperationQueue(IWorkItem workItem)
        {
            // Repeats the null check, so this helper is also a no-op on null when it is called
            // without going through Add.
            if (workItem == null)
                return;
            // Removing before adding guarantees a single handler per item, so StatusChanged is
            // raised once per change.
            workItem.WorkItemStatusChanged -= WorkItem_WorkItemStatusChanged;
            workItem.WorkItemStatusChanged += WorkItem_WorkItemStatusChanged;
            _bulkConfigurationQueue.Add(workItem);
        }


        public void StartExecution()
        {
            if (!_bulkConfigurationQueue.IsExecutionStarted && _bulkConfigurationQueue.Count > 0)
            {
                // The new token source is made inside the worker task, and the log line is written
                // without waiting for the run to begin.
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
                // A null or empty listing is treated as having no duplicate.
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
