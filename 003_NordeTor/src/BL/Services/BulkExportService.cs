/*
 * Runs work items through a bulk operation queue taken from AppSession and relays their progress.
 * Add logs the item, rejects one whose Id is already queued, subscribes StatusChanged to its
 * status event and queues it. StartExecution runs the queue on a worker thread when the queue is
 * idle and holds items. A RanToCompletion report from the queue starts another run if items
 * remain, or else raises ExecutionCompleted. Abort aborts each listed item and cancels the current
 * token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Helpers;
using LorraVex.Bulk;
using System.Collections.Generic;
using LorraVex.Bulk.WorkItems;
using System.Linq;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Logs;

namespace NordeTor.BL.Services
{
    public class BulkExportService :  IBulkExportService
    {
        private readonly IBulkOperationQueue _bulkExportFilesQueue;
        private readonly ILogger _logger;
        /// <summary>
        /// A new source is made on each start, so a source cancelled by Abort is not carried into
        /// the next run.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public int Count => _bulkExportFilesQueue.Count;
        public bool SaveToDisk { get; set; }
        public bool IsBulkExportInProgress => _bulkExportFilesQueue.IsExecutionStarted;
         
        public event System.EventHandler<BulkOperationQueueStatus> ExecutionCompleted;
        public event System.EventHandler<WorkItemStatus> StatusChanged;

       
        
        protected object _lockIsWorkItemExistsInQueue = new object();
        protected object _lockSerializeFileWriteOperation = new object();

        public BulkExportService()
        {
            _bulkExportFilesQueue = AppSession.Current.GetSdkServiceInstance<IBulkOperationQueue>();
            _bulkExportFilesQueue.ExecutionCompleted += BulkOperationQueue_ExecutionCompleted;
            _cancellationTokenSource = new CancellationTokenSource();
            _logger = AppSession.Current.GetSdkServiceInstance<ILogger>();

        }

        void BulkOperationQueue_ExecutionCompleted(object sender, BulkOperationQueueStatus bulkOperationQueueStatus)
        {
            _logger.Information($"Bulk Export Data file Execution {bulkOperationQueueStatus}");
            // Only RanToCompletion restarts the queue or raises ExecutionCompleted; any other
            // status is only logged.
            if (bulkOperationQueueStatus == BulkOperationQueueStatus.RanToCompletion)
            {
                RestartQueueExecution();
            
            }
        }

        private void RestartQueueExecution()
        {
            // Starts another run if the queue is idle and not empty. Otherwise it reports
            // RanToCompletion to subscribers, with the queue as the sender.
            if (!_bulkExportFilesQueue.IsExecutionStarted && _bulkExportFilesQueue.Count > 0)
                {
                    _cancellationTokenSource = new CancellationTokenSource();
                    _bulkExportFilesQueue.ExecuteAsync(_cancellationTokenSource.Token);
                }
                else ExecutionCompleted?.Invoke(_bulkExportFilesQueue, BulkOperationQueueStatus.RanToCompletion);
            }

        private void WorkItem_WorkItemStatusChanged(object sender, WorkItemStatus e)
        {
            StatusChanged?.Invoke(sender, e);
        }

        public void Abort()
        {
            var wiList = GetAllWorkItems();
            for (int i = 0; i < wiList.Count(); i++)
            {
                wiList.ElementAt(i).Abort();
            }

            // No ResetOnCancelation call is made here; only the token source held in the field is
            // cancelled.
            _cancellationTokenSource.Cancel();
        }

        public bool Add(IWorkItem workItem)
        {
            // workItem must not be null, because its Name is read for this log line before any
            // check.
            ApplicationLogger._LogInfo(this, $"BulkExportService : Work item added for {workItem.Name}");
            // Duplicates are judged by Guid Id, so two items with the same Name but different Ids
            // are both accepted.
            if (IsWorkItemAlreadyExists(workItem.Id))
                return false;

            AddWorkItemToBulkOperationQueue(workItem);
            return true;
            
        }

        private void AddWorkItemToBulkOperationQueue(IWorkItem workItem)
        {
            // Unsubscribing first keeps exactly one handler per item, so StatusChanged is not
            // raised twice for one change.
            workItem.WorkItemStatusChanged -= WorkItem_WorkItemStatusChanged;
            workItem.WorkItemStatusChanged += WorkItem_WorkItemStatusChanged;
            _bulkExportFilesQueue.Add(workItem);
        }


        private bool IsWorkItemAlreadyExists(Guid id)
        {
            lock (_lockIsWorkItemExistsInQueue)
            {
                var workItems = _bulkExportFilesQueue.GetAllWorkItems();
                if (workItems == null || !workItems.Any()) return false;
                // A null or empty listing returns false before the Id comparison.
                return workItems.Any(c => c.Id == id);
            }
        }

        public IEnumerable<IWorkItem> GetAllWorkItems()
        {
           return _bulkExportFilesQueue.GetAllWorkItems();
        }

        public void SerializeQueue()
        {

        }

        public Task DeserializeQueueAsync()
        {
            return Task.FromResult(true);
        }

     

        public void StartExecution()
        {
            if (!_bulkExportFilesQueue.IsExecutionStarted && _bulkExportFilesQueue.Count > 0)
            {
                // The token source is replaced inside the worker task, and the start is logged
                // without waiting for the run.
                Task.Run(() =>
                {
                    _cancellationTokenSource = new CancellationTokenSource();
                    _bulkExportFilesQueue.ExecuteAsync(_cancellationTokenSource.Token);
                });
                _logger.Information("Bulk Export Data Files Execution Started");
            }
        }
    }
}
