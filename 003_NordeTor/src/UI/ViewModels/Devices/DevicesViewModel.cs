/*
 * Keeps the device list screen in step with discovery, Bluetooth, location, permission, login and
 * connection events, and runs the bulk download and bulk configure flows. The constructor
 * subscribes to app-wide messages and login-service events that stay active for the view model's
 * lifetime. OnAppearing adds the device-data and connection-state handlers, and OnDisAppearing
 * removes them again. Most handlers end by rebuilding the visible list through GetFilteredDevices
 * and PerformOrderBy over the shared Devices, FilteredDevices and Filters collections from the
 * base class. Bulk mode is a toggle: HandleBulkOperationCommand turns it on, the checkbox handler
 * counts selections, the process handlers open a popup, and HandleResetBulkOperationFlow turns it
 * off.
 */
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.BL.Models;
using NordeTor.UI.Converters;
using NordeTor.UI.Services.UIService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.BulkConfiguration;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.FileService;
using NordeTor.UI.Services.LoginService;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.BulkDownload;
using LorraVex;
using LorraVex.HOBO;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Manager;
using LorraVex.Devices.Properties;
using LorraVex.Devices.States;
using LorraVex.Platform;
using LorraVex.Utilities;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows.Input;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels.Devices
{
	public class DevicesViewModel : BaseDevicesViewModel, IDevicesViewModel
	{
		/// <summary>
		/// Set by PermissionStateChanged_Handler. On UWP, BluetoothStateChanged will not show the
		/// welcome message until this is true.
		/// </summary>
		private bool _initialPermissionsAreAsked;
		/// <summary>
		/// Holds the last value from BluetoothStateChangedMessage and is false until the first one
		/// arrives. The UWP welcome path in PermissionStateChanged_Handler waits on it.
		/// </summary>
		private bool _isBluetoothEnabled;
		/// <summary>
		/// True while DeviceBulkDownloadCheckBoxHandler is running. CanExecuteBulkSelection returns
		/// its negation, so the checkbox command is disabled during an update.
		/// </summary>
		private bool isBulkSelectionInProcess;
		/// <summary>
		/// Set when a bulk popup is opened. On Android, OnAppearing pops to the root page and then
		/// clears it.
		/// </summary>
		private bool isBulkDownloadPopupShown;
		/// <summary>
		/// Starts true and is cleared just before the welcome message is triggered. Both trigger
		/// paths check it, so the welcome message is shown at most once per instance.
		/// </summary>
		private bool _isApplicationLaunched = true;
		/// <summary>
		/// Has a count of one, so only one checkbox selection update runs at a time.
		/// </summary>
		private readonly SemaphoreSlim semaphoreSlim = new(1, 1);
		private ObservableCollection<string> _groups;
		/// <summary>
		/// Makes AddMyOrganisationFilter and RemoveOrganisationFilter act only on a state change,
		/// so the organisation filter is never added twice.
		/// </summary>
		private bool _isMyOrganisationFilterAdded = false;
		private DevicesBulkConfigurationViewModel _devicesBulkConfigurationViewModel;
		private readonly HobolinkLoginService _hobolinkLoginService;
		private readonly IUserOrganizationUIService _userOrganizationUIService;
		/// <summary>
		/// The Id given to the organisation filter when it is added. It is used to find that filter
		/// both in Filters and in the persisted filter items.
		/// </summary>
		private int _organisationFilterId;
		/// <summary>
		/// Set true by the configure handler and false by the download handler.
		/// HandleResetBulkOperationFlow re-filters the list only when it is true.
		/// </summary>
		private bool _isFromBulkConfig;
		/// <summary>
		/// Mirrors DataPlanPopupOpenFromBulkConfig. While true, OnAppearing and OnDisAppearing
		/// return right after their base calls and leave all subscriptions unchanged.
		/// </summary>
		private bool _isDataPlanPopupOpened;

		public ObservableCollection<string> Groups
		{
			get { return _groups; }

			set
			{
				SetProperty(ref _groups, value);
			}
		}

		public int SelectedDeviceCountForBulkOperation
		{
			get
			{
				// Counts selections within FilteredDevices only. Each item is cast directly, so an
				// item that is not a DeviceInfoViewModel throws InvalidCastException.
				return FilteredDevices.Count(x => ((DeviceInfoViewModel)x).IsDeviceSelectedForBulkOperation);
			}
		}

		private bool _isFooterVisible;
		public bool IsFooterVisible
		{
			get
			{
				return _isFooterVisible;
			}
			set
			{
				SetProperty(ref _isFooterVisible, value);
			}
		}

		private int _selectedDevices;
		public int SelectedDevices
		{
			get
			{
				return _selectedDevices;
			}
			set
			{
				SetProperty(ref _selectedDevices, value);
			}
		}

		/// <summary>
		/// ShouldShowScanningAnimation switches this between 0 and 50.
		/// </summary>
		private double _headerSize = 50;

		public double HeaderSize
		{
			get { return _headerSize; }
			set => SetProperty(ref _headerSize, value);
		}



		private string _footerDeviceCount;
		public string FooterDeviceCount
		{
			get { return _footerDeviceCount; }
			set => SetProperty(ref _footerDeviceCount, value);
		}

		private string _currentOrg;
		public string CurrentOrg
		{
			get { return _currentOrg; }
			set => SetProperty(ref _currentOrg, value);
		}

		private bool _hasMultipleOrg;
		public bool HasMultipleOrg
		{
			get { return _hasMultipleOrg; }
			set => SetProperty(ref _hasMultipleOrg, value);
		}

		private bool _isNghlUser;
		public bool IsNghlUser
		{
			get { return _isNghlUser; }
			set => SetProperty(ref _isNghlUser, value);
		}

		public ICommand BulkOperationCommand { get; set; }

		public ICommand ProcessBulkDownloadCommand { get; set; }

		public ICommand ProcessBulkConfigureCommand { get; set; }

		public ICommand ResetBulkOperationFlowCommand { get; private set; }

		public ICommand DeviceBulkDownloadCheckboxTapped { get; private set; }

		public ICommand SwitchOrgnizationCommand { get; set; }

		public ICommand UpdateOrgOnDataPlanActivateCommand { get; set; }

		public TaskCompletionSource<Tuple<bool, bool>> permissionCompletionSource { get; private set; }

		public DevicesBulkConfigurationViewModel DevicesBulkConfigurationViewModel
		{
			get { return _devicesBulkConfigurationViewModel; }
			set => SetProperty(ref _devicesBulkConfigurationViewModel, value);
		}

		/// <summary>
		/// Message subscriptions made here stay in place when the page is hidden. The device-data
		/// and connection-state subscriptions are instead tied to OnAppearing and OnDisAppearing.
		/// </summary>
		public DevicesViewModel(IDeviceService deviceService, IFilterService filterService, IPermissionService permissionService,
			IPlatformService platformService, IKeyboardService keyboardService, IKnownDevicesService knownDevicesService,
			IOrderByService orderByService, IFilterByService filterByService, HobolinkLoginService hobolinkLoginService,
			IUserOrganizationUIService userOrganizationUIService)
		  : base(filterService, keyboardService, knownDevicesService, orderByService, filterByService, platformService)
		{
			_deviceService = deviceService;
			_permissionService = permissionService;
			_hobolinkLoginService = hobolinkLoginService;
			_userOrganizationUIService = userOrganizationUIService;

			ApplicationLogger._LogInfo(this, "Subscribing for messages => ApplicationSettingsChangedMessage and PermissionStateChangedMessage", ".ctor");
			GalraLio.AppMessenger.Subscribe<ApplicationSettingsChangedMessage>(ApplicationSettings_Chaged);
			GalraLio.AppMessenger.Subscribe<PermissionStateChangedMessage>(PermissionStateChanged_Handler);
			GalraLio.AppMessenger.Subscribe<BluetoothStateChangedMessage>(BluetoothStateChanged);
			GalraLio.AppMessenger.Subscribe<LocationStateChangedMessage>(LocationStateChanged);
			GalraLio.AppMessenger.Subscribe<ClosingDeviceConnectionMessage>(OnClosingDeviceConnection);
			GalraLio.AppMessenger.Subscribe<OnResumeMessage>(CheckLocationStatus);
			GalraLio.AppMessenger.Subscribe<DataPlanPopupOpenFromBulkConfig>(OnDataPlanpopupOpened);

			BulkOperationCommand = new AsyncCommand<object>(HandleBulkOperationCommand);
			ProcessBulkDownloadCommand = new AsyncCommand(ProcessBulkDownloadHandler);
			ProcessBulkConfigureCommand = new AsyncCommand(ProcessBulkConfigureHandler);
			ResetBulkOperationFlowCommand = new AsyncCommand(HandleResetBulkOperationFlow);

			// The can-execute check makes taps ignored while a selection update is running.
			// Continuations resume on the captured context.
			DeviceBulkDownloadCheckboxTapped = new AsyncCommand<object>((arg) => DeviceBulkDownloadCheckBoxHandler(arg), CanExecuteBulkSelection, continueOnCapturedContext: true);
			SwitchOrgnizationCommand = new AsyncCommand(_userOrganizationUIService.ShowOrganizationPopup);
			UpdateOrgOnDataPlanActivateCommand = new Command<string>(UpdateOrg);

			// After asking the platform to enable Bluetooth, re-evaluates the location permission
			// status so the screen's messages match the new state.
			EnableBluetoothCommand = new Command(async (args) =>
			{
				_platformService.EnableBluetooth();
				await ManageLocationPermissionsStatus();
			});

			// These login-service events drive the organisation display, the organisation filter
			// and logout cleanup.
			_hobolinkLoginService.OnHoboLinkAccountSet += OnHoboLinkAccountSet;
			_hobolinkLoginService.OnReceivingOrganizationInfo += OnReceivingOrganizationInfo;
			_hobolinkLoginService.OnSelectedOrgChange += OnSelectedOrganizationChange;
			_hobolinkLoginService.OnLogout += OnLogOut;
		}

		private void CheckLocationStatus(OnResumeMessage obj)
		{
			// On resume, re-checks location and permission status fire-and-forget, because the
			// user may have changed settings while the app was in the background.
			_ = ManageLocationPermissionsStatus().SafeFireAndForget();
		}

		private void OnSelectedOrganizationChange(object sender, string selectedOrg)
		{
			// The org label is updated on the main thread. The list is rebuilt separately on a
			// background task after a one-second delay.
			MainThread.BeginInvokeOnMainThread(() => { CurrentOrg = selectedOrg; });
			_ = Task.Run(async () =>
			  {
				  await Task.Delay(1000);
				  var filterDevices = await GetFilteredDevices(Devices, Filters);
				  PerformOrderBy(filterDevices);
			  });
		}

		private void OnLogOut(object sender, EventArgs e)
		{  
			// Clears the organisation state on the main thread and removes the organisation
			// filter, which is a no-op if the filter was never added.
			MainThread.BeginInvokeOnMainThread(() =>
			{
				IsNghlUser = false;
				CurrentOrg = string.Empty;
				RemoveOrganisationFilter();
		  });
	    }

		private void OnReceivingOrganizationInfo(object sender, EventArgs e)
		{
		  MainThread.BeginInvokeOnMainThread(() => {
		    // Copies the login service's flag on the main thread, because it is bound to the UI.
		    HasMultipleOrg = _hobolinkLoginService.HasMultipleOrg;
		  });
		}

		private void AddMyOrganisationFilter()
		{
			// A repeated account-set event returns here without adding a second filter.
			if (_isMyOrganisationFilterAdded)
			{
				return;
			}

			_isMyOrganisationFilterAdded = true;

			// The Id is the next number after the current count. With only the six defaults from
			// GetFiltersForDevices it becomes 7; any group filters added earlier raise it further.
			_organisationFilterId = Filters.Count + 1;

			try
			{
				var filterMyDevice = new SelectableData<Filter>
				{
					Data = new Filter
					{
						Id = _organisationFilterId,
						DisplayName = AppResources.LabelMyOrganisationDevices,
						Predicate = x => ShouldShowDevice(x)
					},
					IsSelected = false,
					IsExclusive = false
				};

				Filters.Add(filterMyDevice);
			}
			catch (Exception e)
			{
				ApplicationLogger._LogError(this, "Exception while adding organization filter from list " + e.Message, e.StackTrace, "AddMyOrganisationFilter");
			}

			// Runs even if the add above threw. ApplyFilterCommand is executed at the end whether
			// or not a persisted selection was found.
			_ = Task.Run(async () =>
			  {
				var filterByItems = await _filterByService.GetAllFilterByItemsAsync();

				if(filterByItems != null && filterByItems.Count > 0)
				{
					// Finds the persisted entry with the same Id, so a selection saved in an
					// earlier session is restored.
					var organisationFilter = filterByItems.Find(filter => filter.Data.Id == _organisationFilterId);

					var filter = Filters.FirstOrDefault(c => c.Data.Id == _organisationFilterId);

					if (organisationFilter != null && filter != null)
					{
						if (organisationFilter.IsSelected)
						{
							// When the saved state is selected, every other filter (including All)
							// is cleared first, so the organisation filter ends up as the only
							// selected one.
							Filters.ForEach(f => f.IsSelected = false);
						}

						filter.IsSelected = organisationFilter.IsSelected;
					}
				}

				ApplyFilterCommand.Execute(Filters);
			  });
		}

		private void RemoveOrganisationFilter()
		{
			if(!_isMyOrganisationFilterAdded)
			{
				return;
			}

			try
			{
				// Looks the filter up by its stored Id, so other filters with the same display
				// name are not removed.
				var organisationFilter = Filters.FirstOrDefault(x => x.Data.Id == _organisationFilterId);

				if (organisationFilter != null)
				{
					Filters.Remove(organisationFilter);
				}
			}
			catch (Exception e)
			{
				ApplicationLogger._LogError(this, "Exception while removing organization filter from list " + e.Message, e.StackTrace, "RemoveOrganisationFilter");
			}

			_ = Task.Run(async () =>
			  {
				  // Also deletes the persisted entry, fire-and-forget, so a later
				  // AddMyOrganisationFilter starts with the filter unselected.
				  await _filterByService.RemoveFilterByIdAsync(_organisationFilterId);
			  });

			// Cleared even if the removal threw, so the next account-set event can add the filter
			// again.
			_isMyOrganisationFilterAdded = false;
		}

		private void OnHoboLinkAccountSet(object sender, EventArgs e)
		{
			// Reads the login state and current org into bound properties on the main thread. For
			// Nghl users it refreshes every device's org before the organisation filter is added.
			MainThread.BeginInvokeOnMainThread(() => {
			  IsNghlUser = NorsaFen.IsNghlUser;
			  CurrentOrg = SecureStorageUtility.NghlCurrentOrg;

			  if (IsNghlUser)
			  {
				Devices?.ToList()?.ForEach(s => (s as DeviceInfoViewModel).SetOrg());
				AddMyOrganisationFilter();
			  }
			});
		}
		private void UpdateOrg(string serialNumber)
		{
			// A null or empty serial is ignored, and a serial with no match in Devices does
			// nothing. Only the first matching device is refreshed.
			if (!string.IsNullOrEmpty(serialNumber))
			{
				var filteredDevice = Devices?.FirstOrDefault((item) => item?.SerialNumber == serialNumber);
				(filteredDevice as DeviceInfoViewModel)?.SetOrg();
			}
		}

		private bool CanExecuteBulkSelection(object arg)
		{
			return !isBulkSelectionInProcess;
		}

		/// <summary>
		/// The semaphore makes selection updates run one at a time. The flag disables the command
		/// through CanExecuteBulkSelection while an update is running. Both are released when the
		/// update ends, whether or not it completes.
		/// </summary>
		private Task DeviceBulkDownloadCheckBoxHandler(object obj)
		{
			return Task.Run(async () =>
					  {
						  await semaphoreSlim.WaitAsync();
						  try
						  {
						  isBulkSelectionInProcess = true;

						  // Counts the selected devices in Devices, not FilteredDevices. If
						  // Devices is null the list is null and the footer is left unchanged.
						  var userSelectedDevices = Devices?.ToList().Where(x => ((DeviceInfoViewModel)x).IsDeviceSelectedForBulkOperation).ToList();

						  // The footer and count only change while bulk mode is on. A count of
						  // zero hides the footer.
						  if (IsBulkOperationInProcess && userSelectedDevices is not null)
						  {
							  IsFooterVisible = userSelectedDevices.Count > 0;
							  SelectedDevices = userSelectedDevices.Count;
						  }
						  }
						  finally
						  {
						  isBulkSelectionInProcess = false;
						  semaphoreSlim.Release();
						  }
					  });
		}

		private async Task HandleResetBulkOperationFlow()
		{
			// Re-applies the current filters before leaving bulk mode, so the list returns to
			// normal filtering.
			ApplyFilterCommand.Execute(Filters);
			IsBulkOperationInProcess = false;
			IsFooterVisible = false;


			// The list is only re-filtered and re-ordered when the flow being reset was a bulk
			// configure.
			if (_isFromBulkConfig)
			{
				var filteredDevices = await GetFilteredDevices(Devices, Filters);
				PerformOrderBy(filteredDevices);
			}

			// IsBulkOperationInProcess was set false just above, so this publishes Canceled.
			GalraLio.AppMessenger.Publish(new BulkDownloadOperationMessage(IsBulkOperationInProcess ? BulkDownloadState.InProcess : BulkDownloadState.Canceled));

			// Discovery is restarted as the last step of the reset.
			StartDiscovery();
		}

		private async Task ProcessBulkDownloadHandler()
		{
			_isFromBulkConfig = false;
			// Takes the selected devices from the whole Devices list. An empty list still reaches
			// BuildDownloadQueue; only a null Devices returns early.
			var userSelectedDevices = Devices?.ToList().Where(x => ((DeviceInfoViewModel)x).IsDeviceSelectedForBulkOperation).ToList();

			if (userSelectedDevices is null)
			{
				return;
			}

			var downloaderViewModel = ServiceFactoryExtensions.GetInstance<BulkDownloadLoggersViewModel>(Bootstrapper.Container);
			// Hands over the reset command so the popup can end bulk mode when it closes.
			downloaderViewModel.ResetBulkDownloadFlowCommand = ResetBulkOperationFlowCommand;
			// The popup is opened only when the queue reports a valid operation. The analytics
			// event below is recorded either way.
			if (downloaderViewModel.BuildDownloadQueue(userSelectedDevices).hasValidOperation)
			{
				// Lets OnAppearing on Android pop back to the root page after the popup.
				isBulkDownloadPopupShown = true;
				await NavigationService.NavigateToAsync("BulkDownloadLoggersPopup", displayType: DisplayType.Popup);
			}

			RecordMixpanelEvent("HC_Bulk_Download", "Devices");
		}

		private async Task ProcessBulkConfigureHandler()
		{
			_isFromBulkConfig = true;
			// The selected devices are collected the same way as for bulk download.
			var userSelectedDevices = Devices?.ToList().Where(x => ((DeviceInfoViewModel)x).IsDeviceSelectedForBulkOperation).ToList();
			if (userSelectedDevices is null)
			{
				return;
			}

			var configurerViewModel = ServiceFactoryExtensions.GetInstance<BulkConfigureLoggersViewModel>(Bootstrapper.Container);
			configurerViewModel.ResetBulkConfigFlow = ResetBulkOperationFlowCommand;

			// Nghl users always get the Nghl popup after their data is prepared, with no queue
			// validity check and without setting isBulkDownloadPopupShown. Other users get a popup
			// only if BuildConfigureQueue reports it as valid.
			if (NorsaFen.IsNghlUser)
			{
				// Lets the popup refresh a device's org by serial number through UpdateOrg.
				configurerViewModel.UpdateOrgCommand = UpdateOrgOnDataPlanActivateCommand;
				await configurerViewModel.PrepareNGHlBulkConfigurData(userSelectedDevices);
				await NavigationService.NavigateToAsync("BulkConfigurationNGHLPopup", displayType: DisplayType.Popup);
			}
			else if (configurerViewModel.BuildConfigureQueue(userSelectedDevices).IsBulkConfigureValid)
			{
				isBulkDownloadPopupShown = true;
				await NavigationService.NavigateToAsync("BulkConfigurLoggersPopup", displayType: DisplayType.Popup);
			}
		}

		private async Task HandleBulkOperationCommand(object obj)
		{
			// The configure operation takes its time zone from preferences before bulk mode is
			// toggled.
			LorraVex.Devices.Configuration.ConfigureDeviceOperation.Instance.ConfigurationTimeZoneID = Preferences.TimeZoneIdForConfiguration;

			// A null argument gives false. Otherwise Convert.ToBoolean is used: the string "True"
			// gives true and 0 gives false, while a string other than True or False throws
			// FormatException.
			IsCongfigureEnabled = obj != null && Convert.ToBoolean(obj);

			// Each call flips bulk mode, and the message tells listeners the new state.
			IsBulkOperationInProcess = !IsBulkOperationInProcess;
			GalraLio.AppMessenger.Publish(new BulkDownloadOperationMessage(IsBulkOperationInProcess ? BulkDownloadState.InProcess : BulkDownloadState.Canceled));

			if (!IsBulkOperationInProcess)
			{
				IsFooterVisible = false;
			}

			// The list is rebuilt in both directions, so the selection UI appears or disappears.
			var filteredDevices = await GetFilteredDevices(Devices, Filters);
			PerformOrderBy(filteredDevices);
		}

		public override Task InitializeFilters()
		{
			// Runs on a background task. It builds the default filters, copies IsSelected from
			// persisted items with the same Id, and ignores persisted items with no match, such as
			// an organisation filter, which AddMyOrganisationFilter restores.
			return Task.Run(async () =>
			{
				var appliedFilters = await _filterByService.GetAllFilterByItemsAsync();

				var availableFilters = GetFiltersForDevices();

				if (appliedFilters is not null && appliedFilters.Count > 0)
				{
					foreach (var filter in availableFilters)
					{
						var appliedFilter = appliedFilters.FirstOrDefault(appliedFilter => filter.Data.Id.Equals(appliedFilter.Data.Id));

						if (appliedFilter is not null)
						{
							filter.IsSelected = appliedFilter.IsSelected;
						}
					}
				}

				Filters = availableFilters;

				var appliedOrderBy = await _orderByService.GetAllOderByItemsAsync();

				// A non-empty persisted ordering list replaces the defaults entirely. An empty or
				// null one falls back to GetOrderByFilterList.
				OrderbyItems = (appliedOrderBy != null && appliedOrderBy.Count > 0) ? appliedOrderBy : GetOrderByFilterList();

				SetOrderByAndFilterText();
			});
		}

		protected override List<SelectableData<OrderByMenuItem>> GetOrderByFilterList()
		{
			// Every item is marked exclusive, and discovery time is the only one selected by
			// default.
			return new List<SelectableData<OrderByMenuItem>>
			{
				new(){Data = new(){DisplayString=AppResources.Option_Name, PropertyName = "DeviceName"},IsExclusive = true,IsSelected=false},
				new(){Data = new(){DisplayString=AppResources.Option_Group, PropertyName = "Group"} ,IsExclusive = true,IsSelected=false},
				new(){Data = new(){DisplayString= AppResources.Option_SerialNumber, PropertyName= "SerialNumber"}, IsExclusive = true,IsSelected=false},
				new(){Data = new(){DisplayString= AppResources.Option_Model, PropertyName= "ModelName"}, IsExclusive = true,IsSelected=false},
				new(){Data = new(){DisplayString=AppResources.Option_DiscoveryTime, PropertyName="StateChangedTime"},IsSelected=true,IsExclusive = true},
			};
		}

		protected override ObservableCollection<SelectableData<Filter>> GetFiltersForDevices()
		{
			// The Ids 1 to 6 are what persisted selections are matched against.
			// AddMyOrganisationFilter builds its Id from this collection's count. Only All starts
			// selected and is exclusive.
			return new()
			{
					new()
					{
						Data= new()
						{
							Id=1,
							DisplayName= AppResources.LabelAll,
							Predicate = x => true
						},
						IsSelected=true,
						IsExclusive = true
					},
					new()
					{
						Data=new()
						{
							Id=2,
							DisplayName= AppResources.LabelGateways,
							Predicate=  x => x.Device.Properties.IsGateway.Value
						},
						IsSelected=false,
						IsExclusive = false
					},
					new()
					{
						Data = new()
						{
							Id=3,
							DisplayName= AppResources.LabelLoggers,
							Predicate= x => !x.Device.Properties.IsGateway.Value
						},
						IsSelected=false,
						IsExclusive = false
					},
					new()
					{
						Data= new()
						{
							Id=4,
							DisplayName= AppResources.LabelFavorite,
							Predicate= x => x.IsFavourite
						},
						IsSelected=false,
						IsExclusive = false
					},
					new()
					{
						Data= new()
						{
							Id=5,
							DisplayName= AppResources.LabelMyDevices,
							Predicate= (x) =>
							{
								// Delegates to MyDevicesPredicate.
								bool retVal = MyDevicesPredicate(x);
								return retVal;
							}
						},
						IsSelected=false,
						IsExclusive = false
					},
					new()
					{
						Data= new()
						{
							Id=6,
							DisplayName= AppResources.LabelUngrouped,
							Predicate= x => String.IsNullOrEmpty(x.Group)
						},
						IsSelected=false,
						IsExclusive = false
					}
			};
		}

		private void OnClosingDeviceConnection(ClosingDeviceConnectionMessage obj)
		{
			// A closing connection rebuilds the filtered and ordered list on a background task.
			_ = Task.Run(async () =>
			{
				var filteredDevices = await GetFilteredDevices(Devices, Filters);
				PerformOrderBy(filteredDevices);
			});
		}

		protected virtual void LocationStateChanged(LocationStateChangedMessage obj)
		{
			_ = ManageLocationPermissionsStatus().SafeFireAndForget();
		}

		protected virtual void BluetoothStateChanged(BluetoothStateChangedMessage obj)
		{
			// Stored so the welcome-message checks in both handlers can see the latest Bluetooth
			// state.
			_isBluetoothEnabled = obj.IsBluetoothEnabled;
			if (!obj.IsBluetoothEnabled)
			{
				// On Mac, only MX devices are dropped, so devices of other types stay in the list.
				// The disabled message is shown only when nothing is left. On other platforms
				// every device is cleared.
				if (_platformInfo.CurrentPlatform == Platform.Mac)
				{
					// Properties are cast to the LorraVex interface to read DeviceType.
					var bleDevices = Devices.Where(c => ((LorraVex.Devices.Properties.IProperties)c.Device.Properties).DeviceType.Value == DeviceType.MX).ToList();

					foreach (var d in bleDevices)
					{
						Devices.Remove(d);
					}

					// FilteredDevices is changed only on the main thread. Devices was updated
					// directly just above.
					MainThread.BeginInvokeOnMainThread(() =>
					{
						foreach (var d in bleDevices)
						{
							FilteredDevices.Remove(d);
						}
					});

					this.LoadingMessage = AppResources.MessageScanningForUsbLoggers;

					if (!FilteredDevices.Any())
					{
						ShouldShowBluetoothDisbledMessage = !_isBluetoothEnabled;
					}
				}
				else
				{

					ShouldShowBluetoothDisbledMessage = !_isBluetoothEnabled;

					Devices.Clear();

					MainThread.BeginInvokeOnMainThread(() => FilteredDevices.Clear());
				}
			}
			else if (Preferences.ShowWelcomeMessage && _isApplicationLaunched && _platformInfo.CurrentPlatform == Platform.UWP && _isBluetoothEnabled && _initialPermissionsAreAsked)
			{
				_isApplicationLaunched = false;

				// On Widows platform, sometimes with Bluetooth call BluetoothEnabledHandler of BluetoothStateChanged message is fired before permission state changed call back.
				// The reson for welcome message appering before allowing permissions.
				_ = DisplayWelcomeMessage().SafeFireAndForget();
			}

			ApplicationLogger._LogInfo(this, $"Bluetooth State: {obj.IsBluetoothEnabled}", "BluetoothStateChanged");

			// Location status is re-checked after every Bluetooth change, whether it turned on or
			// off.
			_ = ManageLocationPermissionsStatus().SafeFireAndForget();
		}

		protected void DeviceServiceDevicesUpdated(DeviceDataChangeMessage obj)
		{
			// Off Mac, device updates are dropped while Bluetooth is off. On Mac, USB devices
			// still come through.
			if (_platformInfo.CurrentPlatform != Platform.Mac && _platformService.IsBluetoothEnabled() == false)
			{
				return;
			}

			GenerateDeviceInfoView<IDeviceInfo>(obj.DiscoveredDevices);
			var device = obj?.DiscoveredDevices?.FirstOrDefault();

			// Only the first discovered device is inspected. A USB device in range shows or hides
			// the Bluetooth messages and the scanning state depending on IsBluetoothDisabled.
			if (device?.Properties?.DeviceType?.Value == DeviceType.USB && device?.Properties?.PresenceState?.Value == PresenseState.InRange)
			{
				if (IsBluetoothDisabled)
				{
					ShouldShowBluetoothEnabledMessageUmpUsb = true;
					ShouldShowBluetoothDisbledMessage = true;
					IsScanning = false;
				}
				else
				{
					ShouldShowBluetoothEnabledMessageUmpUsb = false;
					ShouldShowBluetoothDisbledMessage = false;
					IsScanning = true;
				}
			}
		}

		protected override void ShouldShowScanningAnimation()
		{
			// Decides which of the list, scanning animation or no-devices message is shown, in
			// priority order: a connected device first, then any filtered devices, then the empty
			// cases.
			ShowNoDeviceFoundMessage = false;

			if (_deviceService.ConnectedDevice != null)
			{
				ShouldShowDevicesList = true;
				IsScanning = false;
			}
			else if (FilteredDevices.Any())
			{
				DevicesFound = true;
				ShouldShowDevicesList = true;
				IsScanning = false;
				ShouldShowBluetoothDisbledMessage = false;

				if (_platformInfo.CurrentPlatform == Platform.Mac && IsBluetoothDisabled)
				{
					ShouldShowBluetoothEnabledMessageUmpUsb = true;
				}
				else
				{
					ShouldShowBluetoothEnabledMessageUmpUsb = false;
				}

				// For example, on Mac with Bluetooth off and a user who is not Nghl, the USB
				// message is shown and the header collapses to 0. Every other case uses 50.
				HeaderSize = ShouldShowBluetoothEnabledMessageUmpUsb && !IsNghlUser ? 0 : 50;
			}
			else
			{
				//to avoideing the clash between showing searching animation or showing no device animation when the use had turned off the BT
				if (_platformInfo.CurrentPlatform != Platform.Mac)
				{
					// Off Mac, an empty list with any disabled-service or permission message
					// already showing leaves the display as it is.
					if (ShouldShowBluetoothDisbledMessage || ShouldShowLocationDisbledMessage || ShouldShowGrantPermissionMessage || ShouldShowGrantBluetoothScanPermissionMessage)
					{
						return;
					}
				}

				DevicesFound = false;

				// With no search text, an empty list means discovery is still running. With search
				// text, the no-match message is shown, using the gateways wording when the
				// gateways filter is the selected one.
				if (String.IsNullOrEmpty(SearchText))
				{
					ShouldShowDevicesList = false;
					IsScanning = true;
				}
				else
				{
					ShowNoDeviceFoundMessage = true;
					NoDevicesFoundMessage = SelectedFiltersInText == AppResources.LabelGateways ? AppResources.MessageNoGatewaysFound : AppResources.MessageNoDevicesFound;
					ShouldShowDevicesList = false;
					IsScanning = false;
				}
			}
		}

		private async Task DisplayAnalyticsMessage()
		{
			// Shown only while the preference asks for it. The callback index follows the button
			// array order.
			if (Preferences.ShowAnalyticsMessage == true)
			{
				await DialogService.ShowMessage(AppResources.AppAnalytics, AppResources.AppAnalyticsMessage, string.Empty,
					async (result) =>
					{
						switch (result)
						{
							case 0:
								Preferences.ShowAnalyticsMessage = false;
								Preferences.EnableAnalytics = true;
								await HideDialog();
								break;
							case 1:
								Preferences.ShowAnalyticsMessage = false;
								Preferences.EnableAnalytics = false;
								await HideDialog();
								break;
							// Learn more opens the policy page but does not clear
							// ShowAnalyticsMessage, so the prompt can appear again.
							case 2:
								await _platformService.OpenUriAsync("https://privacy.example/corp/privacy-policy");
								await HideDialog();
								break;
						}
					},
					TextAlignment.Center,
					new string[] { AppResources.HelpImproveTheApp, AppResources.NotNow, AppResources.Learnmore });
			}
		}

		public override async void OnAppearing()
		{
			// While the data plan popup is open, nothing below runs. That keeps subscriptions and
			// connection state as they were when the popup opened.
			base.OnAppearing();

			if (_isDataPlanPopupOpened)
			{
				return;
			}

			ApplicationLogger._LogInfo(this, "Registering Handlers for => DeviceConnectionStateChangedMessege, DeviceDataChangeMessage", "OnAppearing");
			GalraLio.AppMessenger.Subscribe<DeviceConnectionStateChangedMessege>(DeviceConnectionStateChanged_Handler);
			GalraLio.AppMessenger.Subscribe<DeviceDataChangeMessage>(DeviceServiceDevicesUpdated);
			// The resume handler, first subscribed in the constructor, is removed before it is
			// added, so each appearance re-registers it from a clean state.
			GalraLio.AppMessenger.Unsubscribe<OnResumeMessage>(CheckLocationStatus);
			GalraLio.AppMessenger.Subscribe<OnResumeMessage>(CheckLocationStatus);

			// Outside bulk mode, asks the container's DeviceDetailsViewModel to close its
			// connection. Returning to this list therefore ends any open device session.
			if(!IsBulkOperationInProcess)
			{
				var vm = ServiceFactoryExtensions.GetInstance<DeviceDetailsViewModel>(Bootstrapper.Container);
				await vm.CloseConnection();
			}

			IsConnectingToDevice = false;

			_ = ManageLocationPermissionsStatus().SafeFireAndForget();

			// Created once and given this view model as its parent.
			if (DevicesBulkConfigurationViewModel == null)
			{
				DevicesBulkConfigurationViewModel = new DevicesBulkConfigurationViewModel(this);
			}

			if (_platformInfo.CurrentPlatform == Platform.droid)
			{
				// The async method runs synchronously up to its first await, so
				// ShowFileMigrationPopup reads IsFirstLaunchAfterAndroid10Target before the flag
				// is cleared below.
				_ = DisplayMigrationMessage().SafeFireAndForget();

				if (Preferences.IsFirstLaunchAfterAndroid10Target)
				{
					Preferences.IsFirstLaunchAfterAndroid10Target = false;
				}
			}

			// Bulk download is hidden when the selected filter text equals the gateways label.
			IsBulkDownloadVisible = SelectedFiltersInText != AppResources.LabelGateways;

			// On Android, after a bulk popup the navigation stack is popped to the root once.
			if (isBulkDownloadPopupShown && _platformInfo.CurrentPlatform == Platform.droid)
			{
				await NavigationService.PopToRoot();
				isBulkDownloadPopupShown = false;
			}
		}

		private void UpdateFileImportStatus(FileImportResult status)
		{
			// Each of the three results gets its own dialog. Any other value shows nothing. The
			// dialogs are not awaited.
			if (status == FileImportResult.Success)
			{
				BaseViewModel.DialogService.ShowMessage(AppResources.TitleSuccess, AppResources.FileMigrationSuccessMessage, "", AppResources.ButtonOK);
			}
			else if (status == FileImportResult.Fail)
			{
				BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.FileMigrationFailureMessage, string.Empty, AppResources.ButtonOK);
			}
			else if (status == FileImportResult.NoFilesToMigrate)
			{
				BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.InvalidMigrationFilesMessage, string.Empty, AppResources.ButtonOK);
			}
		}

		private async Task DisplayMigrationMessage()
		{
			if (ShowFileMigrationPopup())
			{
				// The preference is cleared before the dialog is shown, so the migration prompt is
				// offered only once whichever button is chosen.
				Preferences.ShowInternalStorageWarningPopup = false;
				await DialogService.ShowMessage(AppResources.TitleInformation, AppResources.MessageScopeStorageChange, string.Empty, AppResources.ButtonNameMigrate, AppResources.ButtonNameSkip,
					async (result) =>
					{
						if (result)
						{
							// Migrate imports files outside admin mode and reports the result.
							// Skip does nothing.
							UpdateFileImportStatus(await ServiceFactoryExtensions.GetInstance<IImportFileService>(Bootstrapper.Container).ImportHoboFiles(isInAdminMode: false));
						}
					});
			}
		}

		private async Task DisplayWelcomeMessage()
		{
			var data = new string[] { AppResources.ButtontNameQuickStart, AppResources.ButtonNameDontShowAgain, AppResources.ButtonNameOk };
			var tuple = new Tuple<string, string, string[]>(AppResources.TitleWelcome, AppResources.MessageWelcome, data);
			// On iOS the welcome content is passed as a popup page's navigation data (title,
			// message, button labels). Elsewhere a dialog is used, and its button index goes to
			// HandleWelcomePopupClick.
			if (Microsoft.Maui.Devices.DeviceInfo.Current.Platform == DevicePlatform.iOS)
			{
				await NavigationService.NavigateToAsync("WelcomePopup", displayType: DisplayType.Popup, navigationData: tuple);
			}
			else
			{
				await DialogService.ShowMessage(AppResources.TitleWelcome, AppResources.MessageWelcome, string.Empty, async result => await HandleWelcomePopupClick(result), TextAlignment.Center, data);
			}
		}

		public async Task HandleWelcomePopupClick(int result)
		{
			Dictionary<string, object> attributes = new Dictionary<string, object>();

			// The index follows the button order: 0 is quick start, 1 is don't show again, 2 is
			// OK. Each case records the action label and then queues the analytics prompt. Any
			// other index does nothing.
			switch (result)
			{
				case 0:
					attributes = new Dictionary<string, object>
													{
														{"action", AppResources.ButtontNameQuickStart }
													};
					RecordMixpanelEvent("HC_Welcome_Message", "Devices", attributes);
					// Quick start opens the guide page but leaves ShowWelcomeMessage set and does
					// not close the dialog.
					await _platformService.OpenUriAsync("https://guide.example/resources/mx-data-logger-guide/");
					_ = DisplayAnalyticsMessage().SafeFireAndForget();
					break;
				case 1:
					attributes = new Dictionary<string, object>
													{
														{ "action", AppResources.ButtonNameDontShowAgain }
													};
					RecordMixpanelEvent("HC_Welcome_Message", "Devices", attributes);
					_ = DisplayAnalyticsMessage().SafeFireAndForget();
					// Only this choice turns welcome messages off. On iOS the modal page is
					// removed.
					Preferences.ShowWelcomeMessage = false;
					if (Microsoft.Maui.Devices.DeviceInfo.Current.Platform == DevicePlatform.iOS)
					{
						await NavigationService.RemoveModalPageAsync();
					}
					break;
				case 2:
					attributes = new Dictionary<string, object>
													{
															{ "action", AppResources.ButtonNameOk }
													};
					RecordMixpanelEvent("HC_Welcome_Message", "Devices", attributes);
					// OK closes the iOS modal page or hides the dialog on other platforms.
					if (Microsoft.Maui.Devices.DeviceInfo.Current.Platform == DevicePlatform.iOS)
					{
						await NavigationService.RemoveModalPageAsync();
					}
					else
					{
						await HideDialog();
					}
					_ = DisplayAnalyticsMessage().SafeFireAndForget();
					break;
			}
		}

		public bool ShowFileMigrationPopup()
		{
			// All three preferences must be true for the migration prompt to appear.
			return Preferences.IsAppUpdated && Preferences.IsFirstLaunchAfterAndroid10Target && Preferences.ShowInternalStorageWarningPopup;
		}

		public override void OnDisAppearing()
		{
			base.OnDisAppearing();

			// Returns early while the data plan popup is open, matching OnAppearing, so the
			// handlers stay registered.
			if (_isDataPlanPopupOpened)
			{
				return;
			}

			// Leaving the page while bulk mode is on runs the full reset: filters are re-applied,
			// a Canceled message is published and discovery restarts.
			if (IsBulkOperationInProcess)
			{
				ResetBulkOperationFlowCommand.Execute(null);
			}

			ApplicationLogger._LogInfo(this, "DevicesViewModel => OnDisAppearing", "OnDisAppearing");

			ApplicationLogger._LogInfo(this, "UnRegistering Handlers for => DeviceConnectionStateChangedMessege, DeviceDataChangeMessage", "OnDisAppearing");
			GalraLio.AppMessenger.Unsubscribe<DeviceConnectionStateChangedMessege>(DeviceConnectionStateChanged_Handler);
			GalraLio.AppMessenger.Unsubscribe<DeviceDataChangeMessage>(DeviceServiceDevicesUpdated);

			// This message was first subscribed in the constructor and is subscribed again in
			// OnAppearing, so resume events recheck location once the page is back.
			GalraLio.AppMessenger.Unsubscribe<OnResumeMessage>(CheckLocationStatus);

			IsConnectingToDevice = false;
		}

		protected virtual void PermissionStateChanged_Handler(PermissionStateChangedMessage obj)
		{
			ApplicationLogger._LogInfo(this, "DevicesViewModel => PermissionStateChanged_Handler is getting executed", "PermissionStateChanged_Handler");

			// Records that permissions were asked, so BluetoothStateChanged can show the welcome
			// message on UWP.
			_initialPermissionsAreAsked = true;

			// The else branch belongs to this outer check, so the analytics prompt appears only
			// when the welcome message is disabled or was already handled. On UWP with Bluetooth
			// still off, neither is shown.
			if (Preferences.ShowWelcomeMessage && _isApplicationLaunched)
			{
				if (_platformInfo.CurrentPlatform == Platform.UWP)
				{
					// on wndows workflow BT enable/Disable event is trigger before permission changed message
					// hence need to ckeck for BTState alaso before display welcome message
					if (_isBluetoothEnabled)
					{
						_isApplicationLaunched = false;
						_ = DisplayWelcomeMessage().SafeFireAndForget();
					}
				}
				else
				{
					_isApplicationLaunched = false;
					_ = DisplayWelcomeMessage().SafeFireAndForget();
				}
			}
			else
			{
				_ = DisplayAnalyticsMessage().SafeFireAndForget();
			}

			// On Android, when both location and Bluetooth results are present, discovery is
			// stopped before the status is re-checked. A location result alone only re-checks.
			if (_platformInfo.CurrentPlatform == Platform.droid && obj.PermissionResult.ContainsKey(AppPermission.Location) && obj.PermissionResult.ContainsKey(AppPermission.Bluetooth))
			{
				_ = Task.Run(async () =>
				{
					StopDiscovery();

					await ManageLocationPermissionsStatus();
				});
			}
			else if (obj.PermissionResult.ContainsKey(AppPermission.Location))
			{
				_ = Task.Run(async () =>
				{
					await ManageLocationPermissionsStatus();
				});
			}

			// The Bluetooth-disabled message is re-synced after every permission change.
			ShouldShowBluetoothDisbledMessage = IsBluetoothDisabled;
		}

		private void ApplicationSettings_Chaged(ApplicationSettingsChangedMessage obj)
		{
			// Runs on a background task. Only the Units and ConnectedDevices settings are handled;
			// any other property is ignored.
			_ = Task.Run(async () =>
			  {
				  if (obj.ChangedProperty == "Units")
				  {
					  // A units change only refreshes the displayed data of visible devices.
					  foreach (var device in FilteredDevices)
					  {
						  device.RefreshData();
					  }
				  }
				  else if (obj.ChangedProperty == "ConnectedDevices")
				  {
					  var filteredDevices = await GetFilteredDevices(Devices, Filters);
					  PerformOrderBy(filteredDevices);

					  foreach (var device in Devices)
					  {
						  // Checks whether Group(Folder in DeviceDetails Page) already exists or not
						  // If not exist, add new group to the FilterList, OrderByMenuList
						  if (!Filters.Any(f => f.Data.DisplayName.Equals(device.Group)))
						  {
							  AddDeviceGroupToTheFiltersList(device);
						  }
					  }
				  }
			  });
		}

		protected override void OnDeviceUpdate(int deviceToUpdateIndex, IDevice updatedDevice)
		{
			// Matches by native device address and ignores the index argument. First throws
			// InvalidOperationException when no device has that address.
			var d = this.Devices.First((x) => x.Device.NativeDevice.DeviceAddress == updatedDevice.NativeDevice.DeviceAddress);
			if (d != null)
				d.Refresh(updatedDevice);
		}

		protected override IDeviceInfo GetDeviceInfo(IDevice updatedDevice)
		{
			// Resolves a new device info from the container for the device. Each call also
			// repoints the bulk configuration view model at the current FilteredDevices.
			var returnValue = ServiceFactoryExtensions.GetInstance<IDevice, IDeviceInfo>(Bootstrapper.Container, updatedDevice);

			if (this.DevicesBulkConfigurationViewModel != null)
				this.DevicesBulkConfigurationViewModel.Devices = FilteredDevices;

			return returnValue;
		}

		protected IDeviceInfo FindDeviceInfo(string deviceAdderess)
		{
			// Searches only FilteredDevices, so a device hidden by the current filters is not
			// found.
			return FilteredDevices.FirstOrDefault(d => d.Device.DeviceAddress.Equals(deviceAdderess));
		}

		private void DeviceConnectionStateChanged_Handler(DeviceConnectionStateChangedMessege obj)
		{
			// The session's connected device is updated for every message, even in bulk mode. A
			// serial number that is not in FilteredDevices leaves it null.
			if (obj.Status == STATUS_CODES.STATUS_OK && obj.SubStatus == STATUS_CODES.STATUS_DEVICE_CONNECTION_CONNNECTED)
			{
				GalraLio.Session.ConnectedDevice = FilteredDevices.FirstOrDefault(x => x.SerialNumber == obj.Device.Properties.SerialNumber.Value);
			}
			else
			{
				GalraLio.Session.ConnectedDevice = null;
			}

			// In bulk mode no navigation or dialogs are shown.
			if (IsBulkOperationInProcess)
				return;

			MainThread.BeginInvokeOnMainThread(async () =>
			{
				if (obj.Status == STATUS_CODES.STATUS_OK && obj.SubStatus == STATUS_CODES.STATUS_DEVICE_CONNECTION_CONNNECTED)
				{
					IsConnectingToDevice = false;
					// This handler unsubscribes itself once connected, so later connection
					// messages do not trigger a second navigation while the details page is open.
					GalraLio.AppMessenger.Unsubscribe<DeviceConnectionStateChangedMessege>(DeviceConnectionStateChanged_Handler);
					var deviceInfo = FindDeviceInfo(obj.Device.DeviceAddress);

					if (deviceInfo != null)
					{
						if (!String.IsNullOrEmpty(deviceInfo.Password))
						{
							// The password is stored per serial number, or an empty string when
							// none was entered, so an older entry for that serial is overwritten.
							SecureStorageUtility.LoggerPassword[deviceInfo.SerialNumber] = deviceInfo.Password;
						}
						else
						{
							SecureStorageUtility.LoggerPassword[deviceInfo.SerialNumber] = string.Empty;
						}

						deviceInfo.Password = string.Empty; // in case if the reconnect flow updated the password
						// Devices that are not USB-controlled are removed from both lists while
						// they are connected. USB-controlled ones stay.
						if (!deviceInfo.Device.Properties.IsUSBControlled.Value)
						{
							FilteredDevices.Remove(deviceInfo);
							Devices.Remove(deviceInfo);
						}

						this.IsScanning = false;
						ApplicationLogger._LogInfo(this, "Navigate to the device details page => Device Serial: " + deviceInfo?.Device?.Properties?.ModelNumber.Value, "DeviceConnectionStateChanged_Handler");

						// Create pop up window customize for development device.
						bool isNavigated;
						// The model number, cast to int, decides between the development page and
						// the details page.
						if (UtilityMethods.IsDevelopmentDevice((int)deviceInfo.Device.Properties.ModelNumber.Value))
						{
							isNavigated = await NavigationService.NavigateToAsync<DevelopmentDevicesViewModel>(deviceInfo);
						}
						else
						{
							isNavigated = await NavigationService.NavigateToAsync<DeviceDetailsViewModel>(deviceInfo);
						}

						if (!isNavigated)
						{
							// If navigation fails, the dialog's action disconnects the device,
							// re-subscribes this handler (it was removed on connect), hides the
							// dialog and closes the details connection.
							await DialogService.ShowMessage(AppResources.TitleConnectionError, AppResources.MessageErrorNavigatingNextPage, "", AppResources.ButtonNameOk, async () =>
							{
								await ServiceFactoryExtensions.GetInstance<IDeviceService>(Bootstrapper.Container).Disconnect(deviceInfo.Device);
								GalraLio.AppMessenger.Subscribe<DeviceConnectionStateChangedMessege>(DeviceConnectionStateChanged_Handler);
								await NavigationService.HideDialog();
								await ServiceFactoryExtensions.GetInstance<DeviceDetailsViewModel>(Bootstrapper.Container).CloseConnection();
							});
						}

						// The connection timer is stopped after the navigation attempt, whether or
						// not it succeeded.
						deviceInfo.StopConnectionTimer();
					}
				}
				else if (obj.Status == STATUS_CODES.STATUS_DEVICE_BUSY)
				{
					// A busy status in this position only clears the connecting state and
					// recalculates the scanning display.
					IsConnectingToDevice = false;
					ShouldShowScanningAnimation();
				}
				else if (obj.Status == STATUS_CODES.STATUS_DEVICE_CONNECTION_FAILED || obj.Status == STATUS_CODES.STATUS_DEVICE_CONNECTION_FAILED || obj.Status == STATUS_CODES.STATUS_DEVICE_CONNECTION_LOST)
				{
					// A failed or lost connection hides any dialog and shows a connection error.
					IsConnectingToDevice = false;
					await NavigationService.HideDialog();
					await DialogService.ShowMessage(AppResources.TitleConnectionError, AppResources.ErrorUnableConnectTime, string.Empty, AppResources.ButtonClose, null, TextAlignment.Center, false);
					IsConnectingToDevice = false;

					ApplicationLogger._LogInfo(this, "Unable to connect device " + obj.Device.Properties.SerialNumber?.Value, "DeviceConnectionStateChanged_Handler");
				}
				else if (STATUS_CODES.STATUS_AUTHENTICATION_FAILED == obj.Status)
				{
					IsConnectingToDevice = false;
					//Password was wrong
					ApplicationLogger._LogInfo(this, $"Authentication Failed While Connecting To Device {obj.Device.Properties.ModelNumber.Value}", "DeviceConnectionStateChanged_Handler");
					await NavigationService.HideDialog();

					// For gateways only an error is shown. For loggers, closing the dialog looks
					// the device up by serial in Devices and opens its password popup.
					if (obj.Device.Properties.IsGateway.Value)
					{
						await DialogService.ShowMessage(AppResources.TitleConnectionError, AppResources.ErrorAuthenticateGateway, string.Empty, AppResources.ButtonClose, null, TextAlignment.Center, false);
					}
					else
					{
						//Ask for password and then proceed
						await DialogService.ShowMessage(AppResources.TitleConnectionError, AppResources.ErrorAuthenticateDevice, string.Empty, AppResources.ButtonClose, async () =>
						{
							var deviceInfo = Devices.Where((arg) => arg.SerialNumber == obj.SerialNumber).FirstOrDefault();

							if (deviceInfo != null)
							{
								await deviceInfo.ShowDevicePasswordPopup();
							}
						}, TextAlignment.Center, false);
					}
				}
				else if (STATUS_CODES.STATUS_DEVICE_CONNECTION_CLOSED == obj.Status)
				{
					// A closed connection is reported only if a connection attempt was in
					// progress. Otherwise it is ignored.
					if (IsConnectingToDevice)
					{
						IsConnectingToDevice = false;

						await NavigationService.HideDialog();
						await DialogService.ShowMessage(AppResources.TitleConnectionError, AppResources.MessageConnectionClosed, string.Empty, AppResources.ButtonClose, null, TextAlignment.Center, false);
					}
				}
				else if (STATUS_CODES.STATUS_CANCELLED == obj.Status)
				{
					// Cancellation hides the dialog without further messages.
					IsConnectingToDevice = false;

					await NavigationService.HideDialog();
				}
				else if (STATUS_CODES.STATUS_DEVICE_BUSY == obj.Status)
				{
					IsConnectingToDevice = false;

					await NavigationService.HideDialog();
					//Show device busy popup
					await ShowConnectionBusy(obj.Device);
				}
				else if (STATUS_CODES.STATUS_INSUFFICIENT_PERMISSION == obj.Status)
				{
					// Insufficient permission hides any dialog and shows the insufficient-access
					// error.
					IsConnectingToDevice = false;

					await NavigationService.HideDialog();
					await DialogService.ShowMessage(AppResources.TitleConnectionError, AppResources.MessageConnectionFailedForInsufficientAccess, string.Empty, AppResources.ButtonClose, null, TextAlignment.Center, false);
				}
				else if (STATUS_CODES.STATUS_INSUFFICIENT_PERMISSION == obj.Status)
				{
					IsConnectingToDevice = false;

					await NavigationService.HideDialog();
					await DialogService.ShowMessage(AppResources.TitleConnectionError, AppResources.MessageConnectionFailedForAuthentication, string.Empty, AppResources.ButtonClose, null, TextAlignment.Center, false);
				}
			});
		}

		private async Task ShowConnectionBusy(IDevice device)
		{
			bool result = false;
			string msgDot = "•";
			string Title = AppResources.RXStationBusyTitle;
			// Builds the message from a first line followed by four bullet lines, one resource
			// string each.
			StringBuilder sb = new StringBuilder(AppResources.RXStationBusyMessage1);
			sb.Append(Environment.NewLine);
			sb.Append(msgDot);
			sb.Append(AppResources.RXStationBusyMessage2);
			sb.Append(Environment.NewLine);
			sb.Append(msgDot);
			sb.Append(AppResources.RXStationBusyMessage3);
			sb.Append(Environment.NewLine);
			sb.Append(msgDot);
			sb.Append(AppResources.RXStationBusyMessage4);
			sb.Append(Environment.NewLine);
			sb.Append(msgDot);
			sb.Append(AppResources.RXStationBusyMessage5);

			await BaseViewModel.DialogService.ShowMessage(Title, sb.ToString(), string.Empty, (res) =>
			{
				// Button 0 (Retry) sets retry mode on and button 1 (Cancel) sets it off. Any other
				// index leaves it off. The device is cast to the concrete LorraVex device type.
				switch (res)
				{
					case 0:
						result = true;
						break;
					case 1:
						result = false;
						break;
				}

				((LorraVex.Devices.Device)device).IsRetryMode = result;
			}, TextAlignment.Center, new string[] { AppResources.ButtonNameRetry, AppResources.ButtonNameCancel });
		}

		private void OnDataPlanpopupOpened(DataPlanPopupOpenFromBulkConfig obj)
		{
			// A null message counts as the popup being closed.
			_isDataPlanPopupOpened = obj?.IsPopupOpened ?? false;
		}
	}
}
