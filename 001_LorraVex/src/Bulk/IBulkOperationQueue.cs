using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.Bulk
{
    // !!! DO NOT change the values of these enums. These are used to interact with HTPlusApp as HTPlusApp uses
    // similar definitions.
    public enum BulkOperationQueueStatus
    {
        /// <summary>
        /// Values match System.Threading.Tasks.TaskStatus numbering; the note above forbids
        /// renumbering.
        /// </summary>
        Canceled = 6,
        Created = 0,
        Faulted = 7,
        RanToCompletion = 5,
        Running = 3,
        WaitingForActivation = 1,
        WaitingForChildrenToComplete = 4,
        WaitingToRun = 2,
        /// <summary>
        /// The queue was held off until later. TaskStatus has no such value and no file gives
        /// one: the next free value is assigned.
        /// </summary>
        HoldOffed = 8
    }

    /// <summary>
    /// Ordered queue of work items run by ExecuteAsync; QueueStatus reports progress through the
    /// status enum above.
    /// </summary>
    public interface IBulkOperationQueue
    {
        void Add(IWorkItem item);

        Task ExecuteAsync(CancellationToken cancellationToken);

        int Count { get; }

        bool IsExecutionStarted { get; }

        void Clear();

        event EventHandler<BulkOperationQueueStatus> QueueStatusChanged;

        event EventHandler<BulkOperationQueueStatus> ExecutionCompleted;

        event EventHandler<IWorkItem> WorkItemDequeued;

        IEnumerable<IWorkItem> GetAllWorkItems();

        BulkOperationQueueStatus QueueStatus { get; }
        void TakeDown();
        /// <summary>
        /// Returns bool, so callers must check whether the item was actually moved.
        /// </summary>
        bool PlaceWorkItemAtEndOfQueue(IWorkItem workItem);
        void HoldOffQueueExecution();
        void ResetOnCancelation();
    }
}
