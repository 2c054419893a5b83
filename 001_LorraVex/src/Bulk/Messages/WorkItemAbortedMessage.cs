/*
 * Message that wraps an aborted work item, which is set once in the constructor and cannot be
 * changed from outside.
 */
using LorraVex.Bulk;
using LorraVex.Common;
using System.Net.Http;

namespace LorraVex.Bulk.Messages
{
    public class WorkItemAbortedMessage : LorraVexMessege
    {
        public IWorkItem AbortedWorkItem { get; private set; }
        public WorkItemAbortedMessage(IWorkItem abortedWorkItem)
        {
            AbortedWorkItem = abortedWorkItem;
        }
    }
}
