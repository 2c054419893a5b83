/*
 * Offloads devices through a bulk operation queue taken from AppSession and can persist that queue
 * to disk. Add(device, password) rejects a serial number already queued and wraps the device in an
 * OffloadWorkItem named by that serial. AddWorkItemToBulkOperationQueue then attaches failure
 * policies, relays status changes and starts the queue at once if it is idle. A RanToCompletion
 * report starts another run if items remain, or else raises ExecutionCompleted. SerializeQueue
 * writes the items to the file set in the constructor when SaveToDisk is true, and
 * DeserializeQueueAsync rebuilds and runs a saved queue.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using LorraVex.Bulk;
using LorraVex.Bulk.FailurePolicies;
using LorraVex.Bulk.WorkItems;
using LorraVex.Devices;
using LorraVex.Bulk.Exceptions;
using LorraVex.Logs;

namespace NordeTor.BL.Services
{
    public class BulkOffloadService : IBulkOffloadService
    {
        private readonly IBulkOperationQueue _bulkOperationQueue;
        private readonly ILogger _logger;
        private readonly IWorkItemSerialization _workItemSerialization;
        private readonly IWorkItemFactory _workItemFactory;
        private CancellationTokenSource _cancellationTokenSource;
        public int Count => _bulkOperationQueue.Count;
        public bool IsOffloadIsInProgress => _bulkOperationQueue.IsExecutionStarted;
        public bool SaveToDisk { get; set; }
        

        public event System.EventHandler<WorkItemStatus> StatusChanged;
        public event System.EventHandler<BulkOperationQueueStatus> ExecutionCompleted;

        /// <summary>
        /// Handed to the serializer in the constructor, so both SerializeQueue and
        /// DeserializeQueueAsync use this one file name.
        /// </summary>
        private readonly string SerializeFileName = "queue.bin";
        protected object _lockIsWorkItemExistsInQueue = new object();
        protected object _lockSerializeFileWriteOperation = new object();


        public BulkOffloadService(IWorkItemSerialization workItemSerialization, IWorkItemFactory workItemFactory)
        {
            _bulkOperationQueue = AppSession.Current.GetSdkServiceInstance<IBulkOperationQueue>();
            _bulkOperationQueue.ExecutionCompleted += BulkOperationQueue_ExecutionCompleted;
            _cancellationTokenSource = new CancellationTokenSource();
            _logger = AppSession.Current.GetSdkServiceInstance<ILogger>();
            _workItemSerialization = workItemSerialization;
            _workItemSerialization.SetWorkItemSerializationFileName(SerializeFileName);
            _workItemFactory = workItemFactory;
        }

        private void RestartQueueExecution()
        {
            if (!_bulkOperationQueue.IsExecutionStarted && _bulkOperationQueue.Count > 0)
            {
                _cancellationTokenSource = new CancellationTokenSource();
                _bulkOperationQueue.ExecuteAsync(_cancellationTokenSource.Token);
            }
            else ExecutionCompleted?.Invoke(_bulkOperationQueue, BulkOperationQueueStatus.RanToCompletion);
        }

        private void BulkOperationQueue_ExecutionCompleted(object sender, BulkOperationQueueStatus bulkOperationQueueStatus)
        {
            _logger.Information($"Bulk Offload Execution {bulkOperationQueueStatus}");
            // Only RanToCompletion leads on to a restart or to ExecutionCompleted; other statuses
            // are only logged.
            if (bulkOperationQueueStatus == BulkOperationQueueStatus.RanToCompletion)
            {
                RestartQueueExecution();
            }
        }

        private void AddWorkItemToBulkOperationQueue(IWorkItem workItem)
        {
            // Replaces any policies the item had. Connection or offload failures get a
            // RetryFailurePolicy built with 2, and a missing advertisement gets a
            // WaitingForAdvertisementFailurePolicy built with 10000.
            workItem.FailurePolicies = new List<FailurePolicyRule>
            {
                new FailurePolicyRule
                {
                    ExceptionTypes = new List<System.Type>{typeof(DeviceConnectionFailedException), typeof(OffloadFailedException)},
                    Policy = new RetryFailurePolicy(2)
                },
                new FailurePolicyRule
                {
                    ExceptionTypes = new List<System.Type>{typeof(DeviceAdvertisementNotFoundException)},
                    Policy = new WaitingForAdvertisementFailurePolicy(10000)
                }
            };
            // Unsubscribing before subscribing leaves one handler per item, so each status change
            // is relayed once.
            workItem.WorkItemStatusChanged -= WorkItem_WorkItemStatusChanged;
            workItem.WorkItemStatusChanged += WorkItem_WorkItemStatusChanged;
            _bulkOperationQueue.Add(workItem);
            // Adding here also starts the queue when it is idle, so callers need no separate start
            // step.
            if (!_bulkOperationQueue.IsExecutionStarted)
            {
                // This reuses the current token source unless Abort has cancelled it, in which
                // case a new one is created.
                if (_cancellationTokenSource.IsCancellationRequested)
                    _cancellationTokenSource = new CancellationTokenSource();
                // The lambda reads _cancellationTokenSource when the task runs, so it uses
                // whichever source the field holds at that moment.
                Task.Run(() => _bulkOperationQueue.ExecuteAsync(_cancellationTokenSource.Token));
                _logger.Information("Bulk Offload Execution Started");
            }
        }

        private bool IsOffloadWorkItemAlreadyExists(string name)
        {
            lock (_lockIsWorkItemExistsInQueue)
            {
                var workItems = _bulkOperationQueue.GetAllWorkItems();
                if (workItems == null || !workItems.Any()) return false;
                return workItems.Any(c => c.Name == name);
            }
        }

        public bool Add(IDevice device, string password)
        {
            // The check uses the serial number, which is also set as the work item's Name below,
            // so a device cannot be queued again while it is still listed.
            if (IsOffloadWorkItemAlreadyExists(device.Properties.SerialNumber.Value))
                return false;
            var workItem = new OffloadWorkItem(device.Properties.SerialNumber.Value, password, false) { Name = device.Properties.SerialNumber.Value };
            AddWorkItemToBulkOperationQueue(workItem);
            return true;
        }

        private void WorkItem_WorkItemStatusChanged(object sender, WorkItemStatus e)
        {
            StatusChanged?.Invoke(sender, e);
        }

        public void Abort()
        {
            // Only the token is cancelled here. Items are not aborted one by one and the queue is
            // not reset.
            _cancellationTokenSource.Cancel();
        }

        public IEnumerable<IWorkItem> GetAllWorkItems()
        {
            return _bulkOperationQueue.GetAllWorkItems();
        }

        public void SerializeQueue()
        {
            // The write runs on a worker thread, and the lock keeps two SerializeQueue calls from
            // writing at once. SaveToDisk is read inside the lock, so a false value skips the
            // write entirely.
            Task.Run(() =>
            {
                lock (_lockSerializeFileWriteOperation)
                {
                    if (SaveToDisk)
                    {
                        // ToList takes a snapshot of the listing first. Each GetSerializedObject
                        // result must be a Dictionary<string, object>, or the cast throws inside
                        // the task.
                        var serializedList = GetAllWorkItems().ToList().Select(c => (Dictionary<string, object>) (c.GetSerializedObject())).ToList();
                        _workItemSerialization.SerializeQueue(serializedList);
                    }
                }
            });
        }

        public async Task DeserializeQueueAsync()
        {
            var queue = _workItemSerialization.DeserializeQueue();
            // A null or empty saved queue leaves everything untouched, and the method completes at
            // once.
            if (queue != null && queue.Any())
            {
               _workItemFactory.Build(_bulkOperationQueue, queue);
                foreach (var workItem in GetAllWorkItems())
                {
                    // Status handlers are attached to every item listed after the build, and not
                    // only to the rebuilt ones.
                    workItem.WorkItemStatusChanged += WorkItem_WorkItemStatusChanged;
                }
                // Waits 5000 ms before running, then awaits the run using the current token
                // source.
                await Task.Delay(5000);
                await _bulkOperationQueue.ExecuteAsync(_cancellationTokenSource.Token);
            }
        }
    }
}
