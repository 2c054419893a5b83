/*
 * Bindable row for one download. Setting Status updates whether the progress bar shows and which
 * localized text appears, so a caller only needs to set Status and Progress. Progress is capped at
 * 100.
 */
using LorraVex.Bulk;
using NordeTor.UI.Resources;

namespace NordeTor.UI.Models.BulkDownload;

public class DownloadProgressModel : ObservableObject
{
    private int _progress;
    private bool _shouldShowProgress;
    private DownloadStatus _status;
    private string _statusDisplayValue;

    public string Id { get; set; }

    public string Name { get; set; }

    public int Progress
    {
        get => _progress;
        // Values above 100 are capped, so 130 is stored as 100; values below zero are stored as
        // given.
        set => SetProperty(ref _progress, value > 100 ? 100 : value);
    }

    public bool ShouldShowProgress
    {
        get => _shouldShowProgress;
        set => SetProperty(ref _shouldShowProgress, value);
    }

    public DownloadStatus Status
    {
        get => _status;
        set
        {
            // The switch runs even when the status has not changed; SetProperty then does not
            // raise notification again for equal values.
            SetProperty(ref _status, value);
            // Progress is shown only for Retrying, DownloadSucess and Downloading. A status with
            // no case here leaves ShouldShowProgress and StatusDisplayValue as they were.
            switch (_status)
            {
                case DownloadStatus.Waiting:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.DownloadStatusWaiting;
                    break;
                case DownloadStatus.Canceled:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.DownloadStatusCanceled;
                    break;
                case DownloadStatus.Retrying:
                    ShouldShowProgress = true;
                    StatusDisplayValue = AppResources.DownloadStatusRetrying;
                    break;
                case DownloadStatus.DownloadSucess:
                    ShouldShowProgress = true;
                    StatusDisplayValue = AppResources.DownloadStatusDownloadSucess;
                    break;
                case DownloadStatus.Connecting:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.DownloadStatusConnecting;
                    break;
                case DownloadStatus.Downloading:
                    ShouldShowProgress = true;
                    StatusDisplayValue = AppResources.DownloadStatusDownloading;
                    break;
                // Uses the same text as DownloadConnectionLost below.
                case DownloadStatus.DownloadFailedConnectionLost:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.DownloadStatusDownloadConnectionLost;
                    break;
                case DownloadStatus.AuthenticationFailed:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.DownloadStatusAuthenticationFailed;
                    break;
                case DownloadStatus.DownloadFailed:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.DownloadStatusDownloadFailed;
                    break;
                case DownloadStatus.DownloadConnectionLost:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.DownloadStatusDownloadConnectionLost;
                    break;
                case DownloadStatus.EmptyLogger:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.MessageEmptyLogger;
                    break;
            }
        }
    }

    public string StatusDisplayValue
    {
        get => _statusDisplayValue;
        set => SetProperty(ref _statusDisplayValue, value);
    }

    /// <summary>
    /// Plain property with no change notification, so binding to it does not update when it
    /// changes.
    /// </summary>
    public IWorkItem WorkItem { get; set; }
}
