/*
 * Progress entry for configuring one logger within a bulk operation. Assigning Status turns it
 * into two display values inherited from BulkOperationProgressModel: a localized status text and
 * whether the progress indicator shows. Only Retrying and Configuring turn the indicator on, and
 * every other listed status hides it.
 */
using NordeTor.UI.Models;
using NordeTor.UI.Resources;

namespace NordeTor.UI.Models.BulkConfiguration;

public class ConfigureLoggerProgressModel : BulkOperationProgressModel
{
    private ConfigureLoggerStatus _status;
    public ConfigureLoggerStatus Status
    {
        get => _status;
        set
        {
            // The new status is stored first, and the switch below runs on every assignment even
            // when SetProperty finds the value unchanged, so the display values are re-derived
            // from the current status each time.
            SetProperty(ref _status, value);
            // A status with no case here leaves ShouldShowProgress and StatusDisplayValue at
            // whatever the previous status set.
            switch (_status)
            {
                case ConfigureLoggerStatus.Waiting:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.DownloadStatusWaiting;
                    break;
                case ConfigureLoggerStatus.Canceled:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.DownloadStatusCanceled;
                    break;
                case ConfigureLoggerStatus.Retrying:
                    ShouldShowProgress = true;
                    StatusDisplayValue = AppResources.DownloadStatusRetrying;
                    break;
                case ConfigureLoggerStatus.Connecting:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.DownloadStatusConnecting;
                    break;
                case ConfigureLoggerStatus.Configuring:
                    ShouldShowProgress = true;
                    StatusDisplayValue = AppResources.MessageConfiguringLogger;
                    break;
                case ConfigureLoggerStatus.ConfiguredSuccessfully:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.MessageLoggerConfiguredSuccessfully;
                    break;
                // ConnectionFailed and ConfigureFailedConnectionLost share one message, so the
                // text alone cannot tell them apart.
                case ConfigureLoggerStatus.ConnectionFailed:
                case ConfigureLoggerStatus.ConfigureFailedConnectionLost:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.DownloadStatusDownloadConnectionLost;
                    break;
                case ConfigureLoggerStatus.AuthenticationFailed:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.DownloadStatusAuthenticationFailed;
                    break;
                // Faulted and RetryFaulted likewise share the generic configure-failure text.
                case ConfigureLoggerStatus.Faulted:
                case ConfigureLoggerStatus.RetryFaulted:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.LoggerConfigureFailText;
                    break;
                // Missing calibration, an unsupported model and an empty logger each get their own
                // message and hide the indicator.
                case ConfigureLoggerStatus.CalibrationNotFound:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.TitleNoCalibration;
                    break;
                case ConfigureLoggerStatus.DeviceNotSupported:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.RXUnsupportedModelMessage;
                    break;
                case ConfigureLoggerStatus.EmptyLogger:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.DownloadStatusEmptyLogger;
                    break;
                case ConfigureLoggerStatus.Preparing:
                    ShouldShowProgress = false;
                    StatusDisplayValue = AppResources.MessagePreparingForConfiguration;
                    break;
            }


        }
    }
}
