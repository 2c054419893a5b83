/*
 * Upload states for a file; Default is the first member and the default value.
 */
namespace NordeTor.UI.Models.Database
{
    public enum FileUploadStatus
    {
        Default,
        Waiting,
        InProgress,
        Retry,
        Success,
        Failed
    }
}
