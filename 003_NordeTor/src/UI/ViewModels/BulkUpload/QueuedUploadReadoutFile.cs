/*
 * Holds one queued file's upload state and the text the queue list shows for it. Two paths write
 * StatusDisplayValue. The Status setter maps a coarse queue status to a fixed resource string.
 * UpdateUploadStatus maps a finer upload step, taken from a ReadoutUploadStatusMessage, to its own
 * text. Because both write the same field, whichever runs last wins: a later Status change
 * replaces progress text, and progress messages replace status text without changing Status.
 */
using System.IO;
using LorraVex.Cloud.Upload;
using NordeTor.BL.Messages;
using NordeTor.UI.Enums;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;

namespace NordeTor.UI.ViewModels.BulkUpload
{
    /// <summary>
    /// One data file in the upload queue. Setting Status also sets the localized status text;
    /// while the file uploads, the text follows the upload's progress messages.
    /// </summary>
    public class QueuedUploadReadoutFile : ObservableObject
    {
        /// <summary>
        /// Starts at None, which has no case in the switch, and the text field has no initializer,
        /// so StatusDisplayValue stays null until a mapped status or a progress message arrives.
        /// </summary>
        private QueuedUploadReadoutFileStatus _status = QueuedUploadReadoutFileStatus.None;
        private string _statusDisplayValue;

        /// <summary>
        /// Full path of the data file on disk.
        /// </summary>
        public string FullPath { get; set; }

        /// <summary>
        /// File name with extension, the name the upload work item carries.
        /// </summary>
        public string FileName => Path.GetFileName(FullPath);

        public QueuedUploadReadoutFileStatus Status
        {
            get => _status;
            set
            {
                // The switch runs whatever SetProperty returns, so assigning the same status again
                // still re-applies its text and replaces any progress text UpdateUploadStatus
                // wrote.
                SetProperty(ref _status, value);
                // Statuses without a case here keep the previous text.
                switch (_status)
                {
                    case QueuedUploadReadoutFileStatus.Pending:
                        StatusDisplayValue = AppResources.DataFileStatusWaiting;
                        break;
                    // Shows the plain in-progress text; the Uploading step in UpdateUploadStatus
                    // reuses this resource with a record counter appended.
                    case QueuedUploadReadoutFileStatus.Uploading:
                        StatusDisplayValue = AppResources.ReadoutQueueMessageUploadInProgress;
                        break;
                    case QueuedUploadReadoutFileStatus.FailedToUpload:
                        StatusDisplayValue = AppResources.ReadoutQueueMessageFailedToUpload;
                        break;
                    case QueuedUploadReadoutFileStatus.HoboFileCorrupt:
                        StatusDisplayValue = AppResources.ReadoutQueueMessageHoboFileCorrupt;
                        break;
                    case QueuedUploadReadoutFileStatus.NoDataToUpload:
                        StatusDisplayValue = AppResources.ReadoutQueueMessageNoDataToUpload;
                        break;
                    case QueuedUploadReadoutFileStatus.Retrying:
                        StatusDisplayValue = AppResources.DownloadStatusRetrying;
                        break;
                    case QueuedUploadReadoutFileStatus.WaitingForNetwork:
                        StatusDisplayValue = AppResources.WaitingForInternetStatus;
                        break;
                    case QueuedUploadReadoutFileStatus.NetworkTypeMismatch:
                        StatusDisplayValue = AppResources.NetworkTypeMismatchStatus;
                        break;
                    case QueuedUploadReadoutFileStatus.WaitingForActivation:
                        StatusDisplayValue = AppResources.WaitingForActivationStatus;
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
        /// Shows the step the upload of this file is at.
        /// </summary>
        public void UpdateUploadStatus(ReadoutUploadStatusMessage message)
        {
            // Unlisted steps leave the current text, and Status is never touched here, so progress
            // text never changes the file's queue status.
            switch (message.ReadoutUploadStatus)
            {
                case ReadoutUploadStatus.Parsing:
                    StatusDisplayValue = AppResources.MessageParsingHOBOFile;
                    break;
                case ReadoutUploadStatus.UploadingConfiguration:
                    StatusDisplayValue = AppResources.MessageUploadingConfiguration;
                    break;
                case ReadoutUploadStatus.Filtering:
                    StatusDisplayValue = AppResources.MessageFilteringRecords;
                    break;
                case ReadoutUploadStatus.Zipping:
                    StatusDisplayValue = AppResources.MessageCompressingData;
                    break;
                case ReadoutUploadStatus.GeneratingRequest:
                    StatusDisplayValue = AppResources.MessageGeneratingRequest;
                    break;
                case ReadoutUploadStatus.Uploading:
                    // Example: CurrentRecordSet 3 and TotalRecords 10 give the in-progress text
                    // followed by " 3/10".
                    StatusDisplayValue = $"{AppResources.ReadoutQueueMessageUploadInProgress} {message.CurrentRecordSet}/{message.TotalRecords}";
                    break;
                case ReadoutUploadStatus.RefreshingToken:
                    StatusDisplayValue = AppResources.MessageRefreshingToken;
                    break;
            }
        }
    }
}
