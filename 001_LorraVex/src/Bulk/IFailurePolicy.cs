/*
 * Declares a policy that runs asynchronously on a queue and one work item with untyped arguments,
 * and that can be serialized to a dictionary or aborted.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LorraVex.Bulk
{
    public interface IFailurePolicy
    {
        Task<object> ExecutePolicyAsync(IBulkOperationQueue queue, IWorkItem workItem, object args);

        Dictionary<string, object> GetSerializedObject();

        void Abort();
    }
}
