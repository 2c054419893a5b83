/*
 * Carries the outcome, in-progress flag and error text of an upload.
 */
namespace NordeTor.BL.Messages
{
    public class BulkConfigureUploadStatusChangedMessage
    {
        public bool IsUploadSuccess { get; set; }
        public bool IsUploadInProgress { get; set; }
        public string ErrorMessage { get; set; }
    }
}
