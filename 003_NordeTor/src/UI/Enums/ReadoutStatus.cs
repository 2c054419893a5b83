/*
 * Outcome of a readout upload check, covering account, network, server and progress conditions,
 * with None last.
 */
namespace NordeTor.UI.Enums
{
    public enum ReadoutStatus
    {
        NoInternet,
        NoHoboAccountSet,
        InvalidCredentials,
        WebserviceDown,
        NoPendingUpload,
        UploadInProgress,
        UploadDataOff,
        FailedToUpload,
        ServerBusy,
        Uploaded,        
        None
    }
}
