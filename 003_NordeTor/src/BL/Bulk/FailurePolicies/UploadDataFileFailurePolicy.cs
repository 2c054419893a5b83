/*
 * A failure policy that postpones a work item. It moves the item to the end of the queue, marks it
 * Postponed, and then waits the configured number of minutes before it returns. A cancellation
 * token is checked between each of these steps. Any exception from them, including a cancellation,
 * is logged and not rethrown, and the policy always returns null.
 */
using NordeTor.BL.Helpers;
using LorraVex.Bulk;
using LorraVex.Bulk.FailurePolicies;

namespace NordeTor.BL.Bulk.FailurePolicies
{
    public class UploadDataFileFailurePolicy : BaseFailurePolicy
    {
        private readonly int _waitForMins;

        public UploadDataFileFailurePolicy(int minsInWaiting)
        {
            _waitForMins = minsInWaiting;
            _cancellationTokenSource = new CancellationTokenSource();
        }
        public override async Task<object> ExecutePolicyAsync(IBulkOperationQueue queue, IWorkItem workItem, object args)
        {
            try
            {
                _cancellationTokenSource.Token.ThrowIfCancellationRequested();
                queue.PlaceWorkItemAtEndOfQueue(workItem);
                _cancellationTokenSource.Token.ThrowIfCancellationRequested();
                workItem.CurrentStatus = WorkItemStatus.Postponed;
                _cancellationTokenSource.Token.ThrowIfCancellationRequested();
                // The wait is in minutes, so a value of 5 holds the policy for five minutes.
                // Cancelling the token ends the wait early by throwing, and the catch below
                // handles that.
                await Task.Delay(TimeSpan.FromMinutes(_waitForMins), _cancellationTokenSource.Token);
            }
            catch (Exception e)
            {
                ApplicationLogger._LogError(this, "Operation Cancelled: " + e.Message);
            }
            return null;
        }
        public override Dictionary<string, object> GetSerializedObject()
        {
            return new Dictionary<string, object>();
        }
    }
}
