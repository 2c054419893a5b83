/*
 * Carries a BulkDownloadState value; State keeps a public setter, so it can change after
 * construction.
 */
namespace NordeTor.BL.Messages
{
    public class BulkDownloadOperationMessage : NordeTorMessage
    {
        public BulkDownloadState State { get; set; }

        public BulkDownloadOperationMessage(BulkDownloadState state)
        {
            this.State = state;
        }
    }
}
