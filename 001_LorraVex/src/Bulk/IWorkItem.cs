/*
 * Defines a unit of work for a bulk queue and the statuses it can report. Each item carries an
 * identity, a serial number, a settable status with a change event and a list of failure policy
 * rules. It runs asynchronously on untyped arguments, and it can be serialized, aborted or taken
 * down.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorraVex.Bulk
{
    /// <summary>
    /// Values 0 to 7 match TaskStatus and BulkOperationQueueStatus by both name and number, so
    /// those cases convert with a plain cast. Values 8 and above exist only in this enum.
    /// </summary>
    public enum WorkItemStatus
    {
        Canceled = 6,
        Created = 0,
        Faulted = 7,
        RanToCompletion = 5,
        Running = 3,
        WaitingForActivation = 1,
        WaitingForChildrenToComplete = 4,
        WaitingToRun = 2,
        Retrying = 8,
        RetryFaulted = 9,
        RetryRanToCompletion = 10,
        WaitingForCancellation = 11,
        ConnectionFailed = 12,
        AuthenticationFailed = 13,
        UploadingDeployment = 14,
        EmptyLogger = 15,
        CalibrationNotFound = 16,
        DeviceNotSupported = 17,
        Configuring = 18,
        Preparing = 19,
        ConfigurationComplete = 20,
        ConfigureandUploadProcessComplete = 21,
        // Statuses the bulk views and failure policies set or show. No file gives their values:
        // the next free ones are assigned.
        Error = 22,
        Failed = 23,
        Timedout = 24,
        Postponed = 25,
        Downloaded = 26,
        EmptyConfigurationFailed = 27,
        Connecting = 28,
        Dequeued = 29,
        Syncing = 30
    }

    public interface IWorkItem
    {
        event EventHandler<WorkItemStatus> WorkItemStatusChanged;

        Guid Id { get; set; }

        string Name { get; set; }

        Exception ExceptionInfo { get; set; }

        /// <summary>
        /// Both the argument and the result are plain objects, so the caller and the implementation
        /// must agree on the actual types.
        /// </summary>
        Task<object> RunAsync(object args);

        WorkItemStatus CurrentStatus { get; set; }

        List<FailurePolicyRule> FailurePolicies { get; set; }

        bool RequireResultFromPreviousTask { get; set; }

        string SerialNumber { get; set; }
        void TakeDown();

        /// <summary>
        /// Result has no setter on this interface, so only the implementation can assign it.
        /// </summary>
        object Result { get; }

        Dictionary<string, object> GetSerializedObject();

        void Abort();
    }
}
