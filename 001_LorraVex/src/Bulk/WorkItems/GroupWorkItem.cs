/*
 * Runs every work item held by a bulk queue in order and chains the results, so each item after
 * the first receives the previous item's result. A failing item goes through the queue's retry
 * policies. A null result from them rethrows the original exception and ends the run, while a
 * non-null result is passed on to the next item. Abort does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LorraVex.Common.Utilities;

namespace LorraVex.Bulk.WorkItems
{
    [ReviewLater]
    public class GroupWorkItem : BaseWorkItem
    {
        private readonly IBulkOperationQueue _queue;

        public GroupWorkItem(IBulkOperationQueue queue)
        {
            _queue = queue;
            Name = "GroupWorkItem";
        }

        public override async Task<object> RunAsync(object args)
        {
            var queue = _queue as BulkOperationQueue;

            var allWorkItems = queue.GetAllWorkItems();
            object result = null;
            foreach (var itemToProcess in allWorkItems)
            {
                // Only the first item is marked as not needing a previous result, and it is
                // started with null.
                itemToProcess.RequireResultFromPreviousTask = itemToProcess != allWorkItems.FirstOrDefault();
                try
                {
                    result = await queue.ProcessWorkItemAsync(itemToProcess, result);
                    // Remove is called only after a successful run, not after a failure that the
                    // retry policies recovered.
                    queue.Remove();
                }
                catch (Exception ex)
                {
                    result = await queue.ExecuteRetryPoliciesAsync(itemToProcess, result, ex);
                    if (result == null)
                    {
                        throw ex;
                    }
                }

            }
            return result;
        }


        public override void TakeDown()
        {
        }

        public override Dictionary<string, object> GetSerializedObject()
        {
            return new Dictionary<string, object>();
        }

        public override void Abort()
        {

        }
    }
}
