/*
 * Runs a bulk logger configuration screen. It turns selected devices into download-and-configure
 * work items, hands them to the injected bulk configure service, and mirrors the service's
 * per-item status events into three observable lists (queued, successful, failed) plus count texts
 * and a title. Each work item gets ConfigureWithDefaultProfile to build the configuration and
 * HandleConfigurationCompleted to decide whether to upload. Queues come from BuildConfigureQueue
 * or, for NGHL users, from PrepareNGHlBulkConfigurData followed by the BulkConfigureNGHL command;
 * OnAppearing then starts execution. The DeviceDetailsViewModel kept by the most recent configure
 * call is shared state: the warning, completion and status handlers all read its
 * ConfigurationErrorMessage.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Services.UIService;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.SqliteService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using LorraVex;
using LorraVex.Bulk;
using LorraVex.Bulk.WorkItems;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Platform.Network;
using LorraVex.Utilities;
using PubSub;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels.BulkConfiguration
{
    using Command = NordeTor.UI.Utilities.Command;

    /// <summary>
    /// Holds the whole bulk session in its fields. The constructor subscribes its handlers to
    /// service events and messenger messages, and those handlers update the same collections the UI
    /// binds to.
    /// </summary>
    public class BulkConfigureLoggersViewModel : BaseViewModel
    {
        /// <summary>
        /// Owns the work-item queue. Its Count and IsBulkConfigurationInProgress decide whether a
        /// queue may be built, started or retried.
        /// </summary>
        private readonly IBulkConfigureService _bulkConfigureService;
        private readonly IUserOrganizationUIService _userOrganizationUIService;
        /// <summary>
        /// Taken around the status switch, which moves rows between the queued, successful and
        /// failed collections; that switch always runs inside a main-thread callback.
        /// </summary>
        private readonly object _lockForUpdatingQueuedIndex = new object();

        /// <summary>
        /// Set to true by CancelConfigureProcess and back to false whenever a new queue is built.
        /// </summary>
        private bool _isBulkConfigureAborted;
        /// <summary>
        /// Replaced on every ConfigureWithDefaultProfile call with whatever the container returns.
        /// Later reads of ConfigurationErrorMessage and ProcessUploadConfiguration therefore use
        /// the instance from the most recent configure call, which may belong to a different
        /// device.
        /// </summary>
        private DeviceDetailsViewModel _deviceDetailsViewModel;
        /// <summary>
        /// For NGHL users, HandleConfigurationCompleted skips the upload step unless this is true.
        /// OnClose and CancelConfigureProcess clear it.
        /// </summary>
        private bool _isUploadToggeled = false;
        /// <summary>
        /// A row normally leaves the queued list for exactly one of the successful or failed lists.
        /// The failed list can also receive rows that were never queued, namely NGHL loggers
        /// flagged with a configuration error.
        /// </summary>
        private ObservableCollection<ConfigureLoggerProgressModel> _queuedLoggers = new();
        private ObservableCollection<ConfigureLoggerProgressModel> _successfulLoggers = new();
        private ObservableCollection<ConfigureLoggerProgressModel> _failedLoggers = new();
        /// <summary>
        /// Per-device NGHL data-plan state, looked up by serial number. PrepareNGHlBulkConfigurData
        /// builds it, and the warning, retry, completion and default-profile steps read it.
        /// </summary>
        private List<BulkConfigureNGHLDataPlan> _selectedLoggers;
        private string _title;
        private string _queueCountText;
        private string _successfulCountText;
        private string _failedCountText;
        private bool _isBulkConfigureComplete;

        public bool IsUploadToggeled
        {
            get => _isUploadToggeled;
            set => SetProperty(ref _isUploadToggeled, value);
        }

        public List<BulkConfigureNGHLDataPlan> SelectedLoggers
        {
            get => _selectedLoggers;
            set => SetProperty(ref _selectedLoggers, value);
        }

        /// <summary>
        /// Its Count is the total used in the progress title, and UpdateValues compares it with
        /// FailedLoggers.Count to detect that every device failed.
        /// </summary>
        public List<IDeviceInfo> DevicesList { get; set; } = new List<IDeviceInfo>();

        public ObservableCollection<ConfigureLoggerProgressModel> QueuedLoggers
        {
            get => _queuedLoggers;
            set => SetProperty(ref _queuedLoggers, value);
        }

        public ObservableCollection<ConfigureLoggerProgressModel> SuccessfulLoggers
        {
            get => _successfulLoggers;
            set => SetProperty(ref _successfulLoggers, value);
        }

        public ObservableCollection<ConfigureLoggerProgressModel> FailedLoggers
        {
            get => _failedLoggers;
            set => SetProperty(ref _failedLoggers, value);
        }

        /// <summary>
        /// These three flags are computed from the collections and raise no change notification
        /// themselves; UpdateValues raises it for them.
        /// </summary>
        public bool ShouldShowQueuedLoggersList => QueuedLoggers.Count > 0;

        public bool ShouldShowSuccessfulLoggersList => SuccessfulLoggers.Count > 0;

        public bool ShouldShowFailedLoggersList => FailedLoggers.Count > 0;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string QueueCountText
        {
            get => _queueCountText;
            set => SetProperty(ref _queueCountText, value);
        }

        public string SuccessfulCountText
        {
            get => _successfulCountText;
            set => SetProperty(ref _successfulCountText, value);
        }

        public string FailedCountText
        {
            get => _failedCountText;
            set => SetProperty(ref _failedCountText, value);
        }

        /// <summary>
        /// Set to true when the service reports the whole queue finished. It decides whether
        /// cancelling asks for confirmation and whether UpdateValues rewrites the running title.
        /// </summary>
        public bool IsBulkConfigureComplete
        {
            get => _isBulkConfigureComplete;
            set => SetProperty(ref _isBulkConfigureComplete, value);
        }

        public ICommand CancelCommand { get; set; }
        /// <summary>
        /// Not assigned in this class; OnClose and CancelConfigureProcess invoke it only when
        /// something else has set it.
        /// </summary>
        public ICommand ResetBulkConfigFlow { get; set; }
        public ICommand RetryCommand { get; set; }
        public ICommand ClosePopupCommand { get; set; }
        public ICommand ActivateDataPlanCommand { get; set; }
        public ICommand BulkConfigureNGHL { get; set; }
        /// <summary>
        /// Not assigned in this class; PopulateDataPlanList executes it with the activated device's
        /// serial number.
        /// </summary>
        public ICommand UpdateOrgCommand { get; set; }

        /// <summary>
        /// The deviceRepository argument is not stored. Service events may arrive off the UI
        /// thread, so the status handler posts its collection changes to the main thread.
        /// </summary>
        public BulkConfigureLoggersViewModel(IBulkConfigureService bulkConfigurationService, ISqliteRepository<DeviceModel> deviceRepository,
            IUserOrganizationUIService userOrganizationUIService)
        {
            _bulkConfigureService = bulkConfigurationService;
            _userOrganizationUIService = userOrganizationUIService;
            _bulkConfigureService.ExecutionCompleted += BulkConfigureQueueExecutionHandler;
            _bulkConfigureService.StatusChanged += BulkConfigureQueueStatusChangedHandler;

            this.CancelCommand = new Command(HandleCancelCommand);
            this.RetryCommand = new Command(HandleRetryCommand);
            this.ClosePopupCommand = new AsyncCommand(OnClose);
            this.BulkConfigureNGHL = new AsyncCommand(this.BuildQueueForNGHLCase);
            // The command parameter is the serial number of the logger whose plan should be
            // activated.
            this.ActivateDataPlanCommand = new AsyncCommand<String>(this.ActivateDataPlan);

            // Progress messages carry no serial number here; ConfigurationStatusChanged maps them
            // to a row through the session's connected device.
            Messenger.Current.Subscribe<ConfigurationProgressStatus>(this.ConfigurationStatusChanged);
            GalraLio.AppMessenger.Subscribe<DataPlanActivatedMessage>(PopulateDataPlanList);
        }

        /// <summary>
        /// Safe to call on every appearance: StartBulkConfigureProcess only starts the service when
        /// it is idle and holds work items, otherwise it just refreshes the texts.
        /// </summary>
        public override void OnAppearing()
        {
            this.StartBulkConfigureProcess();
        }

        /// <summary>
        /// After an activation, the organization is refreshed first. The warnings are then rebuilt
        /// with the activation flag set, so ConfigureWithDefaultProfile later derives the upload
        /// setting from the new plan's end date.
        /// </summary>
        private async Task PopulateDataPlanList(DataPlanActivatedMessage message)
        {
            this.UpdateOrgCommand.Execute(message.DeviceSerialNumber);
            await PrepareNGHLConfigWarnings(message.DataPlan, message.DeviceSerialNumber, true);
        }

        /// <summary>
        /// Runs a trial default-profile configuration (prepare flag true) so configuration errors
        /// appear on the logger row before any queue is built. A null plan leaves the row
        /// unchanged.
        /// </summary>
        private async Task PrepareNGHLConfigWarnings(DataPlanDetailModel dataPlan, string serialNumber, bool _isfromDataPlanActivation = false)
        {
            if (dataPlan != null)
            {
                var device = this.DevicesList?.FirstOrDefault(x => x.SerialNumber == serialNumber)?.Device;
                var logger = this.SelectedLoggers?.FirstOrDefault(x => x.SerialNumber == serialNumber);
                // Both the device and its data-plan row must exist for this serial number;
                // otherwise nothing is changed.
                if (logger == null || device == null)
                {
                    return;
                }
                logger.DataPlan = dataPlan;
                logger.IsDataPlanExist = dataPlan != null;
                // Passing true skips the plan and user stamping in ConfigureWithDefaultProfile.
                // The call also replaces _deviceDetailsViewModel, whose error message is read just
                // below.
                device = await ConfigureWithDefaultProfile(device, true);
                // Cleared before re-checking, so a clean trial after activation removes an earlier
                // error flag.
                logger.IsConfigError = false;
                logger.IsDataPlanActivatedinBulkConfig = _isfromDataPlanActivation;

                // The row is flagged when the trial returned no device or left an error message.
                // The message is appended under the generic validation text.
                if (device == null || !string.IsNullOrEmpty(_deviceDetailsViewModel.ConfigurationErrorMessage))
                {
                    logger.IsConfigError = true;
                    logger.ConfigError = AppResources.ConfigValidationMessage+ "\n " +  _deviceDetailsViewModel.ConfigurationErrorMessage;
                }
            }
        }

        /// <summary>
        /// Does nothing for an unknown serial or when no selection exists.
        /// </summary>
        public void SetEnabledForSerial(string serialNumber, bool value)
        {
            var logger = this.SelectedLoggers?.FirstOrDefault(x => x.SerialNumber == serialNumber);
            if (logger != null)
            {
                logger.IsEnabled = value;
            }
        }

        /// <summary>
        /// Disables the row while it checks connectivity and either opens the activation popup or
        /// shows an offline message. It re-enables the row at the end on every normal path.
        /// </summary>
        private async Task ActivateDataPlan(String serialNumber)
        {
            SetEnabledForSerial(serialNumber, false);
            var networkService = NorsaFen.Current.GetInstance<INetworkService>();
            // Having no connection profiles counts as offline without any network request.
            // Otherwise a reachability probe with a 5000 timeout decides.
            var isReachable = networkService.ConnectionProfiles.Any();
            if (isReachable)
            {
                isReachable = await networkService.IsReachable("https://www.google.com", 5000);
            }
            if (isReachable)
            {
                var shouldShowNewPlanPurchaseView = false;
                Tuple<IDevice, bool, bool> item;
                // The purchase view is offered only when the current organization allows purchases
                // and the user holds the purchase permission; an empty permission array leaves it
                // off.
                if (NorsaFen.AllowPurchaseFromHcForCurrentOrg)
                {
                    ApplicationLogger._LogInfo(this, "Called GetUserPermissions from bulk configure.");
                    var permissions = await _userOrganizationUIService.GetUserPermissions();
                    if (permissions.Length > 0)
                    {
                        var allowPurchase = Array.Exists(permissions, (x) => x == "hl-dataplans.subscriptions.PURCHASE_MX");
                        shouldShowNewPlanPurchaseView = NorsaFen.AllowPurchaseFromHcForCurrentOrg && allowPurchase;
                    }
                }

                // Popup parameter: the device for this serial (null if not in DevicesList), a
                // fixed true, and the purchase flag.
                item = new Tuple<IDevice, bool, bool>(DevicesList?.FirstOrDefault(x => x?.SerialNumber == serialNumber)?.Device, true, shouldShowNewPlanPurchaseView);
                // WinUI, iOS and MacCatalyst use one popup route. Other platforms first publish a
                // message marking the popup as opened from bulk configuration, then open a
                // different route.
                if (DeviceInfo.Current.Platform == DevicePlatform.WinUI || DeviceInfo.Current.Platform == DevicePlatform.iOS || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                    await BaseViewModel.NavigationService.NavigateToAsync("ActivateDataPlanPopupWinUI", DisplayType.Popup, item);
                else
                {
                    GalraLio.AppMessenger.Publish(new DataPlanPopupOpenFromBulkConfig(true));
                    await BaseViewModel.NavigationService.NavigateToAsync("ActivateDataPlanPopup", DisplayType.Popup, item);
                }
            }
            else
            {
                await BaseViewModel.DialogService.ShowMessage(AppResources.InternetNotConnectedTitle, AppResources.InternetNeededToActivateDataPlan, string.Empty, AppResources.ButtonNameOk);
            }

            // Reached after the navigation call or the offline message returns.
            SetEnabledForSerial(serialNumber, true);
        }

        /// <summary>
        /// Resets the flow, returns to the root page, then empties the toggle, selection and device
        /// list so the next session starts fresh. Unlike CancelConfigureProcess, it neither aborts
        /// the service nor clears the three progress lists.
        /// </summary>
        private async Task OnClose()
        {
            this.ResetBulkConfigFlow?.Execute(null);
            await BaseViewModel.NavigationService.PopToRoot();
            IsUploadToggeled = false;
            this.SelectedLoggers = new List<BulkConfigureNGHLDataPlan>();
            this.DevicesList = new List<IDeviceInfo>();
        }

        private void ConfigurationStatusChanged(ConfigurationProgressStatus obj)
        {
            // Ignored without a connected device, and also when that device has no row in the
            // queue.
            if (GalraLio.Session.ConnectedDevice == null)
                return;
            var progressItem = QueuedLoggers.FirstOrDefault(x => x.SerialNumber == GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value);
            if (progressItem == null)
                return;
            // Only the row's status changes here. The row stays in the queued list, because only
            // status-changed events move rows.
            if (obj.SubStatus == STATUS_CODES.STATUS_DEVICE_DISCONNECTED)
            {
                progressItem.Status = ConfigureLoggerStatus.ConfigureFailedConnectionLost;
            }
            // Only reports without an error update and show the progress bar.
            if (((ConfigurationProgressStatus)obj).ProgressError == ConfigurationProgressStatus.PROGRESS_ERROR.NONE)
            {
                progressItem.ShouldShowProgress = true;
                progressItem.Progress = (int)((ConfigurationProgressStatus)obj).ProgressPercentage;
            }
        }

        /// <summary>
        /// Given to every work item as its completion callback. Returns true only when an upload
        /// was attempted, and false when the row is not queued, the NGHL gate blocks the upload, or
        /// the device does not qualify.
        /// </summary>
        private async Task<bool> HandleConfigurationCompleted(Device configuredDevice)
        {
            var configProgressItem = this.QueuedLoggers.FirstOrDefault(x => x.SerialNumber == configuredDevice.Properties.SerialNumber.Value);
            if (configProgressItem == null)
                return false;
            configProgressItem.ShouldShowProgress = false;
            // NGHL gate: with the toggle off the result is always false; with it on, a missing
            // data-plan row or a flagged configuration error also returns false.
            if (NorsaFen.IsNghlUser)
            {
                if (IsUploadToggeled)
                {
                    var log = this.SelectedLoggers?.FirstOrDefault(x => x.SerialNumber == configuredDevice.Properties.SerialNumber.Value);
                    if (log == null || log.IsConfigError == true)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            configProgressItem.ShouldShowProgress = false;
            // Uploads only for devices that are not a gateway, not an MBus logger and not an MX20
            // series model. In addition, either the global UploadData preference or the session's
            // connected device upload flag must be on; a missing flag counts as off. The flag is
            // read from the connected device, not from configuredDevice.
            if (!configuredDevice.IsGateway && !configuredDevice.IsMBusLogger() && !configuredDevice.Properties.ModelNumber.Value.IsMX20Series() 
                && (Preferences.UploadData || (GalraLio.Session.ConnectedDevice.Device.Properties.IsUploadDataEnabled?.Value ?? false)))
            {
                configProgressItem.Status = ConfigureLoggerStatus.Uploading;
                configProgressItem.StatusDisplayValue = AppResources.UploadingConfiguration;
                // If the upload returns null, the row keeps the Uploading status and the method
                // still returns true.
                var uploadStatus = await _deviceDetailsViewModel.ProcessUploadConfiguration(configuredDevice, true);
                if (uploadStatus != null)
                {
                    // For example, a successful upload sets ConfigureandUploadSuccess. The display
                    // text is replaced by ErrorMessage whether or not the upload succeeded.
                    configProgressItem.Status = uploadStatus.IsUploadSuccess ? ConfigureLoggerStatus.ConfigureandUploadSuccess : ConfigureLoggerStatus.UploadFailed;
                    configProgressItem.StatusDisplayValue = uploadStatus.ErrorMessage;
                    configProgressItem.ShouldShowProgress = false;
                }
                return true;
            }

            return false;
        }

        private void HandleCancelCommand(object obj)
        {
            // Command takes a synchronous delegate, so the confirmation flow starts without being
            // awaited.
            CommandUtility.SafeFireAndForget(ConfirmToCancelBulkConfigureProcess());
        }

        private async Task ConfirmToCancelBulkConfigureProcess()
        {
            // Asks for confirmation only while the run is still going; once complete, cancelling
            // just resets.
            if (!this.IsBulkConfigureComplete)
            {
                await BaseViewModel.DialogService.ShowMessage(AppResources.TitleConfirm,
                AppResources.BulkConfigureCancelTitle,
                "", AppResources.ButtonNameYes,
                AppResources.ButtonNameNo, async (result) =>
                {
                    if (result)
                    {
                        await this.CancelConfigureProcess();
                    }
                }, TextAlignment.Center);
            }
            else
            {
                await this.CancelConfigureProcess();
            }
        }

        /// <summary>
        /// The order matters: it marks the run aborted and stops the service before resetting the
        /// flow. Navigation is posted to the main thread, so it may run after the collections below
        /// are replaced. The ShouldShow flags are not re-raised here because UpdateValues is not
        /// called.
        /// </summary>
        internal async Task CancelConfigureProcess()
        {
            this._isBulkConfigureAborted = true;
            this._bulkConfigureService.Abort();
            this.ResetBulkConfigFlow?.Execute(null);
            MainThread.BeginInvokeOnMainThread(() => BaseViewModel.NavigationService.PopToRoot());
            QueuedLoggers = new ObservableCollection<ConfigureLoggerProgressModel>();
            SuccessfulLoggers = new ObservableCollection<ConfigureLoggerProgressModel>();
            FailedLoggers = new ObservableCollection<ConfigureLoggerProgressModel>();
            IsBulkConfigureComplete = false;
            IsUploadToggeled = false;
        }

        /// <summary>
        /// Retries only when the service is idle and its queue is empty, so retried items cannot
        /// mix with a running batch.
        /// </summary>
        private async void HandleRetryCommand(object obj)
        {
            if (this._bulkConfigureService != null &&
                !this._bulkConfigureService.IsBulkConfigurationInProgress &&
                this._bulkConfigureService.Count == 0)
            {
                if (this.FailedLoggers?.Count > 0)
                {
                    this.QueuedLoggers = new ObservableCollection<ConfigureLoggerProgressModel>();
                    // Iterates over a copy, because removing from FailedLoggers while enumerating
                    // it directly would throw InvalidOperationException.
                    List<ConfigureLoggerProgressModel> tempFailedLoggers = new List<ConfigureLoggerProgressModel>();
                    tempFailedLoggers.AddRange(FailedLoggers);
                    foreach (ConfigureLoggerProgressModel failedConfig in tempFailedLoggers)
                    {
                        // NGHL rows still flagged with a configuration error stay in the failed
                        // list. For example, with three failed rows of which one is flagged, two
                        // are re-queued.
                        if (NorsaFen.IsNghlUser)
                        {
                            if (this.SelectedLoggers?.FirstOrDefault(x => x.SerialNumber == failedConfig.SerialNumber)?.IsConfigError == true)
                            {
                                continue;
                            }
                        }
                        // The same work item object goes back into the service, and the row keeps
                        // its Id, so later status events remove it from the queue by Id as before.
                        this._bulkConfigureService.Add(failedConfig.WorkItem);
                        FailedLoggers?.Remove(failedConfig);
                        QueuedLoggers.Add(failedConfig);
                    }
                    // When nothing was re-queued, the error is shown, and the following
                    // StartBulkConfigureProcess only refreshes the texts because the service Count
                    // is still 0.
                    if (this.QueuedLoggers?.Count <= 0)
                    {
                        await BaseViewModel.DialogService.ShowMessage(AppResources.TitleError,
                                    AppResources.RetryValidationMessage,
                                    "", AppResources.ButtonOK);
                    }
                    this.StartBulkConfigureProcess();
                    BaseViewModel.RecordMixpanelEvent("HC_Retry_Bulk_Configure", "Devices");

                }
            }
        }

        /// <summary>
        /// The sender is the work item. Rows are matched by Name, so with two devices of the same
        /// name both map to the first matching row.
        /// </summary>
        private void BulkConfigureQueueStatusChangedHandler(object sender, WorkItemStatus status)
        {
            IWorkItem workItem = (IWorkItem)sender;

            ApplicationLogger._LogInfo(this, $"BulkConfigureLoggersViewModel : BulkConfigureQueueStatusChangedHandler() => Serial number: {workItem?.Name} status: {status}");

            ApplicationLogger._LogInfo(this, $"BulkConfigureLoggersViewModel : BulkConfigureQueueStatusChangedHandler() => QUEUE count: {this.QueuedLoggers?.Count} SUCCESSFUL count: {this.SuccessfulLoggers?.Count} FAILED count: {this.FailedLoggers?.Count}");

            var progressItem = this.QueuedLoggers.FirstOrDefault(x => x.Name == workItem.Name);
            if (progressItem == null)
                return;
            // Computed before the main-thread post. For example, with 5 devices and 3 still
            // queued, the title shows 3 of 5.
            Title = string.Format(AppResources.BulkDownloadProgrssTitle,
                (DevicesList.Count - QueuedLoggers.Count + 1).ToString(),
                DevicesList.Count.ToString());

            // Collection changes are posted to the UI thread, and this handler returns before they
            // run.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                lock (this._lockForUpdatingQueuedIndex)
                {
                    switch (status)
                    {
                        case WorkItemStatus.WaitingToRun:
                            progressItem.Status = ConfigureLoggerStatus.Waiting;
                            break;
                        case WorkItemStatus.Connecting:
                            progressItem.Status = ConfigureLoggerStatus.Connecting;
                            break;
                        case WorkItemStatus.Retrying:
                            progressItem.Status = ConfigureLoggerStatus.Retrying;
                            break;
                        // RanToCompletion moves the row to successful.
                        // ConfigureandUploadProcessComplete further down moves it without touching
                        // Status, so the status written by the upload step stays visible.
                        case WorkItemStatus.RanToCompletion:
                            progressItem.Status = ConfigureLoggerStatus.ConfiguredSuccessfully;
                            this.AddItemToSuccessfullConfigure(progressItem);
                            break;
                        // A cancelled row leaves the queue but is added to neither result list.
                        case WorkItemStatus.Canceled:
                            progressItem.Status = ConfigureLoggerStatus.Canceled;
                            this.QueuedLoggers.Remove(progressItem);
                            break;
                        case WorkItemStatus.Failed:
                        case WorkItemStatus.Faulted:
                            progressItem.Status = ConfigureLoggerStatus.Faulted;
                            // The error text comes from the shared DeviceDetailsViewModel, which
                            // holds the message of its most recent configure call.
                            if (_deviceDetailsViewModel != null && !string.IsNullOrWhiteSpace(_deviceDetailsViewModel.ConfigurationErrorMessage))
                            {
                                progressItem.StatusDisplayValue = _deviceDetailsViewModel.ConfigurationErrorMessage;
                            }
                            this.AddItemToFailedLoggers(progressItem);
                            break;
                        case WorkItemStatus.ConnectionFailed:
                            progressItem.Status = ConfigureLoggerStatus.ConnectionFailed;
                            this.AddItemToFailedLoggers(progressItem);
                            break;
                        // These statuses only change the label; the row stays queued.
                        case WorkItemStatus.EmptyConfigurationFailed:
                            progressItem.Status = ConfigureLoggerStatus.Configuring;
                            break;
                        case WorkItemStatus.Downloaded:
                            progressItem.Status = ConfigureLoggerStatus.Preparing;
                            break;
                        case WorkItemStatus.AuthenticationFailed:
                            progressItem.Status = ConfigureLoggerStatus.AuthenticationFailed;
                            this.AddItemToFailedLoggers(progressItem);
                            break;
                        case WorkItemStatus.EmptyLogger:
                            progressItem.Status = ConfigureLoggerStatus.EmptyLogger;
                            this.AddItemToFailedLoggers(progressItem);
                            break;
                        case WorkItemStatus.CalibrationNotFound:
                            progressItem.Status = ConfigureLoggerStatus.CalibrationNotFound;
                            this.AddItemToFailedLoggers(progressItem);
                            break;
                        case WorkItemStatus.DeviceNotSupported:
                            progressItem.Status = ConfigureLoggerStatus.DeviceNotSupported;
                            this.AddItemToFailedLoggers(progressItem);
                            break;
                        case WorkItemStatus.ConfigureandUploadProcessComplete:
                            this.AddItemToSuccessfullConfigure(progressItem);
                            break;
                    }
                }
                UpdateValues();
            });
        }

        /// <summary>
        /// Removes the row from the queue by Id and drops an earlier failed entry for the same
        /// device before appending, so a retried device appears once. The existence check compares
        /// serial numbers but the removal matches by Name, so nothing is removed if the names
        /// differ.
        /// </summary>
        private void AddItemToFailedLoggers(ConfigureLoggerProgressModel progressItem)
        {
            try
            {
                if (progressItem == null)
                    return;
                var itemInQueued = this.QueuedLoggers?.FirstOrDefault(x => x.Id == progressItem.Id);
                if (itemInQueued != null)
                {
                    this.QueuedLoggers.Remove(itemInQueued);
                }
                if (this.FailedLoggers != null && this.FailedLoggers.Any(x => x?.SerialNumber == progressItem?.SerialNumber))
                {
                    var failedItem = this.FailedLoggers.FirstOrDefault(x => x.Name == progressItem?.Name);
                    if (failedItem != null)
                    {
                        this.FailedLoggers.Remove(failedItem);
                    }
                }
                // Recreated through the setter, so the UI is notified of the new list.
                if (this.FailedLoggers == null)
                {
                    this.FailedLoggers = new ObservableCollection<ConfigureLoggerProgressModel>();
                }

                this.FailedLoggers.Add(progressItem);
            }
            catch (Exception ex)
            {
                // Exceptions are written to the console and swallowed, which can leave a row
                // removed from the queue but not added to the failed list.
                Console.WriteLine("Exception in bulk download " + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the failed path, there is no duplicate check, so a device reported successful
        /// twice appears twice.
        /// </summary>
        private void AddItemToSuccessfullConfigure(ConfigureLoggerProgressModel progressItem)
        {
            try
            {
                if (progressItem == null)
                {
                    return;
                }
                var itemInQueued = this.QueuedLoggers.FirstOrDefault(x => x.Id == progressItem?.Id);
                if (itemInQueued != null)
                {
                    this.QueuedLoggers.Remove(itemInQueued);
                }
                this.SuccessfulLoggers.Add(progressItem);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in bulk download " + ex.Message);
            }
        }

        /// <summary>
        /// Handles the service's end-of-queue event. Completion is set before UpdateValues so the
        /// running title is skipped, and the summary title is set last so it wins.
        /// </summary>
        private void BulkConfigureQueueExecutionHandler(object sender, BulkOperationQueueStatus bulkOperationQueue)
        {
            ApplicationLogger._LogInfo(this, $"BulkConfigureLoggersViewModel : Queue execution completed with status: {bulkOperationQueue}");
            this.IsBulkConfigureComplete = true;
            UpdateValues();
            Title = AppResources.BulkConfigureSummaryTitle;
        }

        /// <summary>
        /// Builds one data-plan row per non-null device, awaiting one device at a time. Devices
        /// without a plan in the current organization get a warning row; the others get a trial
        /// configuration through PrepareNGHLConfigWarnings.
        /// </summary>
        public async Task PrepareNGHlBulkConfigurData(List<IDeviceInfo> devicesList)
        {
            if (devicesList == null)
            {
                return;
            }
            SelectedLoggers = new List<BulkConfigureNGHLDataPlan>();
            // Copied, so later changes to the caller's list do not affect this session.
            this.DevicesList = new List<IDeviceInfo>(devicesList);
            foreach (var deviceInfo in this.DevicesList)
            {
                if (deviceInfo != null)
                {
                    var item = new BulkConfigureNGHLDataPlan();
                    DataPlanDetailModel plan = null;
                    item.DeviceName = deviceInfo.DeviceName;
                    item.SerialNumber = deviceInfo.SerialNumber;
                    var userOrganizationsService = LightInject.ServiceFactoryExtensions.GetInstance<IUserOrganizationsService>(Bootstrapper.Container);
                    // The organization ID comes from the user's organization whose name equals the
                    // stored current organization name. If none matches, .Value on the null ID
                    // throws InvalidOperationException and the remaining devices are not
                    // processed.
                    plan = await userOrganizationsService.GetDeviceDataPlan(deviceInfo.SerialNumber, (GalraLio.Session.CurrentNghlUser?.Organizations?.FirstOrDefault(x => string.Equals(x.Name, SecureStorageUtility.NghlCurrentOrg))?.ID).Value);
                    if (plan == null)
                    {
                        plan = await userOrganizationsService.GetDeviceDataPlan(deviceInfo.SerialNumber);
                        item.IsDataPlanExist = false;
                        // IsDataPlanExist is false here, so this works out to plan != null. A
                        // device with a plan outside the current organization is flagged; a device
                        // with no plan at all is not flagged, but still gets the warning text.
                        item.IsConfigError = !item.IsDataPlanExist && plan != null;
                        item.ConfigError = AppResources.LoggerAssociationWarning;
                        SelectedLoggers.Add(item);
                        continue;
                    }
                    item.DataPlan = plan;
                    SelectedLoggers.Add(item);
                    await this.PrepareNGHLConfigWarnings(plan, deviceInfo.SerialNumber);
                }
            }
        }


        /// <summary>
        /// Queue builder for the non-NGHL path. Items are added only when the service is empty and
        /// devices were given. Both outcomes report valid; only the reason text differs, empty when
        /// items were added. Unlike PrepareNGHlBulkConfigurData, the list is kept by reference, not
        /// copied.
        /// </summary>
        public (bool IsBulkConfigureValid, string BulkConfigureFailedReason) BuildConfigureQueue(List<IDeviceInfo> devicesList)
        {
            _isBulkConfigureAborted = false;
            this.DevicesList = devicesList;
            List<IWorkItem> workItems = new();

            if (this._bulkConfigureService?.Count == 0 && this.DevicesList.Count > 0)
            {
                foreach (IDeviceInfo info in this.DevicesList)
                {
                    var device = info.Device as Device;
                    // Each work item gets its own CancellationTokenSource. The logger password is
                    // read from secure storage by serial number.
                    var cts = new CancellationTokenSource();
                    var password = SecureStorageUtility.LoggerPassword[(device.Properties.SerialNumber.Value)];
                    var bulkConfigureItem = new DownloadAndConfigureWorkItem(device.Properties.SerialNumber.Value, password, cts, false,
                        ConfigureWithDefaultProfile, HandleConfigurationCompleted)
                    {
                        Name = info.DeviceName,
                        SerialNumber = info.SerialNumber
                    };
                    workItems.Add(bulkConfigureItem);
                }

                // All items are built first and then handed to the service.
                workItems.ForEach(w => this._bulkConfigureService.Add(w)); //Update the service with the current work items

                return (true, "");
            }

            return (true, "No Loggers Selected");
        }

        /// <summary>
        /// Loggers flagged with a configuration error go straight to the failed list as
        /// NghlConfigErrorCase rows without a work item; the rest become work items. The progress
        /// popup opens whenever the guard passes, even if every logger was flagged.
        /// </summary>
        private async Task BuildQueueForNGHLCase()
        {
            _isBulkConfigureAborted = false;
            List<IWorkItem> workItems = new();

            if (this._bulkConfigureService?.Count == 0 && this.SelectedLoggers.Count > 0)
            {
                BaseViewModel.RecordMixpanelEvent("HC_Bulk_Configure", "Devices");
                foreach (var deviceInfo in this.SelectedLoggers)
                {
                    // Looked up by serial number and used only for loggers that are not flagged.
                    var device = DevicesList.FirstOrDefault(x => x.SerialNumber == deviceInfo.SerialNumber)?.Device as Device;
                    if (deviceInfo.IsConfigError == true)
                    {
                        var configProgressItem = new ConfigureLoggerProgressModel
                        {
                            Name = deviceInfo.DeviceName,
                            SerialNumber = deviceInfo.SerialNumber,
                            Status = ConfigureLoggerStatus.NghlConfigErrorCase,
                            ShouldShowProgress = false,
                            StatusDisplayValue = deviceInfo.ConfigError
                        };

                        this.AddItemToFailedLoggers(configProgressItem);
                        UpdateValues();
                        continue;
                    }

                    var cts = new CancellationTokenSource();
                    var password = SecureStorageUtility.LoggerPassword[(device.Properties.SerialNumber.Value)];
                    var bulkConfigureItem = new DownloadAndConfigureWorkItem(device.Properties.SerialNumber.Value, password, cts, false,
                        ConfigureWithDefaultProfile, HandleConfigurationCompleted)
                    {
                        Name = deviceInfo.DeviceName,
                        SerialNumber = deviceInfo.SerialNumber
                    };
                    workItems.Add(bulkConfigureItem);
                }

                if (workItems != null && workItems.Count > 0)
                {
                    workItems.ForEach(w => this._bulkConfigureService.Add(w)); //Update the service with the current work items
                }

                // Returns to the root page before opening the progress popup, so the popup does
                // not stack on the previous page.
                await BaseViewModel.NavigationService.PopToRoot();
                await BaseViewModel.NavigationService.NavigateToAsync("BulkConfigurLoggersPopup", DisplayType.Popup);
            }

            return;
        }

        private void StartBulkConfigureProcess()
        {
            // Starts only an idle, non-empty service, so repeated calls from OnAppearing or retry
            // do not restart a running batch.
            if (this._bulkConfigureService != null &&
                            !this._bulkConfigureService.IsBulkConfigurationInProgress &&
                            this._bulkConfigureService.Count > 0)
            {
                this.IsBulkConfigureComplete = false;
                //Update the queued collection with the most recent items from the service.
                ObservableCollection<ConfigureLoggerProgressModel> workItems = new();
                foreach (IWorkItem workItem in this._bulkConfigureService.GetAllWorkItems())
                {
                    if (workItem != null)
                    {
                        // Each row takes its Id from the work item. The add-to-list helpers later
                        // use this Id to remove the row from the queue.
                        workItems.Add(new ConfigureLoggerProgressModel
                        {
                            Id = workItem.Id.ToString(),
                            Name = workItem.Name,
                            SerialNumber = workItem.SerialNumber,
                            Progress = 0,
                            Status = ConfigureLoggerStatus.Waiting,
                            WorkItem = workItem
                        });
                    }
                }
                // Assigned before execution starts, so the first status events find their rows by
                // name.
                this.QueuedLoggers = workItems;
                this._bulkConfigureService.StartExecution();
            }
            UpdateValues();
        }

        /// <summary>
        /// Recomputes the title, the three count texts and the visibility flags from the current
        /// collections.
        /// </summary>
        private void UpdateValues()
        {
            //As long as we're in progress then get the updated status bar title.
            if (!this.IsBulkConfigureComplete)
            {
                // For example, with 4 devices and 3 still queued, the title shows 2 of 4. A null
                // DevicesList or queue yields null counts in the text.
                Title = string.Format(AppResources.BulkConfigureRunningStatusMessage,
                    (DevicesList?.Count - QueuedLoggers?.Count + 1),
                    DevicesList?.Count);
            }

            //When every device has failed, we're finished, so display the summary.
            if (DevicesList?.Count == FailedLoggers?.Count)
            {
                Title = AppResources.BulkConfigureSummaryTitle;
            }

            QueueCountText = string.Format(AppResources.BulkDownloadQueuedTitle, QueuedLoggers?.Count);
            SuccessfulCountText = string.Format(AppResources.BulkDownloadSuccessfulTitle, SuccessfulLoggers?.Count);
            FailedCountText = string.Format(AppResources.BulkDownloadFailedTitle, FailedLoggers?.Count);

            // Raised by hand because the flags are computed from collections whose changes do not
            // raise these property names.
            OnPropertyChanged(nameof(ShouldShowQueuedLoggersList));
            OnPropertyChanged(nameof(ShouldShowSuccessfulLoggersList));
            OnPropertyChanged(nameof(ShouldShowFailedLoggersList));
            return;
        }

        /// <summary>
        /// Work items receive this as a delegate, and PrepareNGHLConfigWarnings calls it directly
        /// with true. Each call resolves a fresh DeviceDetailsViewModel into the shared field. For
        /// NGHL users, outside the prepare step, it also applies the selected plan to the
        /// configured device.
        /// </summary>
        private async Task<Device> ConfigureWithDefaultProfile(IDevice device, bool _isNGHLPrepare)
        {
            _deviceDetailsViewModel = LightInject.ServiceFactoryExtensions.GetInstance<DeviceDetailsViewModel>(Bootstrapper.Container);
            var configuredDevice = await _deviceDetailsViewModel.ConfigureLoggerWithDefaultProfileAsync(true, device, _isNGHLPrepare).ConfigureAwait(true);
            if (configuredDevice != null && NorsaFen.IsNghlUser && !_isNGHLPrepare)
            {
                // First throws InvalidOperationException when the device has no data-plan row, for
                // example when the queue came from BuildConfigureQueue.
                var plan = this.SelectedLoggers.First(x => x.SerialNumber == device.Properties.SerialNumber.Value);
                if (plan.IsDataPlanActivatedinBulkConfig)
                {
                    // True when the plan's end date is later than now. A plan ending in the future
                    // turns upload on; one that already ended turns it off.
                    bool isExpired = plan.DataPlan.PlanEndDate.UnixTimeStampToDateTimeOffset() > DateTimeOffset.UtcNow;
                    configuredDevice.Properties.IsUploadDataEnabled.Value = isExpired;
                }

                // The user and organization IDs are written only when a plan is attached to the
                // row.
                if (plan.DataPlan != null)
                {
                    configuredDevice.Properties.HlUserID.Value = SecureStorageUtility.NghlUuid;
                    configuredDevice.Properties.HlOrganizationID.Value = SecureStorageUtility.NghlCurrentOrgUuid;
                }
            }

            // A null result from the configure call stays null after the cast.
            return (Device)configuredDevice;
        }
    }
}
