using LorraVex.Bulk;
using LorraVex.Common;
using LorraVex.Constants.Files.Headers;
using LorraVex.Devices.Data;
using LorraVex.Structs;
using System.Net.Http;

namespace LorraVex.Bulk.Messages
{
    /// <summary>
    /// Sent with the job that was aborted.
    /// </summary>
    public class WorkItemAbortedMessage : LorraVexMessege
    {
        public IWorkItem AbortedWorkItem { get; private set; }
        public WorkItemAbortedMessage(IWorkItem abortedWorkItem)
        {
            AbortedWorkItem = abortedWorkItem;
        }
    }
}
