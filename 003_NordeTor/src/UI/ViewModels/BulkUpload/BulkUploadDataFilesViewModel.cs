/*
 * Keeps a bound list of readout files waiting for upload in step with a bulk upload work queue,
 * and starts, holds off and resumes that queue. Readout data is written as files into a hidden
 * queue folder. BuildUploadQueueAsync scans that folder and creates one UploadDataFileWorkItem per
 * file, with a matching QueuedUploadReadoutFile row in the bound collection.
 * StartBulkUploadDataFileProcess then starts the service once ShouldStartQueueExecution has
 * checked the account, the upload preference, reachability, the Wi-Fi-only setting and storage
 * permission. Events from the bulk service, the network service and the login service drive later
 * status changes, with most row edits posted to the main thread. Rows and work items are paired
 * only by file name.
 */
using System.Collections.ObjectModel;
using LightInject;
using NordeTor.BL.Bulk.WorkItems;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Models;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Enums;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.LoginService;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Bulk;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Cloud.Services;
using LorraVex.Cloud.Upload;
using LorraVex.Platform.Network;

namespace NordeTor.UI.ViewModels.BulkUpload
{
    public class BulkUploadDataFilesViewModel : BaseViewModel
    {
        private bool _hasStoragePermission;
        private bool _shouldShowRationale;
        /// <summary>
        /// Set to true only in StartBulkUploadDataFileProcess and cleared by CancelAllWorkItems or
        /// by a run that was cancelled or ran to completion; AddReadoutDataToQueue reads it to
        /// choose between appending to the running queue and rescanning the folder.
        /// </summary>
        private bool _isUploadInProgress;
        /// <summary>
        /// The row that status events and upload status messages are applied to; it is null between
        /// runs and after the current row has been dequeued.
        /// </summary>
        private QueuedUploadReadoutFile? _currentUploadingFile;
        private readonly IBulkUploadService _bulkUploadService;
        private readonly IPermissionService _permissionService;
        private readonly IFileService _fileService;
        private readonly IAppVersion _appVersion;
        private readonly IAccountService _accountService;
        private readonly IHoboFileInfoService _hoboFileInfoService;
        private readonly IHttpUploadReadoutService _httpUploadReadoutService;
        private readonly IPlatformService _platformService;
        private readonly INetworkService _networkService;
        /// <summary>
        /// Folder name handed to the file service; BuildUploadQueueAsync queues every file it finds
        /// here and ClearUploadQueue deletes every file here, so anything written into it is
        /// treated as pending upload.
        /// </summary>
        private const string _readoutUploadQueueFolderName = ".ReadoutUploadQueue";
        /// <summary>
        /// Held true for the whole of BuildUploadQueueAsync, so a second call made while a scan is
        /// running returns at once and adds no work items.
        /// </summary>
        private bool _isBuildingQueue = false;
        /// <summary>
        /// Resolved at the end of the constructor, after the upload start has already been
        /// triggered; the code that uses it checks it for null first.
        /// </summary>
        private readonly ConfigurationUploadQueue _configUploadQueue;

        public bool HasStoragePermission
        {
            get => _hasStoragePermission;
            set => SetProperty(ref _hasStoragePermission, value);
        }

        public bool ShouldShowRationale
        {
            get => _shouldShowRationale;
            set => SetProperty(ref _shouldShowRationale, value);
        }

        public bool IsUploadInProgress
        {
            get => _isUploadInProgress;
            set
            {
                SetProperty(ref _isUploadInProgress, value);
            }
        }

        /// <summary>
        /// Besides being shown to the user, this is read as a guard: StartBulkUploadDataFileProcess
        /// will not start the service while it equals UploadQueueStatus.UploadInProgress.
        /// </summary>
        public string CurrentStatusOfTheQueue
        {
            get => _currentStatusOfTheQueue;
            set
            {
                SetProperty(ref _currentStatusOfTheQueue, value);
            }
        }

        public QueuedUploadReadoutFile? CurrentUploadFileInProcess
        {
            get => _currentUploadingFile;
            set 
            {
                SetProperty(ref _currentUploadingFile, value);
            }
        }

        /// <summary>
        /// BuildUploadQueueAsync replaces the whole collection through this setter, so bindings
        /// must follow the change notification rather than keep a reference to the old instance.
        /// </summary>
        public ObservableCollection<QueuedUploadReadoutFile> QueuedUploadReadoutFiles
        {
            get => _queuedUploadReadoutFiles;
            set
            {
                SetProperty(ref _queuedUploadReadoutFiles, value);
            }
        }

        public System.Windows.Input.ICommand ShowUploadQueuedCommand { get; }

        public System.Windows.Input.ICommand GrantStoragePermissionCommand { get; }

        public System.Windows.Input.ICommand DeleteQueuedItemCommand { get; }

        public System.Windows.Input.ICommand OpenPermissonsSettingsCommand { get; }

        private string _currentStatusOfTheQueue = "";

        private ObservableCollection<QueuedUploadReadoutFile> _queuedUploadReadoutFiles = new ObservableCollection<QueuedUploadReadoutFile>();

