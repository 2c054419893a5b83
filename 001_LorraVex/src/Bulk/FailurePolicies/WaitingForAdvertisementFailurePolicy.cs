/*
 * Failure policy that waits for Bluetooth to be Active, waits a fixed delay, and then puts the
 * failed work item back on the queue instead of running it itself. It returns null, and its delay
 * is saved and restored under the key MillisecondsDelay.
 */
using LorraVex.Bulk;
using LorraVex.Logs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorraVex.Bulk.FailurePolicies
{
    public class WaitingForAdvertisementFailurePolicy : BaseFailurePolicy
    {
        private readonly int _millisecondsDelay;
        private readonly ILogger _logger;

        public WaitingForAdvertisementFailurePolicy(Dictionary<string, int> info) : this(info["MillisecondsDelay"])
        { }

        public WaitingForAdvertisementFailurePolicy(int millisecondsDelay)
        {
            _millisecondsDelay = millisecondsDelay;
            _logger = NorsaFen.Current.GetInstance<ILogger>();
        }

        public override async Task<object> ExecutePolicyAsync(IBulkOperationQueue queue, IWorkItem workItem, object args)
        {
            WaitForBlueoothIfInActive();

            // The delay comes before re-adding, so the queue does not pick the item up again
            // straight away.
            await Task.Delay(_millisecondsDelay);
            queue.Add(workItem);
            _logger.Information($"WorkItem Added To Queue Again : {workItem.Name}");
            return null;
        }

        public override Dictionary<string, object> GetSerializedObject()
        {
            return new Dictionary<string, object>
            {
                { "MillisecondsDelay",_millisecondsDelay}
            };
        }
    }
}
