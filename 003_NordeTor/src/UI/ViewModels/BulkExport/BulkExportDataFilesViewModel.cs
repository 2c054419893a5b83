/*
 * Runs a bulk export of data files and shows its progress as three lists: queued, successful and
 * failed. BuildExportQueue turns each FileData into an export work item and adds it to the bulk
 * export service, and OnAppearing starts that queue. Progress arrives by two routes: StatusChanged
 * events move each item out of the queued list on the main thread, and ExportStatusMessage
 * messages update the text and percentage of the first queued item. Each work item is given
 * SaveExportedDataOnDevice as a callback, which records a share path per item in
 * _exportedFilePaths. When the queue runs to completion, those files are shared: directly on UWP
 * and Mac, and elsewhere either as separate files or, above a total size limit, as one zip.
 * SetReportTypeForExport must come before BuildExportQueue, because each work item takes the
 * report type when it is built.
 */
using CommunityToolkit.Maui.Storage;
using LightInject;
using Microsoft.Maui.ApplicationModel;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Models;
using NordeTor.UI.Behaviors;
using NordeTor.UI.Constants;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models.BulkExport;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.FileService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex;
using LorraVex.Bulk;
using LorraVex.Bulk.WorkItems;
using LorraVex.Devices;
using LorraVex.Enums;
using LorraVex.HOBO;
using LorraVex.Platform;
using LorraVex.Utilities;
using OxyPlot;
using OxyPlot.Axes;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.BulkExport
{
    /// <summary>
    /// Each progress model starts in QueuedExports and is moved by BulkExport_StatusChanged into
    /// SuccessfulExports or FailedExports, so one item is never in both result lists.
    /// </summary>
    public class BulkExportDataFilesViewModel : BaseViewModel
    {
        /// <summary>
        /// Staging folder under the app root. GetFileSizeAndCopyFiles empties or creates it, then
        /// copies every exported file into it before any zipping.
        /// </summary>
        private readonly string _destinationPath;
        /// <summary>
        /// Zip archive built from _destinationPath. It sits beside the staging folder, not inside
        /// it, so the zip is never packed into itself.
        /// </summary>
        private readonly string _zipFilePath;
        private readonly IBulkExportService _bulkExportService;
        private readonly IAppVersion _appVersion;
        private readonly IFileService _fileService;
        private readonly IPlatformService _platformService;
        private readonly IShareFileService _shareFileService;
        private ObservableCollection<ExportDataFileProgressModel> _queuedExports = [];
        private ObservableCollection<ExportDataFileProgressModel> _successfulExports = [];
        private ObservableCollection<ExportDataFileProgressModel> _failedExports = [];
        /// <summary>
        /// Keyed by work item, so saving the same item again replaces its entry instead of adding a
        /// duplicate. rawData stays null for ExportData reports. The dictionary is cleared when a
        /// new export starts.
        /// </summary>
        private readonly Dictionary<IWorkItem, (string sharePath, object? rawData)> _exportedFilePaths = [];
        /// <summary>
        /// Taken from the input list in BuildExportQueue and used as the total in the "n of total"
        /// running title.
        /// </summary>
        private int _exportFilesCount;
        /// <summary>
        /// Read when work items are built, when the output folder is chosen and when each result is
        /// saved, so changing it mid-export affects only the later reads.
        /// </summary>
        private ReportType _reportType;
        private readonly IPlatformInfo _platformInfo;
        /// <summary>
        /// Guards the list moves in BulkExport_StatusChanged so that two queued main-thread
        /// callbacks never move items at the same time.
        /// </summary>
        protected object _lockForUpdatingQueuedIndex = new object();

        public ObservableCollection<ExportDataFileProgressModel> QueuedExports
        {
            get => _queuedExports;
            set => SetProperty(ref _queuedExports, value);
        }

        public ObservableCollection<ExportDataFileProgressModel> SuccessfulExports
        {
            get => _successfulExports;
            set => SetProperty(ref _successfulExports, value);
        }

        public ObservableCollection<ExportDataFileProgressModel> FailedExports
        {
            get => _failedExports;
            set => SetProperty(ref _failedExports, value);
        }

        /// <summary>
        /// These three flags are computed and raise no change notice themselves. UpdateValues
        /// raises it for them after each list change.
        /// </summary>
        public bool ShouldShowQueuedExportsList => QueuedExports.Count > 0;

        public bool ShouldShowSuccessfulExportsList => SuccessfulExports.Count > 0;

        public bool ShouldShowFailedExportsList => FailedExports.Count > 0;

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _queueCountText;
        public string QueueCountText
        {
            get { return _queueCountText; }
            set { SetProperty(ref _queueCountText, value); }
        }

        private string _successfulCountText;
        public string SuccessfulCountText
        {
            get { return _successfulCountText; }
            set { SetProperty(ref _successfulCountText, value); }
        }

        private string _failedCountText;
        public string FailedCountText
        {
            get { return _failedCountText; }
            set { SetProperty(ref _failedCountText, value); }
        }

        private bool _isBulkExportComplete;
        public bool IsBulkExportComplete
        {
            get { return _isBulkExportComplete; }
            set { SetProperty(ref _isBulkExportComplete, value); }
        }

        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// Subscribes to both service events once, for the life of the view model. The platform
        /// info is resolved from the NorsaFen container rather than injected.
        /// </summary>
        public BulkExportDataFilesViewModel(IBulkExportService bulkExportService,
                                            IAppVersion appVersion, IFileService fileService,
                                            IPlatformService platformService, IShareFileService shareFileService)
        {
            _bulkExportService = bulkExportService;
            _appVersion = appVersion;
            _fileService = fileService;
            _platformService = platformService;
            _shareFileService = shareFileService;
            _platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>(string.Empty);
            CancelCommand = new AsyncCommand(HandleCancelCommand);
            _bulkExportService.ExecutionCompleted += BulkExport_ExecutionCompleted;
            _bulkExportService.StatusChanged += BulkExport_StatusChanged;
            _destinationPath = Path.Combine(_fileService.GetRootFolderPath(), "ExportedFiles");
            _zipFilePath = Path.Combine(_fileService.GetRootFolderPath(), "ExportedFiles.zip");
        }

        /// <summary>
        /// Starts the queue first, which does nothing if an export is already running or nothing is
        /// queued. It then listens for per-file progress messages until OnDisAppearing.
        /// </summary>
        public override void OnAppearing()
        {
            StartBulkExportDataFileProcess();
            NorsaFen.Current.Subscribe<ExportStatusMessage>(ExportFileStatus_Handler);
        }

        public override void OnDisAppearing()
        {
            base.OnDisAppearing();
            NorsaFen.Current.Unsubscribe<ExportStatusMessage>(ExportFileStatus_Handler);
        }

        /// <summary>
        /// Must be set before BuildExportQueue, because each ExportDataFileWorkItem receives the
        /// report type at construction.
        /// </summary>
        public void SetReportTypeForExport(ReportType type)
        {
            _reportType = type;
        }

        private async Task HandleCancelCommand()
        {
            await ConfirmToCancelBulkDownloadProcess();
        }

        /// <summary>
        /// Progress messages carry no item identity here. They are applied to the first item still
        /// in QueuedExports, and ignored when the queue is empty.
        /// </summary>
        private void ExportFileStatus_Handler(ExportStatusMessage obj)
        {
            var fileProgressDetails = QueuedExports.FirstOrDefault();
            if (fileProgressDetails == null)
            {
                return;
            }

            if (obj.ExportStatus == ExportStatus.INITIALISING)
            {
                fileProgressDetails.Status = ExportStatus.INITIALISING;
                fileProgressDetails.StatusDisplayValue = AppResources.MessageInitialisingExporter;
            }
            else if (obj.ExportStatus == ExportStatus.FORMATING)
            {
                fileProgressDetails.Status = ExportStatus.FORMATING;
                fileProgressDetails.StatusDisplayValue = $"{AppResources.MessageFormattingColumn} {obj.CurrentChannel}";
                // Casting truncates the percentage, so 42.9 shows as 42.
                fileProgressDetails.Progress = (int)obj.Percentage;
            }
            else if (obj.ExportStatus == ExportStatus.WRITING_COLUMN)
            {
                fileProgressDetails.Status = ExportStatus.WRITING_COLUMN;
                fileProgressDetails.StatusDisplayValue = $"{AppResources.MessageWritingColumn} {obj.CurrentChannel}";
                fileProgressDetails.Progress = (int)obj.Percentage;
            }
            else if (obj.ExportStatus == ExportStatus.WRITING_ROW)
            {
                fileProgressDetails.Status = ExportStatus.WRITING_ROW;
                fileProgressDetails.StatusDisplayValue = $"{AppResources.MessageWritingRow} {obj.CurrentChannel}";
                fileProgressDetails.Progress = (int)obj.Percentage;
            }
            else if (obj.ExportStatus == ExportStatus.SAVING)
            {
                // Saving changes only the display text. Status and Progress keep the values from
                // the last formatting or writing message.
                fileProgressDetails.StatusDisplayValue = AppResources.MessageSavingFile;
            }
        }

        /// <summary>
        /// While the export is running, the user is asked to confirm and the process is cancelled
        /// only on Yes. Once it has finished, cancel goes ahead straight away.
        /// </summary>
        private async Task ConfirmToCancelBulkDownloadProcess()
        {
            if (!IsBulkExportComplete)
            {
                await DialogService.ShowMessage(AppResources.TitleConfirm, AppResources.BulkExportCancelTitle, "", AppResources.ButtonNameYes,
                    AppResources.ButtonNameNo, async result =>
                    {
                        if (result)
                        {
                            await CancelBulkDownloadProcess();
                        }
                    });
            }
            else
            {
                await CancelBulkDownloadProcess();
            }
        }

        /// <summary>
        /// The sender is the work item itself. It is matched to its progress model by Name, so an
        /// item that has already left the queue is no longer found and its event is dropped.
        /// </summary>
        private void BulkExport_StatusChanged(object? sender, WorkItemStatus status)
        {
            var workItem = (IWorkItem)sender;
            ApplicationLogger._LogInfo(this, $"BulkExportDataFilesViewModel : BulkExport_StatusChanged() => File Name: {workItem.Name} status: {status}", nameof(BulkExport_StatusChanged));
            ApplicationLogger._LogInfo(this, $"BulkExportDataFilesViewModel : BulkExport_StatusChanged() => QUEUE count: {QueuedExports.Count} SUCCESSFUL count: {SuccessfulExports.Count} FAILED count: {FailedExports.Count}", nameof(BulkExport_StatusChanged));
            var progressItem = QueuedExports.FirstOrDefault(x => x.Name == workItem.Name);
            if (progressItem == null)
            {
                return;
            }

            // Computed before the item leaves the queue. With 5 files and 3 still queued, the
            // title reads 5 − 3 + 1 = 3 of 5.
            Title = string.Format(AppResources.BulkExportRunningStatusMessae, _exportFilesCount - QueuedExports.Count + 1, _exportFilesCount);
            MainThread.BeginInvokeOnMainThread(() =>
            {
                lock (_lockForUpdatingQueuedIndex)
                {
                    try
                    {
                        // Must be modified on the main thread
                        switch (status)
                        {
                            // Running only switches on the progress bar. Text and percentage then
                            // come from ExportFileStatus_Handler.
                            case WorkItemStatus.Running:
                                progressItem.Status = ExportStatus.INITIALISING;
                                progressItem.ShouldShowProgress = true;
                                break;
                            // A finished item hides its progress bar, is marked COMPILING_DATA and
                            // moves to the successful list.
                            case WorkItemStatus.RanToCompletion:
                                progressItem.ShouldShowProgress = false;
                                progressItem.StatusDisplayValue = AppResources.BulkExportCompletedStatusMessae;
                                progressItem.Status = ExportStatus.COMPILING_DATA;
                                SuccessfulExports.Add(progressItem);
                                QueuedExports.Remove(progressItem);
                                break;
                            // Cancelled and faulted items are handled the same way: both go to the
                            // failed list with the failure text.
                            case WorkItemStatus.Canceled:
                            case WorkItemStatus.Faulted:
                                progressItem.ShouldShowProgress = false;
                                progressItem.StatusDisplayValue = AppResources.BulkExportFailedStatusMessae;
                                FailedExports.Add(progressItem);
                                QueuedExports.Remove(progressItem);
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        ApplicationLogger._LogInfo(this, $"MAUI Exeption in List updation", nameof(BulkExport_StatusChanged));
                    }
                }

                // Runs outside the lock, after the move, so the counts and visibility flags
                // reflect the lists as they now stand.
                UpdateValues();
            });
        }

        /// <summary>
        /// Only a queue that ran to completion leads to the summary and sharing. Any other final
        /// status is only logged.
        /// </summary>
        private void BulkExport_ExecutionCompleted(object sender, BulkOperationQueueStatus bulkOperationQueueStatus)
        {
            ApplicationLogger._LogInfo(this, $"BulkExportDataFilesViewModel : Queue Execution Completed with status: {bulkOperationQueueStatus}", nameof(BulkExport_ExecutionCompleted));
            if (bulkOperationQueueStatus == BulkOperationQueueStatus.RanToCompletion)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    _platformService.KeepScreenOn = false;
                    IsBulkExportComplete = true;
                    Title = AppResources.BulkExportSummary;
                });
                // Sharing runs without being awaited, so this handler returns at once.
                // SafeFireAndForget handles any failure in the task.
                ShareExportedFiles().SafeFireAndForget(keepTargetContext: true);
            }
        }

        /// <summary>
        /// With no exported files, sharing is skipped, but ExportResetMessage is still published
        /// either way.
        /// </summary>
        private async Task ShareExportedFiles()
        {
            if (_exportedFilePaths.Any())
            {
                // On UWP and Mac, the share service receives the report type and every (path, raw
                // data) pair, and no files are copied or zipped.
                if (_platformInfo.CurrentPlatform == Platform.UWP || _platformInfo.CurrentPlatform == Platform.Mac)
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        await DialogService.HideAll();
                        await _shareFileService.ShareFilesAsync(_reportType, _exportedFilePaths.Values.ToList());
                    });
                }
                else
                {
                    // Copies everything into the staging folder and returns the sum of the source
                    // sizes, which picks between sharing a zip and sharing separate files.
                    var totalSize = GetFileSizeAndCopyFiles();
                    ApplicationLogger._LogInfo(this, $"All files size {totalSize} of total file size defined {AppConstants.TOTAL_FILES_LIMIT}", nameof(ShareExportedFiles));

                    // A total exactly at TOTAL_FILES_LIMIT already goes the zip route.
                    if (totalSize >= AppConstants.TOTAL_FILES_LIMIT)
                    {
                        ZipAndShareFiles();
                    }
                    else
                    {
                        await ShowSharePopup(isMultipleFiles: true);
                    }
                }
            }
            GalraLio.AppMessenger.Publish(new ExportResetMessage());
        }

        /// <summary>
        /// Zipping and the dialogs run on the main thread. Any exception is logged and swallowed,
        /// so the user may then see no share prompt at all.
        /// </summary>
        private void ZipAndShareFiles()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var zipFileService = NordeTor.UI.Utilities.Bootstrapper.Container.GetInstance<IZipFileService>();
                    await zipFileService.ZipFileAsync(_destinationPath, _zipFilePath);
                    var fileInfo = new FileInfo(_zipFilePath);
                    ApplicationLogger._LogInfo(this, $"Zip size {fileInfo.Length} of total zip size defined {AppConstants.ZIP_FILE_LIMIT}", nameof(ZipAndShareFiles));
                    // Only a zip strictly larger than ZIP_FILE_LIMIT gets the size warning, which
                    // still offers Share or Cancel. Otherwise the normal popup shares the zip as a
                    // single file.
                    if (fileInfo.Length > AppConstants.ZIP_FILE_LIMIT)
                    {
                        await DialogService.ShowMessage(AppResources.DataFileExportAndShare, AppResources.ExportZipFileSizeExceededMessage,
                                                                            string.Empty, AppResources.ButtonShare,
                                                                            AppResources.ButtonNameCancel,
                                                                            async result =>
                                                                            {
                                                                                await HideDialog();
                                                                                if (result)
                                                                                {
                                                                                    await _shareFileService.ShareFileAsync(_zipFilePath);
                                                                                }
                                                                            });
                    }
                    else
                    {
                        await ShowSharePopup(isMultipleFiles: false);
                    }
                }
                catch (Exception e)
                {
                    ApplicationLogger._LogError(this, "File Zipping Error: " + e.Message + "/" + e.ToString(), "", "ZipAndShareFiles");
                }
            });
        }

        /// <summary>
        /// Returns the total bytes of all source files. On an I/O error it returns the bytes
        /// counted up to that point, so the zip decision then rests on a partial total.
        /// </summary>
        private long GetFileSizeAndCopyFiles()
        {
            long pickedFilesActualSize = 0;

            try
            {
                if (_fileService.IsDirectoryExists(_destinationPath))
                {
                    // An existing folder is emptied so that files from an earlier export are not
                    // copied into the zip with the new ones.
                    _fileService.DeleteAllFilesFromDirectory(_destinationPath);
                }
                else
                {
                    _fileService.CreateFolder(_destinationPath);
                }

                foreach (var sourcePath in _exportedFilePaths.Select(f => f.Value.sharePath))
                {
                    var fileInfo = new FileInfo(sourcePath);
                    pickedFilesActualSize += fileInfo.Length;
                    // Targets use only the file name and overwrite is on. Two sources with the
                    // same name therefore leave one file in the folder, while both sizes are still
                    // counted.
                    var targetPath = Path.Combine(_destinationPath, fileInfo.Name);
                    ApplicationLogger._LogInfo(this, "Copying file from source path: " + sourcePath + " to destination path: " + targetPath, "GetFileSizeAndCopyFiles");
                    _fileService.CopyFile(sourcePath, targetPath, true);
                }
                return pickedFilesActualSize;
            }
            catch (Exception e)
            {
                ApplicationLogger._LogError(this, "File I/O Error: " + e.Message + "/" + e.ToString(), "", "GetFileSizeAndCopyFiles");
            }

            return pickedFilesActualSize;
        }

        /// <summary>
        /// isMultipleFiles picks between sharing each exported path and sharing the single zip. On
        /// Android the dialog has one Share button and sharing always follows once it closes.
        /// </summary>
        private async Task ShowSharePopup(bool isMultipleFiles)
        {
            if (_platformInfo.CurrentPlatform == Platform.droid)
            {
                await DialogService.ShowMessage(
                    AppResources.DataFileExportAndShare,
                    AppResources.MessageExportSuccessful,
                    string.Empty,
                    async (index) =>
                    {
                        await HideDialog();
                        if (isMultipleFiles)
                        {
                            await _shareFileService.ShareFilesAsync(_exportedFilePaths.Values.Select(c => c.sharePath).ToArray());
                        }
                        else
                        {
                            await _shareFileService.ShareFileAsync(_zipFilePath);
                        }
                    },
                    TextAlignment.Center, AppResources.ButtonShare
                );
            }
            else
            {
                // Other platforms offer Share or Done. Only Share records the event and shares,
                // but Reset runs after either choice.
                await DialogService.ShowMessage(
                        AppResources.DataFileExportAndShare,
                        AppResources.BulkExportShareMessage,
                        string.Empty,
                        AppResources.ButtonShare,
                        AppResources.ButtonNameDone,
                        async result =>
                        {
                            await HideDialog();
                            if (result)
                            {
                                RecordMixpanelEvent("HC_Share_Export", "Data Files");
                                if (isMultipleFiles)
                                {
                                    await _shareFileService.ShareFilesAsync(_exportedFilePaths.Values.Select(c => c.sharePath).ToArray());
                                }
                                else
                                {
                                    await _shareFileService.ShareFileAsync(_zipFilePath);
                                }
                            }
                            Reset();
                        });
            }
        }

        /// <summary>
        /// Replaces the collections instead of clearing them, so the setters raise change notices.
        /// The count texts are left as they were because UpdateValues is not called.
        /// </summary>
        private void Reset()
        {
            SuccessfulExports = [];
            QueuedExports = [];
            FailedExports = [];
        }

        /// <summary>
        /// The running title is rebuilt only before completion, so the summary title set in
        /// BulkExport_ExecutionCompleted stays in place.
        /// </summary>
        private void UpdateValues()
        {
            if (!IsBulkExportComplete)
            {
                Title = string.Format(AppResources.BulkExportRunningStatusMessae, _exportFilesCount - QueuedExports.Count + 1, _exportFilesCount);
            }

            QueueCountText = string.Format(AppResources.BulkDownloadQueuedTitle, QueuedExports.Count);
            SuccessfulCountText = string.Format(AppResources.BulkDownloadSuccessfulTitle, SuccessfulExports.Count);
            FailedCountText = string.Format(AppResources.BulkDownloadFailedTitle, FailedExports.Count);
            OnPropertyChanged(nameof(ShouldShowQueuedExportsList));
            OnPropertyChanged(nameof(ShouldShowSuccessfulExportsList));
            OnPropertyChanged(nameof(ShouldShowFailedExportsList));
        }

        /// <summary>
        /// Goes back to the root page first. If the export is unfinished, the files exported so far
        /// are shared before the service is aborted. The lists and the completion flag are reset in
        /// every case.
        /// </summary>
        private async Task CancelBulkDownloadProcess()
        {
            await NavigationService.PopToRoot();
            if (!IsBulkExportComplete)
            {
                await ShareExportedFiles();
                _bulkExportService.Abort();
            }

            QueuedExports = [];
            SuccessfulExports = [];
            FailedExports = [];
            IsBulkExportComplete = false;
            GalraLio.AppMessenger.Publish(new ExportResetMessage());

            MainThread.BeginInvokeOnMainThread(() =>
            {
                _platformService.KeepScreenOn = false;
            });
        }

        /// <summary>
        /// Starts only when the service exists, is idle and holds at least one work item. Otherwise
        /// nothing changes.
        /// </summary>
        private void StartBulkExportDataFileProcess()
        {
            if ((_bulkExportService != null) && !_bulkExportService.IsBulkExportInProgress && _bulkExportService.Count > 0)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The screen is kept on for the whole export. It is switched off again on
                    // completion or on cancel.
                    _platformService.KeepScreenOn = true;
                });
                _exportedFilePaths.Clear();
                IsBulkExportComplete = false;
                // For XLSX or CSV exports on Android, the output folder is emptied first so that
                // files from an earlier run are not left beside the new ones.
                if (_reportType != ReportType.ExportData && _platformInfo.CurrentPlatform == Platform.droid)
                {
                    _fileService.DeleteAllFilesFromDirectory(Path.Combine(_platformService.GetRootOnsetDirectory(), GetFolderName()));
                }
                // Built in full and then assigned once, so the bound list is replaced in a single
                // change instead of raising one change per item.
                var queuedExports = new ObservableCollection<ExportDataFileProgressModel>();
                foreach (var workItem in _bulkExportService.GetAllWorkItems())
                {
                    queuedExports.Add(new ExportDataFileProgressModel
                    {
                        Id = workItem.Id.ToString(),
                        Name = workItem.Name,
                        Progress = 0,
                        Status = ExportStatus.INITIALISING,
                        StatusDisplayValue = AppResources.DownloadStatusWaiting,
                        WorkItem = workItem
                    });
                }
                QueuedExports = queuedExports;
                SuccessfulExports = [];
                FailedExports = [];
                // Sets the count texts and the "1 of n" title before the first work item reports.
                UpdateValues();
                _bulkExportService.StartExecution();
            }
        }

        /// <summary>
        /// Queues items only when the service is empty and the input is not. It returns false with
        /// nothing queued otherwise, for example while an earlier queue still holds items.
        /// </summary>
        public bool BuildExportQueue(List<FileData> exportFiles)
        {
            List<IWorkItem> bulkDownloadWorkItems = [];
            if ((_bulkExportService != null) && (_bulkExportService.Count == 0) && exportFiles.Count > 0)
            {
                _exportFilesCount = exportFiles.Count;
                foreach (var item in exportFiles)
                {
                    // Each item captures the current report type, whether units are SI, the
                    // battery event preference and the app version. It also gets its own
                    // cancellation source and this class's save callback.
                    var workItem = new ExportDataFileWorkItem(item.FilePath, item.DataArray, item.CreationTimeUTC, _reportType, Preferences.Units == UnitSystem.SI, Preferences.ExportBatteryDataEvent, _appVersion.ToString(), new CancellationTokenSource(), SaveExportedDataOnDevice)
                    {
                        Name = item.FileName
                    };
                    bulkDownloadWorkItems.Add(workItem);
                }
                // Items are added only after all of them are built, so an exception during
                // construction leaves the service empty.
                bulkDownloadWorkItems.ForEach(wi => _bulkExportService.Add(wi));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records where the item's output can be shared from. For XLSX and CSV it first writes
        /// rawData to a versioned file built from the device and creation time.
        /// </summary>
        private async Task SaveExportedDataOnDevice(IWorkItem workItem, object rawData, string filePath, IDevice device, DateTime creationTime)
        {
            var rootFolder = _fileService.GetRootFolderPath();

            if (_reportType == ReportType.ExportData)
            {
                string exportedFilePath;
                // On WinUI, a path outside the app root is kept as given. Elsewhere, the share
                // path is the root folder combined with the item name.
                if (Microsoft.Maui.Devices.DeviceInfo.Current.Platform == Microsoft.Maui.Devices.DevicePlatform.WinUI
                    && !filePath.Contains(rootFolder))
                {
                    exportedFilePath = filePath;
                }
                else
                {
                    exportedFilePath = Path.Combine(rootFolder, workItem.Name);
                }

                AddOrUpdateValue(workItem, exportedFilePath);
            }
            else
            {
                string folderName;
                if (_reportType == ReportType.XLSX)
                {
                    folderName = GetFolderName();

                    filePath = BuildExportFileName(device as Device, creationTime);
                    // The versioned name is derived from the full path under the onset folder, so
                    // an existing file leads to a new name instead of being overwritten. The
                    // extension is added afterwards.
                    filePath = FileUtility.GetVersionedFileNameIfExist(Path.Combine(Path.Combine(_platformService.GetRootOnsetDirectory(), folderName), filePath)) + ".xlsx";

                    await _fileService.PickSaveFile((byte[])rawData, filePath, folderName);
                }
                else
                {
                    folderName = GetFolderName();

                    filePath = BuildExportFileName(device as Device, creationTime);
                    filePath = FileUtility.GetVersionedFileNameIfExist(Path.Combine(Path.Combine(_platformService.GetRootOnsetDirectory(), folderName), filePath)) + ".csv";

                    // CSV output arrives as a list of text lines, while XLSX output arrives as a
                    // byte array.
                    await _fileService.PickSaveTextFile((List<string>)rawData, filePath, folderName);
                }
                // rawData is kept here because the UWP and Mac share path receives these pairs
                // directly.
                AddOrUpdateValue(workItem, Path.Combine(rootFolder, folderName, filePath), rawData);
            }
        }

        /// <summary>
        /// Any report type other than XLSX maps to "CSVs", including ExportData.
        /// </summary>
        private string GetFolderName()
        {
            return _reportType == ReportType.XLSX ? "XLSXs" :
                                                     "CSVs";
        }

        /// <summary>
        /// Adds the entry, or replaces the path and raw data of an item that is already recorded.
        /// </summary>
        private void AddOrUpdateValue(IWorkItem workItem, string sharePath, object? rawData = null)
        {
            ApplicationLogger._LogInfo(this, $"File name of Exported file => " + workItem.Name + $" . Actual share path for a file => " + sharePath, nameof(AddOrUpdateValue));
            if (_exportedFilePaths.ContainsKey(workItem))
            {
                _exportedFilePaths[workItem] = (sharePath, rawData);
            }
            else
            {
                _exportedFilePaths.Add(workItem, (sharePath, rawData));
            }
        }

        /// <summary>
        /// Converts the UTC creation time to the local zone. It then resolves the device's own zone
        /// from its StartTZString property, so the name reflects both the local time and the
        /// logger's zone.
        /// </summary>
        private string BuildExportFileName(Device device, DateTime creationDate)
        {
            var curTZString = TimeZoneInfo.Local.Id;
            var curPickerDatetime = DateHelpers.ConvertFromUTCDateToPreferredTimeZone(creationDate, curTZString);
            var deviceTZId = device.Property<string>("StartTZString").Value;
            var deviceTimezone = NorsaFen.Current.GetInstance<ITimeZoneService>(string.Empty).GetTimeZoneInfoById(deviceTZId);
            return FileUtility.GetHoboFileName(device, curPickerDatetime, TimeZoneInfo.Local, deviceTimezone);
        }
    }
}