        /// <summary>
        /// Some services arrive as parameters, while the account, upload and network services are
        /// fetched from the application-wide instance. The constructor then subscribes to the
        /// events that drive the queue and tries to start uploading files left over from earlier
        /// sessions.
        /// </summary>
        public BulkUploadDataFilesViewModel(IBulkUploadService bulkUploadService, IPermissionService permissionService,
            IFileService fileService, IAppVersion appVersion, IPlatformService platformService, HobolinkLoginService hobolinkLoginService, IHoboFileInfoService hoboFileInfoService)
        {
            ShowUploadQueuedCommand = new AsyncCommand(ShowUploadQueuedPopupAsync);
            GrantStoragePermissionCommand = new AsyncCommand(GrantStoragePermission);
            DeleteQueuedItemCommand = new AsyncCommand<QueuedUploadReadoutFile>(DeleteQueuedItem);
            OpenPermissonsSettingsCommand = new Command(OpenPermissonsSettings);

            _bulkUploadService = bulkUploadService;
            _permissionService = permissionService;
            _fileService = fileService;
            _appVersion = appVersion;
            // The Account property of this service being null is the test for "no account set" in
            // every check in this class.
            _accountService = NorsaFen.Current.CloudManager.HOBOlink;
            _hoboFileInfoService = hoboFileInfoService;
            _httpUploadReadoutService = NorsaFen.Current.GetInstance<IHttpUploadReadoutService>();
            _platformService = platformService;
            _networkService = NorsaFen.Current.GetInstance<INetworkService>();

            // Connectivity changes hold off or resume the queue through HandleNetworkChangedEvent.
            _networkService.ConnectivityChanged += NetworkService_ConnectivityChanged;

            // These three service events are how rows learn about progress; StatusChanged and
            // WorkItemDequeued arrive from the service and post their edits to the main thread.
            _bulkUploadService.ExecutionCompleted += BulkUploadService_ExecutionCompleted;
            _bulkUploadService.StatusChanged += BulkUploadWorkItem_StatusChanged;
            _bulkUploadService.WorkItemDequeued += BulkUploadWorkItem_WorkItemDequeued;

            hobolinkLoginService.OnHoboLinkAccountSet += HobolinkLoginService_OnHoboLinkAccountSet;
            // Upload status messages are forwarded only to the current row, see
            // UploadFileStatus_Handler.
            NorsaFen.Current.Subscribe<ReadoutUploadStatusMessage>(UploadFileStatus_Handler);
            
            // Lets bindings read this collection while it is changed from background threads. This
            // is registered for the instance present now; BuildUploadQueueAsync later replaces
            // QueuedUploadReadoutFiles with a new collection, which it registers the same way.
            BindingBase.EnableCollectionSynchronization(QueuedUploadReadoutFiles, null, ObservableCollectionCallback);
            // Does nothing unless an account is set and uploading is enabled; otherwise its scan
            // and start run on a thread-pool task, so the constructor does not wait for them.
            StartUploadingDownloadedFilesToCloud();
            
            _configUploadQueue = Bootstrapper.Container.GetInstance<ConfigurationUploadQueue>();
        }

        /// <summary>
        /// Sets HasStoragePermission from the current status and asks whether a rationale should be
        /// shown only when permission is not granted; on a grant, ShouldShowRationale keeps
        /// whatever value it had before.
        /// </summary>
        public async Task ManageStoragePermission()
        {
            // Only an exact Granted status counts; any other status leaves HasStoragePermission
            // false.
            AppPermissionStatus permission_status = await _permissionService.CurrentPermissionStatus(AppPermission.Storage);

            HasStoragePermission = permission_status == AppPermissionStatus.Granted;

            if (HasStoragePermission)
            {
                //IF we have permission, no need to show rationale
                return;
            }

            ShouldShowRationale = await _permissionService.ShouldShowRationale(AppPermission.Storage);
        }

