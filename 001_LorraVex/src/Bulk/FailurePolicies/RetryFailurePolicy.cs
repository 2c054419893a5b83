/*
 * Failure policy that reruns a failed work item in place, up to a fixed number of attempts, after
 * first waiting for Bluetooth to be Active. Each attempt sets the item's status to Running, then
 * sets it to RetryRanToCompletion on success or to Retrying on an exception, while cancellation
 * ends the loop at once. The maximum is saved and restored through a dictionary under the key
 * MaximumNumberOfRetry.
 */
using LorraVex.Bulk;
using LorraVex.Logs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorraVex.Bulk.FailurePolicies
{
    public class RetryFailurePolicy : BaseFailurePolicy
    {
        private readonly int _maximumNumberOfRetry;
        private readonly ILogger _logger;

        /// <summary>
        /// Throws KeyNotFoundException if the dictionary lacks MaximumNumberOfRetry.
        /// </summary>
        public RetryFailurePolicy(Dictionary<string, int> info) : this(info["MaximumNumberOfRetry"])
        { }

        public RetryFailurePolicy(int maximumNumberOfRetry = 5)
        {
            _maximumNumberOfRetry = maximumNumberOfRetry;
            _logger = NorsaFen.Current.GetInstance<ILogger>();
        }

        public override async Task<object> ExecutePolicyAsync(IBulkOperationQueue queue, IWorkItem workItem, object args)
        {
            WaitForBlueoothIfInActive();

            _logger.Information($"In Retry Policy for WorkItem {workItem.ToString()}");
            // Attempts are counted from 1, so with the default of 5 the loop runs attempts 1
            // through 5 and stops once the counter reaches 6.
            var numberOfRetries = 1;
            object result = null;
            while (numberOfRetries <= _maximumNumberOfRetry)
            {
                _logger.Information($"Retrying The WorkItem : {numberOfRetries}");
                workItem.CurrentStatus = WorkItemStatus.Running;
                try
                {
                    result = await workItem.RunAsync(args);
                    workItem.CurrentStatus = WorkItemStatus.RetryRanToCompletion;
                }
                catch (OperationCanceledException ocex)
                {
                    _logger.Information($"Retry Cancelled For : {workItem.Name}");
                    _logger.Error(ocex.Message);
                    // A cancelled attempt is not retried; unless RunAsync set the status to
                    // Canceled, the check below marks the item RetryFaulted.
                    break;
                }
                catch (Exception ex)
                {
                    workItem.CurrentStatus = WorkItemStatus.Retrying;
                    ++numberOfRetries;
                    _logger.Information($"Retry Failed For : {workItem.Name}");
                    _logger.Error(ex.Message);
                    continue;
                }

                // Reached only after a successful attempt.
                break;
            }

            // Every other outcome, including running out of attempts, becomes RetryFaulted, and
            // result then stays null.
            if (workItem.CurrentStatus != WorkItemStatus.RetryRanToCompletion &&
                workItem.CurrentStatus != WorkItemStatus.Canceled)
            {
                workItem.CurrentStatus = WorkItemStatus.RetryFaulted;
            }

            return result;
        }

        public override Dictionary<string, object> GetSerializedObject()
        {
            return new Dictionary<string, object>
            {
                { "MaximumNumberOfRetry",_maximumNumberOfRetry}
            };
        }
    }
}
