/*
 * Exposes the upload queue's overall state texts as static properties that read AppResources on
 * every get rather than caching a value.
 */
using NordeTor.UI.Resources;

namespace NordeTor.UI.ViewModels.BulkUpload
{
    /// <summary>
    /// Localized texts for the state of the whole upload queue.
    /// </summary>
    public static class UploadQueueStatus
    {
        public static string NoPendingUpload => AppResources.ReadoutQueueMessageNoPendingUploads;
        public static string PendingUpload => AppResources.ReadoutQueueMessagePendingUploads;
        /// <summary>
        /// UploadInProgress, WaitingForInternet and NetworkTypeMismatch share resources with
        /// QueuedUploadReadoutFile's per-file texts, so editing one of those resources changes both
        /// the queue and the per-file displays.
        /// </summary>
        public static string UploadInProgress => AppResources.ReadoutQueueMessageUploadInProgress;
        public static string NoInternet => AppResources.ReadoutQueueMessageNoInternet;
        public static string WaitingForInternet => AppResources.WaitingForInternetStatus;
        public static string NoHobolinkAccountSet => AppResources.ReadoutQueueMessageNoHOBOAccountSet;
        public static string NoWificonnectionFound => AppResources.ReadoutQueueMessageNoWifiConnected;
        public static string NetworkTypeMismatch => AppResources.NetworkTypeMismatchStatus;
        public static string StoragePermissionRequired => AppResources.ReadoutQueueMessageStoragePermissionRequired;
    }
}