        /// <summary>
        /// Optionally shows a popup about the readout, then, when uploading is enabled or the
        /// caller asks for storage, marks the file's record as Waiting and writes the data into the
        /// queue folder. When neither flag is set, the data is not stored at all.
        /// </summary>
        public async Task AddReadoutDataToQueue(byte[] data, string serialNum, string fileName, bool shouldStoreFileToUpload, bool isFirmwareUpdating = false, bool shouldShowPopup = false, Action? acceptTappedAction = null)
        {
            ApplicationLogger._LogInfo(this, "AddReadoutDataToQueue Called", nameof(AddReadoutDataToQueue));

            //User Is Logged In
            Tuple<bool, string, ReadoutStatus> hoboaccountSetResult = CanHoboLinkAccountSet();

            // Popup choice, worked through: logged in but offline shows the network message, even
            // during a firmware update; not logged in and not updating shows the readout-completed
            // message with the export option; logged in, online and not updating shows the
            // background-upload message. Not logged in while updating shows nothing.
            if (shouldShowPopup)
            {
                //User has logged in
                //Check if its connected to the internet
                Tuple<bool, string, ReadoutStatus> networkResult = await NetworkAvailable();

                if (hoboaccountSetResult.Item1 && !networkResult.Item1)
                {
                    //Logged In but No Internet Connection
                    await ShowInformationalPopup(networkResult.Item2);
                }
                else if (!hoboaccountSetResult.Item1 && !isFirmwareUpdating)
                {
                    //No Hobolink Account Set
                    await ShowInformationalPopup(AppResources.MessageReadoutCompleted, acceptTappedAction);
                }
                else if(!isFirmwareUpdating)
                {

                    //Logged In and Is connected to the internet
                    await ShowInformationalPopup(AppResources.MessageReadoutUploadBackground, acceptTappedAction);
                }
            }
            
            if (Preferences.UploadData || shouldStoreFileToUpload)
            {
                // Records are matched by file name alone, so a later readout with the same file
                // name reuses and resets the existing record instead of adding a second one.
                HoboFileInfoModel? existingFileInfo = (await _hoboFileInfoService.GetHoboFiles()).FirstOrDefault(x => x.FileName == fileName);
                
                if (existingFileInfo == null)
                {
                    await _hoboFileInfoService.AddOrUpdateDataFile(new HoboFileInfoModel
                    {
                        SerialNumber = serialNum,
                        FileName = fileName,
                        FileUploadStatus = FileUploadStatus.Waiting,
                        UserId = NorsaFen.IsNghlUser ? Guid.Parse(SecureStorageUtility.NghlUuid) : Guid.Empty,
                        OrganizationId = NorsaFen.IsNghlUser ? Guid.Parse(SecureStorageUtility.NghlCurrentOrgUuid) : Guid.Empty
                    });
                }
                else
                {
                    existingFileInfo.FileUploadStatus = FileUploadStatus.Waiting;
                    await _hoboFileInfoService.AddOrUpdateDataFile(existingFileInfo);
                }

                // The record is saved as Waiting before the file itself is written.
                await StoreDataFileToUpload(fileName, data, hoboaccountSetResult.Item1);
            }

            // Writes the file even when no account is set, so it stays in the queue folder; a
            // later scan, such as the one run after the account is set, picks it up.
            async Task StoreDataFileToUpload(string fileName, byte[] data, bool isLoggedIn)
            {
                ApplicationLogger._LogInfo(this, $"StoreDataFileToUpload Called: Is User Logged In:{isLoggedIn} and Upload In Progress: {IsUploadInProgress}", nameof(AddReadoutDataToQueue));

                FileData storedFile = _fileService.CreateFile(data, fileName, _readoutUploadQueueFolderName);

                if (!isLoggedIn)
                {
                    return;
                }

                // While a run is in progress, BuildUploadQueueAsync skips its scan, so the new
                // file is added by hand as a row plus a work item appended to the running service.
                if (IsUploadInProgress)
                {
                    //The queue is running, append the new file to it
                    ApplicationLogger._LogInfo(this, $"Hobo file path is : {storedFile.FilePath}", nameof(AddReadoutDataToQueue));

                    QueuedUploadReadoutFile queuedUploadReadoutFile = new QueuedUploadReadoutFile
                    {
                        FullPath = storedFile.FilePath,
                        Status = QueuedUploadReadoutFileStatus.Pending
                    };
                    QueuedUploadReadoutFiles.Add(queuedUploadReadoutFile);

                    ApplicationLogger._LogInfo(this, $"File added to a QueuedUploadReadoutFiles {queuedUploadReadoutFile.FileName} == {queuedUploadReadoutFile.FullPath}", nameof(AddReadoutDataToQueue));

                    // The work item's Name is set to the row's FileName because
                    // BulkUploadWorkItem_StatusChanged finds rows by comparing these two values.
                    UploadDataFileWorkItem workItem = new UploadDataFileWorkItem(queuedUploadReadoutFile.FullPath,
                    SecureStorageUtility.Username,
                    SecureStorageUtility.Password,
                    Preferences.FilterOutDuplicateData,
                    Preferences.UploadInChunks,
                    Preferences.UploadDataChunkSize,
                    Preferences.CompressUploadData,
                    _appVersion.GetVersion(),
                    _appVersion.GetBuild(),
                    _fileService,
                    _accountService,
                    _httpUploadReadoutService,
                    _hoboFileInfoService,
                    new System.Threading.CancellationTokenSource(),
                    DeleteDataFileAfterUpload)
                    {
                        Name = queuedUploadReadoutFile.FileName
                    };

                    _bulkUploadService.Add(workItem);
                }
                else
                {
                    // With no run in progress, rescanning the folder picks up the file just
                    // written along with any other waiting files.
                    await BuildUploadQueueAsync();
                }

                // Returns without doing anything if the service is already running, so the call is
                // harmless on the append path.
                await StartBulkUploadDataFileProcess();
            }

            // Reports failure when the reachability probe does not succeed within 5000 ms, or when
            // Wi-Fi-only is on and cellular is the only connection profile. Example: profiles
            // [Cellular] with Wi-Fi-only on fails with the Wi-Fi message, while [WiFi, Cellular]
            // passes. If both conditions hold, the no-internet message wins.
            async Task<Tuple<bool, string, ReadoutStatus>> NetworkAvailable()
            {
                IList<NetworkProfile> connectionProfile = NorsaFen.Current.GetInstance<INetworkService>().ConnectionProfiles;

                bool noInternet = !await _networkService.IsReachable("https://www.google.com", 5000);
                bool cellularOnly = Preferences.WifiOnly && connectionProfile.Contains(NetworkProfile.Cellular) && connectionProfile.Count() == 1;

                if (noInternet || cellularOnly)
                {
                    string message = noInternet ? AppResources.MessageReadoutUploadNoInternet : AppResources.UploadReadoutWhenWiFi;
                    return new Tuple<bool, string, ReadoutStatus>(false, message, ReadoutStatus.NoInternet);
                }

                return new Tuple<bool, string, ReadoutStatus>(true, string.Empty, ReadoutStatus.None);
            }

            // Succeeds only when an account object is present; AddReadoutDataToQueue reads only
            // Item1 of the result.
            Tuple<bool, string, ReadoutStatus> CanHoboLinkAccountSet()
            {
                if (_accountService.Account == null)
                {
                    return new Tuple<bool, string, ReadoutStatus>(false, AppResources.MessageReadoutUploadNoVELRAVIKCloudAccount, ReadoutStatus.NoHoboAccountSet);
                }

                return new Tuple<bool, string, ReadoutStatus>(true, string.Empty, ReadoutStatus.None);
            }

            // The two-button form is used only when a callback is passed; accepting invokes the
            // callback given to AddReadoutDataToQueue, and declining hides the dialog. Without a
            // callback, a single OK button is shown.
            async Task ShowInformationalPopup(string message, Action? asyncAction = null)
            {
                if (asyncAction != null)
                {
                    await DialogService.ShowMessage(AppResources.TitleReadout, message, "",
                        AppResources.ButtonNameExportAndShare, AppResources.ButtonNameDone, async (result) =>
                    {
                        if (result)
                        {
                            acceptTappedAction?.Invoke();
                        }
                        else
                        {
                            await DialogService.Hide();
                        }
                    });
                }
                else
                {
                    await DialogService.ShowMessage(AppResources.TitleReadout, message, "", AppResources.ButtonOK);
                }
            }
        }

