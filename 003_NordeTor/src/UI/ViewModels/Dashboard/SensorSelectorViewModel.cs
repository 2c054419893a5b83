/*
 * Backs a sensor-picking popup that listens for device discovery, turns each discovered device
 * into selectable sensor channels and forwards picks and removals to the widget view model it is
 * given, whose ChartDataSource holds the chosen channels. OnAppearing resets the lists, checks
 * permissions and subscribes to Bluetooth, location and resume messages, adding the device-update
 * subscription a second later; OnDisappearing removes these, partly through StopLoggerDiscovery.
 * WidgetViewModel must be set before ChartDataSource or MaximumNumberOfChannels is read, since
 * both read through it. Done and Cancel both close the dialog and publish an advertisement update.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using LightInject;
using Microsoft.Maui;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.BL.Models;
using NordeTor.UI.Enums;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Manager;
using LorraVex.Platform;
using LorraVex.Sensors;

namespace NordeTor.UI.ViewModels.Dashboard
{
    using Command = NordeTor.UI.Utilities.Command;

	public class SensorSelectorViewModel : BaseDevicesViewModel
	{
		private bool _isScanning;
		private List<SensorSelectorViewType> _views;
		private ObservableCollection<ChartData> _editChartDataSource;
		/// <summary>
		/// Taken by OnSensorSelected so its duplicate check, count check and hand-off to the widget
		/// run as one step for concurrent callers; OnChannelDeselected does not take it.
		/// </summary>
		private object _syncLock = new object();
		private EditChannelsViewModel _editChannelsViewModel;
		private IWidgetViewModel _widgetViewModel;
		/// <summary>
		/// Cancelled when discovery stops, so that the subscription OnAppearing makes a second later
		/// is not made once the popup has gone on or closed.
		/// </summary>
		private CancellationTokenSource _discoveryStart = new CancellationTokenSource();

		/// <summary>
		/// Stores the device and permission services, resolves platform info and the edit-channels
		/// view model from the containers, and fixes the two views the popup switches between.
		/// </summary>
		public SensorSelectorViewModel(IDeviceService deviceService, IFilterService filterService,
		   IPermissionService permissionService, IPlatformService platformService, IKeyboardService keyboardService,
		   IKnownDevicesService knownDevicesService, IOrderByService orderByService, IFilterByService filterByService) : base(filterService, keyboardService, knownDevicesService, orderByService, filterByService, platformService)
		{
			_deviceService = deviceService;
			_permissionService = permissionService;
			_platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>();
			DoneCommand = new Command(OnSelectionCompleted);
			CancelCommand = new Command(Cancel);
			_editChannelsViewModel = Bootstrapper.Container.GetInstance<EditChannelsViewModel>();
			Views = new List<SensorSelectorViewType>() { SensorSelectorViewType.SensorSelector, SensorSelectorViewType.EditSensor };
		}

		public EditChannelsViewModel EditChannelsViewModel => _editChannelsViewModel;
		public List<SensorSelectorViewType> Views
		{
			get { return _views; }
			set
			{
				_views = value;
				OnPropertyChanged(nameof(Views));
			}
		}

		public ObservableCollection<ChartData> ChartDataSource => WidgetViewModel.ChartDataSource;

		public ObservableCollection<ChartData> EditChartDataSource
		{
			get { return _editChartDataSource; }
			set { SetProperty(ref _editChartDataSource, value); }
		}
		public IWidgetViewModel WidgetViewModel
		{
			get { return _widgetViewModel; }
			set
			{
				_widgetViewModel = value;
				OnPropertyChanged(nameof(WidgetViewModel));
			}
		}

		public int MaximumNumberOfChannels => WidgetViewModel.MaximumNumberOfChannels;
		public ICommand DoneCommand { get; private set; }
		public ICommand CancelCommand { get; private set; }

		/// <summary>
		/// Ignores the device and only stops the scanning indicator.
		/// </summary>
		public void AddDeviceSensorInfo(IDevice device)
		{
			IsScanning = false;
		}

		/// <summary>
		/// Linear scan of the widget's channels, skipping null entries; serial "A1" with ordinal 2
		/// matches only a channel whose DeviceSN is "A1" and ChannelNumber is 2.
		/// </summary>
		private bool HasSensorSelectedBefore(int ordinal, string deviceSN)
		{
			bool itemFound = false;
			foreach (var channel in ChartDataSource)
			{
				if (channel != null && channel.DeviceSN.Equals(deviceSN))
				{
					if (channel.ChannelNumber.Equals(ordinal))
					{
						itemFound = true;
						break;
					}
				}

			}
			return itemFound;
		}

		/// <summary>
		/// The dialog is hidden and the update published before the empty check, so both happen
		/// even with no channel picked; the widget change and analytics event need at least one
		/// channel, and the event records TypeOfWidget as read after OnWidgetChanged.
		/// </summary>
		private void OnSelectionCompleted(object obj)
		{
			NavigationService.HideDialog();
			GalraLio.AppMessenger.Publish(new DashboardAdvertismentUpdate(true));
			if (!ChartDataSource.Any())
			{
				return;
			}
			ApplicationLogger._LogInfo(this, "Done button clicked", "OnSelectionCompleted");
			WidgetViewModel.OnWidgetChanged(WidgetType.None);
			var properties = new Dictionary<string, object>()
			{
				{"widgetType", WidgetViewModel.TypeOfWidget.ToString()},
			};
			RecordMixpanelEvent("HC_Create_Widget", "Dashboard", properties);
		}
		/// <summary>
		/// Closes the popup without undoing picks already forwarded to the widget view model.
		/// </summary>
		private void Cancel(object obj)
		{
			NavigationService.HideDialog();
			GalraLio.AppMessenger.Publish(new DashboardAdvertismentUpdate(true));
		}
		/// <summary>
		/// Returns quietly when a channel with the same tag (serial_channel) is present; at the
		/// limit it shows a message and clears the item's selection instead. Otherwise the ordinal
		/// is one past the current count, so 3 channels present gives ordinal 4.
		/// </summary>
		public void OnSensorSelected(SelectableData<WidgetChannel> selectedWidgetChannel)
		{
			lock (_syncLock)
			{
				if (ChartDataSource.Any(c => c.Tag.Equals(selectedWidgetChannel.Data.Tag)))
				{
					return;
				}
				if (ChartDataSource.Count == MaximumNumberOfChannels)
				{
					DialogService.ShowMessage(AppResources.AddChannels, string.Format(AppResources.MessageMaximumChannelsForWidget, MaximumNumberOfChannels),
						string.Empty, AppResources.ButtonNameOk, null, TextAlignment.Center);
					selectedWidgetChannel.IsSelected = false;
					return;
				}
				int ordinalId = ChartDataSource.Count + 1;
				var dataPoint = WidgetFactory.GetChartDataByDashboardChannel(selectedWidgetChannel.Data, ordinalId);
				ApplicationLogger._LogInfo(this, "channel selected => " + dataPoint?.Tag, "OnSensorSelected");
				WidgetViewModel.OnChannelSelected(dataPoint);
			}
		}
		/// <summary>
		/// Removes by tag, and only when the widget holds that tag, so deselecting a channel that
		/// was never added does nothing.
		/// </summary>
		public void OnChannelDeselected(WidgetChannel channelToRemove)
		{
			if (ChartDataSource.Any(c => c.Tag.Equals(channelToRemove.Tag)))
			{
				ApplicationLogger._LogInfo(this, "channel removed => " + channelToRemove?.Tag, "OnChannelDeselected");
				WidgetViewModel.OnChannelRemoved(channelToRemove.Tag);
			}
		}
		/// <summary>
		/// The widget reference is always passed on, but the channel list is copied into a new
		/// collection only when non-empty; with none, EditChannelsViewModel keeps the list it had,
		/// which OnAppearing clears.
		/// </summary>
		public void LoadEditChanneles()
		{
			ApplicationLogger._LogInfo(this, $"Preparing channels list for Edit channels page", "LoadEditChanneles");
			EditChannelsViewModel.WidgetViewModel = WidgetViewModel;
			if (!ChartDataSource.Any())
			{
				return;
			}
			EditChannelsViewModel.ChartDataSource = new ObservableCollection<ChartData>(ChartDataSource);
			ApplicationLogger._LogInfo(this, $"Exiting Load EditChannels", "LoadEditChanneles");
		}
		/// <summary>
		/// Undoes the subscriptions made in OnAppearing; the device-update one is removed inside
		/// StopLoggerDiscovery.
		/// </summary>
		internal void OnDisappearing()
		{
			StopLoggerDiscovery();
			GalraLio.AppMessenger.Unsubscribe<BluetoothStateChangedMessage>(BluetoothStateChanged);
			GalraLio.AppMessenger.Unsubscribe<LocationStateChangedMessage>(LocationStateChanged);
			GalraLio.AppMessenger.Unsubscribe<OnResumeMessage>(CheckLocationStatus);
		}


		/// <summary>
		/// A fresh token source is made on each call, so a cancel from an earlier
		/// StopLoggerDiscovery does not block this call's delayed subscription.
		/// </summary>
		public override void OnAppearing()
		{
			ApplicationLogger._LogInfo(this, "Senosr Selector popup opened", "OnAppearing");
			Devices?.Clear();
			SearchText = string.Empty;
			if (FilteredDevices.Count > 0)
			{
				FilteredDevices?.Clear();
			}
			EditChannelsViewModel.ChartDataSource?.Clear();
			CommandUtility.SafeFireAndForget(ManageLocationPermissionsStatus());

			// Device updates are subscribed one second after the popup opens, unless discovery has
			// stopped by then (checked on the UI thread, where it stops). Any DeviceDataChangeMessage
			// sent earlier is not seen.
			var discoveryStart = _discoveryStart = new CancellationTokenSource();
			_ = Task.Run(async () =>
			{
				await Task.Delay(1000);
				MainThread.BeginInvokeOnMainThread(() =>
				{
					if (discoveryStart.IsCancellationRequested) return;
					ApplicationLogger._LogInfo(this, "Subscribing DeviceDataChangeMessage", "OnAppearing");
					GalraLio.AppMessenger.Subscribe<DeviceDataChangeMessage>(DeviceServiceDevicesUpdated);
				});
			});
			GalraLio.AppMessenger.Subscribe<BluetoothStateChangedMessage>(BluetoothStateChanged);
			GalraLio.AppMessenger.Subscribe<LocationStateChangedMessage>(LocationStateChanged);
			GalraLio.AppMessenger.Subscribe<OnResumeMessage>(CheckLocationStatus);
		}

		/// <summary>
		/// Scanning shows only when neither the Bluetooth nor the location message is shown; the
		/// permission check is run again after the change.
		/// </summary>
		protected virtual void BluetoothStateChanged(BluetoothStateChangedMessage obj)
		{
			IsBluetoothDisabled = !obj.IsBluetoothEnabled;
			ShouldShowBluetoothDisbledMessage = IsBluetoothDisabled;
			IsScanning = !ShouldShowBluetoothDisbledMessage && !ShouldShowLocationDisbledMessage;
			CommandUtility.SafeFireAndForget(ManageLocationPermissionsStatus());
		}

		/// <summary>
		/// Same rule as BluetoothStateChanged, driven by the location flag.
		/// </summary>
		protected virtual void LocationStateChanged(LocationStateChangedMessage obj)
		{
			IsLocationDisbled = !obj.IsLocationEnalbed;
			ShouldShowLocationDisbledMessage = IsLocationDisbled;
			IsScanning = !ShouldShowBluetoothDisbledMessage && !ShouldShowLocationDisbledMessage;
			CommandUtility.SafeFireAndForget(ManageLocationPermissionsStatus());
		}
		/// <summary>
		/// Runs the permission check again on each resume message.
		/// </summary>
		private void CheckLocationStatus(OnResumeMessage obj)
		{
			CommandUtility.SafeFireAndForget(ManageLocationPermissionsStatus());
		}

		/// <summary>
		/// Cancelling first keeps a delayed subscription still waiting from OnAppearing from
		/// subscribing after this unsubscribe; the device lists are then emptied and the scanning
		/// indicator and list hidden.
		/// </summary>
		public void StopLoggerDiscovery()
		{
			ApplicationLogger._LogInfo(this, "Unsubscribing DeviceDataChangeMessage", "StopLoggerDiscovery");
			_discoveryStart.Cancel();
			GalraLio.AppMessenger.Unsubscribe<DeviceDataChangeMessage>(DeviceServiceDevicesUpdated);
			Devices.Clear();
			FilteredDevices.Clear();
			IsScanning = false;
			ShouldShowDevicesList = false;
		}

		/// <summary>
		/// Any non-empty discovery batch stops the scanning indicator, but the device view is
		/// rebuilt only when both IsPermissionGiven and IsBluetoothScanPermissionGiven are true.
		/// </summary>
		private void DeviceServiceDevicesUpdated(DeviceDataChangeMessage message)
		{
			if (message.DiscoveredDevices.Count > 0)
			{
				IsScanning = false;
			}
			if (IsPermissionGiven && IsBluetoothScanPermissionGiven)
			{
				GenerateDeviceInfoView<DeviceSensorsInfo>(message.DiscoveredDevices, true, true);
			}
		}

		/// <summary>
		/// Expects a Device; builds one selectable channel per sensor reading, except readings
		/// whose spec SID is 0, 253, 254 or 255.
		/// </summary>
		protected override IDeviceInfo GetDeviceInfo(IDevice device)
		{
			var newDevice = device as Device;
			var sensorReadingsList = from s in newDevice.SensorReadings select s;
			var deviceInfo = new DeviceSensorsInfo(device)
			{
				SerialNumber = newDevice.Properties.SerialNumber.Value,
				ModelNumber = newDevice.Properties.ModelNumber.Value.ToString(),
				Device = newDevice
			};
			var connectedDevices = new List<KnownDevice>();
			// Blocks the calling thread until the known-device list is loaded; the known name for
			// this serial, if present and non-empty, becomes LoggerName, otherwise the serial
			// number is used.
			Task.Run(async () =>
			{
				connectedDevices = await _knownDeviceService.GetKnownDevicesAsync();
			}).Wait();
			var logger = connectedDevices.FirstOrDefault(d => d.SerialNumber.Equals(newDevice.Properties.SerialNumber.Value));
			var widgetChannels = new List<SelectableData<WidgetChannel>>();
			foreach (SensorReading sensor in sensorReadingsList)
			{
				if (sensor.SensorSpec.SID == 254 || sensor.SensorSpec.SID == 255 ||
					sensor.SensorSpec.SID == 253 || sensor.SensorSpec.SID == 0)
				{
					continue;
				}
				// Type is assigned after LoggerName and MeasurementType, so the DisplayName its
				// setter rebuilds includes both; LoggerName's setter does not rebuild it.
				// MeasurementType is the label at the sensor type's numeric value in
				// SensorLabels.STRING.
				var widgetChannel = new WidgetChannel
				{
					DeviceName = newDevice.Properties.DeviceName.Value,
					SerialNumber = deviceInfo.SerialNumber,
					LoggerName = string.IsNullOrEmpty(logger?.Name) ? newDevice.Properties.SerialNumber.Value : logger.Name,
					SensorType = sensor.SensorSpec.SensorType,
					MeasurementType = SensorLabels.STRING[(int)sensor.SensorSpec.SensorType],
					ChannelNumber = sensor.Ordinal,
					SiUnit = sensor.SensorSpec.Unit.SIUnit,
					UsUnit = sensor.SensorSpec.Unit.USUnit,
					Type = sensor.Type
				};
				// Pre-checks the channel when the widget already holds the same serial and
				// ordinal, so reopening the popup shows earlier picks.
				bool sensorSelected = HasSensorSelectedBefore(sensor.Ordinal, deviceInfo.SerialNumber);
				widgetChannels.Add(new SelectableData<WidgetChannel>()
				{
					Data = widgetChannel,
					IsSelected = sensorSelected
				});
			}
			deviceInfo.SetSensors(widgetChannels);
			return deviceInfo;
		}

		/// <summary>
		/// Casts the entry at the index to DeviceSensorsInfo, the type GetDeviceInfo creates, and
		/// refreshes it in place.
		/// </summary>
		protected override void OnDeviceUpdate(int deviceToUpdateIndex, IDevice updatedDevice)
		{
			((DeviceSensorsInfo)Devices[deviceToUpdateIndex]).Refresh(updatedDevice);
		}
		/// <summary>
		/// Builds both menus on a thread-pool thread and sets their summary text after both are
		/// assigned.
		/// </summary>
		public override Task InitializeFilters()
		{
			return Task.Run(() =>
			{
				Filters = GetFiltersForSensorSelector();
				OrderbyItems = GetOrderByFilterList();
				SetOrderByAndFilterText();
			});
		}

		/// <summary>
		/// Five exclusive sort options keyed by property name; discovery time is the only one
		/// preselected.
		/// </summary>
		protected override List<SelectableData<OrderByMenuItem>> GetOrderByFilterList()
		{
			return new List<SelectableData<OrderByMenuItem>>
			{
				new SelectableData<OrderByMenuItem>()
				{
					Data = new OrderByMenuItem()
					{
						DisplayString = AppResources.Option_Name,
						PropertyName = "DeviceName"
					},
				   IsExclusive = true,
				   IsSelected = false
				},
				new SelectableData<OrderByMenuItem>()
				{
					Data = new OrderByMenuItem()
					{
						DisplayString = AppResources.Option_Group,
						PropertyName = "Group"
					},
				   IsExclusive = true,
				   IsSelected = false
				},
				new SelectableData<OrderByMenuItem>()
				{
					Data = new OrderByMenuItem()
					{
						DisplayString = AppResources.Option_SerialNumber,
						PropertyName = "SerialNumber"
					},
				   IsExclusive = true,
				   IsSelected = false
				},
				new SelectableData<OrderByMenuItem>()
				{
					Data = new OrderByMenuItem()
					{
						DisplayString = AppResources.Option_Model,
						PropertyName = "ModelName"
					},
				   IsExclusive = true,
				   IsSelected = false
				},
				new SelectableData<OrderByMenuItem>()
				{
				   Data = new OrderByMenuItem()
				   {
					   DisplayString = AppResources.Option_DiscoveryTime,
					   PropertyName = "StateChangedTime"
				   },
				   IsExclusive = true,
				   IsSelected = true
				}
			};
		}

		/// <summary>
		/// All is preselected and exclusive; the other four are non-exclusive. Loggers keeps
		/// devices whose IsGateway is false, Ungrouped those with no group, and My devices uses
		/// MyDevicesPredicate.
		/// </summary>
		public ObservableCollection<SelectableData<Filter>> GetFiltersForSensorSelector()
		{
			return new ObservableCollection<SelectableData<Filter>>
			{
				new SelectableData<Filter>()
				{
				   Data = new Filter
				   {
					   DisplayName = AppResources.LabelAll,
					   Predicate = x => true
				   },
				   IsSelected = true,
				   IsExclusive = true
				},
				new SelectableData<Filter>()
				{
				Data = new Filter
				   {
					   DisplayName = AppResources.LabelLoggers,
					   Predicate = x => x.Device.Properties.IsGateway.Value == false
				   },
				   IsSelected = false,
				   IsExclusive = false
				},
				new SelectableData<Filter>()
				{
				   Data = new Filter
				   {
					   DisplayName = AppResources.LabelFavorite,
					   Predicate = x => x.IsFavourite == true
				   },
				   IsSelected = false,
				   IsExclusive = false
				},
				new SelectableData<Filter>()
				{
				   Data = new Filter
				   {
					   DisplayName =  AppResources.LabelMyDevices,
					   Predicate = MyDevicesPredicate
				   },
				   IsSelected = false,
				   IsExclusive = false
				},
				new SelectableData<Filter>()
				{
				   Data = new Filter
				   {
					   DisplayName = AppResources.LabelUngrouped,
					   Predicate = x => string.IsNullOrEmpty(x.Group)
				   },
				   IsSelected = false,
				   IsExclusive = false
				}
			};
		}

		/// <summary>
		/// Delegates to the filter service with CancellationToken.None, so the sort cannot be
		/// cancelled from here.
		/// </summary>
		protected override async Task<IList<IDeviceInfo>> GetOrderdDevicesByCategory(ObservableCollection<IDeviceInfo> newFilteredList, OrderByMenuItem orderByMenuItem)
		{
			return await _filterService.ProcessOrderByPickMeOnly(newFilteredList,
						 orderByMenuItem, CancellationToken.None);
		}
		/// <summary>
		/// Three outcomes: any filtered device shows the list and hides scanning and both disabled
		/// messages; no devices with an empty search shows scanning unless Bluetooth or location is
		/// off; no devices with search text such as "abc" shows the no-device message.
		/// </summary>
		protected override void ShouldShowScanningAnimation()
		{
			ShowNoDeviceFoundMessage = false;
			if (FilteredDevices.Any())
			{
				ShouldShowDevicesList = true;
				ShouldShowBluetoothDisbledMessage = false;
				ShouldShowLocationDisbledMessage = false;
				IsScanning = false;
				return;
			}
			if (string.IsNullOrEmpty(SearchText))
			{
				ShouldShowDevicesList = false;
				IsScanning = !IsBluetoothDisabled && !IsLocationDisbled;
				return;
			}
			ShowNoDeviceFoundMessage = true;
			ShouldShowDevicesList = false;
			IsScanning = false;
		}
	}
}
