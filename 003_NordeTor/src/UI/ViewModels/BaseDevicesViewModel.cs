/*
 * Keeps the state of a device list screen: a master list of discovered devices (Devices), a
 * filtered and sorted view of it bound to the UI (FilteredDevices), and the flags that decide
 * which permission, Bluetooth, location or no-device message is shown. Discovery batches enter
 * through GenerateDeviceInfoView, which merges them into Devices while holding a static semaphore,
 * posts additions and removals of FilteredDevices to the main thread, and then queues
 * PerformOrderBy, which takes the same semaphore before it filters and sorts.
 * ManageLocationPermissionsStatus checks the platform, Bluetooth scan permission, Bluetooth state,
 * location permission and location service in turn; it starts discovery when every check passes
 * and stops it when location permission is missing. Derived classes supply the device view models,
 * the filter and sort lists and the virtual hooks that these flows call.
 */
using Microsoft.Maui.ApplicationModel;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Models;
using NordeTor.UI.Converters;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Devices;
using LorraVex;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Devices.States;
using LorraVex.Utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels
{
    /// <summary>
    /// Abstract base for device list screens. Derived classes must implement GetOrderByFilterList
    /// and must override GetDeviceInfo before feeding GenerateDeviceInfoView, because the base
    /// version returns null.
    /// </summary>
    public abstract class BaseDevicesViewModel : BaseViewModel
    {
        # region Fields

        protected readonly IFilterService _filterService;
        /// <summary>
        /// Not assigned in this class. A derived class must set it before StartDiscovery,
        /// StopDiscovery or the command handlers run, because those call it directly.
        /// </summary>
        protected IDeviceService _deviceService;
        /// <summary>
        /// Not assigned in this class either. ManageLocationPermissionsStatus and the permission
        /// request methods call it on every platform except the early-returning ones (UWP or Mac),
        /// so it has to be set first.
        /// </summary>
        protected IPermissionService _permissionService;
        protected IPlatformService _platformService;
        /// <summary>
        /// Resolved from the NorsaFen.Current container in the constructor rather than injected.
        /// CurrentPlatform picks the UWP and Mac branches throughout.
        /// </summary>
        protected LorraVex.Platform.IPlatformInfo _platformInfo;
        protected readonly IKnownDevicesService _knownDeviceService;
        protected readonly IOrderByService _orderByService;
        protected readonly IFilterByService _filterByService;
        private readonly IKeyboardService _keyboardService;
        /// <summary>
        /// Master list of every discovered device that is not GONE, before any filter or search is
        /// applied. GenerateDeviceInfoView adds to it and removes from it; ResetDevices replaces
        /// it.
        /// </summary>
        private ObservableCollection<IDeviceInfo> _devices;
        private string _selectedFiltersInText;
        private List<SelectableData<OrderByMenuItem>> _orderbyItems;
        /// <summary>
        /// Filtered and sorted subset of Devices that the UI binds to. Entries are added or removed
        /// in place by GenerateDeviceInfoView, and the whole instance is replaced by PerformOrderBy
        /// (when given a new list) and by ResetDevices.
        /// </summary>
        private ObservableCollection<IDeviceInfo> _filteredDevices;
        private string _searchText = "";
        private string _placeHolderText = "";
        private string _selectedOrderbyText;
        private ObservableCollection<SelectableData<Filter>> _filters;
        private string _loadingMessage;
        private bool _isFilterApplied;
        private bool _isSortApplied;
        private bool _isBusy;
        /// <summary>
        /// Holds the latest sort task started by PerformOrderBy. It is assigned there and nowhere
        /// else in this class.
        /// </summary>
        private Task _orderByTask;
        private bool _isBulkOperationInProcess;
        private bool _isCongfigureEnabled;
        private bool _isConnectingToDevice;
        private bool isScanning;
        private string _grantLocationPermissionsMessage;
        private string _rationaleLocationPermissionsMessage;
        private bool _showLocationPermissionRationale;
        private bool _isLocationDisbled;
        private bool _isBluetoothDisbled;
        private bool _shouldShowLocationDisbledMessage;
        private bool _shouldShowBluetoothDisabledMessage;
        private bool _shouldShowBluetoothEnabledMessageUmpUsb;
        private bool _shouldShowGrantPermissionMessage;
        private bool _shouldShowGrantBluetoothScanPermissionMessage;
        private bool _showBluetoothScanPermissionRationale;
        private string _grantBluetoothPermissionsMessage;
        private string _rationaleBluetoothPermissionsMessage;
        private bool _showNoDeviceFoundMessage;
        private string _noDevicesFoundMessage;
        private bool _shouldShowDevicesList;
        /// <summary>
        /// Starts as true. GrantPermission and ManageLocationPermissionsStatus overwrite it with
        /// the real location permission result.
        /// </summary>
        private bool isPermissionGiven = true;
        /// <summary>
        /// Starts as true. ManageLocationPermissionsStatus and GrantBluetoothScanPermission
        /// overwrite it with the scan permission result.
        /// </summary>
        private bool _isBluetoothScanPermissionGiven = true;
        private bool _devicesFound;
        /// <summary>
        /// Starts visible. ApplyFilterCommand hides it only when the selected filter text is
        /// exactly the Gateways label.
        /// </summary>
        private bool isBulkDownloadVisible = true;
        /// <summary>
        /// Guards the replacement of Devices and FilteredDevices in ResetDevices, the merge of a
        /// batch in GenerateDeviceInfoView, and the start of a reorder in PerformOrderBy.
        /// </summary>
        protected object lockFilteredList = new object();
        /// <summary>
        /// Static with a count of 1, so it is shared by every instance of every derived view model.
        /// A batch merge and a sort never run at the same time, even across screens. SemaphoreSlim
        /// is not reentrant, so code that already holds it must not wait on it again.
        /// </summary>
        private static SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);
        #endregion Fields

        #region Properties

        /// <summary>
        /// Set from the "All" entry: true only when that entry exists and is unselected. If no
        /// "All" entry exists, the null-propagated comparison null == false yields false.
        /// </summary>
        public bool IsFilterApplied
        {
            get => _isFilterApplied;
            set => SetProperty(ref _isFilterApplied, value);
        }

        /// <summary>
        /// Same pattern as IsFilterApplied, using the discovery-time sort option as the default:
        /// true only when that option exists and is unselected.
        /// </summary>
        public bool IsSortApplied
        {
            get => _isSortApplied;
            set => SetProperty(ref _isSortApplied, value);
        }

        /// <summary>
        /// While true, FilterBulkOperationDevices ignores the list it is given and shows all of
        /// Devices except gateways, shuttles and USB loggers.
        /// </summary>
        public bool IsBulkOperationInProcess
        {
            get => _isBulkOperationInProcess;
            set => SetProperty(ref _isBulkOperationInProcess, value);
        }

        /// <summary>
        /// Only consulted while IsBulkOperationInProcess is true. It further narrows the list to
        /// devices whose IsBulkConfigSupported returns true.
        /// </summary>
        public bool IsCongfigureEnabled
        {
            get => _isCongfigureEnabled;
            set => SetProperty(ref _isCongfigureEnabled, value);
        }

        public ObservableCollection<IDeviceInfo> Devices
        {
            get => _devices;
            set
            {
                SetProperty(ref _devices, value);
            }
        }

        public List<SelectableData<OrderByMenuItem>> OrderbyItems
        {
            get => _orderbyItems; set => SetProperty(ref _orderbyItems, value);
        }

        /// <summary>
        /// Comma-joined display names of the selected filters, built by GetSelectedFiltersText.
        /// ApplyFilterCommand compares it against single labels to choose LoadingMessage and
        /// IsBulkDownloadVisible.
        /// </summary>
        public string SelectedFiltersInText { get => _selectedFiltersInText; set => SetProperty(ref _selectedFiltersInText, value); }

        /// <summary>
        /// Setting the text does not refilter the list. SearchTextChanged has to be called
        /// afterwards, and it reads this property rather than its own argument.
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set
            {
                SetProperty(ref _searchText, value);
            }
        }

        public string PlaceHolderText { get => _placeHolderText; set => SetProperty(ref _placeHolderText, value); }

        public ObservableCollection<IDeviceInfo> FilteredDevices { get => _filteredDevices; set => SetProperty(ref _filteredDevices, value); }

        public string SelectedOrderbyText { get => _selectedOrderbyText; set => SetProperty(ref _selectedOrderbyText, value); }

        public ObservableCollection<SelectableData<Filter>> Filters { get => _filters; set => SetProperty(ref _filters, value); }

        public string LoadingMessage { get => _loadingMessage; set => SetProperty(ref _loadingMessage, value); }

        public bool IsConnectingToDevice { get => _isConnectingToDevice; set => SetProperty(ref _isConnectingToDevice, value); }
        public bool IsScanning { get => isScanning; set => SetProperty(ref isScanning, value); }

        public string GrantLocationPermissionsMessage { get => _grantLocationPermissionsMessage; set => SetProperty(ref _grantLocationPermissionsMessage, value); }

        public string RationaleLocationPermissionsMessage { get => _rationaleLocationPermissionsMessage; set => SetProperty(ref _rationaleLocationPermissionsMessage, value); }

        public bool IsPermissionGiven { get => isPermissionGiven; set => SetProperty(ref isPermissionGiven, value); }

        public bool ShowLocationPermissionRationale { get => _showLocationPermissionRationale; set => SetProperty(ref _showLocationPermissionRationale, value); }

        public bool IsLocationDisbled { get => _isLocationDisbled; set => SetProperty(ref _isLocationDisbled, value); }

        public bool ShouldShowLocationDisbledMessage { get => _shouldShowLocationDisbledMessage; set => SetProperty(ref _shouldShowLocationDisbledMessage, value); }

        public bool IsBluetoothDisabled { get => _isBluetoothDisbled; set => SetProperty(ref _isBluetoothDisbled, value); }

        public bool ShouldShowBluetoothDisbledMessage { get => _shouldShowBluetoothDisabledMessage; set => SetProperty(ref _shouldShowBluetoothDisabledMessage, value); }

        public bool ShouldShowBluetoothEnabledMessageUmpUsb { get => _shouldShowBluetoothEnabledMessageUmpUsb; set => SetProperty(ref _shouldShowBluetoothEnabledMessageUmpUsb, value); }

        public bool ShouldShowGrantPermissionMessage { get => _shouldShowGrantPermissionMessage; set => SetProperty(ref _shouldShowGrantPermissionMessage, value); }

        public bool IsBluetoothScanPermissionGiven { get => _isBluetoothScanPermissionGiven; set => SetProperty(ref _isBluetoothScanPermissionGiven, value); }

        public bool ShouldShowGrantBluetoothScanPermissionMessage { get => _shouldShowGrantBluetoothScanPermissionMessage; set => SetProperty(ref _shouldShowGrantBluetoothScanPermissionMessage, value); }

        public bool ShowBluetoothScanPermissionRationale { get => _showBluetoothScanPermissionRationale; set => SetProperty(ref _showBluetoothScanPermissionRationale, value); }

        public string GrantBluetoothPermissionsMessage { get => _grantBluetoothPermissionsMessage; set => SetProperty(ref _grantBluetoothPermissionsMessage, value); }

        public string RationaleBluetoothPermissionsMessage { get => _rationaleBluetoothPermissionsMessage; set => SetProperty(ref _rationaleBluetoothPermissionsMessage, value); }

        public bool IsBulkDownloadVisible
        {
            get => isBulkDownloadVisible; set
            {
                SetProperty(ref isBulkDownloadVisible, value);
            }
        }

        public bool ShowNoDeviceFoundMessage { get => _showNoDeviceFoundMessage; set => SetProperty(ref _showNoDeviceFoundMessage, value); }

        public string NoDevicesFoundMessage { get => _noDevicesFoundMessage; set => SetProperty(ref _noDevicesFoundMessage, value); }

        public bool ShouldShowDevicesList { get => _shouldShowDevicesList; set => SetProperty(ref _shouldShowDevicesList, value); }

        /// <summary>
        /// The first selected sort entry, or null when none is selected. PerformOrderBy and
        /// OnOrderBySelected read its Data without a null check.
        /// </summary>
        public SelectableData<OrderByMenuItem> SelectedOrderByItem => OrderbyItems.FirstOrDefault(o => o.IsSelected);

        /// <summary>
        /// Set by OnFilterTapped and OrderByTapped so that a second tap does not open another
        /// popup. Cleared at the end of ApplyFilterCommand and OrderByCommand.
        /// </summary>
        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }

        public bool DevicesFound { get => _devicesFound; set => SetProperty(ref _devicesFound, value); }
        #endregion Properties

        #region Commands
        public ICommand ApplyFilterCommand { get; private set; }
        public ICommand OrderByCommand
        {
            get; private set;
        }

        public ICommand OnFilterTappedCommand { get; private set; }

        public ICommand OrderByTappedCommand { get; private set; }

        /// <summary>
        /// These command properties have public setters, unlike the filter and sort commands above,
        /// so a derived class or view can replace the handlers wired in the constructor.
        /// </summary>
        public ICommand GrantPermissionCommand { get; set; }

        public ICommand OpenLocationSettingsCommand { get; set; }

        public ICommand OpenLocationPermissionsSettingsCommand { get; set; }

        public ICommand EnableBluetoothCommand { get; set; }

        public ICommand GrantBluetoothScanPermissionCommand { get; set; }

        public ICommand OpenBluetoothScanPermissionsSettingsCommand { get; set; }
        #endregion Commands


        /// <summary>
        /// Supplies the sort options with their current display strings. SetOrderByAndFilterText
        /// matches them to OrderbyItems by PropertyName.
        /// </summary>
        protected abstract List<SelectableData<OrderByMenuItem>> GetOrderByFilterList();

        /// <summary>
        /// Wires services, collections, commands and messages. InitializeFilters is started without
        /// waiting, so Filters may still be empty when the constructor returns.
        /// </summary>
        protected BaseDevicesViewModel(IFilterService filterService,
            IKeyboardService keyboardService,
            IKnownDevicesService knownDevicesService,
            IOrderByService orderByService,
            IFilterByService filterByService,
            IPlatformService platformService)
        {
            _filterService = filterService;
            _keyboardService = keyboardService;
            _knownDeviceService = knownDevicesService;
            _orderByService = orderByService;
            _filterByService = filterByService;
            _platformService = platformService;
            // Resolved here before any command is created, because ApplyFilterCommand and the
            // final loading-message choice both read CurrentPlatform.
            _platformInfo = NorsaFen.Current.GetInstance<LorraVex.Platform.IPlatformInfo>();

            Devices = new ObservableCollection<IDeviceInfo>();
            FilteredDevices = new ObservableCollection<IDeviceInfo>();
            // Registers this FilteredDevices instance with MAUI collection synchronization, so
            // bindings call ObservableCollectionCallback around their access to it. The
            // registration belongs to the instance, so a list assigned later by PerformOrderBy or
            // ResetDevices is not covered by this call.
            Microsoft.Maui.Controls.BindingBase.EnableCollectionSynchronization(FilteredDevices, null, ObservableCollectionCallback);
            Filters = new ObservableCollection<SelectableData<Filter>>();
            // A virtual call from the base constructor: a derived override runs before the derived
            // constructor body has set its own fields. The returned task is not awaited.
            CommandUtility.SafeFireAndForget(InitializeFilters());
            // SelectedFiltersInText has not been assigned yet, so the hook receives null here.
            FilterUpdated(SelectedFiltersInText);
            GrantPermissionCommand = new Command(GrantPermission);
            OpenLocationSettingsCommand = new Command(OpenLocationSettings);
            OpenLocationPermissionsSettingsCommand = new Command(OpenApplicationSettingPage);
            // Turns Bluetooth on, then reruns the full status check. That check starts discovery
            // only if permissions, Bluetooth and location now pass, or unconditionally on UWP.
            EnableBluetoothCommand = new Command(async (args) =>
             {
                 _platformService.EnableBluetooth();
                 await ManageLocationPermissionsStatus();
             });
            GrantBluetoothScanPermissionCommand = new AsyncCommand(GrantBluetoothScanPermission);
            OpenBluetoothScanPermissionsSettingsCommand = new Command(OpenApplicationSettingPage);
            // The application name from INordeTorService is formatted into all four permission
            // messages.
            INordeTorService appService = NorsaFen.Current.GetInstance<INordeTorService>();
            GrantLocationPermissionsMessage = string.Format(AppResources.MessageGrantLocationPermissions, appService.ApplicationName);
            RationaleLocationPermissionsMessage = string.Format(AppResources.MessageRationaleLocationPermissions, appService.ApplicationName);
            GrantBluetoothPermissionsMessage = string.Format(AppResources.MessageGrantBluetoothPermission, appService.ApplicationName);
            RationaleBluetoothPermissionsMessage = string.Format(AppResources.MessageRationaleBluetoothPermissions, appService.ApplicationName);

            // The parameter is the filter collection handed back by the filter popup. Steps in
            // order: set the applied flag, save the filters, rebuild and sort the visible list,
            // refresh the text and bulk-download visibility, choose the loading message, call the
            // hook, then clear IsBusy so the popup can be opened again.
            ApplyFilterCommand = new Command(async (obj) =>
            {
                IsFilterApplied = Filters.FirstOrDefault(x => x.Data.DisplayName == AppResources.LabelAll)?.IsSelected == false;
                await _filterByService.AddOrUpdateFilterByItemsAsync(Filters.ToList());
                // Passing a non-null list makes PerformOrderBy rebuild the list from Devices once
                // it holds the semaphore and then replace FilteredDevices. The filtering awaited
                // here mainly updates the selection side effects.
                PerformOrderBy(await GetFilteredDevices(Devices, obj));
                SelectedFiltersInText = GetSelectedFiltersText();
                IsBulkDownloadVisible = SelectedFiltersInText != AppResources.LabelGateways;
                FilterUpdated(SelectedFiltersInText);
                // The first matching branch wins. UWP with Bluetooth off always shows the USB
                // message. Text exactly equal to the Gateways or Loggers label gets its own
                // message. A selection such as a logger filter plus a group, with neither the
                // Gateways nor the All label in it, gets the logger message. Everything else gets
                // the combined message.
                if (_platformInfo.CurrentPlatform == LorraVex.Platform.Platform.UWP && !_platformService.IsBluetoothEnabled())
                {
                    LoadingMessage = AppResources.MessageScanningForUsbLoggers;
                }
                else if (SelectedFiltersInText == AppResources.LabelGateways)
                {
                    LoadingMessage = AppResources.MessageScanningForOnsetGateway;
                }
                else if (SelectedFiltersInText == AppResources.LabelLoggers)
                {
                    LoadingMessage = AppResources.MessageScanningForOnsetLogger;
                }
                else if (!SelectedFiltersInText.Contains(AppResources.LabelGateways) && !SelectedFiltersInText.Contains(AppResources.LabelAll))
                {
                    LoadingMessage = AppResources.MessageScanningForOnsetLogger;
                }
                else
                {
                    LoadingMessage = AppResources.MessageScanningForOnsetGatewayAndLogger;
                }
                UpdateCurrentFilters(obj);
                IsBusy = false;
            });
            // The argument is not read. Sorting works on FilteredDevices in place using whichever
            // entry of OrderbyItems is selected, and the choice is saved afterwards.
            OrderByCommand = new Command(async (selectedCriteria) =>
            {
                IsSortApplied = OrderbyItems.FirstOrDefault(x => x.Data.DisplayString == AppResources.Option_DiscoveryTime)?.IsSelected == false;
                ApplicationLogger._LogInfo(this, "Order by Tapped");
                // Called without a list, so FilteredDevices is reordered in place rather than
                // rebuilt. The save on the next line does not wait for the sort to finish.
                PerformOrderBy();
                await _orderByService.AddOrUpdateOrderByItemsAsync(OrderbyItems);
                IsBusy = false;
            });
            OnFilterTappedCommand = new AsyncCommand(OnFilterTapped);
            OrderByTappedCommand = new AsyncCommand(OrderByTapped);
            // Initial message. On UWP it depends on whether Bluetooth is on right now; on other
            // platforms it is the combined gateway-and-logger message.
            if (_platformInfo.CurrentPlatform == LorraVex.Platform.Platform.UWP)
            {
                SetLoadingMessageForUwpPlatform();
            }
            else
            {
                LoadingMessage = AppResources.MessageScanningForOnsetGatewayAndLogger;
            }
            PlaceHolderText = AppResources.MessageSearch;
        }

        /// <summary>
        /// On UWP with Bluetooth on, every device type can be found; with it off, only the USB
        /// message applies.
        /// </summary>
        private void SetLoadingMessageForUwpPlatform()
        {
            LoadingMessage = _platformService.IsBluetoothEnabled() ? AppResources.MessageScanningForAllDevice : AppResources.MessageScanningForUsbLoggers;
        }

        /// <summary>
        /// Refreshes display text on the existing OrderbyItems and Filters entries without
        /// replacing them, so their selection state is kept. Entries with no match by PropertyName
        /// or Id keep their old text. Afterwards it recomputes the summary texts and both applied
        /// flags. OrderbyItems must already be set.
        /// </summary>
        public void SetOrderByAndFilterText()
        {
            var orderByList = GetOrderByFilterList();
            OrderbyItems.ForEach(item =>
            {
                var found = orderByList.FirstOrDefault((o) => o.Data.PropertyName.Equals(item.Data.PropertyName));
                if (found != null)
                {
                    item.Data.DisplayString = found.Data.DisplayString;
                }
            });

            var filtersList = GetFiltersForDevices();
            Filters.ForEach((item) =>
            {
                var found = filtersList.FirstOrDefault((f) => f.Data.Id.Equals(item.Data.Id));
                if (found != null)
                {
                    item.Data.DisplayName = found.Data.DisplayName;
                }
            });

            SelectedOrderbyText = OrderbyItems.FirstOrDefault(o => o.IsSelected)?.Data.DisplayString;
            SelectedFiltersInText = GetSelectedFiltersText();
            IsFilterApplied = Filters.FirstOrDefault(x => x.Data.DisplayName == AppResources.LabelAll)?.IsSelected == false;
            IsSortApplied = OrderbyItems.FirstOrDefault(x => x.Data.DisplayString == AppResources.Option_DiscoveryTime)?.IsSelected == false;
        }

        /// <summary>
        /// Blocks the calling thread with Wait until the known-devices list has loaded. It returns
        /// true when any known device has the same serial number. A failure inside the task
        /// surfaces from Wait as an AggregateException.
        /// </summary>
        public bool MyDevicesPredicate(IDeviceInfo arg)
        {
            bool result = false;
            Task.Run(async () =>
            {
                var deviceList = await _knownDeviceService.GetKnownDevicesAsync();
                result = deviceList.Any(c => c.SerialNumber == arg.Device.Properties.SerialNumber.Value);
            }).Wait();
            return result;
        }

        /// <summary>
        /// Merges one discovery batch into Devices and FilteredDevices, queues a sort if anything
        /// changed order, and calls the scanning-animation hook. T is the concrete type that
        /// existing entries are cast to; an entry of another type raises InvalidCastException,
        /// which is caught and logged for that device only. Gateways and USB loggers can be skipped
        /// with the two flags.
        /// </summary>
        protected Task GenerateDeviceInfoView<T>(List<IDevice> discoveredDevices, bool skipGateway = false, bool skipUsbDevices = false) where T : IDeviceInfo
        {
            return Task.Run(async () =>
            {

                // Held for the whole merge, including the wait for the main thread, so a sort
                // cannot reorder FilteredDevices while devices are being added or removed.
                await semaphoreSlim.WaitAsync();

                var shouldPerformOrderBy = false;
                try
                {
                    var newFilteredDevices = new ObservableCollection<IDeviceInfo>();
                    var goneDevices = new ObservableCollection<IDeviceInfo>();

                    foreach (var updatedDevice in discoveredDevices)
                    {
                        ApplicationLogger._LogInfo(this, $"======GenerateDeviceInfoView Called. Number of devices found: {discoveredDevices.Count}=======");

                        if (skipGateway && updatedDevice.Properties.IsGateway.Value)
                        {
                            continue;
                        }
                        if (skipUsbDevices && UtilityMethods.IsUSBLogger(updatedDevice.Properties.ModelNumber.Value))
                        {
                            continue;
                        }
                        try
                        {
                            // Devices are matched by serial number. For an existing device, a GONE
                            // state removes it from Devices and collects it for removal from
                            // FilteredDevices; any other state may flag a re-sort and is passed to
                            // OnDeviceUpdate with its index in Devices.
                            if (Devices.Any(d => d.Device.Properties.SerialNumber.Value == updatedDevice.Properties.SerialNumber.Value))
                            {
                                // Takes the index of the first Devices entry with this serial,
                                // which is the same entry the Any check above found.
                                var deviceToUpdateIndex = Devices.Select(d => d.Device.Properties.SerialNumber.Value).ToList().IndexOf(updatedDevice.Properties.SerialNumber.Value);
                                var deviceToUpdate = (T)Devices[deviceToUpdateIndex];

                                if (updatedDevice.Properties.PresenceState.Value == PresenseState.GONE)
                                {
                                    goneDevices.Add(deviceToUpdate);
                                    Devices.Remove(deviceToUpdate);
                                }
                                else
                                {
                                    if (ShouldPerformOrderBy(updatedDevice, Devices[deviceToUpdateIndex]))
                                    {
                                        shouldPerformOrderBy = true;
                                    }
                                    OnDeviceUpdate(deviceToUpdateIndex, updatedDevice);
                                }
                            }
                            else
                            {
                                // A device seen for the first time in the GONE state is ignored
                                // rather than added and then removed.
                                if (updatedDevice.Properties.PresenceState.Value == PresenseState.GONE)
                                {
                                    continue;
                                }
                                // Builds the view model through the derived class, adds the
                                // device's group as a filter if the group is new, and always flags
                                // a sort because a new entry needs a position.
                                var deviceInfo = GetDeviceInfo(updatedDevice);
                                AddDeviceGroupToTheFiltersList(deviceInfo);
                                newFilteredDevices.Add(deviceInfo);
                                shouldPerformOrderBy = true;

                            }
                        }
                        catch (Exception e)
                        {
                            ApplicationLogger._LogError(this, "error on devices updated " + e.Message + " Device SN: " + updatedDevice?.Properties.SerialNumber.Value, e.ToString());
                        }

                    }
                    // The main thread is involved only when entries were added or removed. Updates
                    // to existing devices go straight to the sort check below.
                    if (newFilteredDevices.Any() || goneDevices.Any())
                    {
                        // Completed by the second main-thread action, so the semaphore is not
                        // released until the additions have been applied to FilteredDevices.
                        var tcs = new TaskCompletionSource<bool>();
                        lock (lockFilteredList)
                        {
                            // Removal from the visible list is posted to the main thread and not
                            // awaited. Devices has already lost these entries in the loop above.
                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                foreach (var deviceInfo in goneDevices)
                                {
                                    if (FilteredDevices.Any(c => c.Device.Properties.SerialNumber.Value == deviceInfo.Device.Properties.SerialNumber.Value))
                                    {
                                        FilteredDevices.Remove(deviceInfo);
                                    }
                                }
                            });


                            foreach (var deviceInfo in newFilteredDevices)
                            {
                                // New entries join Devices on this worker thread. StateChangedTime
                                // is stamped with local time at the moment of merging.
                                Devices.Add(deviceInfo);
                                deviceInfo.StateChangedTime = DateTime.Now;
                            }
                            // Only the new devices go through the current filters and search.
                            // Result blocks this worker thread inside the lock until filtering
                            // completes.
                            newFilteredDevices = GetFilteredDevices(newFilteredDevices, Filters).Result;

                            if (FilteredDevices == null)
                            {
                                FilteredDevices = new ObservableCollection<IDeviceInfo>();
                            }

                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                if (FilteredDevices == null)
                                {
                                    FilteredDevices = new ObservableCollection<IDeviceInfo>();
                                }

                                foreach (var deviceInfo in newFilteredDevices)
                                {
                                    // On UWP with Bluetooth off, a device whose DeviceType is USB
                                    // is not added here. In every other case the device is added,
                                    // unless an entry with the same serial number is already
                                    // visible.
                                    if (_platformInfo.CurrentPlatform != LorraVex.Platform.Platform.UWP
                                        || _platformService.IsBluetoothEnabled()
                                        || deviceInfo.Device.Properties.DeviceType.Value != LorraVex.Devices.Properties.DeviceType.USB)
                                    {
                                        if (!FilteredDevices.Any(x => x.SerialNumber == deviceInfo.SerialNumber))
                                            FilteredDevices.Add(deviceInfo);
                                    }
                                }

                                tcs.SetResult(true);
                            });
                        }
                        // Released only when the main thread has run the addition block above,
                        // which includes the call to SetResult.
                        await tcs.Task;
                    }
                }

                catch (Exception e)
                {
                    // Returning from the lambda skips the sort and the animation hook for this
                    // batch. The finally block still releases the semaphore.
                    ApplicationLogger._LogError(this, "error on devices updated " + e.Message, e.ToString());
                    return Task.CompletedTask;
                }
                finally
                {
                    // Calls OnNewDeviceAdded for every visible device, not only this batch's
                    // additions, on a separate thread that nobody waits for. It is started just
                    // before the semaphore is released.
                    NewDevicesFound();
                    semaphoreSlim.Release();
                }

                // Queued only after the semaphore is released. PerformOrderBy waits for the same
                // semaphore inside its own task, so this call does not block the merge.
                if (shouldPerformOrderBy)
                {
                    PerformOrderBy();
                }

                ShouldShowScanningAnimation();
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// async void, so callers cannot wait for it or catch its exceptions. It requests location
        /// permission, reruns the full status check, and then calls StartDiscovery, which applies
        /// its own checks of scan permission and Bluetooth state.
        /// </summary>
        public async void GrantPermission(object obj)
        {
            ApplicationLogger._LogInfo(this, "Requesting Location Permission");
            IsPermissionGiven = await RequestLocationPermissionAsync();
            await ManageLocationPermissionsStatus();
            StartDiscovery();
        }

        protected void OpenApplicationSettingPage(object obj)
        {
            ApplicationLogger._LogInfo(this, "Navigating to Application Details Page in Android Settings");
            _platformService.OpenPermissionsSettings();
        }

        /// <summary>
        /// Same flow as GrantPermission, but for Bluetooth scan permission. On UWP and Mac the
        /// request reports success without prompting.
        /// </summary>
        protected async Task GrantBluetoothScanPermission()
        {
            ApplicationLogger._LogInfo(this, "Requesting Bluetooth Scan Permission");
            IsBluetoothScanPermissionGiven = await RequestBluetoothScanPermissionAsync();
            await ManageLocationPermissionsStatus();
            StartDiscovery();
        }

        protected void OpenLocationSettings(object obj)
        {
            ApplicationLogger._LogInfo(this, "Navigating to Android Location Settings");
            _platformService.OpenLocationSettings();
        }

        /// <summary>
        /// Decides which single message panel is visible and whether discovery runs. Each failed
        /// check hides the other messages and returns early; only the UWP branch and the all-clear
        /// branch start discovery, and the location-denied branch stops it.
        /// </summary>
        public async Task ManageLocationPermissionsStatus()
        {
            IsScanning = false;
            // UWP skips every permission check: the list is always shown and only Bluetooth state
            // changes the message. Discovery is attempted after 2 seconds whether or not Bluetooth
            // is on.
            if (_platformInfo.CurrentPlatform == LorraVex.Platform.Platform.UWP)
            {
                ShouldShowDevicesList = true;
                ShouldShowLocationDisbledMessage = false;
                ShouldShowGrantPermissionMessage = false;
                ShowNoDeviceFoundMessage = false;
                ShouldShowGrantBluetoothScanPermissionMessage = false;
                IsBluetoothDisabled = !_platformService.IsBluetoothEnabled();
                if (!IsBluetoothDisabled)
                {
                    LoadingMessage = AppResources.MessageScanningForAllDevice;
                    ShouldShowBluetoothDisbledMessage = false;
                }
                else
                {
                    ShouldShowBluetoothDisbledMessage = true;
                }
                ShouldShowScanningAnimation();
                await Task.Delay(2000);
                StartDiscovery();
                return;
            }
            // Without scan permission nothing else is checked. The rationale flag comes straight
            // from the permission service.
            var bluetoothPermissionStatus = await GetBluetoothScanPermissionCurrentStatusAsync();
            IsBluetoothScanPermissionGiven = bluetoothPermissionStatus == AppPermissionStatus.Granted;
            if (!IsBluetoothScanPermissionGiven)
            {
                ShouldShowBluetoothDisbledMessage = false;
                ShouldShowDevicesList = false;
                ShouldShowLocationDisbledMessage = false;
                ShouldShowGrantPermissionMessage = false;
                ShowNoDeviceFoundMessage = false;
                ShowBluetoothScanPermissionRationale = await _permissionService.ShouldShowRationale(AppPermission.Bluetooth);
                ShouldShowGrantBluetoothScanPermissionMessage = true;
                return;
            }
            ShouldShowBluetoothDisbledMessage = false;
            ShouldShowDevicesList = false;
            ShouldShowLocationDisbledMessage = false;
            ShouldShowGrantPermissionMessage = false;
            ShowNoDeviceFoundMessage = false;
            ShouldShowGrantBluetoothScanPermissionMessage = false;
            // With Bluetooth off, only the Bluetooth message is shown and discovery is not
            // started. EnableBluetoothCommand reruns this method afterwards.
            IsBluetoothDisabled = !_platformService.IsBluetoothEnabled();
            if (IsBluetoothDisabled)
            {
                ShouldShowBluetoothDisbledMessage = true;
                ShouldShowDevicesList = false;
                ShouldShowLocationDisbledMessage = false;
                ShouldShowGrantPermissionMessage = false;
                ShowNoDeviceFoundMessage = false;
                ShouldShowGrantBluetoothScanPermissionMessage = false;
                return;
            }
            ShouldShowBluetoothDisbledMessage = false;
            ShouldShowDevicesList = false;
            ShouldShowLocationDisbledMessage = false;
            ShouldShowGrantPermissionMessage = false;
            ShowNoDeviceFoundMessage = false;
            ShouldShowGrantBluetoothScanPermissionMessage = false;
            // Mac always reports location as granted, so on Mac only the location service check
            // below can stop discovery at this stage.
            var locationPermissionStatus = await GetLocationPermissionCurrentStatusAsync();
            IsPermissionGiven = locationPermissionStatus == AppPermissionStatus.Granted;
            if (IsPermissionGiven)
            {
                var isLocationServiceEnabled = await _platformService.IsLocationServiceEnabled();
                IsLocationDisbled = !isLocationServiceEnabled;
                if (IsLocationDisbled)
                {
                    ApplicationLogger._LogInfo(this, "Location service is Off, hiding Devices list");
                    ShouldShowLocationDisbledMessage = true;
                    ShouldShowBluetoothDisbledMessage = false;
                    ShouldShowDevicesList = false;
                    ShouldShowGrantPermissionMessage = false;
                    ShowNoDeviceFoundMessage = false;
                    ShouldShowGrantBluetoothScanPermissionMessage = false;
                    return;
                }
                ShouldShowLocationDisbledMessage = false;
                ShouldShowBluetoothDisbledMessage = false;
                ShouldShowGrantPermissionMessage = false;
                ShowNoDeviceFoundMessage = false;
                ShouldShowGrantBluetoothScanPermissionMessage = false;
                // All checks passed. ShouldShowDevicesList stays false on this path; the animation
                // hook is called, and discovery starts after a 200 ms delay.
                ShouldShowScanningAnimation();
                await Task.Delay(200);
                StartDiscovery();
                return;
            }
            // Location permission denied. The rationale flag is the negation of the service's
            // ShouldShowRationale answer, and it is left unchanged on the first launch.
            ShouldShowGrantPermissionMessage = !IsPermissionGiven;
            ApplicationLogger._LogInfo(this, "No Location permisson, showing location permission rationale");
            IsScanning = false;
            if (!Preferences.IsFirstLaunch)
            {
                ShowLocationPermissionRationale = !await _permissionService.ShouldShowRationale(AppPermission.Location);
            }
            // Also clears both device lists through ResetDevices.
            StopDiscovery();
        }

        public virtual void StopDiscovery()
        {
            _deviceService.StopDiscovery();
            ResetDevices();
        }

        /// <summary>
        /// Replaces both collections with new empty ones rather than clearing them, under the list
        /// lock.
        /// </summary>
        protected void ResetDevices()
        {
            lock (lockFilteredList)
            {
                IsScanning = false;
                Devices = new ObservableCollection<IDeviceInfo>();
                FilteredDevices = new ObservableCollection<IDeviceInfo>();
            }
        }

        /// <summary>
        /// async void. Discovery starts only when scan permission is granted and the platform is
        /// UWP or Bluetooth is on. IsConnectingToDevice is cleared only when discovery actually
        /// starts.
        /// </summary>
        public virtual async void StartDiscovery()
        {
            var scanPermissionGranted = await GetBluetoothScanPermissionCurrentStatusAsync() == AppPermissionStatus.Granted;
            var isBluetoothEnabled = _platformService.IsBluetoothEnabled();
            if (scanPermissionGranted && (_platformInfo.CurrentPlatform == LorraVex.Platform.Platform.UWP || isBluetoothEnabled))
            {
                _deviceService.StartDiscovery();
                IsConnectingToDevice = false;
            }
        }

        /// <summary>
        /// Mac is treated as granted without asking; every other platform prompts through the
        /// permission service.
        /// </summary>
        protected async Task<bool> RequestLocationPermissionAsync()
        {
            var isPermissionGranted = _platformInfo.CurrentPlatform == LorraVex.Platform.Platform.Mac;
            if (!isPermissionGranted)
            {
                isPermissionGranted = await _permissionService.RequestPermissionAsync(AppPermission.Location);
            }
            return isPermissionGranted;
        }

        /// <summary>
        /// UWP reports granted with no prompt. Mac opens the system settings UI and reports true
        /// without waiting for the user.
        /// </summary>
        protected async Task<bool> RequestBluetoothScanPermissionAsync()
        {
            if (_platformInfo.CurrentPlatform == LorraVex.Platform.Platform.UWP)
            {
                return true;
            }
            if (_platformInfo.CurrentPlatform == LorraVex.Platform.Platform.Mac)
            {
                AppInfo.ShowSettingsUI();
                return true;
            }
            return await _permissionService.RequestPermissionAsync(AppPermission.Bluetooth);
        }

        /// <summary>
        /// Mac is reported as granted. Every other platform, UWP included, asks the permission
        /// service.
        /// </summary>
        protected async Task<AppPermissionStatus> GetLocationPermissionCurrentStatusAsync()
        {
            if (_platformInfo.CurrentPlatform == LorraVex.Platform.Platform.Mac || _platformInfo.CurrentPlatform == LorraVex.Platform.Platform.Mac)
            {
                return AppPermissionStatus.Granted;
            }
            return await _permissionService.CurrentPermissionStatus(AppPermission.Location);
        }

        /// <summary>
        /// UWP is reported as granted, which lets StartDiscovery and
        /// ManageLocationPermissionsStatus pass the scan check there.
        /// </summary>
        protected async Task<AppPermissionStatus> GetBluetoothScanPermissionCurrentStatusAsync()
        {
            if (_platformInfo.CurrentPlatform == LorraVex.Platform.Platform.UWP)
            {
                return AppPermissionStatus.Granted;
            }
            return await _permissionService.CurrentPermissionStatus(AppPermission.Bluetooth);
        }

        /// <summary>
        /// Takes a snapshot with ToList, so the hook loop is not affected by later changes to
        /// FilteredDevices.
        /// </summary>
        private void NewDevicesFound()
        {
            Task.Run(() =>
            {
                foreach (var deviceInfo in FilteredDevices.ToList())
                {
                    OnNewDeviceAdded(deviceInfo);
                }
            });
        }

        /// <summary>
        /// Decides whether an update can change sort position. A change in alarm state always
        /// counts. A presence change counts unless it is Present to STALE: for example STALE to
        /// Present returns true, while Present to STALE returns false.
        /// </summary>
        private bool ShouldPerformOrderBy(IDevice updatedDevice, IDeviceInfo deviceInfo)
        {
            if (updatedDevice.Properties.IsAlarmed.Value != deviceInfo.IsAlarmed)
            {
                return true;
            }

            if (updatedDevice.Properties.PresenceState.Value != deviceInfo.PresenceState)
            {
                if (deviceInfo.PresenceState != PresenseState.Present || updatedDevice.Properties.PresenceState.Value != PresenseState.STALE)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// For NghlUser sessions with a current user, hides any device that belongs to an
        /// organization other than the one whose UUID is stored in secure storage. Guid.Parse
        /// throws FormatException if that stored value is not a GUID. In every other case the
        /// device is shown.
        /// </summary>
        protected bool ShouldShowDevice(IDeviceInfo d)
        {
            if (NorsaFen.IsNghlUser)
            {
                if (GalraLio.Session.CurrentNghlUser != null)
                {
                    var nghlDevices =
                    GalraLio.Session.CurrentNghlUser.Organizations.Where(c => c.Uuid != Guid.Parse(SecureStorageUtility.NghlCurrentOrgUuid)).ToList().SelectMany(c => c.Devices);
                    return !nghlDevices.Any(c => c.SerialNumber == d.Device.Properties.SerialNumber.Value);
                }
            }
            return true;
        }

        /// <summary>
        /// Adds one non-exclusive filter per distinct, non-empty group name, compared by
        /// DisplayName. The predicate captures groupName and matches devices whose Group equals it
        /// exactly.
        /// </summary>
        protected void AddDeviceGroupToTheFiltersList(IDeviceInfo deviceInfo)
        {
            var groupName = deviceInfo.Group;
            if (string.IsNullOrEmpty(groupName))
            {
                return;
            }
            var found = Filters.Select(f => f.Data.DisplayName).Any(g => g.Equals(groupName));
            if (found)
            {
                return;
            }

            Filters.Add(
                new SelectableData<Filter>()
                {
                    Data = new Filter()
                    {
                        DisplayName = groupName,
                        Predicate = (g) => { return !string.IsNullOrEmpty(g?.Group) && g.Group.Equals(groupName); }
                    }
                });
        }

        /// <summary>
        /// Applies the bulk-operation restriction, then the selected filters, then the search text
        /// as a second non-exclusive pass. If nothing is selected, the "All" entry is re-selected
        /// in the caller's collection as a side effect. allFilters is expected to be the
        /// ObservableCollection of selectable filters.
        /// </summary>
        protected async Task<ObservableCollection<IDeviceInfo>> GetFilteredDevices(ObservableCollection<IDeviceInfo> newDevices, object allFilters)
        {
            var visibleDevices = FilterBulkOperationDevices(newDevices);
            var filteredDevices = new ObservableCollection<IDeviceInfo>(visibleDevices?.ToList());
            var allFiltersCol = allFilters as ObservableCollection<SelectableData<Filter>>;
            var selectedFilters = allFiltersCol?.Where(f => f.IsSelected).ToList();
            if (selectedFilters?.Count <= 0)
            {
                allFiltersCol.FirstOrDefault((f) => f.Data.DisplayName == AppResources.LabelAll).IsSelected = true;
                selectedFilters = allFiltersCol.Where(f => f.IsSelected).ToList();
            }
            ApplicationLogger._LogInfo(this, "Appying Filters => " + string.Join(",", selectedFilters?.Select(f => f?.Data?.DisplayName)));
            var results =
            new ObservableCollection<IDeviceInfo>(await _filterService.ProcessFilters(filteredDevices, selectedFilters));
            // Example: with the All filter leaving 5 devices and a SearchText of "ab", only the
            // devices whose searched fields contain "AB" in upper case remain.
            if (!string.IsNullOrEmpty(SearchText))
            {
                var searchFilter = new SelectableData<Filter>()
                {
                    IsExclusive = false,
                    Data = new Filter() { Predicate = SearchPredicate }
                };
                results = new ObservableCollection<IDeviceInfo>
                (await _filterService.ProcessFilters(results, new List<SelectableData<Filter>>() { searchFilter }));
            }
            return results;
        }

        /// <summary>
        /// During a bulk operation, the list passed in is ignored and rebuilt from the whole of
        /// Devices. The casts require every entry to be a DeviceInfoViewModel.
        /// </summary>
        private ObservableCollection<IDeviceInfo> FilterBulkOperationDevices(ObservableCollection<IDeviceInfo> visibleDevices)
        {
            if (IsBulkOperationInProcess)
            {
                var devices = Devices.ToList().Where(x => !((DeviceInfoViewModel)x).IsGateway && !((DeviceInfoViewModel)x).IsShuttle && !x.Device.Properties.ModelNumber.Value.IsUSBLogger());
                if (IsCongfigureEnabled)
                {
                    devices = devices.Where(x => x.Device.IsBulkConfigSupported());
                }
                visibleDevices = new ObservableCollection<IDeviceInfo>(devices);
            }

            return visibleDevices;
        }

        /// <summary>
        /// With no argument, FilteredDevices is re-sorted in place. With a new list, the list is
        /// made again from all devices under the semaphore, sorted, and then replaces
        /// FilteredDevices on the UI thread. This task and the one before it are not awaited.
        /// </summary>
        protected void PerformOrderBy(ObservableCollection<IDeviceInfo> newFilteredList = null)
        {
            // Recorded before the null-coalescing assignment, because after that line
            // newFilteredList is never null.
            var _filteredListChanged = newFilteredList != null;
            newFilteredList ??= FilteredDevices;
            _orderByTask = Task.Run(async () =>
            {
                ApplicationLogger._LogInfo(this, $"Performing OrderBy {SelectedOrderByItem?.Data?.DisplayString}");
                await semaphoreSlim.WaitAsync();
                try
                {
                    // A new list is made again from all devices once the wait is over: loggers that
                    // a discovery batch added meanwhile would otherwise be left out of the view for
                    // good (later batches only update them).
                    if (_filteredListChanged)
                    {
                        newFilteredList = await GetFilteredDevices(Devices, Filters);
                    }
                    // Reads SelectedOrderByItem when the task runs, not when the sort was
                    // requested.
                    var orderedByList = await GetOrderdDevicesByCategory(newFilteredList, SelectedOrderByItem.Data);
                    Task reorderTask;
                    // ReorderDevices runs synchronously up to its first await, so the lock covers
                    // only the count check and the first index lookup. The await happens below,
                    // because C# does not allow await inside a lock.
                    lock (lockFilteredList)
                    {
                        reorderTask = ReorderDevices(newFilteredList, orderedByList, CancellationToken.None);
                    }
                    await reorderTask;
                    if (_filteredListChanged)
                        MainThread.BeginInvokeOnMainThread(() => FilteredDevices = newFilteredList);
                    ShouldShowScanningAnimation();
                }
                catch (Exception e)
                {
                    ApplicationLogger._LogError(this, "Error occured while performing orderby=>" + e.Message, e.ToString());
                }
                finally
                {
                    semaphoreSlim.Release();
                }
            }, CancellationToken.None);
        }

        /// <summary>
        /// Filters from the SearchText property rather than from the argument, so SearchText must
        /// be set before the call. Not awaited; PerformOrderBy then rebuilds from Devices under the
        /// semaphore.
        /// </summary>
        public void SearchTextChanged(string newTextValue)
        {
            Task.Run(async () =>
            {
                PerformOrderBy(await GetFilteredDevices(Devices, Filters));
            });
        }

        /// <summary>
        /// Example: with filters named A and C selected out of A, B and C, the result is "A,C".
        /// With nothing selected it is an empty string.
        /// </summary>
        protected string GetSelectedFiltersText()
        {
            var filters = Filters.Where(f => f.IsSelected).Select(f => f.Data.DisplayName).ToList();
            return string.Join(",", filters);
        }

        private bool SearchPredicate(IDeviceInfo deviceInfo)
        {
            return ValidatesSearchCrieteria(deviceInfo);
        }

        /// <summary>
        /// Case-insensitive substring match on the description, device name, group, serial number
        /// and translated status, returning true at the first hit. An empty search matches every
        /// device.
        /// </summary>
        private bool ValidatesSearchCrieteria(IDeviceInfo deviceInfo)
        {
            if (string.IsNullOrEmpty(SearchText)) return true;

            string description = null;
            if (deviceInfo.Device.Properties.Description != null)
            {
                description = deviceInfo.Device.Properties.Description.Value;
            }

            if (description != null && description.ToUpper().Contains(SearchText.ToUpper())) return true;
            if (deviceInfo.Device.Properties.DeviceName != null)
            {
                if (deviceInfo.Device.Properties.DeviceName.Value.ToUpper().Contains(SearchText.ToUpper())) return true;
            }


            var group = deviceInfo.Group;
            if (group != null && group.ToUpper().Contains(SearchText.ToUpper())) return true;
            if (deviceInfo.Device.Properties.SerialNumber.Value != null && deviceInfo.Device.Properties.SerialNumber.Value.ToUpper().Contains(SearchText.ToUpper())) return true;
            string deviceName = string.Empty;

            if (deviceInfo.Device.Properties.DeviceName != null)
            {
                deviceName = deviceInfo.Device.Properties.DeviceName.Value;
            }

            if (!string.IsNullOrEmpty(deviceName))
            {
                if (deviceName.ToUpper().Contains(SearchText.ToUpper())) return true;
            }

            // Requires deviceInfo.Device to be a Device, because the status is read from that
            // concrete type.
            if (TranslatedStatus(((Device)deviceInfo.Device).Status).ToUpper().Contains(SearchText.ToUpper()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks up the resource "Label_" followed by the enum name. A missing resource gives an
        /// empty string, which never contains a non-empty search.
        /// </summary>
        private string TranslatedStatus(DeviceStatus status)
        {
            var headerText = ResourceLoader.GetResource("Label_" + status.ToString(), null);
            if (headerText != null)
            {
                return headerText;
            }
            return "";
        }

        /// <summary>
        /// Passes this view model to the popup, which calls back through ApplyFilterCommand. IsBusy
        /// stays true until that command finishes.
        /// </summary>
        private async Task OnFilterTapped()
        {
            if (IsBusy) return;
            IsBusy = true;
            HideKeyboard();
            await NavigationService.NavigateToAsync("DevicesFilterPopup", NordeTor.UI.Services.NavigationService.DisplayType.Popup, this);
        }

        private async Task OrderByTapped()
        {
            if (IsBusy) return;
            IsBusy = true;
            HideKeyboard();
            await NavigationService.NavigateToAsync("OrderByPopup", NordeTor.UI.Services.NavigationService.DisplayType.Popup, this);
        }

        private void HideKeyboard()
        {
            _keyboardService.HideKeyboard();
        }

        /// <summary>
        /// Selecting an exclusive filter deselects every filter with a different DisplayName.
        /// Selecting a non-exclusive one deselects all exclusive filters, so exclusive and
        /// non-exclusive filters are never selected together.
        /// </summary>
        public void OnFilterSelected(SelectableData<Filter> selectedFilter)
        {
            if (selectedFilter.IsExclusive)
            {
                Filters.ForEach(f =>
                {
                    if (!f.Data.DisplayName.Equals(selectedFilter.Data.DisplayName))
                    {
                        f.IsSelected = false;
                    }
                });
            }
            else
            {
                Filters.ForEach(f =>
                {
                    if (f.IsExclusive) { f.IsSelected = false; }
                });
            }
            SelectedFiltersInText = GetSelectedFiltersText();
        }

        /// <summary>
        /// Moves items in targetList one at a time until they match sourceList's order, waiting for
        /// each move on the main thread. Example: target [A,B,C] and source [C,A,B]: at i=0, C is
        /// at 2 and Move(2,0) gives [C,A,B]; at i=1 and i=2 the items are already in place.
        /// </summary>
        private async Task ReorderDevices(ObservableCollection<IDeviceInfo> targetList, IList<IDeviceInfo> sourceList, CancellationToken token)
        {
            ApplicationLogger._LogInfo(this, "Reordering Devices List");
            // If the counts differ, for example because a device was added after sorting began,
            // the order is left as it is.
            if (targetList.Count != sourceList.Count) return;

            for (int i = 0; i < sourceList.Count && !token.IsCancellationRequested; i++)
            {
                // The index is read on this thread before each queued move, and again on the UI
                // thread: a logger taken out of the list meanwhile (connected, or gone) is not
                // moved, so the move always completes and the list's semaphore is released.
                var indexOfDeviceInTargetList = targetList.IndexOf(sourceList[i]);
                if (indexOfDeviceInTargetList != i)
                {
                    if (token.IsCancellationRequested) break;
                    var tcs = new TaskCompletionSource<bool>();
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        indexOfDeviceInTargetList = targetList.IndexOf(sourceList[i]);
                        if (indexOfDeviceInTargetList >= 0 && i < targetList.Count)
                        {
                            targetList.Move(indexOfDeviceInTargetList, i);
                        }
                        tcs.SetResult(true);
                    });
                    await tcs.Task;
                }
            }
        }

        /// <summary>
        /// Mirrors OnFilterSelected for sort options, comparing by DisplayString. It then shows the
        /// first selected option's text.
        /// </summary>
        public void OnOrderBySelected(SelectableData<OrderByMenuItem> selectedOrderbyItem)
        {
            if (selectedOrderbyItem.IsExclusive)
            {
                OrderbyItems.ForEach(f =>
                {
                    if (!f.Data.DisplayString.Equals(selectedOrderbyItem.Data.DisplayString))
                    {
                        f.IsSelected = false;
                    }
                });
            }
            else
            {
                OrderbyItems.ForEach(f =>
                {
                    if (f.IsExclusive) { f.IsSelected = false; }
                });
            }
            SelectedOrderbyText = SelectedOrderByItem.Data.DisplayString;
        }

        /// <summary>
        /// Called after each batch merge, after each sort, and by the status check. The base
        /// version does nothing.
        /// </summary>
        protected virtual void ShouldShowScanningAnimation()
        {
        }

        /// <summary>
        /// The index refers to Devices, not FilteredDevices.
        /// </summary>
        protected virtual void OnDeviceUpdate(int deviceToUpdateIndex, IDevice updatedDevice)
        {
            // no action need, taken care in the derived classes
        }

        /// <summary>
        /// Must return a non-null view model for new devices. The base null would make the group
        /// lookup throw, and that device would only be logged.
        /// </summary>
        protected virtual IDeviceInfo GetDeviceInfo(IDevice updatedDevice)
        {
            return null;
        }

        /// <summary>
        /// Started from the base constructor without waiting, before any derived constructor body
        /// has run.
        /// </summary>
        public virtual Task InitializeFilters()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Provides the current display names that SetOrderByAndFilterText copies onto existing
        /// Filters entries by Id.
        /// </summary>
        protected virtual ObservableCollection<SelectableData<Filter>> GetFiltersForDevices()
        {
            return new ObservableCollection<SelectableData<Filter>>();
        }

        /// <summary>
        /// For ReorderDevices to act, the result must hold the same items as the input, in the new
        /// order and with the same count.
        /// </summary>
        protected virtual async Task<IList<IDeviceInfo>> GetOrderdDevicesByCategory(ObservableCollection<IDeviceInfo> newFilteredList, OrderByMenuItem orderByMenuItem)
        {
            return await _filterService.ProcessOrderBy(newFilteredList, orderByMenuItem);
        }

        /// <summary>
        /// Runs for every entry of FilteredDevices after each batch, on a thread-pool thread.
        /// </summary>
        protected virtual void OnNewDeviceAdded(IDeviceInfo deviceInfo)
        {

        }

        /// <summary>
        /// Receives the comma-joined filter text: null from the constructor, and the fresh text
        /// from ApplyFilterCommand.
        /// </summary>
        protected virtual void FilterUpdated(string selectedFilter)
        {
        }

        /// <summary>
        /// Receives the same filter collection object that ApplyFilterCommand was given. It is
        /// called before IsBusy is cleared.
        /// </summary>
        protected virtual void UpdateCurrentFilters(object obj)
        {
        }
    }
}