        /// <summary>
        /// Requeues a file only if a file with that name is still in the queue folder; otherwise it
        /// returns without changing the record. When it is found, the record is reset to Waiting, a
        /// row is added only if none has that name, a work item is added either way, and a start is
        /// attempted.
        /// </summary>
        public async Task RetryUploadOfFile(HoboFileInfoModel file)
        {
            // Matching is by file name within the queue folder, and the first match supplies the
            // path used for the work item.
            List<FileData> allQueuedFile = (await _fileService.GetAllFilesInformation(_readoutUploadQueueFolderName));

            if (allQueuedFile.Exists(x => x.FileName == file.FileName))
            {
                //File exists
                string filePath = allQueuedFile.First(x => x.FileName == file.FileName).FilePath;

                QueuedUploadReadoutFile queuedUploadReadoutFile = new QueuedUploadReadoutFile
                {
                    FullPath = filePath,
                    Status = QueuedUploadReadoutFileStatus.Pending
                };
                
                ApplicationLogger._LogInfo(this, $"File added to a QueuedUploadReadoutFiles {queuedUploadReadoutFile.FileName} == {queuedUploadReadoutFile.FullPath}", nameof(RetryUploadOfFile));

                UploadDataFileWorkItem workItem = new UploadDataFileWorkItem(filePath,
                SecureStorageUtility.Username,
                SecureStorageUtility.Password,
                Preferences.FilterOutDuplicateData,
                Preferences.UploadInChunks,
                Preferences.UploadDataChunkSize,
                Preferences.CompressUploadData,
                _appVersion.GetVersion(),
                _appVersion.GetBuild(),
                _fileService,
                _accountService,
                _httpUploadReadoutService,
                _hoboFileInfoService,
                new System.Threading.CancellationTokenSource(),
                DeleteDataFileAfterUpload)
                {
                    Name = queuedUploadReadoutFile.FileName
                };

                file.FileUploadStatus = FileUploadStatus.Waiting;
                await _hoboFileInfoService.AddOrUpdateDataFile(file);

                if (!QueuedUploadReadoutFiles.Any(x => x.FileName == file.FileName))
                {
                    // Inserted at the front because StartBulkUploadDataFileProcess takes the first
                    // row as the current one when it starts the service.
                    QueuedUploadReadoutFiles.Insert(0, queuedUploadReadoutFile);
                }

                _bulkUploadService.Add(workItem);

                await StartBulkUploadDataFileProcess();
            }
        }

