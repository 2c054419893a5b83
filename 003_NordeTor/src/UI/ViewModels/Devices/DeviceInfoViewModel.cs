using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LightInject;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Converters.DeviceStatusConverters;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.LoginService;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.HoboFileViewer;
using System.Collections.ObjectModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows.Input;
using System.Xml.Serialization;
using System.Xml.XPath;
using NordeTor.UI.ViewModels.Settings;
using NordeTor.UI.ViewModels.Devices;
using LorraVex;
using LorraVex.Advertisements;
using LorraVex.Cloud;
using LorraVex.Cloud.Services;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Devices.States;
using LorraVex.Platform;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels.Devices
{
	/// <summary>
	/// Device info view model.
	/// </summary>
	public class DeviceInfoViewModel : BaseViewModel, IDeviceInfo
    {
        #region Constants and Fields
 
        /// <summary>
        /// Visibility of the password entry; PasswordTapped and OpenDevice both set it back to
        /// false.
        /// </summary>
        private bool _isPasswordVisible;

        private bool _isInRecoveryMode;

        private bool _isFavourite;

        private string _deviceName;

        private string _serialNumber;

        private bool _isLocked;

        private bool _isAlarmed;

        private bool _isGateway;

        private bool _isShuttle;

        private string _group;

        private ObservableCollection<SensorDataModel> _sensorListData;

        private IDevice _device;

        private Color _linecolor;

        private PresenseState _presenceState;

        private LoggerState _loggerState;

        private string _password;

        private string _status;

        private GatewayNetworkStatus _networkStatus;

        private GatewayNetworkType _networkType;

        private DeviceStatus _deviceStatus;

        private int _loggersInRange;

        private Chart _HOBODataViewModel;

        private string _ModelNumber;

        private string _modelName;

        private string _DeviceImageSource;
        
        private double _batteryPercentage;

        private bool _isWiperObstructed;

        private bool _isLowBattery;

        private short _rssi;

        private bool _isInBulkConfigurationMode;

        private bool _isUSBControlled;

        private bool _isInBulkDownloadMode;

        private bool _isSelectedForConfiguration;
        /// <summary>
        /// Bulk-download selection of this item: toggled by ItemTapped, corrected by UpdateBulkMode
        /// when the shared checkbox command cannot run, and cleared when a bulk download is
        /// cancelled.
        /// </summary>
        private bool _isDeviceSelectedForBulkOperation;
        /// <summary>
        /// Copied from the shared DevicesViewModel in the constructor, then kept current by
        /// OnBulkOperation: Start and InProcess set it, Canceled clears it, and any other state
        /// leaves it unchanged.
        /// </summary>
        private bool _isBulkOperationInProcess;
        private string _org;
        #endregion

        /// <summary>
        /// Cloud account service; OpenDevice refuses to open a gateway while its Account is null.
        /// </summary>
        private readonly IAccountService _accountService;
        /// <summary>
        /// Resolved once in the constructor and used by OpenDevice and CancelTapped;
        /// UpdateConnectionTimer and OnApplicationStateChanged resolve their own instance instead.
        /// </summary>
        IDeviceService deviceService;
        /// <summary>
        /// Time left in the current connection attempt; OpenDevice resets it to one minute and each
        /// timer tick takes one second off.
        /// </summary>
        private TimeSpan _countDownTimer = TimeSpan.FromMinutes(1);
        /// <summary>
        /// Ticks every 1000 ms on a thread-pool thread; the Elapsed handler is attached once in the
        /// constructor, OpenDevice starts it and StopConnectionTimer stops it.
        /// </summary>
        private readonly System.Timers.Timer _timer = new System.Timers.Timer(1000);
        /// <summary>
        /// Set when OpenDevice starts the countdown; OnApplicationStateChanged checks it before
        /// disconnecting on suspend.
        /// </summary>
        bool _isTimerRunning;
        private readonly IPlatformInfo _platformInfo;
        private readonly HobolinkLoginService _hoboolinkLoginService;
        /// <summary>
        /// Time of the last accepted tap, starting at construction, so a tap within 500 ms of the
        /// item being created is also ignored.
        /// </summary>
        private DateTime timeTouched = DateTime.Now;
        /// <summary>
        /// Debounce window of 500 ms: with an accepted tap at 10.000 s, a tap at 10.300 s is
        /// dropped and one at 10.600 s is accepted, because only accepted taps move timeTouched.
        /// </summary>
        private readonly TimeSpan allowedTime = new TimeSpan(0, 0, 0, 0, 500);
        /// <summary>
        /// Clock offset reported by a shuttle; defaults to 0 when the device has no such property.
        /// </summary>
        private int _shuttleClockDelta;

        #region Delegate Commands
        /// <summary>
        /// Tapped command.
        /// </summary>
        public ICommand PasswordCommand { get; set; }

        /// <summary>
        /// Cancel command.
        /// </summary>
        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// Connect command.
        /// </summary>
        public ICommand ConnectCommand { get; set; }

        /// <summary>
        /// Command Tapped When Item Is Tapped
        /// </summary>
		public ICommand ItemTappedCommand { get; set; }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceInfoViewModel"/> is password visible.
        /// </summary>
        /// <value><c>true</c> if is password visible; otherwise, <c>false</c>.</value>
        public bool IsPasswordVisible
        {
            get 
            {
                return _isPasswordVisible;
            }
            set 
            { 
                SetProperty(ref _isPasswordVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceInfoViewModel"/> is in recovery mode.
        /// </summary>
        /// <value><c>true</c> if is in recovery mode; otherwise, <c>false</c>.</value>
        public bool IsInRecoveryMode
        {
            get 
            {
                return _isInRecoveryMode;
            }
            set 
            { 
                SetProperty(ref _isInRecoveryMode, value);
                // IsSwipeable is recomputed from both flags whenever either one changes, so
                // gateways and devices in recovery mode are never swipeable; being a plain
                // auto-property, IsSwipeable itself raises no change notification.
                IsSwipeable = !_isGateway && !IsInRecoveryMode;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceInfoViewModel"/> is favourite.
        /// </summary>
        /// <value><c>true</c> if is favourite; otherwise, <c>false</c>.</value>
        public bool IsFavourite
        {
            get 
            {
                return _isFavourite;
            }
            set 
            { 
                SetProperty(ref _isFavourite, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        /// <value>The name of the device.</value>
        public string DeviceName
        {
            get
            {
                return _deviceName;
            }
            set
            {
                SetProperty(ref _deviceName, value);
            }
        }


        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { SetProperty(ref _serialNumber, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceInfoViewModel"/> is locked.
        /// </summary>
        /// <value><c>true</c> if is locked; otherwise, <c>false</c>.</value>
        public bool IsLocked
        {
            get { return _isLocked; }
            set { SetProperty(ref _isLocked, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceInfoViewModel"/> is alarmed.
        /// </summary>
        /// <value><c>true</c> if is alarmed; otherwise, <c>false</c>.</value>
        public bool IsAlarmed
        {
            get { return _isAlarmed; }
            set { SetProperty(ref _isAlarmed, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceInfoViewModel"/> is gateway.
        /// </summary>
        /// <value><c>true</c> if is gateway; otherwise, <c>false</c>.</value>
        public bool IsGateway
        {
            get { return _isGateway; }
            set { SetProperty(ref _isGateway, value); IsSwipeable = !_isGateway && !IsInRecoveryMode; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceInfoViewModel"/> is shuttle.
        /// </summary>
        /// <value><c>true</c> if is shuttle; otherwise, <c>false</c>.</value>
        public bool IsShuttle
        {
            get { return _isShuttle; }
            set { SetProperty(ref _isShuttle, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceInfoViewModel"/> is swipeable.
        /// </summary>
        /// <value><c>true</c> if is swipeable; otherwise, <c>false</c>.</value>
        public bool IsSwipeable { get; set; }

        /// <summary>
        /// Gets or sets the group.
        /// </summary>
        /// <value>The group.</value>
        public string Group
        {
            get { return _group; }
            set { SetProperty(ref _group, value); }
        }

        /// <summary>
        /// Gets or sets the sensor list data.
        /// </summary>
        /// <value>The sensor list data.</value>
        public ObservableCollection<SensorDataModel> SensorListData
        {
            get
            {
                return _sensorListData;
            }
            set
            {
                SetProperty(ref _sensorListData, value);
            }
        }

        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>The device.</value>
        public IDevice Device
        {
            get { return _device; }
            set { SetProperty(ref _device, value); }
        }
        
        /// <summary>
        /// Gets or sets the color of the graph lines.
        /// </summary>
        /// <value>The color of the graph lines.</value>
        public Color LineColor 
        {
            get { return _linecolor; }
            set { SetProperty(ref _linecolor, value); }
        }

        /// <summary>
        /// Gets or sets the state of the presence.
        /// </summary>
        /// <value>The state of the presence.</value>
        public PresenseState PresenceState
        {
            get 
            {
                return _presenceState;
            }
            set 
            { 
                SetProperty(ref _presenceState, value);
            }
        }

        /// <summary>
        /// Gets or sets the state of the logger.
        /// </summary>
        /// <value>The state of the logger.</value>
        public LoggerState LoggerState
        {
			get
			{
				return _loggerState;
			}
			set
			{
				SetProperty(ref _loggerState, value);
			}
		}

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public string Status
        {
            get 
            { 
                return _status; 
            }
            set 
            { 
                SetProperty(ref _status, value);
            }
        }

        /// <summary>
        /// Gets or sets the network status.
        /// </summary>
        /// <value>The network status.</value>
        public GatewayNetworkStatus NetworkStatus
        {
            get 
            { 
                return _networkStatus; 
            }
            set 
            { 
                SetProperty(ref _networkStatus, value); 
            }
        }

        /// <summary>
        /// Gets or sets the type of the network.
        /// </summary>
        /// <value>The type of the network.</value>
        public GatewayNetworkType NetworkType
        {
            get 
            { 
                return _networkType; 
            }
            set 
            { 
                SetProperty(ref _networkType, value);
            }
        }

        /// <summary>
        /// No backing field: the image source is looked up in the helper's table on every read,
        /// keyed by the current NetworkStatus.
        /// </summary>
        public string NetworkStatusSource
        {
            get
            {
                return NetworkStatusToImageHelper.NetworkHelperInstance[NetworkStatus];
            }
        }

        /// <summary>
        /// Gets or sets the state of the device.
        /// </summary>
        /// <value>The state of the device.</value>
        public DeviceStatus DeviceStatus
        { 
            get 
            { 
                return _deviceStatus; 
            }
            set 
            { 
                SetProperty(ref _deviceStatus, value); 
            } 
        }

        /// <summary>
        /// Gets or sets the loggers in range.
        /// </summary>
        /// <value>The loggers in range.</value>
        public int LoggersInRange
        {
            get 
            { 
                return _loggersInRange;
                }
            set 
            { 
                SetProperty(ref _loggersInRange, value);
                }
        }

		/// <summary>
		/// Gets or sets the HOB o data view model.
		/// </summary>
		/// <value>The HOB o data view model.</value>
		public Chart HOBODataViewModel
        {
            get 
            {
                return _HOBODataViewModel;
            }
            
            set 
            {
                SetProperty(ref _HOBODataViewModel, value);
            }
        }

        /// <summary>
        /// Gets or sets the model number.
        /// </summary>
        /// <value>The model number.</value>
        public string ModelNumber
        {
            get 
            {
                return _ModelNumber;
            }

            set 
            {
                SetProperty(ref _ModelNumber, value);
            }
        }

        public string ModelName
        {
            get { return _modelName; }
            set { SetProperty(ref _modelName, value); }
        }

        public string DeviceImageSource
        {
            get 
            {
                // Computed lazily on first read and cached afterwards, until the setter replaces
                // it; ModelNumber must then hold a numeric string in the short range, otherwise
                // short.Parse throws.
                _DeviceImageSource ??= AppUtilities.GetFontIconForDevice(short.Parse(ModelNumber));
                return _DeviceImageSource;
            }

            set 
            {
                SetProperty(ref _DeviceImageSource, value);
            }
        }

        /// <summary>
        /// Gets or sets the battery percentage.
        /// </summary>
        /// <value>The battery percentage.</value>
        public double BatteryPercentage
        {
            get 
            {
                return _batteryPercentage;
            }
            set 
            {
                SetProperty(ref _batteryPercentage, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceInfoViewModel"/> is wiper obstructed.
        /// </summary>
        /// <value><c>true</c> if is wiper obstructed; otherwise, <c>false</c>.</value>
        public bool IsWiperObstructed
        {
            get 
            {
                return _isWiperObstructed;
            }
            set 
            {
                SetProperty(ref _isWiperObstructed, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceInfoViewModel"/> is low battery.
        /// </summary>
        /// <value><c>true</c> if is low battery; otherwise, <c>false</c>.</value>
        public bool IsLowBattery
        {
            get { return _isLowBattery; }
            set { SetProperty(ref _isLowBattery, value); }
        }

        /// <summary>
        /// Gets or sets the rssi.
        /// </summary>
        /// <value>The rssi.</value>
        public short Rssi
        {
            get
            {
                return _rssi;
            }
            set
            {
                SetProperty(ref _rssi, value);
            }
        }

        public DateTime StateChangedTime { get; set; }

        public bool IsInBulkConfigurationMode
        {
            get
            { 
                return _isInBulkConfigurationMode;
            }

            set
            {
                SetProperty(ref _isInBulkConfigurationMode, value);
            }
        }

        public bool IsUSBControlled
        {
            get
            {
                return _isUSBControlled;
            }

            set
            {
                SetProperty(ref _isUSBControlled, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="DeviceInfoViewModel"/> is BLE controlled.
        /// </summary>
        /// <value><c>true</c> if is BLE controlled; otherwise, <c>false</c>.</value>
        public bool IsBleControlled => !_isUSBControlled;

        /// <summary>
        /// Gets a value indicating whether this <see cref="DeviceInfoViewModel"/> show battery.
        /// </summary>
        /// <value><c>true</c> if show battery; otherwise, <c>false</c>.</value>
        public bool ShowBattery => (IsBleControlled && !(Device as Device).IsGateway) || (IsUSBControlled && (Device as Device).Advertisement.DeviceType != DeviceType.Base);

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceInfoViewModel"/> is in bulk download mode.
        /// </summary>
        /// <value><c>true</c> if is in bulk download mode; otherwise, <c>false</c>.</value>
        public bool IsInBulkDownloadMode
		{
            get
            { 
                return _isInBulkDownloadMode;
            }

            set
            {
                SetProperty(ref _isInBulkDownloadMode, value);
            }
        }

        public bool IsSelectedForConfiguration
        { 
            get 
            { 
                return _isSelectedForConfiguration;
            } 
            set 
            {
                SetProperty(ref _isSelectedForConfiguration, value);
            } 
        }

        public bool IsDeviceSelectedForBulkOperation
        {
            get
            {
                return _isDeviceSelectedForBulkOperation;
            }
            set
            {
                SetProperty(ref _isDeviceSelectedForBulkOperation, value);
            }
        }

        public bool IsBulkOperationInProcess
        {
            get
            {
                return _isBulkOperationInProcess;
            }
            set
            {
                SetProperty(ref _isBulkOperationInProcess, value);
            }
        }

        /// <summary>
        /// Gets or sets the org.
        /// </summary>
        /// <value>The org.</value>
        public string Org
        {
            get
            { 
                return _org;
            }
            set
            {
                SetProperty(ref _org, value);
            }
        }

        /// <summary>
        /// Kept current for shuttles by HandleShuttleDeltaUpdated, which the constructor subscribes
        /// to the device property.
        /// </summary>
        public int ShuttleClockDelta
        {
            get
            {
                return _shuttleClockDelta;
            }
            set
            {
                SetProperty(ref _shuttleClockDelta, value);
            }
        }
        #endregion

        /// <summary>
        /// Updates the bulk operation selection of this device.
        /// </summary>
        /// <param name="devicesViewModel">Devices view model.</param>
        /// <param name="checkState">The new selection state.</param>
        internal void UpdateBulkMode(DevicesViewModel devicesViewModel, bool checkState)
        {
            // When the shared checkbox command accepts this item, the command takes over the
            // selection change and the flag is left to it.
            if (devicesViewModel.DeviceBulkDownloadCheckboxTapped.CanExecute(this))
            {
                devicesViewModel.DeviceBulkDownloadCheckboxTapped.Execute(this);
                return;
            }

            // Otherwise the selection is set to the opposite of checkState; ItemTapped toggles
            // false to true, passes true, and this line sets it back to false, undoing the toggle.
            IsDeviceSelectedForBulkOperation = !checkState;
        }

        /// <summary>
        /// Cancellation for the in-flight connect: OpenDevice creates a new one for each attempt,
        /// and AbortConnectionProcess or the timeout cancels and disposes it.
        /// </summary>
        private CancellationTokenSource openDeviceCancellationTokenSource;
        /// <summary>
        /// ID returned by ShowInderminate for the connecting dialog; the countdown and abort
        /// messages carry it to address that dialog.
        /// </summary>
        private Guid connectionGUID;
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInfoViewModel"/> class.
        /// </summary>
        /// <param name="device">Device.</param>        
        public DeviceInfoViewModel(IDevice device)
        {
            // Services come from two containers: the account and platform info through
            // NorsaFen.Current, the device service through the Bootstrapper container.
            _accountService = NorsaFen.Current.CloudManager.HOBOlink;
            deviceService = Bootstrapper.Container.GetInstance<IDeviceService>();
            _platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>();

            HOBODataViewModel = new Chart(40);

            //Initializing
            Device = device;
            // A missing Description gives an empty name; Refresh later replaces it anyway.
            DeviceName = device.Properties.Description != null ? device.Properties.Description.Value : string.Empty;            
            SerialNumber = device.Properties.SerialNumber.Value;
            Group = device.Properties.GroupName != null ? device.Properties.GroupName.Value : string.Empty;
            // Null-conditional: ModelNumber stays null when the device has no model number
            // property.
            ModelNumber = device.Properties.ModelNumber?.Value.ToString();
            ModelName = device.Properties.ModelName?.Value;

            IsGateway = device.Properties.IsGateway.Value;
            // Lock state is read only for non-gateways; gateways keep IsLocked at its default
            // false.
            if (!IsGateway)
            {
                IsLocked = device.Properties.IsPasswordLocked.Value;
            }

			IsAlarmed = device.Properties.IsAlarmed.Value;
            PresenceState = device.Properties.PresenceState.Value;
            // Loggers without a LoggerState property fall back to state 0.
            LoggerState = device.Properties.LoggerState?.Value ?? 0;
            IsInRecoveryMode = device.Properties.IsInRecoveryMode.Value;
            ShuttleClockDelta = device.Properties.ShuttleClockDelta?.Value ?? 0;

            // Shuttles always show Deployed, whatever device.Status reports.
            if (device.Properties.DeviceType.Value == DeviceType.Shuttle)
            {
                DeviceStatus = DeviceStatus.Deployed;
            }
            else
            {
                DeviceStatus = device.Status;
            }

            Rssi = device.Rssi;
            IsUSBControlled = device.Properties.IsUSBControlled.Value;
            BatteryPercentage = device.BatteryPercentage;

            // Only pulse loggers carry low-battery and wiper-obstruction flags, read from their
            // advertisement.
            if (device.Properties.ModelNumber.Value == ModelNumbers.PulseLogger)
            {
                IsLowBattery = (device.Advertisement as Advertisement).IsLowBattery;
                IsWiperObstructed = (device.Advertisement as Advertisement).IsWiperObstructed;
            }

            if (device.Properties.DeviceType?.Value == DeviceType.Shuttle)
            {
                // Keeps ShuttleClockDelta current after construction without a full Refresh.
                device.Properties.ShuttleClockDelta.Subscribe(HandleShuttleDeltaUpdated);
            }

            if (device.Properties.DeviceType?.Value == DeviceType.USB)
            {
                // For USB-type devices a change in logging state recomputes only the Status text.
                device.Properties.IsLogging.Subscribe(HandleIsLoggingUpdated);
            }

            // Recovery mode replaces any name with the pending-firmware label.
            if (device.Properties.IsInRecoveryMode.Value)
            {
                DeviceName = AppResources.LabelFirmwareUpdatePending;
            }

            if (IsGateway)
            {
                LoggersInRange = ((Device)device).Properties.LoggersInRange.Value;
                NetworkStatus = ((Device)device).Properties.GatewayNetworkStatus.Value;
            }

            // Refresh runs after the assignments above and wins where they overlap: DeviceName
            // becomes the stored known-device name or the serial number, Group becomes the stored
            // group name or empty, and IsShuttle is set only there.
            Refresh(device);

            // Password starts empty; ItemTapped fills it from secure storage or the popup fills it
            // by binding.
            Password = "";

            PasswordCommand = new Command(PasswordTapped);
            ConnectCommand = new AsyncCommand(ConnectTapped);
            CancelCommand = new AsyncCommand(CancelTapped);
            ItemTappedCommand = new AsyncCommand(ItemTapped);

            LineColor = Colors.Black;

            // Subscriptions on the app messenger: suspension may stop a pending connection, and
            // bulk-download messages switch selection mode.
            GalraLio.AppMessenger.Subscribe<ApplicationStateChangedMessage>(OnApplicationStateChanged);
            GalraLio.AppMessenger.Subscribe<BulkDownloadOperationMessage>(OnBulkOperation);

            // Attached once per instance, so each elapsed second runs exactly one countdown
            // update.
            _timer.Elapsed += OnConnectionTimerElaspsed;
            // Items created while a bulk download is already running start in selection mode.
            DevicesViewModel _ = Bootstrapper.Container.GetInstance<DevicesViewModel>();
            IsBulkOperationInProcess = _.IsBulkOperationInProcess;
            SetOrg();
        }
        #endregion
        private void HandleShuttleDeltaUpdated(DevicePropertyChangedMessage<int> message)
        {
            ShuttleClockDelta = message.Property.Value;
        }
        private void HandleIsLoggingUpdated(DevicePropertyChangedMessage<bool> message)
        {
            // Same rule as Refresh: a pulse logger that is Concluding or STOPPED is shown as
            // paused by the user.
            if (Device.Properties.ModelNumber.Value == ModelNumbers.PulseLogger && UtilityMethods.IsEqualsToAny(Device.Status, DeviceStatus.Concluding, DeviceStatus.STOPPED))
            {
                Status = DeviceStatusToDisplayValueConverter.Convert(DeviceStatus.PausedByUser);
            }
            else
            {
                Status = DeviceStatusToDisplayValueConverter.Convert(Device.Status);
            }
        }

        #region Public Methods
        /// <summary>
        /// Sets the org.
        /// </summary>
        public void SetOrg()
        {
            // Org is filled only while it is empty, the NGHL user flag is set and a current user
            // exists; otherwise Org becomes empty.
            if (string.IsNullOrWhiteSpace(Org) && NorsaFen.IsNghlUser && GalraLio.Session.CurrentNghlUser != null)
            {
                var orgs = GalraLio.Session.CurrentNghlUser.Organizations;
                if (orgs != null && orgs.Any())
                {
                    // Each organization whose device list contains this serial number assigns Org,
                    // so with several matches the last one in the list wins.
                    foreach (var org in orgs.Where(org => org.Devices.Exists(c => c.SerialNumber == SerialNumber)))
                    {
                        Org = org.Name;
                    }
                }
            }
            else
            {
                Org = string.Empty;
            }
        }

        /// <summary>
        /// Items the tapped.
        /// </summary>
        protected virtual async Task ItemTapped()
        {
            // The shared list view model holds the bulk selection count and the
            // IsConnectingToDevice flag.
            DevicesViewModel model = Bootstrapper.Container.GetInstance<DevicesViewModel>();

            if (IsBulkOperationInProcess)
            {                
                // Caps a bulk selection at 20 items: with 20 selected, tapping an unselected item
                // does nothing, while a selected item can always be deselected.
                if (model.SelectedDeviceCountForBulkOperation < 20 || IsDeviceSelectedForBulkOperation)
                {
                    IsDeviceSelectedForBulkOperation = !IsDeviceSelectedForBulkOperation;
                    UpdateBulkMode(model, IsDeviceSelectedForBulkOperation);
                }
                
                return;
            }

            if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            {
                await Task.Delay(100);
            }

            //Check If Devices Is Connecting Already
            if (model.IsConnectingToDevice)
            {
                // Another item has a connection in progress on the shared flag, so this tap is
                // dropped.
                return;
            }

            //Check if this device is controlled over a USB session
            if (Device.Properties.DeviceConnectionType.Value != DeviceConnectionType.USB && Device.Properties.IsUSBControlled.Value)
            {
                // The device is under a USB session but this item is not a USB connection, so the
                // user is told and no connect is attempted.
                await DialogService.ShowMessage(AppResources.MessageConnectionUnavailable, Device.Properties.SerialNumber.Value + AppResources.MessageUSBSession, "", AppResources.ButtonOK);
                return;
            }

            ApplicationLogger._LogInfo(this, "Trying to Connect Device => " + Device?.Properties.SerialNumber.Value, "ItemTapped");
            
            var _lastTapped = DateTime.Now;

            // Debounce: taps closer than allowedTime to the last accepted tap are ignored.
            if ((_lastTapped - timeTouched) < allowedTime)
            {
                return;
            }

            timeTouched = _lastTapped;

            // Cleared first so a password from an earlier tap is not reused for an unlocked
            // device.
            Password = string.Empty;

            if (Device.Properties.IsPasswordLocked.Value)
            {
                //Checking logger password From Secure Storage                
                Password = SecureStorageUtility.LoggerPassword[SerialNumber];                
                
            }

            // Logs only whether a password was found, never its value.
            ApplicationLogger._LogInfo(this, "Tapped On Device: Device " + this.SerialNumber + " Has Password " + !string.IsNullOrEmpty(Password), "ItemTapped");

            //Check Whether Device Tapped Is a Gateway
            //If Gateway, Skip Password prompt and open Gateway
            if (!Device.Properties.IsGateway.Value)
            {
                // A locked logger with no stored password gets the popup; the connect then happens
                // through ConnectCommand using the entered Password.
                if (Device.Properties.IsPasswordLocked.Value && string.IsNullOrEmpty(Password))
                {
                    ApplicationLogger._LogInfo(this, "Tapped On Device: Displaying Password Popup " + Device.Properties.IsPasswordLocked.Value, "ItemTapped");

                    //Display Password Popup
                    await ShowDevicePasswordPopup();

                }
                else
                {
                    ApplicationLogger._LogInfo(this, $"Tapped On Device: Trying To Connect To Device {Device.Properties.IsPasswordLocked.Value}", "ItemTapped");
                    // The flag is set before awaiting OpenDevice so repeated taps on any item are
                    // rejected while this one opens.
                    model.IsConnectingToDevice = true;
                    await OpenDevice(Password);
                }
            }
            else
            {
                ApplicationLogger._LogInfo(this, "Opening Device => " + Device?.Properties.SerialNumber.Value, "ItemTapped");
                // Gateways skip the password prompt and open with whatever Password holds, which
                // is empty unless secure storage had one for this serial.
                model.IsConnectingToDevice = true;
                await OpenDevice(Password);
            }
        }

        public virtual async Task ShowDevicePasswordPopup() 
        {
            // Emptied before navigation so the popup starts with a blank entry; this view model is
            // handed to the popup.
            Password = string.Empty;
            await Bootstrapper.Container.GetInstance<INavigationService>().NavigateToAsync("DevicePasswordPopup", DisplayType.Popup, this);
        }

        private void PasswordTapped(object obj)
        {
            // The command argument is ignored; a tap only hides the password entry.
            IsPasswordVisible = false;
        }

        /// <summary>
        /// Start and InProcess enter selection mode; Canceled also clears this item's selection;
        /// any other state changes nothing.
        /// </summary>
        private void OnBulkOperation(BulkDownloadOperationMessage message)
        {
            switch (message.State)
            {
                case BulkDownloadState.Start:
                case BulkDownloadState.InProcess:
                    IsBulkOperationInProcess = true;
                    break;
                case BulkDownloadState.Canceled:
                    IsBulkOperationInProcess = false;
                    IsDeviceSelectedForBulkOperation = false;                    
                    break;
                default:
                    break;
            }
        }

        private void OnConnectionTimerElaspsed(object sender, ElapsedEventArgs e)
        {
            // Runs the async countdown without awaiting it from the timer thread; errors are
            // caught and logged inside UpdateConnectionTimer.
            CommandUtility.SafeFireAndForget(UpdateConnectionTimer());
        }

        private void OnApplicationStateChanged(ApplicationStateChangedMessage obj)
        {
            ApplicationLogger._LogInfo(this, "OnApplicationStateChanged Called", "OnApplicationStateChanged");
            IDeviceService deviceService = Bootstrapper.Container.GetInstance<IDeviceService>();
            // On suspension, a pending attempt (timer running and no device connected yet) is
            // stopped and the device disconnected.
            if (_isTimerRunning && obj.State == ApplicationState.SUSPENDED && deviceService.ConnectedDevice == null)
            {
                StopConnectionTimer();
                deviceService.Disconnect(Device);
            }
        }

        private async Task CancelTapped()
        {
            //Setting Devices To Not Connecting
            Bootstrapper.Container.GetInstance<DevicesViewModel>().IsConnectingToDevice = false;
            await NavigationService.RemoveModalPageAsync();
            deviceService.StartDiscovery();
        }

        /// <summary>
        /// Refresh the specified device.
        /// </summary>
        /// <param name="device">Device.</param>
        public void Refresh(IDevice device)
        {
            // Task.Run plus Wait makes this method block until the known-device list is loaded, so
            // favourite, group and name are ready before it returns, including when called from
            // the constructor.
            List<KnownDevice> connectedDevices = new List<KnownDevice>();
            Task.Run(async () =>
            {
                connectedDevices = await Bootstrapper.Container.GetInstance<IKnownDevicesService>().GetKnownDevicesAsync();
            }).Wait();

            // Matched by serial number; with no stored record the item is not a favourite, has an
            // empty group and is named by its serial number.
            KnownDevice connectedDevice = connectedDevices.FirstOrDefault(d => d.SerialNumber == device.Properties.SerialNumber.Value);
            IsFavourite = connectedDevice != null && connectedDevice.IsFavourites;

            SerialNumber = device.Properties.SerialNumber.Value;
            ModelNumber = device.Properties.ModelNumber?.Value.ToString();
            Group = connectedDevice?.GroupName ?? "";
            ModelName = device.Properties.ModelName?.Value;

            IsAlarmed = device.Properties.IsAlarmed.Value;

            // For example, Deployed to any other state or any other state to Deployed updates the
            // value, while a change between two non-deployed states keeps the current one.
            if(PresenceState == PresenseState.Deployed && device.Properties.PresenceState.Value != PresenseState.Deployed
                || PresenceState != PresenseState.Deployed && device.Properties.PresenceState.Value == PresenseState.Deployed)//Update only if there a state change
                PresenceState = device.Properties.PresenceState.Value;

            LoggerState = device.Properties.LoggerState?.Value ?? 0;

            if (device.Properties.ModelNumber.Value == ModelNumbers.PulseLogger && UtilityMethods.IsEqualsToAny(device.Status, DeviceStatus.Concluding, DeviceStatus.STOPPED))
            {
                Status = DeviceStatusToDisplayValueConverter.Convert(DeviceStatus.PausedByUser);
            }
            else
            {
                Status = DeviceStatusToDisplayValueConverter.Convert(device.Status);
            }

            // Reads the Device property rather than the parameter; from the constructor both are
            // the same object.
            IsGateway = Device.Properties.IsGateway.Value;
            IsShuttle = device.Properties.DeviceType?.Value == DeviceType.Shuttle;

            if (!IsGateway)
            {
                IsLocked = device.Properties.IsPasswordLocked.Value;
            }

            // Shuttles are always shown as Deployed; other devices take the reported status.
            DeviceStatus = IsShuttle ? DeviceStatus.Deployed : device.Status;

            IsInRecoveryMode = device.Properties.IsInRecoveryMode.Value;

            IsUSBControlled = device.Properties.IsUSBControlled.Value;

            Rssi = device.Rssi;

            BatteryPercentage = device.BatteryPercentage;

            if (device.Properties.ModelNumber.Value == ModelNumbers.PulseLogger)
            {
                IsLowBattery = (device.Advertisement as Advertisement).IsLowBattery;
                IsWiperObstructed = (device.Advertisement as Advertisement).IsWiperObstructed;
            }            

            if (IsInRecoveryMode)
            {
                DeviceName = AppResources.LabelFirmwareUpdatePending;
            }
            else
            {
                // A stored non-empty name wins; otherwise the serial number is shown.
                DeviceName = connectedDevice != null && !string.IsNullOrEmpty(connectedDevice.Name) ? connectedDevice.Name : SerialNumber;
            }

            if (IsGateway)
            {
                NetworkStatus = ((Device)device).Properties.GatewayNetworkStatus.Value;
                LoggersInRange = ((Device)device).Properties.LoggersInRange.Value;
            }

            // Sensor text is rebuilt after the state fields so the list reflects the same device
            // snapshot.
            ProcessSensorsAndUpdateGraph(device);
        }

        /// <summary>
        /// Processes the sensors and update the graph.
        /// </summary>
        /// <param name="device">Device.</param>
        protected virtual void ProcessSensorsAndUpdateGraph(IDevice device)
        {
            // The whole build runs on a thread-pool task, so Refresh returns before SensorListData
            // is replaced.
            Task.Run(() =>
            {
                IResourceService resourceService = NorsaFen.Current.GetInstance<IResourceService>();

                // Gateways and devices in recovery mode get no sensor list; any existing
                // SensorListData is kept.
                if((device as Device).IsGateway || device.Properties.IsInRecoveryMode.Value)
                {
                    return;
                }

                //First cache the list data values to local list, only after that assign them to a data source.  
                List<SensorDataModel> cachedList = new List<SensorDataModel>();

                // With no readings the method returns and SensorListData stays unchanged.
                if ((device as Device).SensorReadings == null) return;

                foreach (var info in (device as Device).SensorReadings)
                {
                    // USB loggers list at most four sensors: the loop stops once four entries are
                    // cached.
                    if (UtilityMethods.IsUSBLogger(device.Properties.ModelNumber.Value) && cachedList.Count() >= 4)
                    {
                        break;
                    }
                    // Battery readings never appear in the list.
                    if (info.SensorSpec.SensorType != SensorType.Battery)
                    {
                        // With a unit preference other than US or SI the text stays empty and the
                        // reading is skipped by the check below.
                        var strData = "";
                        if (Preferences.Units == Units.US)
                            strData = info.ToStringUS("{0} {1}");
                        else if (Preferences.Units == Units.SI)
                            strData = info.ToStringSI("{0} {1}");

                        string sensorType = null;
                        // U-series and UX100 loggers take the type from the reading's own spec;
                        // other models look it up by SID.
                        if (UtilityMethods.IsUSeriesLogger(device.Properties.ModelNumber.Value) || UtilityMethods.IsUX100Logger(device.Properties.ModelNumber.Value))
                        {
                            sensorType = info.SensorSpec.SensorType.ToString();
                        }
                        else
                        {
                            sensorType = NorsaFen.Current.GetSensorSpecBySID(info.SensorSpec.SID).SensorType.ToString();
                        }

                        // The type name is turned into a resource key, which resourceService then
                        // resolves to the displayed label.
                        sensorType = AppUtilities.GetResourceKeyForSensorType(info.SensorSpec.SID, sensorType);

                        if (!string.IsNullOrWhiteSpace(strData))
                        {
                            cachedList.Add(new SensorDataModel
                            {
                                SensorData = strData,
                                SensorType = resourceService.GetResourceString(sensorType)
                            });
                        }
                    }
                }

                // A new collection is assigned rather than the old one changed, so the binding
                // sees a single replacement.
                SensorListData = new ObservableCollection<SensorDataModel>(cachedList);

            });
        }

        /// <summary>
        /// Tapped when clicking on connect.
        /// </summary>
        private async Task ConnectTapped() 
        {
            // Reached from the password popup: the shared flag is set and the entered Password is
            // used.
            Bootstrapper.Container.GetInstance<DevicesViewModel>().IsConnectingToDevice = true;
            await OpenDevice(Password);            
        }

        /// <summary>
        /// Opens the device.
        /// </summary>
        private async Task OpenDevice(string password)
        {
            // Closes any modal such as the password popup before connecting or showing a message.
            await NavigationService.RemoveModalPageAsync();
            // A gateway needs a cloud account: without one the shared flag is cleared, the user is
            // prompted and no connection is started.
            if (IsGateway && _accountService.Account == null)
            {
                Bootstrapper.Container.GetInstance<DevicesViewModel>().IsConnectingToDevice = false;

                if (_accountService.Account == null)
                {
                    //Account Needed
                    await DialogService.ShowMessage(AppResources.TitleVELRAVIKCloud, AppResources.MessageSetupVELRAVIKCloudAccount, "", AppResources.ButtonOK, 
                        async () =>
                        {
                            await NavigationService.HideDialog();
                            NavigationService.JumpToSection(3);
                        });
                }
                else if (_accountService.Account.Status == CloudConnectionStatus.WrongServicesURL || _accountService.Account.Status == CloudConnectionStatus.WrongServicesCredentials)
                {
                    //Error: Web Services Down
                    await DialogService.ShowMessage(AppResources.TitleVELRAVIKCloud, AppResources.ErrorWebServicesDown, "", AppResources.ButtonOK);
                }
                else if (_accountService.Account.Status == CloudConnectionStatus.Invalid_Credentials)
                {
                    //Error: Wrong Credentials
                    await DialogService.ShowMessage(AppResources.TitleVELRAVIKCloud, AppResources.ErrorInvalidCredentials, "", AppResources.ButtonOK,
                        async () =>
                        {
                            await NavigationService.HideDialog();
                            await NavigationService.NavigateToAsync<SettingsViewModel>(DisplayType.Page);
                        });
                }

                // Returns before the countdown, so no timer or connecting dialog exists for this
                // attempt.
                return;
            }
            
            // A new token source per attempt, so an abort or timeout cancels only this connect.
            openDeviceCancellationTokenSource = new CancellationTokenSource();
            // Connect is started without awaiting; the one-minute countdown bounds how long the
            // dialog waits.
            deviceService.Connect(Device, password, openDeviceCancellationTokenSource.Token);
            _countDownTimer = TimeSpan.FromMinutes(1);
            StringBuilder stringBuilder = new StringBuilder();
            // The format mm\:ss shows the start as 01:00 with the reset one-minute value.
            stringBuilder.Append(string.Format(AppResources.MessageConnectionProcessTimerInfo, _countDownTimer.ToString("mm\\:ss")));
            stringBuilder.Append(Environment.NewLine);
            stringBuilder.Append(AppResources.MessageTapToCancel);

			// Tapping the dialog aborts; the returned ID ties later countdown updates to this
			// dialog.
			connectionGUID = await DialogService.ShowInderminate(string.Empty, AppResources.MessageConnectingTo + DeviceName, stringBuilder.ToString(), () =>
            {
                AbortConnectionProcess();
            });

            IsPasswordVisible = false;
            // The timer starts only after the dialog exists, so the first tick already has
            // connectionGUID.
            _isTimerRunning = true;
            _timer.Start();

            //Mixpanel Event Recording
            RecordMixpanelEvent("HC_Device_Connected", "Devices", GetDeviceAnalyticsProperties(Device));
        }

        /// <summary>
        /// This method updates the connection timer
        /// </summary>
        private async Task UpdateConnectionTimer()
        {
            try
            {
                DialogStateChangedMessage message = new DialogStateChangedMessage();
                StringBuilder stringBuilder = new StringBuilder();
                // One second per tick: 01:00 becomes 00:59 on the first tick and reaches 00:00
                // after 60 ticks.
                _countDownTimer = _countDownTimer.Subtract(TimeSpan.FromSeconds(1));
                stringBuilder.Clear();
                stringBuilder.Append(string.Format(AppResources.MessageConnectionProcessTimerInfo, _countDownTimer.ToString("mm\\:ss")));
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append(AppResources.MessageTapToCancel);
                message.Message = AppResources.MessageConnectingTo + DeviceName;
                message.Description = stringBuilder.ToString();
                message.IsInderminate = true;
                message.ID = connectionGUID;
                // Updates are published only while the attempt is live, so after an abort or
                // timeout the countdown text no longer reaches the dialog.
                if (openDeviceCancellationTokenSource != null && !openDeviceCancellationTokenSource.IsCancellationRequested)
                {
                    GalraLio.AppMessenger.Publish(message);
                }

                // At zero the steps run in order: stop the timer, cancel the connect, disconnect,
                // clear the shared flag, hide the dialog, resume discovery.
                if (_countDownTimer <= TimeSpan.Zero)
                {
                    StopConnectionTimer();
                    IDeviceService deviceService = Bootstrapper.Container.GetInstance<IDeviceService>();
                    ApplicationLogger._LogInfo(this, "Connection Timer Elapsed, Disconnecting Device => " + Device?.Properties.SerialNumber.Value, "UpdateConnectionTimer");
                    if (openDeviceCancellationTokenSource != null && !openDeviceCancellationTokenSource.IsCancellationRequested)
                    {
                        ApplicationLogger._LogInfo(this, "Cancelling the in-flight connect operation", "UpdateConnectionTimer");
                        openDeviceCancellationTokenSource.Cancel();
                        openDeviceCancellationTokenSource.Dispose();
                    }

                    await deviceService.Disconnect(Device);
                    ApplicationLogger._LogInfo(this, "Disconnection complete", "UpdateConnectionTimer");

                    Bootstrapper.Container.GetInstance<DevicesViewModel>().IsConnectingToDevice = false;

                    ApplicationLogger._LogInfo(this, "Hiding dialog box", "UpdateConnectionTimer");

                    //Hide Dialog Box
                    await DialogService.Hide();

                    ApplicationLogger._LogInfo(this, "Resuming scanning", "UpdateConnectionTimer");
                    deviceService.StartDiscovery();
                }
            }
            catch (Exception exe)
            {
                // Errors are logged and swallowed, as the fire-and-forget caller never observes
                // them.
                ApplicationLogger._LogError(this, exe.Message, "", "UpdateConnectionTimer");
            }
        }

        /// <summary>
        /// Aborts the connection process invoked by user tap or by countdown timer elapse.
        /// </summary>
        private void AbortConnectionProcess()
        {
            // Only the first abort of an attempt acts, since a cancelled token fails this check;
            // the timer is stopped in every case.
            if (openDeviceCancellationTokenSource != null && !openDeviceCancellationTokenSource.IsCancellationRequested)
            {
                Bootstrapper.Container.GetInstance<DevicesViewModel>().IsConnectingToDevice = false;
                openDeviceCancellationTokenSource.Cancel();
                openDeviceCancellationTokenSource.Dispose();
                // Reuses connectionGUID so the open connecting dialog switches to the aborting
                // text with the serial number.
                DialogStateChangedMessage message = new DialogStateChangedMessage()
                {
                    Message = AppResources.MessageAbortingConnectionTo + Device.Properties.SerialNumber.Value,
                    Description = "",
                    IsInderminate = true,
                    ID = connectionGUID
                };
                GalraLio.AppMessenger.Publish(message);
            }

            StopConnectionTimer();
        }

        /// <summary>
        /// Stops the connection timer.
        /// </summary>
        public void StopConnectionTimer()
        {
            // Stops further ticks; the remaining countdown time stays until OpenDevice resets it.
            _timer.Stop();
        }

        /// <summary>
        /// Equals the specified obj.
        /// </summary>
        /// <returns>The equals.</returns>
        /// <param name="obj">Object.</param>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Any IDeviceInfo with the same serial number is equal, whatever its other state.
            if (obj is IDeviceInfo)
            {
                var otherObj = obj as IDeviceInfo;
                return Device.Properties.SerialNumber.Value.Equals(otherObj.Device.Properties.SerialNumber.Value);
            }

            return false;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // Hashes the serial number alone, matching Equals so equal items share a hash code.
            return Device.Properties.SerialNumber.Value.GetHashCode();
        }

		 /// <summary>
		 /// Rebuilds only the sensor list from the current Device, without reloading the
		 /// known-device record.
		 /// </summary>
		 public void RefreshData()
        {
            ProcessSensorsAndUpdateGraph(Device);
        }
        #endregion
    }
}
