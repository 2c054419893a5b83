/*
 * Runs a bulk download of several loggers and keeps three row lists (queued, successful, failed)
 * with their counts and a progress title for a page to show. BuildDownloadQueue turns the selected
 * devices into work items inside the download service. When the page appears,
 * StartBulkDownloadProcess mirrors those work items as progress rows and starts the service. The
 * service's status and completion events then move rows between the lists, while offload result
 * messages update a row's progress and, on a finished readout, save the file, record it and may
 * queue it for upload. Retry puts failed work items back and restarts; cancel aborts, clears every
 * list and returns to the root page.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Models;
using NordeTor.UI.Models.BulkDownload;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.BulkUpload;
using LorraVex;
using LorraVex.Bulk;
using LorraVex.Bulk.WorkItems;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Readout;
using LorraVex.Devices.States;
using LorraVex.HOBO;
using LorraVex.Platform;
using LorraVex.Services;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels.BulkDownload
{
    public class BulkDownloadLoggersViewModel : BaseViewModel
    {
        /// <summary>
        /// Set to true by cancel and back to false each time BuildDownloadQueue starts a new queue.
        /// </summary>
        private bool _isBulkConfigureAborted = false;
        /// <summary>
        /// The devices chosen for the current run, set by BuildDownloadQueue; its count is the
        /// total shown in the progress title.
        /// </summary>
        public List<IDeviceInfo> DevicesList { get; set; } = new List<IDeviceInfo>();
        private readonly BulkUploadDataFilesViewModel _uploadReadoutService;
        private readonly IHoboFileInfoService _hoboFileInfoService;
        private readonly IBulkDownloadService _bulkdownloadService;
        private readonly IPlatformInfo _platformInfo;

        /// <summary>
        /// A row leaves QueuedDownloads whenever it is moved to the successful or failed list, so
        /// during a run a row sits in only one of these lists.
        /// </summary>
        private ObservableCollection<DownloadProgressModel> _queueddownloads = new ObservableCollection<DownloadProgressModel>();
        private ObservableCollection<DownloadProgressModel> _successfulDownloads = new ObservableCollection<DownloadProgressModel>();
        private ObservableCollection<DownloadProgressModel> _failedDownloads = new ObservableCollection<DownloadProgressModel>();
        public ObservableCollection<DownloadProgressModel> QueuedDownloads { get => _queueddownloads; set => SetProperty(ref _queueddownloads, value); }
        public ObservableCollection<DownloadProgressModel> SuccessfulDownloads { get => _successfulDownloads; set => SetProperty(ref _successfulDownloads, value); }
        public ObservableCollection<DownloadProgressModel> FailedDownloads { get => _failedDownloads; set => SetProperty(ref _failedDownloads, value); }

        private bool _isBulkDownloadComplete;
        public bool IsBulkDownloadComplete { get => _isBulkDownloadComplete; set => SetProperty(ref _isBulkDownloadComplete, value); }
        /// <summary>
        /// These flags are computed from the counts and are not raised by the collections, so
        /// UpdateValues sends their change notifications after every move.
        /// </summary>
        public bool ShouldShowQueuedDownloadsList => QueuedDownloads.Count > 0;
        public bool ShouldShowSuccessfulDownloadsList => SuccessfulDownloads.Count > 0;
        public bool ShouldShowFailedDownloadsList => FailedDownloads.Count > 0;

        private string _title;
        private string _queueCountText;
        private string _successfulCountText;
        private string _failedCountText;

        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public string QueueCountText { get => _queueCountText; set => SetProperty(ref _queueCountText, value); }
        public string SuccessfulCountText { get => _successfulCountText; set => SetProperty(ref _successfulCountText, value); }
        public string FailedCountText { get => _failedCountText; set => SetProperty(ref _failedCountText, value); }
        public ICommand ResetBulkDownloadFlowCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand RetryCommand { get; set; }

        /// <summary>
        /// Guards the per-status row updates made inside the status handler's main-thread block.
        /// </summary>
        private readonly object _lockForUpdatingQueuedIndex = new object();

        /// <summary>
        /// Wires the retry and cancel commands and subscribes to the service's two events and to
        /// offload result messages. ResetBulkDownloadFlowCommand is not set here; cancel runs it
        /// only if something else has assigned it.
        /// </summary>
        public BulkDownloadLoggersViewModel(IBulkDownloadService bulkConfigurationService,
            BulkUploadDataFilesViewModel uploadReadoutService, IHoboFileInfoService hoboFileInfoService)
        {
            _bulkdownloadService = bulkConfigurationService;
            _uploadReadoutService = uploadReadoutService;
            _hoboFileInfoService = hoboFileInfoService;
            _platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>();

            RetryCommand = new Command(HandleRetryCommand);
            CancelCommand = new Command(HandleCancelCommand);

            _bulkdownloadService.ExecutionCompleted += BulkDownloadQueueExecutionHandler;
            _bulkdownloadService.StatusChanged += BulkDownloadQueueStatusChangedHandler;
            NorsaFen.Current.Subscribe<OffloadResultMessage>(HandleOffloadResultStatus);
        }
        private void HandleRetryCommand(object obj)
        {
            // Retry does something only when the service is idle, holds no pending work items and
            // at least one row has failed; in any other state the command is ignored.
            if (_bulkdownloadService != null && !_bulkdownloadService.IsBulkConfigurationInProgress
                 && _bulkdownloadService.Count == 0 && FailedDownloads.Count > 0)
            {
                // The empty queue list is assigned before the main-thread block, so the bound page
                // switches to it at once and the loop fills it.
                QueuedDownloads = new ObservableCollection<DownloadProgressModel>();
                Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Each failed row's work item goes back into the service.
                    // StartBulkDownloadProcess below then replaces this list with fresh Waiting
                    // rows built from the service's work items, so the row objects added here are
                    // short-lived.
                    foreach (var item in FailedDownloads)
                    {
                        _bulkdownloadService.Add(item.WorkItem);
                        QueuedDownloads.Add(item);
                    }
                    // The failed list is emptied before the restart, so only devices that fail
                    // again show up there.
                    FailedDownloads = new ObservableCollection<DownloadProgressModel>();
                    StartBulkDownloadProcess();
                    // Records a usage event under this name and category once the retry has
                    // started.
                    RecordMixpanelEvent("HC_Retry_Bulk_Download", "Devices");

                });
            }
        }

        private void HandleCancelCommand(object obj)
        {
            // Runs the confirmation flow without awaiting it from the command handler.
            CommandUtility.SafeFireAndForget(ConfirmToCancelBulkDownloadProcess(), null, true);
        }

        private async Task ConfirmToCancelBulkDownloadProcess()
        {
            // While a run is still active the user must confirm; once the summary is showing,
            // cancel closes without asking.
            if (!IsBulkDownloadComplete)
            {
                // The callback cancels only when the user picks Yes; No leaves the run untouched.
                await DialogService.ShowMessage(AppResources.TitleConfirm, AppResources.BulkDownloadCancelTitle, "", AppResources.ButtonNameYes, AppResources.ButtonNameNo, async result =>
                {
                    if (result)
                    {
                        CancelBulkDownloadProcess();
                    }
                });
            }
            else
            {
                CancelBulkDownloadProcess();
            }
        }

        /// <summary>
        /// Aborts the service and clears all three lists on the calling thread; only the navigation
        /// back to the root page is posted to the main thread.
        /// </summary>
        internal void CancelBulkDownloadProcess()
        {
            _isBulkConfigureAborted = true;
            _bulkdownloadService.Abort();
            QueuedDownloads.Clear();
            SuccessfulDownloads.Clear();
            FailedDownloads.Clear();
            IsBulkDownloadComplete = false;
            // When no owner has assigned this command, the reset step is skipped.
            ResetBulkDownloadFlowCommand?.Execute(null);
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
                    {
                        NavigationService.PopToRoot();
                    });
        }
        private void HandleOffloadResultStatus(OffloadResultMessage obj)
        {
            CommandUtility.SafeFireAndForget(ReadoutLoggerAndSaveHoboFile(obj), null, true);
        }
        /// <summary>
        /// Rows are matched here by Id, the serial number, unlike the status handler, which matches
        /// by Name. Messages for devices no longer in the queue list, including rows already moved
        /// to the successful or failed list, are ignored.
        /// </summary>
        private async Task ReadoutLoggerAndSaveHoboFile(OffloadResultMessage obj)
        {
            var configProgressItem = QueuedDownloads.FirstOrDefault(x => x.Id == obj.Device.Properties.SerialNumber.Value);
            if (configProgressItem == null)
            {
                return;
            }

            // Order of checks matters. A disconnect is tested first, so it wins even if other
            // fields look complete. Cancel and authentication failure are tested before the
            // generic non-OK check, so their specific statuses are kept.
            if (obj.SubStatus == STATUS_CODES.STATUS_DEVICE_DISCONNECTED)
            {
                // Connection lost
                configProgressItem.Status = DownloadStatus.DownloadFailedConnectionLost;
            }
            else if (obj.ReadoutStatus == READOUT_STATUS.COMPLETED && obj.Status == STATUS_CODES.STATUS_OK)
            {
                // The row is marked as a success at 100 before the file is saved; a null readout
                // or any exception below turns it back to failed.
                configProgressItem.Status = DownloadStatus.DownloadSucess;
                configProgressItem.Progress = 100;
                // Save the hobo file first
                try
                {
                    // If the device is not a Device, the cast throws and the catch below marks the
                    // row as failed.
                    var connectedDevice = (Device)obj.Device;
                    var fileService = Bootstrapper.Container.GetInstance<IFileService>();
                    // With no readout data, nothing is saved, recorded or uploaded and the row is
                    // marked as failed.
                    byte[] readOutData = connectedDevice.DeviceMemory.GetHeaderAndDeviceData();
                    if (readOutData != null)
                    {
                        var headerState = connectedDevice.Properties.HeaderState.Value;
                        // A header state of DeviceSuspectRTC or OffloadActive counts as a failed
                        // offload. The data is still saved, but under a CORRUPT_ prefixed name
                        // built without time zone conversion.
                        bool _isOffloadFailed = headerState is HeaderState.DeviceSuspectRTC || headerState is HeaderState.OffloadActive;
                        string suggestedName = "";
                        if (_isOffloadFailed)
                        {
                            suggestedName = "CORRUPT_" + FileUtility.GetHoboFileName(connectedDevice, DateTime.Now) + ".hobo";
                            await fileService.PickSaveFile(readOutData, suggestedName);
                        }
                        else
                        {
                            // Falls back to the local zone id when the device has no start zone;
                            // in that case the name is built converting local time to local time.
                            var timezoneId = connectedDevice.Properties.StartTimezoneId.Value ?? TimeZoneInfo.Local.Id;
                            TimeZoneInfo? targetTimezone = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(timezoneId);
                            suggestedName = FileUtility.GetHoboFileName(connectedDevice, DateTime.Now, sourceTimeZoneInfo: TimeZoneInfo.Local, targetTimeZoneInfo: targetTimezone) + ".hobo";
                            await fileService.PickSaveFile(readOutData, suggestedName);
                        }
                        // The file counts as assigned only when the environment check passes and
                        // the upload flag is exactly true; a null flag counts as false. Only
                        // assigned files get the user and organization ids from secure storage,
                        // and all others get Guid.Empty.
                        bool isAssignedtoNGHL = NorsaFen.Current.IsNghlEnvironment() && connectedDevice.Properties.IsUploadDataEnabled?.Value == true;
                        // Save the Hobo details
                        await _hoboFileInfoService.AddOrUpdateDataFile(new HoboFileInfoModel
                        {
                            FileName = suggestedName,
                            SerialNumber = connectedDevice.Properties.SerialNumber.Value,
                            FileUploadStatus = FileUploadStatus.Default,
                            UserId = isAssignedtoNGHL ? Guid.Parse(SecureStorageUtility.NghlUuid) : Guid.Empty,
                            OrganizationId = isAssignedtoNGHL ? Guid.Parse(SecureStorageUtility.NghlCurrentOrgUuid) : Guid.Empty
                        });

                        // USB loggers and gateway loggers skip upload queuing, but their file
                        // record above is still stored.
                        if (!UtilityMethods.IsUSBLogger(connectedDevice.Properties.ModelNumber.Value) && !connectedDevice.Properties.IsGatewayLogger.Value)
                        {
                            // Upload to Hobolink from here.
                            await UploadReadoutToHobolink(readOutData, connectedDevice, suggestedName, isAssignedtoNGHL);
                        }
                    }
                    else
                    {
                        configProgressItem.Status = DownloadStatus.DownloadFailed;
                    }
                }
                catch (Exception e)
                {
                    // Any exception while saving or recording marks the row as failed. Upload
                    // errors are caught inside UploadReadoutToHobolink and do not reach this
                    // point.
                    ApplicationLogger._LogError(this, "Readout was completed, but failed while uploading.", e.ToString());
                    configProgressItem.Status = DownloadStatus.DownloadFailed;
                }
            }
            else if (obj.ReadoutStatus == READOUT_STATUS.PREPARING || obj.ReadoutStatus == READOUT_STATUS.READING)
            {
                // Preparing and reading states mark the row as downloading without touching its
                // progress.
                configProgressItem.Status = DownloadStatus.Downloading;
            }
            else if (obj.SubStatus == STATUS_CODES.STATUS_CANCELLED)
            {
                configProgressItem.Status = DownloadStatus.Canceled;
            }
            else if (obj.SubStatus == STATUS_CODES.STATUS_AUTHENTICATION_FAILED)
            {
                configProgressItem.Status = DownloadStatus.AuthenticationFailed;
            }
            else if (obj.Status != STATUS_CODES.STATUS_OK)
            {
                configProgressItem.Status = DownloadStatus.DownloadFailed;
            }
            else
            {
                // OK status without a terminal readout state updates the progress. Infinite or NaN
                // percentages are skipped, so the last value stays; the cast truncates, for
                // example 47.8 becomes 47.
                configProgressItem.Status = DownloadStatus.Downloading;
                if(!double.IsInfinity(obj.Percentage) && !double.IsNaN(obj.Percentage))
                configProgressItem.Progress = (int)(obj.Percentage);
            }
        }
        /// <summary>
        /// Passes shouldStoreFile on as shouldStoreFileToUpload. Every exception is logged and
        /// swallowed, so the caller's row keeps its success status even if queuing fails.
        /// </summary>
        private async Task UploadReadoutToHobolink(byte[] readOutData, Device connectedDevice, string fileName, bool shouldStoreFile)
        {
            ApplicationLogger._LogInfo(this, "Add downloaded file to upload queue");

            try
            {
                // Parse failures are logged apart from other errors so the log shows which
                // logger's file could not be read.
                await _uploadReadoutService.AddReadoutDataToQueue(readOutData,
                    connectedDevice.Properties.SerialNumber.Value,
                    fileName,
                    shouldStoreFileToUpload: shouldStoreFile);
            }
            catch (ParseFailedException e)
            {
                ApplicationLogger._LogError(this, "failed to parse the hobofile for the logger "
                                            + connectedDevice.Properties.SerialNumber.Value);
                ApplicationLogger._LogError(this, e.ToString());
            }
            catch (Exception e)
            {
                ApplicationLogger._LogError(this, "Failed to upload the readout to the HOBOlink "
                                            + connectedDevice.Properties.SerialNumber.Value);
                ApplicationLogger._LogError(this, e.ToString());
            }
        }

        /// <summary>
        /// Every appearance tries to start a run. Start acts only when the service is idle and
        /// holds items; otherwise it just refreshes the texts.
        /// </summary>
        public override void OnAppearing()
        {
            StartBulkDownloadProcess();
        }
        public override void OnDisAppearing()
        {
            // Only on Mac does leaving the page cancel the run, which clears the lists and returns
            // to the root page.
            if (_platformInfo.CurrentPlatform == Platform.Mac)
            {
                CancelBulkDownloadProcess();
            }
            base.OnDisAppearing();
        }
        /// <summary>
        /// This fires once the whole queue has finished. The title switches to the summary, and
        /// from then on UpdateValues leaves the title unchanged. It comes from the queue's thread,
        /// so the summary is applied on the main thread, after the rows moved by the status changes
        /// before it.
        /// </summary>
        private void BulkDownloadQueueExecutionHandler(object sender, BulkOperationQueueStatus bulkOperationQueue)
        {
            ApplicationLogger._LogInfo(this, $"BulkConfigureQueuePopupViewModel : Queue execution completed with status: {bulkOperationQueue.ToString()}");
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
            {
                UpdateValues();
                Title = AppResources.BulkDownloadSummaryTitle;
                IsBulkDownloadComplete = true;
            });
        }

        /// <summary>
        /// Handle queue status changes for individual device configuration
        /// </summary>
        /// <param name="sender">Device/IWorkItem object</param>
        /// <param name="status">State of configuration</param>
        private void BulkDownloadQueueStatusChangedHandler(object sender, WorkItemStatus status)
        {
            // The sender must be an IWorkItem; any other sender makes the cast throw.
            IWorkItem workItem = (IWorkItem)sender;
            ApplicationLogger._LogInfo(this, $"BulkConfigureQueuePopupViewModel : BulkConfigurationQueueStatusChangedHandler() => Serial number: {workItem.Name} status: {status}");
            ApplicationLogger._LogInfo(this, $"BulkConfigureQueuePopupViewModel : BulkConfigurationQueueStatusChangedHandler() => QUEUE count: {this.QueuedDownloads.Count} SUCCESSFUL count: {this.SuccessfulDownloads.Count} FAILED count: {this.FailedDownloads.Count}");
            // Matched by display name; events for items already moved out of the queue list are
            // ignored.
            var progressItem = QueuedDownloads.FirstOrDefault(x => x.Name == workItem.Name);
            if (progressItem == null)
            {
                return;
            }

            // Set before the main-thread post, so it uses the counts from before this event's
            // move. For example, with 5 devices and 3 still queued, the arguments are 3 and 5.
            Title = string.Format(AppResources.BulkDownloadProgrssTitle, DevicesList.Count - QueuedDownloads.Count + 1, DevicesList.Count);

            // Row status changes and list moves are posted to the main thread because the
            // collections are bound to the page.
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
            {
                lock (_lockForUpdatingQueuedIndex)
                {
                    switch (status)
                    {
                        case WorkItemStatus.WaitingToRun:
                            progressItem.Status = DownloadStatus.Waiting;
                            break;
                        case WorkItemStatus.Syncing:
                            progressItem.Status = DownloadStatus.Connecting;
                            break;
                        case WorkItemStatus.Retrying:
                            progressItem.Status = DownloadStatus.Retrying;
                            break;
                        // A completed work item moves its row to the successful list.
                        case WorkItemStatus.RanToCompletion:
                            progressItem.Status = DownloadStatus.DownloadSucess;
                            AddItemToSuccessfullDownloads(progressItem);
                            break;
                        // Canceled rows are removed from the queue and put in neither the
                        // successful nor the failed list.
                        case WorkItemStatus.Canceled:
                            progressItem.Status = DownloadStatus.Canceled;
                            var itemToRemove = QueuedDownloads?.FirstOrDefault(x => x.Id == progressItem.Id);
                            if (itemToRemove != null)
                            {
                                QueuedDownloads.Remove(itemToRemove);
                            }
                            break;
                        // Faulted and Error keep the row's current status, such as one set by an
                        // offload message, and only move it to the failed list.
                        case WorkItemStatus.Faulted:
                        case WorkItemStatus.Error:
                            AddItemToFailedDownloads(progressItem);
                            break;
                        case WorkItemStatus.ConnectionFailed:
                            progressItem.Status = DownloadStatus.DownloadConnectionLost;
                            AddItemToFailedDownloads(progressItem);
                            break;
                        case WorkItemStatus.AuthenticationFailed:
                            progressItem.Status = DownloadStatus.AuthenticationFailed;
                            AddItemToFailedDownloads(progressItem);
                            break;
                        // An empty logger counts as a failure, so Retry will try it again.
                        case WorkItemStatus.EmptyLogger:
                            progressItem.Status = DownloadStatus.EmptyLogger;
                            AddItemToFailedDownloads(progressItem);
                            break;
                        case WorkItemStatus.UploadingDeployment:
                            progressItem.Status = DownloadStatus.UploadingDeployment;
                            break;
                    }
                }
                // The counts and flags are refreshed after every status event, outside the lock.
                UpdateValues();
            });
        }

        /// <summary>
        /// Removes the row from the queue, drops any earlier failed row with the same Id (found for
        /// removal by Name), then appends it, so a device appears once in the failed list.
        /// </summary>
        private void AddItemToFailedDownloads(DownloadProgressModel progressItem)
        {
            try
            {
                if (progressItem == null)
                {
                    return;
                }

                var itemToRemove = QueuedDownloads?.FirstOrDefault(x => x.Id == progressItem.Id);
                if (itemToRemove != null)
                {
                    QueuedDownloads.Remove(itemToRemove);
                }
                if (FailedDownloads != null && FailedDownloads.Any(x => x?.Id == progressItem?.Id))
                {
                    var existingItem = FailedDownloads.FirstOrDefault(x => x.Name == progressItem?.Name);
                    if (existingItem != null)
                    {
                        FailedDownloads.Remove(existingItem);
                    }
                }
                if (FailedDownloads == null)
                    FailedDownloads = new ObservableCollection<DownloadProgressModel>();

                // On Mac Catalyst a new collection holding the old items plus the new one is
                // assigned through the setter. This raises a change for the whole list instead of
                // an item add.
                if (DeviceInfo.Platform == DevicePlatform.MacCatalyst)
                {
                    var newItems = new List<DownloadProgressModel>();
                    newItems.AddRange(FailedDownloads);
                    newItems.Add(progressItem);

                    FailedDownloads = new ObservableCollection<DownloadProgressModel>(newItems);
                }
                else
                {
                    FailedDownloads.Add(progressItem);
                }
            }
            catch (Exception e)
            {
                // Exceptions are written to the console and swallowed, so the row may end up in
                // neither list.
                Console.WriteLine("Exception in bulk download " + e.Message);
            }
        }
        /// <summary>
        /// There is no duplicate check here. Once the row leaves the queue, later status events for
        /// it are ignored, so it is not added twice by them.
        /// </summary>
        private void AddItemToSuccessfullDownloads(DownloadProgressModel progressItem)
        {
            try
            {
                if (progressItem == null)
                {
                    return;
                }

                var itemToRemove = QueuedDownloads?.FirstOrDefault(x => x.Id == progressItem.Id);
                if (itemToRemove != null)
                {
                    QueuedDownloads.Remove(itemToRemove);
                }

                SuccessfulDownloads.Add(progressItem);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in bulk download " + e.Message);
            }
        }


        /// <summary>
        /// Builds one Waiting row per work item and starts the service, but only when it is idle
        /// and has items. UpdateValues runs in every case.
        /// </summary>
        private void StartBulkDownloadProcess()
        {
            if (_bulkdownloadService != null && !_bulkdownloadService.IsBulkConfigurationInProgress
                && _bulkdownloadService.Count > 0)
            {
                IsBulkDownloadComplete = false;
                var queuedDownloads = new ObservableCollection<DownloadProgressModel>();
                foreach (var item in _bulkdownloadService.GetAllWorkItems())
                {
                    // Every work item must be a DownloadAndContinueWorkItem, as BuildDownloadQueue
                    // creates, because SerialNumber is read without a null check.
                    var workItem = item as DownloadAndContinueWorkItem;
                    // Id holds the serial number that offload messages match on, and Name holds
                    // the display name that status events match on.
                    queuedDownloads.Add(new DownloadProgressModel
                    {
                        Id = workItem.SerialNumber,
                        Name = item.Name,
                        Progress = 0,
                        Status = DownloadStatus.Waiting,
                        WorkItem = item
                    });
                }
                // The successful list is not cleared here, so after a retry the earlier successes
                // stay in it.
                QueuedDownloads = queuedDownloads;
                FailedDownloads = new ObservableCollection<DownloadProgressModel>();
                // Execution starts only after the rows exist, so the first status events find
                // their rows.
                _bulkdownloadService.StartExecution();
            }
            UpdateValues();
        }

        /// <summary>
        /// The title changes only while the run is incomplete, so the summary title set on
        /// completion stays. The counts are refreshed on every call.
        /// </summary>
        public void UpdateValues()
        {
            if (!IsBulkDownloadComplete)
            {
                // At the start, with 4 devices and 4 queued, the arguments are 1 and 4; each
                // completed row raises the first one by one.
                Title = string.Format(AppResources.BulkDownloadProgrssTitle, DevicesList.Count - QueuedDownloads.Count + 1, DevicesList.Count);
            }

            QueueCountText = string.Format(AppResources.BulkDownloadQueuedTitle, QueuedDownloads.Count);
            SuccessfulCountText = string.Format(AppResources.BulkDownloadSuccessfulTitle, this.SuccessfulDownloads.Count);
            FailedCountText = string.Format(AppResources.BulkDownloadFailedTitle, this.FailedDownloads.Count);
            // Raised by hand because these flags are computed properties without their own
            // setters.
            this.OnPropertyChanged("ShouldShowQueuedDownloadsList");
            this.OnPropertyChanged("ShouldShowSuccessfulDownloadsList");
            this.OnPropertyChanged("ShouldShowFailedDownloadsList");
        }
        /// <summary>
        /// Adds work items only when the service is empty and at least one device is given.
        /// Otherwise it adds nothing and returns the message text. Both branches report true in the
        /// first element.
        /// </summary>
        public (bool hasValidOperation, string) BuildDownloadQueue(List<IDeviceInfo> devicesList)
        {
            _isBulkConfigureAborted = false;

            DevicesList = devicesList;
            List<IWorkItem> workItems = new List<IWorkItem>();
            if (_bulkdownloadService != null && _bulkdownloadService.Count == 0
                && DevicesList.Count > 0)
            {
                foreach (var item in DevicesList)
                {
                    Device d = item.Device as Device;
                    // Each work item gets its own cancellation source.
                    var token = new CancellationTokenSource();
                    // The password is looked up by serial number in secure storage; the device
                    // must be a Device, or the cast yields null before this read.
                    var password = SecureStorageUtility.LoggerPassword[d.Properties.SerialNumber.Value];
                    var workItem = new DownloadAndContinueWorkItem(d.Properties.SerialNumber.Value, password, token) { Name = item.DeviceName };
                    workItems.Add(workItem);
                }

                // Items are added only after all of them are built, so a failure inside the loop
                // leaves the service empty.
                workItems.ForEach(w => { _bulkdownloadService.Add(w); });
                return (true, "");
            }
            else
            {
                return (true, "No Loggers Selected");
            }
        }
    }
}