        /// <summary>
        /// Rebuilds the bound list from the queue folder, but only when the service is idle and
        /// storage permission is granted; otherwise no work items are added and the existing
        /// collection is kept. Work items are collected first and handed to the service only after
        /// the new collection has replaced the old one.
        /// </summary>
        public async Task BuildUploadQueueAsync()
        {
            if (_isBuildingQueue)
            {
                //This method is already in progress
                //Don't continue
                return;
            }
            _isBuildingQueue = true;
            List<IWorkItem> workItems = new();
            if (_bulkUploadService != null && !_bulkUploadService.UploadIsInProgress && (await _permissionService.CurrentPermissionStatus(AppPermission.Storage) == AppPermissionStatus.Granted))
            {
                ApplicationLogger._LogInfo(this, "Getting All Files To Upload", nameof(BuildUploadQueueAsync));

                Task<List<FileData>> allQueuedFilesTask = _fileService.GetAllFilesInformation(_readoutUploadQueueFolderName);
                Task<List<HoboFileInfoModel>> hoboFilesInfoTask = _hoboFileInfoService.GetHoboFiles();
                // The folder listing and the stored records are fetched at the same time; Result
                // is read only after WhenAll, so neither read blocks.
                await Task.WhenAll(allQueuedFilesTask, hoboFilesInfoTask);

                List<FileData> allQueuedFiles = allQueuedFilesTask.Result;
                List<HoboFileInfoModel> hoboFileInfos = hoboFilesInfoTask.Result;
                ObservableCollection<QueuedUploadReadoutFile> queuedUploadReadoutFiles = new ObservableCollection<QueuedUploadReadoutFile>();

                ApplicationLogger._LogInfo(this, $"Total Number Of Files To Upload: {allQueuedFiles.Count}", nameof(BuildUploadQueueAsync));

                if (allQueuedFiles.Any())
                {
                    //There are some files to upload
                    foreach (string filePath in allQueuedFiles.Select(fileData => fileData.FilePath))
                    {
                        ApplicationLogger._LogInfo(this, $"Hobo file path is : {filePath}", nameof(BuildUploadQueueAsync));
                        // Duplicates are checked by full path against rows built in this scan
                        // only; rows in the old collection are not consulted because that
                        // collection is discarded.
                        if (!queuedUploadReadoutFiles.Any(f => f.FullPath.Equals(filePath)))
                        {
                            //The Queued readout file is not already in queuedUploadReadoutFiles 
                            QueuedUploadReadoutFile queuedUploadReadoutFile = new QueuedUploadReadoutFile
                            {
                                FullPath = filePath,
                                Status = QueuedUploadReadoutFileStatus.Pending
                            };
                            queuedUploadReadoutFiles.Add(queuedUploadReadoutFile);
                            ApplicationLogger._LogInfo(this, $"File added to a QueuedUploadReadoutFiles {queuedUploadReadoutFile.FileName} == {queuedUploadReadoutFile.FullPath}", nameof(BuildUploadQueueAsync));

                            UploadDataFileWorkItem workItem = new UploadDataFileWorkItem(filePath,
                            SecureStorageUtility.Username,
                            SecureStorageUtility.Password,
                            Preferences.FilterOutDuplicateData,
                            Preferences.UploadInChunks,
                            Preferences.UploadDataChunkSize,
                            Preferences.CompressUploadData,
                            _appVersion.GetVersion(),
                            _appVersion.GetBuild(),
                            _fileService,
                            _accountService,
                            _httpUploadReadoutService,
                            _hoboFileInfoService,
                            new System.Threading.CancellationTokenSource(),
                            DeleteDataFileAfterUpload)
                            {
                                Name = queuedUploadReadoutFile.FileName
                            };

                            workItems.Add(workItem);

                            // A file with no stored record is still queued, but no record is
                            // created for it here; only existing records are reset to Waiting.
                            if (hoboFileInfos.Exists(x => x.FileName == queuedUploadReadoutFile.FileName))
                            {
                                HoboFileInfoModel hoboFileInfo = hoboFileInfos.First(x => x.FileName == queuedUploadReadoutFile.FileName);
                                hoboFileInfo.FileUploadStatus = FileUploadStatus.Waiting;
                                await _hoboFileInfoService.AddOrUpdateDataFile(hoboFileInfo);
                            }
                        }
                    }
                }
                else
                {
                    // An empty folder sets the no-pending status and still replaces the collection
                    // with an empty one below.
                    CurrentStatusOfTheQueue = UploadQueueStatus.NoPendingUpload;
                }

                // The new collection is registered for cross-thread access before it is assigned,
                // so bindings only ever receive a registered instance.
                ObservableCollection<QueuedUploadReadoutFile> rebuiltQueue = new ObservableCollection<QueuedUploadReadoutFile>(queuedUploadReadoutFiles);
                BindingBase.EnableCollectionSynchronization(rebuiltQueue, null, ObservableCollectionCallback);
                QueuedUploadReadoutFiles = rebuiltQueue;
            }

            ApplicationLogger._LogInfo(this, $"Total number os work items: {workItems.Count}", nameof(BuildUploadQueueAsync));
            // Work items reach the service after the swap, so their status events find matching
            // rows by name in the new collection; when the scan was skipped, this list is empty
            // and nothing is added.
            workItems.ForEach(workItem =>
            {
                _bulkUploadService.Add(workItem);
            });
            // Cleared here so the next call can scan again.
            _isBuildingQueue = false;
        }

        /// <summary>
        /// Enabling uploads, or running in that environment, tries to start the queue. Disabling
        /// them with an account set aborts the service, clears the rows and forgets the current
        /// row. Disabling them with no account set does nothing.
        /// </summary>
        public void UploadDataPreferenceChanged()
        {
            if (Preferences.UploadData || (NorsaFen.Current.IsNghlEnvironment()))
            {
                StartBulkUploadDataFileProcess().SafeFireAndForget();
            }
            else if (_accountService.Account != null)
            {
                CancelAllWorkItems();
                //Check if the user is a migrated user or not
                if ((NorsaFen.Current.CloudManager?.HOBOlink?.Account as HOBOlinkAccount)?.UserMigrationStatus == null)
                {
                    List<QueuedUploadReadoutFile> filesToBeRemoved = QueuedUploadReadoutFiles.ToList();

                    foreach (QueuedUploadReadoutFile file in filesToBeRemoved)
                        _fileService.DeleteFile(file.FullPath);
                }

                // Cleared on the calling thread, unlike ClearUploadQueue, which posts its clear to
                // the main thread.
                QueuedUploadReadoutFiles.Clear();

                CurrentUploadFileInProcess = null;
            }
        }

        /// <summary>
        /// A change to the Wi-Fi-only setting is handled exactly like a connectivity change, so a
        /// running queue may be held off or an idle one started.
        /// </summary>
        public void WifiOnlyPreferenceChanged()
        {
            HandleNetworkChangedEvent().SafeFireAndForget();
        }

        /// <summary>
        /// Pushes the new setting to every work item already in the service, so queued uploads use
        /// it without being rebuilt; the same pattern follows for chunking, chunk size and
        /// duplicate filtering.
        /// </summary>
        public void CompressUploadDataPreferenceChanged()
        {
            foreach (IWorkItem workItem in _bulkUploadService.GetAllWorkItems())
            {
                (workItem as UploadDataFileWorkItem).CompressUploadDataPreferenceChanged(Preferences.CompressUploadData);
            }
        }

