/*
 * Runs work items one at a time in the order they were added, and passes each item's result to the
 * next as its argument. ExecuteAsync sends each item through ProcessWorkItemAsync. A failure that
 * is not a cancellation goes to ExecuteRetryPoliciesAsync, which hands the item to a matching
 * failure policy. While a run is in progress, the queue listens for aborted-item messages so that
 * it can stop that item's policies as well. A hold-off pause leaves the current item in the queue,
 * whereas a plain cancellation empties the queue.
 */
using LorraVex.Bulk.Messages;
using LorraVex.Logs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.Bulk
{
    public class BulkOperationQueue : IBulkOperationQueue
    {
        #region Private Members
        /// <summary>
        /// ExecuteAsync removes the head after each item unless execution is held off, so during a
        /// normal run the head is the item being run.
        /// </summary>
        private readonly Queue<IWorkItem> _workItemQueue;
        private readonly ILogger _logger;
        private BulkOperationQueueStatus _queueStatus;
        #endregion Private Members

        #region Constructor
        public BulkOperationQueue(ILogger logger)
        {
            _workItemQueue = new Queue<IWorkItem>();
            _logger = logger;
            QueueStatus = BulkOperationQueueStatus.Created;
        }
        #endregion Constructor

        #region Public Events
        public event EventHandler<BulkOperationQueueStatus> ExecutionCompleted;
        public event EventHandler<BulkOperationQueueStatus> QueueStatusChanged;
        public event EventHandler<IWorkItem> WorkItemDequeued;

        #endregion Public Events

        #region Private Methods

        /// <summary>
        /// An item that needs the previous result but receives null is marked Faulted without
        /// running and returns null, with no exception thrown. Any other failure is stored on the
        /// item and rethrown. That item is marked Faulted here only when it has no failure
        /// policies; otherwise the retry step decides its status.
        /// </summary>
        internal async Task<object> ProcessWorkItemAsync(IWorkItem itemToProcess, object arguement)
        {
            _logger.Information("Processing Workitem: " + itemToProcess.Name);
            itemToProcess.CurrentStatus = WorkItemStatus.Running;
            object result;
            try
            {
                if (itemToProcess.RequireResultFromPreviousTask)
                {
                    if (arguement == null)
                    {
                        itemToProcess.CurrentStatus = WorkItemStatus.Faulted;
                        result = null;
                    }
                    else
                    {
                        result = await itemToProcess.RunAsync(arguement);
                        itemToProcess.CurrentStatus = WorkItemStatus.RanToCompletion;
                    }
                }
                else
                {
                    result = await itemToProcess.RunAsync(null);
                    itemToProcess.CurrentStatus = WorkItemStatus.RanToCompletion;
                }
                _logger.Information("Work Item " + itemToProcess.Name + " Processing Completed");
            }
            catch (OperationCanceledException ex)
            {
                itemToProcess.CurrentStatus = WorkItemStatus.Canceled;
                _logger.Error("Operation Cancelled Exception: " + ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception: " + ex.Message);
                itemToProcess.ExceptionInfo = ex;
                if (itemToProcess.FailurePolicies == null || !itemToProcess.FailurePolicies.Any())
                {
                    itemToProcess.CurrentStatus = WorkItemStatus.Faulted;
                }
                throw;
            }
            return result;
        }

        /// <summary>
        /// Uses the first rule, in list order, whose types include the exception's exact runtime
        /// type; a subclass of a listed type does not match. That rule's policy runs after a fixed
        /// 3000 ms delay, and its result is returned. If no rule matches, the item is marked
        /// Faulted.
        /// </summary>
        internal async Task<object> ExecuteRetryPoliciesAsync(IWorkItem workItemToProcess, object args, Exception ex)
        {
            if (workItemToProcess.FailurePolicies == null || !workItemToProcess.FailurePolicies.Any())
            {
                return null;
            }
            object result = null;
            var retryPolicyFound = false;
            foreach (var failurePolicy in workItemToProcess.FailurePolicies)
            {
                if (failurePolicy.ExceptionTypes.Any(c => { return c == ex.GetType(); }))
                {
                    retryPolicyFound = true;
                    workItemToProcess.CurrentStatus = WorkItemStatus.Retrying;
                    _logger.Information("Executing Retry Policy " + failurePolicy.Policy.GetType().Name);
                    await Task.Delay(3000);
                    result = await failurePolicy.Policy.ExecutePolicyAsync(this, workItemToProcess, args);
                    break;
                }
            }
            if (!retryPolicyFound)
            {
                workItemToProcess.CurrentStatus = WorkItemStatus.Faulted;
            }
            return result;
        }

        internal void Remove()
        {
            _workItemQueue.Dequeue();
        }

        /// <summary>
        /// Subscribed only while ExecuteAsync runs; it aborts every failure policy of the aborted
        /// item so that a retry in progress also stops.
        /// </summary>
        internal void OnWorkItemAborted(WorkItemAbortedMessage message)
        {
            if (message.AbortedWorkItem.FailurePolicies == null || !message.AbortedWorkItem.FailurePolicies.Any())
            {
                return;
            }

            for (var i = 0; i < message.AbortedWorkItem.FailurePolicies.Count; i++)
            {
                message.AbortedWorkItem.FailurePolicies[i].Policy.Abort();
            }

        }

        #endregion Private Methods

        #region IBulkOperationQueue Interface Members

        public void Add(IWorkItem item)
        {
            _workItemQueue.Enqueue(item);
            item.CurrentStatus = WorkItemStatus.WaitingToRun;
            QueueStatus = BulkOperationQueueStatus.WaitingToRun;
        }

        /// <summary>
        /// A failed item's retry result replaces the running result only when a rule matched the
        /// exception type; otherwise the previous item's value is passed on. Failures of single
        /// items do not fault the queue. Only an exception that escapes the per-item handlers, such
        /// as one from a retry policy or from TakeDown, marks the queue Faulted.
        /// </summary>
        public async Task ExecuteAsync(CancellationToken cancellationToken)
        {
            var _cancellationToken = cancellationToken;
            _logger.Information("Queue Execution Started");
            NorsaFen.Current.Subscribe<WorkItemAbortedMessage>(OnWorkItemAborted);

            QueueStatus = BulkOperationQueueStatus.Running;
            IsExecutionStarted = true;
            // A hold requested before this call is cleared here, so it only affects a run that is
            // already in progress.
            _holdOffQueueExecution = false;

            object result = null;

            try
            {
                _cancellationToken.ThrowIfCancellationRequested();
                // Iterates a copy, because the live queue is dequeued inside the loop.
                foreach (IWorkItem itemToProcess in _workItemQueue.ToList())
                {
                    try
                    {
                        result = await ProcessWorkItemAsync(itemToProcess, result);
                    }
                    catch (OperationCanceledException ex)
                    {
                        // Under a hold, the cancellation becomes WaitingForActivation for both the
                        // item and the queue. Otherwise the item stays Canceled and the loop moves
                        // on, unless the caller's token is cancelled.
                        if (_holdOffQueueExecution)
                        {
                            itemToProcess.CurrentStatus = WorkItemStatus.WaitingForActivation;
                            QueueStatus = BulkOperationQueueStatus.WaitingForActivation;
                        }
                        _logger.Error($"Workitem Execution Cancelled: {ex.Message} Status: {itemToProcess.CurrentStatus}");
                    }
                    catch (Exception ex)
                    {
                        _logger.Error("Workitem Execution Failed With Exception " + ex.GetType().Name + ": " + ex.Message);
                        var policyResult = await ExecuteRetryPoliciesAsync(itemToProcess, result, ex);
                        if (itemToProcess.FailurePolicies != null && itemToProcess.FailurePolicies.Any(p => p.ExceptionTypes.Any(c => c == ex.GetType())))
                        {
                            result = policyResult;
                        }
                    }
                    finally
                    {
                        // Under a hold, the item is neither taken down nor dequeued, so it stays
                        // at the head for a later ExecuteAsync call.
                        if (!_holdOffQueueExecution)
                        {
                            itemToProcess.TakeDown();
                            var item = _workItemQueue?.Dequeue();
                            WorkItemDequeued?.Invoke(this, item);
                            _logger.Information("Dequeued Work Item: " + itemToProcess.Name);
                        }
                    }

                    // This handles the case when the queue is holded and the current work item is told to be cancelled.
                    _cancellationToken.ThrowIfCancellationRequested();
                }
                return;
            }
            catch (OperationCanceledException ex)
            {
                // Reached when the caller's token is cancelled. Under a hold, the queue keeps its
                // items and ends as WaitingForActivation; otherwise it is emptied.
                // QueueStatusChanged fires for Canceled first in both cases.
                QueueStatus = BulkOperationQueueStatus.Canceled;
                if (_holdOffQueueExecution)
                {
                    QueueStatus = BulkOperationQueueStatus.WaitingForActivation;
                }
                else
                {
                    _workItemQueue.Clear();
                }
                _logger.Error("Operation Cancelled Exception: " + ex.Message);
            }
            catch (Exception ex)
            {
                QueueStatus = BulkOperationQueueStatus.Faulted;
                _logger.Error("Exception: " + ex.Message);
            }
            finally
            {
                IsExecutionStarted = false;
                // Any status not set by a catch above becomes RanToCompletion, including when the
                // queue was empty.
                if (QueueStatus != BulkOperationQueueStatus.Canceled && QueueStatus != BulkOperationQueueStatus.Faulted && QueueStatus != BulkOperationQueueStatus.WaitingForActivation)
                {
                    QueueStatus = BulkOperationQueueStatus.RanToCompletion;
                }

                ExecutionCompleted?.Invoke(this, QueueStatus);
                NorsaFen.Current.Unsubscribe<WorkItemAbortedMessage>(OnWorkItemAborted);
            }
        }

        public int Count => _workItemQueue.Count;
        public bool IsExecutionStarted { get; private set; }
        /// <summary>
        /// The event fires before the field is updated, so a handler that reads QueueStatus still
        /// sees the old value; the new one arrives as the event argument.
        /// </summary>
        public BulkOperationQueueStatus QueueStatus
        {
            get => _queueStatus;
            private set
            {
                if (_queueStatus != value)
                {
                    QueueStatusChanged?.Invoke(this, value);
                }

                _queueStatus = value;
            }
        }

        public void Clear()
        {
            _workItemQueue.Clear();
        }

        /// <summary>
        /// Returns the live queue, not a copy; enumerating it while ExecuteAsync dequeues throws,
        /// so copy it first.
        /// </summary>
        public IEnumerable<IWorkItem> GetAllWorkItems()
        {
            return _workItemQueue;
        }

        public void TakeDown()
        {
            ExecutionCompleted = null;
            QueueStatusChanged = null;
            WorkItemDequeued = null;
            _workItemQueue.Clear();
        }

        /// <summary>
        /// Example: [A, B, C] with an item named A becomes [B, C, A] and returns true, while [A]
        /// alone returns false. The given item is enqueued, not the removed one.
        /// </summary>
        public bool PlaceWorkItemAtEndOfQueue(IWorkItem workItem)
        {
            if (_workItemQueue.Count > 1 && _workItemQueue.First().Name == workItem.Name)
            {
                _workItemQueue.Dequeue();
                _workItemQueue.Enqueue(workItem);
                return true;
            }

            return false;
        }
        #endregion IBulkOperationQueue Interface Members

        #region Queue Controls
        private bool _holdOffQueueExecution;

        /// <summary>
        /// Sets the hold before aborting, so the cancellation each abort causes is handled as a
        /// pause rather than a stop.
        /// </summary>
        public void HoldOffQueueExecution()
        {
            _holdOffQueueExecution = true;
            GetAllWorkItems().ToList().ForEach((workItem) => { workItem.Abort(); });
        }

        /// <summary>
        /// Leaves QueueStatus unchanged.
        /// </summary>
        public void ResetOnCancelation()
        {
            _workItemQueue.Clear();
            IsExecutionStarted = false;
        }
        #endregion Queue Controls
    }
}
