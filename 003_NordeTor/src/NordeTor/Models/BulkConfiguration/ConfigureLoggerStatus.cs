/*
 * Status values for configuring one logger, each with a fixed number. They cover waiting and
 * connecting, configuring and uploading, and the success, failure and cancel end states. Because
 * the numbers are explicit, reordering the members does not change any value.
 */
namespace NordeTor.UI.Models.BulkConfiguration
{
    public enum ConfigureLoggerStatus
    {
        Waiting = 0,
        Connecting =1,
        Retrying= 2,
        Faulted = 3,
        CalibrationNotFound =4,
        EmptyLogger=5,
        ConfiguredSuccessfully=6,
        Canceled=7,
        DeviceNotSupported=8,
        AuthenticationFailed=9,
        ConnectionFailed=10,
        ConfigureFailedConnectionLost=11,
        Downloading = 12,
        Preparing = 13,
        RetryFaulted = 14,
        Configuring = 15,
        Uploading = 16,
        UploadingFailed=17,
        ConfigureandUploadSuccess =18,
        UploadFailed = 19,
        NghlConfigErrorCase = 20
    }
}