        public void UploadDataInChunksPreferenceChanged()
        {
            foreach (IWorkItem workItem in _bulkUploadService.GetAllWorkItems())
            {
                (workItem as UploadDataFileWorkItem).UploadDataInChunksPreferenceChanged(Preferences.UploadInChunks);
            }
        }

        public void UploadChunkSizePreferenceChanged()
        {
            foreach (IWorkItem workItem in _bulkUploadService.GetAllWorkItems())
            {
                (workItem as UploadDataFileWorkItem).UploadChunkSizePreferenceChanged(Preferences.UploadDataChunkSize);
            }
        }

        public void FilterDuplicateDataPreferenceChanged()
        {
            foreach (IWorkItem workItem in _bulkUploadService.GetAllWorkItems())
            {
                (workItem as UploadDataFileWorkItem).FilterDuplicateDataPreferenceChanged(Preferences.FilterOutDuplicateData);
            }
        }

        /// <summary>
        /// Aborts the whole service and resets the in-progress flag and status directly, without
        /// waiting for ExecutionCompleted; rows are left in place for the caller to clear.
        /// </summary>
        public void CancelAllWorkItems()
        {
            _bulkUploadService.Abort();

            IsUploadInProgress = false;
            CurrentStatusOfTheQueue = UploadQueueStatus.NoPendingUpload;
        }

        /// <summary>
        /// The folder is listed before the queue is aborted, and every listed file is then deleted,
        /// so files written after the listing survive.
        /// </summary>
        public async Task ClearUploadQueue()
        {
            //Get the list of all the files in the download
            List<FileData> allDownloadedFiles = await _fileService.GetAllFilesInformation(_readoutUploadQueueFolderName);
            CancelAllWorkItems();

            foreach (var item in allDownloadedFiles)
            {
                _fileService.DeleteFile(item.FilePath);
            }

            // Posted to the main thread because the bound collection is cleared as part of a UI
            // update.
            MainThread.BeginInvokeOnMainThread(QueuedUploadReadoutFiles.Clear);
        }

        /// <summary>
        /// The boolean argument is ignored; HandleNetworkChangedEvent asks the network service for
        /// the current state itself.
        /// </summary>
        private void NetworkService_ConnectivityChanged(object? sender, bool e)
        {
            HandleNetworkChangedEvent().SafeFireAndForget();
        }
        
        /// <summary>
        /// Setting an account makes the files already waiting in the folder eligible, so the same
        /// start path as the constructor is used.
        /// </summary>
        private void HobolinkLoginService_OnHoboLinkAccountSet(object? sender, EventArgs e)
        {
            ApplicationLogger._LogInfo(this, "OnHoboLinkAccountSet invoked in BulkUpload viewmodel", nameof(HobolinkLoginService_OnHoboLinkAccountSet));

            StartUploadingDownloadedFilesToCloud();
        }

        /// <summary>
        /// Runs only with an account set, uploading enabled (or that environment) and the service
        /// idle. On a background task it scans the folder, then starts the queue, then retries
        /// failed configuration uploads; the awaits keep these steps in that order.
        /// </summary>
        public void StartUploadingDownloadedFilesToCloud()
        {
            if (_accountService.Account != null && (Preferences.UploadData || NorsaFen.Current.IsNghlEnvironment() ) )
            {
                //Account was set, start bulk upload process
                if (!_bulkUploadService.UploadIsInProgress)
                {
                    Task.Run(async () =>
                    {
                        //Wait until all the previous tasks are completed
                        await BuildUploadQueueAsync();
                        await StartBulkUploadDataFileProcess();
                        if(_configUploadQueue != null)
                            await _configUploadQueue.ProcessFailedConfigUpload();
                    });
                }
            }
        }

        /// <summary>
        /// Passed to every work item as its callback, so the work item decides when a file path is
        /// removed from disk.
        /// </summary>
        private void DeleteDataFileAfterUpload(string filePath)
        {
            ApplicationLogger._LogInfo(this, $"Deleting a file {filePath}", nameof(DeleteDataFileAfterUpload));
            _fileService.DeleteFile(filePath);
        }

        /// <summary>
        /// This view model is passed as the navigation parameter, so the popup shows the same
        /// collection and commands.
        /// </summary>
        private async Task ShowUploadQueuedPopupAsync()
        {
            await Bootstrapper.Container.GetInstance<INavigationService>().NavigateToAsync("UploadReadoutFileQueuePopup", DisplayType.Popup, this);
        }

        /// <summary>
        /// The request result is written first, then ManageStoragePermission reads the status again
        /// and overwrites it. A scan and a start follow only if that second read reports a grant.
        /// </summary>
        private async Task GrantStoragePermission()
        {
            HasStoragePermission = await _permissionService.RequestPermissionAsync(AppPermission.Storage);
            await ManageStoragePermission();

            if (HasStoragePermission)
            {
                await BuildUploadQueueAsync();
                await StartBulkUploadDataFileProcess();
            }
        }

