/*
 * Status of a queued readout upload. The first four members are grouped as commonly shown, the
 * next seven as mostly not displayed, and None comes last.
 */
namespace NordeTor.UI.Enums
{
    public enum QueuedUploadReadoutFileStatus
    {
        #region Status Related to Download
        Uploading,
        Pending,        
        FailedToUpload,
        HoboFileCorrupt,
        #endregion

        #region Status mostly not displayed
        NoDataToUpload,
        Cancelling,
        Cancelled,
        Retrying,
        WaitingForNetwork,
        NetworkTypeMismatch,
        WaitingForActivation,
        #endregion

        None,        
    }
}
