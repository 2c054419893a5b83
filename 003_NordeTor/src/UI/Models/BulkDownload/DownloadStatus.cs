/*
 * Per-logger status in a bulk download. It covers waiting, connecting, configuring, downloading
 * and uploading, along with their success, failure, connection-lost and cancel outcomes.
 */
namespace NordeTor.UI.Models.BulkDownload
{
    public enum DownloadStatus
    {
        Waiting,
        Canceled,
        Retrying,
        Connecting,
        Configuring,
        ConfigureSuccess,
        ConfigureFailed,
        DownloadConnectionLost,
        Downloading,
        DownloadSucess,
        DownloadFailed,
        DownloadFailedConnectionLost,
        AuthenticationFailed,
        UploadingDeployment, 
        EmptyLogger
    }
}