        /// <summary>
        /// The work item is looked up by the row's file name. A row that is uploading needs
        /// confirmation before it is marked Cancelling, aborted and removed; any other row is
        /// aborted and removed at once. This method deletes no file from the queue folder.
        /// </summary>
        private async Task DeleteQueuedItem(QueuedUploadReadoutFile itemToBeRemoved)
        {
            var workItem = _bulkUploadService.GetWorkItem(itemToBeRemoved.FileName);
            if (itemToBeRemoved.Status == QueuedUploadReadoutFileStatus.Uploading)
            {
                await DialogService.ShowMessage(AppResources.TitleConfirm, string.Format(AppResources.MessageReadoutUploadDeleteConfirmation, itemToBeRemoved.FileName), "",
                    AppResources.ButtonYes, AppResources.ButtonNo, (result) =>
                {
                    if (result)
                    {
                        itemToBeRemoved.Status = QueuedUploadReadoutFileStatus.Cancelling;
                        workItem?.Abort();
                        QueuedUploadReadoutFiles.Remove(itemToBeRemoved);
                    }
                });
            }
            else
            {
                workItem?.Abort();
                QueuedUploadReadoutFiles.Remove(itemToBeRemoved);
            }
        }

        private void OpenPermissonsSettings(object obj)
        {
            _platformService.OpenPermissionsSettings();
        }

        /// <summary>
        /// Messages are applied only to the current row and are dropped when no row is current.
        /// </summary>
        private void UploadFileStatus_Handler(ReadoutUploadStatusMessage obj)
        {
            CurrentUploadFileInProcess?.UpdateUploadStatus(obj);
        }


        /// <summary>
        /// Removes whatever item is current, relying on it being the one the service just dequeued.
        /// The removal is applied on the main thread, after the status changes before it, because
        /// it comes from the service's thread.
        /// </summary>
        private void BulkUploadWorkItem_WorkItemDequeued(object? sender, IWorkItem e)
        {
            ApplicationLogger._LogInfo(this, $"BulkUploadWorkItem_WorkItemDequeued : {e.Name}", nameof(BulkUploadWorkItem_WorkItemDequeued));

            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (CurrentUploadFileInProcess != null)
                {
                    QueuedUploadReadoutFiles.Remove(CurrentUploadFileInProcess);
                    CurrentUploadFileInProcess = null;
                }
            });
        }

        /// <summary>
        /// The row is looked up by name on the service's thread, while the status switch runs later
        /// on the main thread. Running makes the row current; the other statuses act on whichever
        /// row is current when the posted code runs, not necessarily the looked-up row.
        /// </summary>
        private void BulkUploadWorkItem_StatusChanged(object? sender, WorkItemStatus e)
        {
            var workItem = (IWorkItem)sender;

            ApplicationLogger._LogInfo(this, $"BulkUploadWorkItem_StatusChanged : {workItem.Name} -> {e}", nameof(BulkUploadWorkItem_StatusChanged));

            var progressItem = QueuedUploadReadoutFiles.FirstOrDefault(x => x.FileName == workItem.Name);
            if (progressItem != null)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    switch (e)
                    {
                        case WorkItemStatus.Running:
                            CurrentUploadFileInProcess = progressItem;
                            CurrentUploadFileInProcess.Status = QueuedUploadReadoutFileStatus.Uploading;
                            break;
                        case WorkItemStatus.Retrying:
                            if (CurrentUploadFileInProcess != null)
                                CurrentUploadFileInProcess.Status = QueuedUploadReadoutFileStatus.Retrying;
                            break;
                        // Moves the current row to the end: for rows [A, B, C] with A current, the
                        // list becomes [B, C, A] and A is shown as waiting for activation.
                        case WorkItemStatus.Dequeued:
                            if (CurrentUploadFileInProcess != null)
                            {
                                //Move the current upload file to the back of the queued uploaded files
                                QueuedUploadReadoutFiles.Remove(CurrentUploadFileInProcess);
                                QueuedUploadReadoutFiles.Add(CurrentUploadFileInProcess);
                                CurrentUploadFileInProcess.Status = QueuedUploadReadoutFileStatus.WaitingForActivation;
                            }
                            break;
                        case WorkItemStatus.Canceled:
                            if (CurrentUploadFileInProcess != null)
                                CurrentUploadFileInProcess.Status = QueuedUploadReadoutFileStatus.Cancelled;
                            break;
                        // The first row becomes current; if the finished row is still first, it
                        // stays current, so a following WorkItemDequeued removes that same row.
                        case WorkItemStatus.RanToCompletion:
                        case WorkItemStatus.Faulted:
                        case WorkItemStatus.Timedout:
                            CurrentUploadFileInProcess = QueuedUploadReadoutFiles.FirstOrDefault();
                            break;
                    }
                });
            }
            else
            {
                // Logged when no row carries the work item's name, for instance after the row was
                // deleted or the collection was rebuilt.
                ApplicationLogger._LogError(this, $"File not found in QueuedUploadReadoutFiles {workItem.Name}.\n QueuedUploadReadoutFiles count is {QueuedUploadReadoutFiles.Count}", "", nameof(BulkUploadWorkItem_StatusChanged));
            }
        }

        /// <summary>
        /// A run that was cancelled or ran to completion clears the in-progress flags; other queue
        /// statuses leave them as they are.
        /// </summary>
        private void BulkUploadService_ExecutionCompleted(object? sender, BulkOperationQueueStatus e)
        {
            ApplicationLogger._LogInfo(this, $"BulkUploadService_ExecutionCompleted : QueueStatus : {e}", nameof(BulkUploadService_ExecutionCompleted));

            if (e == BulkOperationQueueStatus.Canceled || e == BulkOperationQueueStatus.RanToCompletion)
            {
                ApplicationLogger._LogInfo(this, "Bulk Upload Service execution completed.", nameof(BulkUploadService_ExecutionCompleted));
                IsUploadInProgress = false;
                CurrentStatusOfTheQueue = UploadQueueStatus.NoPendingUpload;
            }
        }

        /// <summary>
        /// Acts only while the service is idle. With work items present, it checks the
        /// preconditions and the status guard, then starts the service and marks the first row as
        /// uploading. With none present, it rescans once and calls itself with retried set, which
        /// limits the recursion to one level.
        /// </summary>
        private async Task StartBulkUploadDataFileProcess(bool retried = false)
        {
            if (_bulkUploadService != null && !_bulkUploadService.UploadIsInProgress)
            {

                //Check the logged in state of the account
                //Check the connectivity of the network
                //Check the wifi only preference setting

                if (_bulkUploadService.Count > 0)
                {
                    //There are some items in the list
                    //Start Execution
                    if (!await ShouldStartQueueExecution())
                    {
                        return;
                    }


                    // Compares the status string so that a second call arriving before the service
                    // reports itself busy does not start it again.
                    if (CurrentStatusOfTheQueue == UploadQueueStatus.UploadInProgress)
                    {
                        return;
                    }
                    IsUploadInProgress = true;
                    CurrentStatusOfTheQueue = UploadQueueStatus.UploadInProgress;

                    ApplicationLogger._LogInfo(this, "Starting Upload Queue Executon", nameof(StartBulkUploadDataFileProcess));
                    // The service is started before a current row is picked; a later Running event
                    // for the matching work item sets the current row again by name.
                    _bulkUploadService.StartExecution();
                    CurrentUploadFileInProcess = QueuedUploadReadoutFiles.FirstOrDefault();
                    if (CurrentUploadFileInProcess != null)
                    {
                        CurrentUploadFileInProcess.Status = QueuedUploadReadoutFileStatus.Uploading;
                    }
                }
                else
                {
                    //There might be a timing problem because of which the queueu was started before any work item was asdded to the queue

                    if (!retried)
                    {
                        //Only retry once
                        await BuildUploadQueueAsync();

                        await StartBulkUploadDataFileProcess(true);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the checks in a fixed order, and the first failure sets its own status and returns
        /// false. For example, with no account and no network the status becomes
        /// NoHobolinkAccountSet. On success, PendingUpload is set only when rows exist and no run
        /// is flagged; otherwise the status is left unchanged.
        /// </summary>
        private async Task<bool> ShouldStartQueueExecution()
        {
            //Check if user is logged in
            if (_accountService.Account == null)
            {
                CurrentStatusOfTheQueue = UploadQueueStatus.NoHobolinkAccountSet;
                return false;
            }

            //Check if auto upload to velravik cloud is enabled
            //if auto upload is not enabled and the user is not a NGHL user then we dont upload
            if (!Preferences.UploadData && !NorsaFen.Current.IsNghlEnvironment())
            {
                CurrentStatusOfTheQueue = UploadQueueStatus.NoPendingUpload;
                return false;
            }

            // The same probe with the same 5000 ms timeout is used in NetworkAvailable.
            if (!await _networkService.IsReachable("https://www.google.com", 5000))
            {
                CurrentStatusOfTheQueue = UploadQueueStatus.NoInternet;
                return false;
            }

            if (Preferences.WifiOnly)
            {
                if (_networkService.IsCellularOnly())
                {
                    CurrentStatusOfTheQueue = UploadQueueStatus.NoWificonnectionFound;
                    return false;
                }
            }

            AppPermissionStatus storageRequest = await _permissionService.CurrentPermissionStatus(AppPermission.Storage);
            if (storageRequest != AppPermissionStatus.Granted)
            {
                CurrentStatusOfTheQueue = UploadQueueStatus.StoragePermissionRequired;
                return false;
            }

            if (QueuedUploadReadoutFiles.Count > 0 && !IsUploadInProgress)
            {
                CurrentStatusOfTheQueue = UploadQueueStatus.PendingUpload;
            }

            return true;
        }

        /// <summary>
        /// With network access and a cellular-only link under Wi-Fi-only, a running queue is held
        /// off and marked as a network-type mismatch, while an idle one is left alone. With
        /// suitable access, work items are reset and the queue and failed configuration uploads are
        /// retried. With no access, a running queue is held off as waiting for internet.
        /// </summary>
        private async Task HandleNetworkChangedEvent()
        {
            if (_networkService.HasNetworkAccess())
            {
                //Uploading only in wifi
                if (Preferences.WifiOnly && _networkService.IsCellularOnly())
                {
                    //Network mismatch
                    if (_bulkUploadService.UploadIsInProgress)
                    {
                        _bulkUploadService.HoldOffQueueExecution();
                        CurrentStatusOfTheQueue = UploadQueueStatus.NetworkTypeMismatch;
                        CurrentUploadFileInProcess.Status = QueuedUploadReadoutFileStatus.NetworkTypeMismatch;
                    }
                }
                else
                {
                    //Rest or update the cancellation tokens of all the workitems
                    _bulkUploadService.GetAllWorkItems().ToList().ForEach(x => (x as BaseWorkItem).ReInitializeCancellationToken());
                    
                    await StartBulkUploadDataFileProcess();
                    if(_configUploadQueue != null)
                        await _configUploadQueue.ProcessFailedConfigUpload();
                }
            }
            else
            {
                //Not Connected to the internet
                //Stop Upload
                if (_bulkUploadService.UploadIsInProgress)
                {
                    _bulkUploadService.HoldOffQueueExecution();
                    CurrentStatusOfTheQueue = UploadQueueStatus.WaitingForInternet;
                    CurrentUploadFileInProcess.Status = QueuedUploadReadoutFileStatus.WaitingForNetwork;
                }
            }
        }
    }
}
