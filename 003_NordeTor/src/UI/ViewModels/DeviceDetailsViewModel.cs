/*
 * Backs the connected-device details page. It exposes the current device's state as bindable
 * properties, wires the page's commands to handlers in the constructor, and reacts to outside
 * events. The device comes from GalraLio.Session. The constructor takes some services as injected
 * parameters and pulls others from the Bootstrapper and NorsaFen containers. After construction
 * the view model listens for application-idle and configuration-view-mode messages on
 * GalraLio.AppMessenger and for battery changes on the battery service. Conductivity calibration
 * age is graded into a status code, and firmware update status messages are handed to an
 * asynchronous display routine without being awaited.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Devices.Sensors;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using LightInject;
using LorraVex;
using LorraVex.Cloud.Services;
using LorraVex.Devices;
using LorraVex.Firmware;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Sensors;

using Mopups.Pages;
using Mopups.Services;

using Newtonsoft.Json;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Utilities;
using NordeTor.UI.Interfaces;
using NordeTor.UI.ViewModels.ConfigViewModels;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.HoboFileViewer;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.SqliteService;
using NordeTor.UI.Helpers;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.ViewModels.BulkUpload;
using NordeTor.UI.Services.PermissionService;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using System.Text.Json;
using NordeTor.UI.Resources;
using NordeTor.UI.Converters;
using NordeTor.UI.Converters.BatteryConverters;
using NordeTor.UI.Services.FileService;
using Microsoft.Maui.Platform;

namespace NordeTor.UI.ViewModels;

using Command = NordeTor.UI.Utilities.Command;

public partial class DeviceDetailsViewModel : BaseFileExportViewModel
{
    #region private fields

    /// <summary>
    /// Cancellation token
    /// </summary>
    private CancellationTokenSource _sensorFwWriteOperationCancellationTokenSouece;

    /// <summary>
    /// Plain fields, unlike the properties further down, so changing one raises no binding update.
    /// </summary>
    private bool _isTimerRunning;
    private bool _resultValue;
    private bool isReadingOut;
    private bool _isCalibrationMessageShown;
    private bool _isSensorBootloading;
    /// <summary>
    /// Created once with the view model and reused for every conversion it performs, instead of
    /// being allocated per call.
    /// </summary>
    private readonly BatteryToImageConverter batteryToImageConverter = new BatteryToImageConverter();
    private readonly ShuttleClockToTimeConverter shuttleClockToTimeConverter = new ShuttleClockToTimeConverter();

    /// <summary>
    /// Dialog identifiers; as Guid fields they hold Guid.Empty until one is assigned.
    /// </summary>
    private Guid _firmwareUpdateProcessDialogueID;
    private Guid _readoutUpdateProcessDialogueID;
    private bool _isLowBatteryWarningMessageDisplayed;
    private bool _isLowBattery;
    private bool _isFWUpdateOffered;
    private bool _isDefaultConfigOnExpiry;
    private bool _isMsgAlreadyShown;

    private Microsoft.Maui.Devices.Sensors.Location coordinates;

    private readonly IAccountService _accountService;
    private readonly IFirmwareManager _firmwareManager;
    private readonly ConfigurationUploadQueue _configuraionUploadQueue;
    private readonly AnalyticsDispatcher _analyticsDispatcher;
    private readonly BulkUploadDataFilesViewModel _uploadReadoutService;
    private readonly IDeviceBatteryService _deviceBatteryService;
    private readonly IDeviceGroupsService _deviceGroupsService;
    private readonly IKnownDevicesService _knownDevicesService;
    private readonly IAppSqliteService _appSqliteService;
    private readonly IHoboFileInfoService _hoboFileInfoService;
    private readonly IUserOrganizationsService _userOrganizationsService;
    private readonly IDeviceService _deviceService;
    private readonly IApplicationIdleObserverService _applicationIdleObserverService;
    /// <summary>
    /// Two separate message instances, one for the readout dialog and one for the configuration
    /// dialog, created once and kept for the whole life of the view model.
    /// </summary>
    private readonly BL.Messages.DialogStateChangedMessage _readoutDialogStateChangedMessage
					    = new BL.Messages.DialogStateChangedMessage();
    private readonly BL.Messages.DialogStateChangedMessage _configurationDialogStateChanged
					    = new BL.Messages.DialogStateChangedMessage();

    private bool _isClosing;
    /// <summary>
    /// Maps a short key to the sensor types listed for it. Only these two keys have entries, so an
    /// indexer lookup of any other key throws KeyNotFoundException, while TryGetValue returns
    /// false.
    /// </summary>
    private readonly Dictionary<short, List<SensorType>> _shouldShowMeasurements = new()
							  {
							      {10241, new() {SensorType.Temperature, SensorType.Tilt, SensorType.Acceleration, SensorType.AngularVelocity, SensorType.Stress, SensorType.Strain}},
							      {10240, new() {SensorType.Temperature, SensorType.Light, SensorType.Tilt, SensorType.AngularVelocity, SensorType.Stress, SensorType.Strain, SensorType.Event, SensorType.Voltage}},
							  };
    /// <summary>
    /// A public field rather than a property, so setting it raises no change notification; it
    /// starts as true.
    /// </summary>
    public bool IsGoBackOnDefaultConfigure = true;
    private readonly ILogger _logger;
    private bool _isLoggerStateFixed;
    private bool _isConductivityCalibrationRunning;
    /// <summary>
    /// Reference field, so it stays null until something assigns a completion source to it.
    /// </summary>
    private TaskCompletionSource<bool> _updateFirmwareUsingPickFileOption;
    private bool _onConnectedDevicePage;
    private readonly ISqliteRepository<ProfileInfoModel> _profileInfoRepository;
    private DeveloperToolsViewModel _developerToolsViewModel;
    #endregion

    /// <summary>
    /// Gets or sets the boolean that tell if the reset password tooltip is visible
    /// </summary>
    public bool IsResetPasswordProtectConfigTapped = false;

    /// <summary>
    /// Gets or sets the current state driven configuration view model for a device
    /// </summary>
    public ConfigurationViewModel ConfigurationViewModel { get; set; }

    /// <summary>
    /// Gets or sets a boolean that decides if we show device battery low message dialogue
    /// </summary>
    public bool HasDeviceBatteryLowMessageShownOnDialogue { get; set; }

    #region commands
    /// <summary>
    /// Every command is assigned in the constructor; the public setters still allow a different
    /// command to be put in place later.
    /// </summary>
    public ICommand MemoryCommand { get; set; }
    public ICommand BatteryCommand { get; set; }
    public ICommand SignalCommand { get; set; }
    public ICommand CorruptHeaderCommand { get; set; }
    public ICommand ForceFWUpdateCommand { get; set; }
    public ICommand ManufacturerHeaderCommand { get; set; }
    public ICommand DumpRawHeaderCommand { get; set; }
    public ICommand WriteBytesCommand { get; set; }
    public ICommand SelectedFirmwareCommand { get; set; }
    public ICommand ItemTappedCommand { get; set; }
    public ICommand ValidateConfigPasswordCommand { get; set; }
    public ICommand CancelCommand { get; set; }

    /// <summary>
    /// Helps know if we are running firmware update
    /// </summary>
    public bool IsFirmwareUpdating { get; private set; }
    #endregion

    #region properties

    /// <summary>
    /// Read from GalraLio.Session on every access rather than stored, so it reflects whichever
    /// device the session currently holds.
    /// </summary>
    public IDeviceInfo DeviceInfo => GalraLio.Session.ConnectedDevice;
    /// <summary>
    /// Derived from DeviceInfo on each read via the model number. The chain of properties is walked
    /// without null checks, so reading it needs a connected device with its properties loaded.
    /// </summary>
    public string DeviceIcon => AppUtilities.GetFontIconForDevice(DeviceInfo.Device.Properties.ModelNumber.Value);

    public DeveloperToolsViewModel DeveloperToolsViewModel
    {
	get => _developerToolsViewModel;
	set => SetProperty(ref _developerToolsViewModel, value);
    }

    public string ConfigurationErrorMessage { get; set; }
    #endregion

    #region public properties

    private IDevice _connectedDevice;
    /// <summary>
    /// Gets or sets the property object representing connected Device
    /// </summary>
    public IDevice ConnectedDevice
    {
		get => _connectedDevice;
		set => SetProperty(ref _connectedDevice, value);
	}
	/// <summary>
	/// Backing fields for the bindable properties below; each public wrapper stores its value
	/// through SetProperty.
	/// </summary>
	private string _gatewaySummary;
	private string _name;
	private string _version;
	private string _memory;
	private double _dmemory;
	private string _battery;
	private double _dbattery;
	private string _rssi;
	private bool _islocked;
	private bool _isNewVersionAvailable;
	private bool _isNewSensorVersionAvailble;
	private bool _shouldShowSensorStatus;
	private bool _isAlarmChirping;
	private bool _isHeaderCurrupt;
	private bool _isDataCurrupt;
	private LoggerLoggingState _loggingState;
	private bool _stopLoggerIsEnabled;
	private bool _isAlarmed;
	private bool _isExternalSensorConnected;
	private bool _isReadOutEnabled;
	private short _nrssi;
	private string _status;
	private string _lastLaunched;
	private bool _isGateway;
	private bool _isRxStation;
	private bool _isUSBControlled;
	private bool _isInRecoveryMode;
	private string _batteryPercentage;
	private bool _allowsClearAlarm;
	private ObservableCollection<PhysicalSensorViewCellViewModel> _physicalSensors;
	private ObservableCollection<SensorDataModel> _sensorListData;
	private string _deploymentNumber;
	private string _deploymentDate;
	private ObservableCollection<ConnectedDeviceMenu> _menus;
	private string _password;
	private string _error;
	/// <summary>
	/// Starts as an empty string, unlike the other string fields here, which start as null.
	/// </summary>
	private string _sensorCapStatus = string.Empty;
	private bool _isShuttle;
	private int _shuttleClockDelta;
	private bool _shuttleOutofSync;
	private int _shuttleMaxBanks;
	private int _shuttleWrittenBanks;
	private double _shuttleAvailableMemory;
	private DataPlanInfoModel _dataPlanWarningInfo;
	private bool _displayDataPlanWarning;
	private bool _shouldDisplayGatewayMigrationWarning;
	private DateTime _shuttleLastLaunchDate;
	private bool _isWiperObstructed;
	/// <summary>
	/// Starts true, unlike the other flags in this block, which start false.
	/// </summary>
	private bool _isfirstTimeExecutingSensorUpdate = true;
	private uint _sensorSerialNumFWUpdating;
	private bool _isMenuTapped;
	private bool _isDefaultProfileConfiguration;
	private bool isShowingStateMachineStatus;

	public string GatewaySummary
	{
	    get => _gatewaySummary;
	    set => SetProperty(ref _gatewaySummary, value);
	}

	public string Name
	{
	   get => _name;
	   set => SetProperty(ref _name, value);
	}

	public string Version
	{
	   get => _version;
	   set => SetProperty(ref _version, value);
	}

	public string Memory
	{
	   get => _memory;
	   set => SetProperty(ref _memory, value);
	}

	public double DMemory
	{
	   get => _dmemory;
	   set => SetProperty(ref _dmemory, value);
	}

	public string Battery
	{
	   get => _battery;
	   set => SetProperty(ref _battery, value);
	}

	public double DBattery
	{
	   get => _dbattery;
	   set => SetProperty(ref _dbattery, value);
	}

	public string Rssi
	{
	   get => _rssi;
	   set => SetProperty(ref _rssi, value);
	}

	public bool IsLocked
	{
	   get => _islocked;
	   set
	   {
		// The menu entry is updated before the flag is stored. This happens only when Menus has
		// been set and contains an entry whose CommandParam is LockUnlockLogger; if several
		// entries match, only the first is changed.
		if (Menus != null)
		{
		    if (Menus.Any(x => x.CommandParam == "LockUnlockLogger"))
		    {
				   ConnectedDeviceMenu menu = Menus.First(x => x.CommandParam == "LockUnlockLogger");
				   // True picks the first glyph and the lock label, false picks the second glyph
				   // and the unlock label.
				   menu.Icon= value ? "\uE01E" : "\uE02E";
				   menu.Text = value ? AppResources.LockLoggerLabel : AppResources.UnlockLoggerLabel;
		    }
		}
		SetProperty(ref _islocked, value);
	    }
	}

	public bool IsDeveloperModeOn => Preferences.IsDeveloperModeOn;
	public bool IsNewVersionAvailable
	{
	   get => _isNewVersionAvailable;
	   set => SetProperty(ref _isNewVersionAvailable, value);
	}

	public bool IsNewSensorVersionAvailble
	{
	   get => _isNewSensorVersionAvailble;
	   set => SetProperty(ref _isNewSensorVersionAvailble, value);
	}

	public bool ShouldShowSensorStatus
	{
	   get => _shouldShowSensorStatus;
	   set => SetProperty(ref _shouldShowSensorStatus, value);
	}

	public bool IsAlarmChirping
	{
	   get => _isAlarmChirping;
	   set => SetProperty(ref _isAlarmChirping, value);
	}

	public bool IsHeaderCurrupt
	{
	   get => _isHeaderCurrupt;
	   set => SetProperty(ref _isHeaderCurrupt, value);
	}

	public bool IsDataCurrupt
	{
	   get => _isDataCurrupt;
	   set => SetProperty(ref _isDataCurrupt, value);
	}

	public LoggerLoggingState LoggingState
	{
	   get => _loggingState;
	   set => SetProperty(ref _loggingState, value);
	}

	public bool StopLoggerIsEnabled
	{
	   get => _stopLoggerIsEnabled;
	   set => SetProperty(ref _stopLoggerIsEnabled, value);
	}

	public bool IsAlarmed
	{
	   get => _isAlarmed;
	   set
	   {
		SetProperty(ref _isAlarmed, value);
		// Called after SetProperty so that SetClearAlarmsEnabled sees the new alarm value rather
		// than the old one.
		SetClearAlarmsEnabled();
	    }
	}

	public bool IsExternalSensorConnected
	{
	   get => _isExternalSensorConnected;
	   set => SetProperty(ref _isExternalSensorConnected, value);
	}

	public bool IsReadOutEnabled
	{
	   get => _isReadOutEnabled;
	   set => SetProperty(ref _isReadOutEnabled, value);
	}

	public short NRssi
	{
	   get => _nrssi;
	   set => SetProperty(ref _nrssi, value);
	}

	public string Status
	{
	   get => _status;
	   set
	   {
		SetProperty(ref _status, value);
		// Called after SetProperty so that SetCalibrationActionEnabled works from the new status
		// text.
		SetCalibrationActionEnabled();
	    }
	}

	public string LastLaunched
	{
	   get => _lastLaunched;
	   set => SetProperty(ref _lastLaunched, value);
	}

	public bool IsGateway
	{
	   get => _isGateway;
	   set => SetProperty(ref _isGateway, value);
	}

	public bool IsRxStation
	{
	   get => _isRxStation;
	   set => SetProperty(ref _isRxStation, value);
	}

	/// <summary>
	/// Computed on each read: true only when all three flags are false, for example a device that
	/// is neither a gateway, an RX station nor a shuttle.
	/// </summary>
	public bool ShowDeployment => !IsGateway && !IsRxStation && !IsShuttle;

	public bool IsUSBControlled
	{
	   get => _isUSBControlled;
	   set
	   {
		SetProperty(ref _isUSBControlled, value);
		// IsBleControlled has no backing field and is derived from _isUSBControlled, so its change
		// is announced explicitly here; without this line a binding to it would keep showing the
		// old value.
		OnPropertyChanged(nameof(IsBleControlled));
	    }
	}

	public bool IsBleControlled => !_isUSBControlled;

	public bool IsInRecoveryMode
	{
	   get => _isInRecoveryMode;
	   set => SetProperty(ref _isInRecoveryMode, value);
	}

	public string BatteryPercentage
	{
	   get => _batteryPercentage;
	   set => SetProperty(ref _batteryPercentage, value);
	}

	public bool AllowsClearAlarm
	{
	   get => _allowsClearAlarm;
	   // Private setter, so views and other classes can read the value but not change it.
	   private set => SetProperty(ref _allowsClearAlarm, value);
	}

	public ObservableCollection<PhysicalSensorViewCellViewModel> PhysicalSensors
	{
	   get => _physicalSensors;
	   set => SetProperty(ref _physicalSensors, value);
	}

	/// <summary>
	/// Created empty in the constructor before GenerateFWTypesOptions runs. The setter is private,
	/// so outside code can change the items but cannot replace the collection instance.
	/// </summary>
	public ObservableCollection<IOptionItem> AvailableFirmware { get; private set; }

	public ObservableCollection<SensorDataModel> SensorListData
	{
	   get => _sensorListData;
	   set => SetProperty(ref _sensorListData, value);
	}

	public string DeploymentNumber
	{
	   get => _deploymentNumber;
	   set => SetProperty(ref _deploymentNumber, value);
	}

	public string DeploymentDate
	{
	   get => _deploymentDate;
	   set => SetProperty(ref _deploymentDate, value);
	}

	public ObservableCollection<ConnectedDeviceMenu> Menus
	{
	   get => _menus;
	   set => SetProperty(ref _menus, value);
	}
	
	public string Password
	{
	   get => _password;
	   set => SetProperty(ref _password, value);
	}

	public string Error
	{
	   get => _error;
	   set => SetProperty(ref _error, value);
	}

	public bool IsShuttle
	{
	   get => _isShuttle;
	   set => SetProperty(ref _isShuttle, value);
	}

	public int ShuttleClockDelta
	{
	   get => _shuttleClockDelta;
	   set
	   {
		SetProperty(ref _shuttleClockDelta, value);
		// Recomputed on every set. A magnitude above 3599 counts as out of sync, so 3599 and -3599
		// stay in sync, while 3600 and -3600 do not. Math.Abs throws OverflowException for
		// int.MinValue.
		ShuttleOutofSync = Math.Abs(value) > 3599;
	    }
	}
	
	public bool ShuttleOutofSync
	{
	   get => _shuttleOutofSync;
	   set => SetProperty(ref _shuttleOutofSync, value);
	}

	public int ShuttleMaxBanks
	{
	   get => _shuttleMaxBanks;
	   set => SetProperty(ref _shuttleMaxBanks, value);
	}

	public int ShuttleWrittenBanks
	{
	   get => _shuttleWrittenBanks;
	   set => SetProperty(ref _shuttleWrittenBanks, value);
	}

	public double ShuttleAvailableMemory
	{
	   get => _shuttleAvailableMemory;
	   set => SetProperty(ref _shuttleAvailableMemory, value);
	}

	public DataPlanInfoModel DataPlanWarningInfo
	{
	   get => _dataPlanWarningInfo;
	   set => SetProperty(ref _dataPlanWarningInfo, value);
	}

	public bool DisplayDataPlanWarning
	{
	   get => _displayDataPlanWarning;
	   set => SetProperty(ref _displayDataPlanWarning, value);
	}

	public bool ShouldDisplayGatewayMigrationWarning
	{
	   get => _shouldDisplayGatewayMigrationWarning;
	   set => SetProperty(ref _shouldDisplayGatewayMigrationWarning, value);
	}

	public DateTime ShuttleLastLaunchDate
	{
	   get => _shuttleLastLaunchDate;
	   set => SetProperty(ref _shuttleLastLaunchDate, value);
	}

	public string SensorCapStatus
	{
	   get => _sensorCapStatus;
	   set => SetProperty(ref _sensorCapStatus, value);
	}

	public bool IsWiperObstructed
	{
	   get => _isWiperObstructed;
	   set => SetProperty(ref _isWiperObstructed, value);
	}

	public bool IsLowBattery
	{
	   get => _isLowBattery;
	   set => SetProperty(ref _isLowBattery, value);
	}
    #endregion

    #region constructor

    public DeviceDetailsViewModel(BulkUploadDataFilesViewModel uploadReadoutService,
				  ISqliteRepository<ProfileInfoModel> profileInfoRepository,
				  IPermissionService permissionService,
				  IPlatformService platformService,
				  BL.Interfaces.IFileService fileService,
				  IDeviceBatteryService deviceBatteryService,
				  IDeviceService deviceService,
				  IApplicationIdleObserverService applicationIdleObserverService,
				  IShareFileService shareFileService,
				  IDeviceGroupsService deviceGroupsService,
				  IKnownDevicesService knownDevicesService,
				  IAppVersion appVersion,
				  IAppSqliteService appSqliteService,
				  IHoboFileInfoService hoboFileInfoService,
				  IUserOrganizationsService userOrganizationsService)
	: base(shareFileService, permissionService, platformService, fileService, appVersion)
    {
	// Routed through SetProperty even though false is also the field default, so the stop action
	// starts disabled.
	StopLoggerIsEnabled = false;
	// Asynchronous handlers are wrapped in AsyncCommand and synchronous ones in Command, which the
	// alias above resolves to the NordeTor utility type.
	SelectedFirmwareCommand = new AsyncCommand<IOptionItem>(SelectedFirmwareCommandHandler);
	ItemTappedCommand = new AsyncCommand<ConnectedDeviceMenu>(MenuClicked);
	MemoryCommand = new Command(MemoryTapped);
	BatteryCommand = new Command(BatteryTapped);
	SignalCommand = new Command(SignalTapped);
	ForceFWUpdateCommand = new AsyncCommand(ForceFWUpdateTapped);
	CorruptHeaderCommand = new Command(CorruptHeaderTapped);
	// Passes the command parameter straight through to UpdateSensorFW.
	WriteBytesCommand = new Command(async obj => await UpdateSensorFW(obj));
	// The analytics event is recorded only after ManufacturerHeaderTapped has completed; if that
	// call throws, RecordEvent is never reached.
	ManufacturerHeaderCommand = new AsyncCommand(async () =>
	{
	    await ManufacturerHeaderTapped();
	    RecordEvent("Manufacturing_Header");
	});
	DumpRawHeaderCommand = new Command(DumpRawHeaderTapped);
	CancelCommand = new Command(OnCancelTapped);
	ValidateConfigPasswordCommand = new AsyncCommand(OnValidateConfigPasswordTapped);

	// DeveloperToolsViewModel, the upload queue and the analytics dispatcher come from the
	// Bootstrapper container instead of from constructor parameters.
	DeveloperToolsViewModel = Bootstrapper.Container.GetInstance<DeveloperToolsViewModel>();
	// Created here so that they are non-null before any command handler or the
	// GenerateFWTypesOptions call below can reach them.
	AvailableFirmware = new ObservableCollection<IOptionItem>();
	ConfigurationViewModel = new ConfigurationViewModel();
	_configuraionUploadQueue = Bootstrapper.Container.GetInstance<ConfigurationUploadQueue>();
	_analyticsDispatcher = Bootstrapper.Container.GetInstance<AnalyticsDispatcher>();
	_uploadReadoutService = uploadReadoutService;
	_deviceBatteryService = deviceBatteryService;
	_deviceGroupsService = deviceGroupsService;
	_knownDevicesService = knownDevicesService;
	// The account service and firmware manager are taken from NorsaFen at construction. Later
	// changes there are not picked up by this view model.
	_accountService = NorsaFen.Current.CloudManager.HOBOlink;
	_firmwareManager = NorsaFen.Current.GetInstance<IFirmwareManager>("");
	_deviceService = deviceService;
	_applicationIdleObserverService = applicationIdleObserverService;
	_logger = NorsaFen.Current.GetInstance<ILogger>("");
	_appSqliteService = appSqliteService;
	_hoboFileInfoService = hoboFileInfoService;
	_userOrganizationsService = userOrganizationsService;
	_profileInfoRepository = profileInfoRepository;

	// Subscriptions start only after all services are assigned, so a message that arrives at once
	// finds them set. The idle subscription passes this as the subscriber; the view-mode
	// subscription does not.
	GalraLio.AppMessenger.Subscribe<ApplicationIdleMessage>(this, OnApplicationIdle);
	GalraLio.AppMessenger.Subscribe<ConfigurationViewModeChangedMessage>(ConfigurationViewModeChanged);
	// As long as this handler stays attached, the battery service holds a reference to this view
	// model through it.
	deviceBatteryService.BatteryInfoChanged += OnBatteryInfoChanged;
	// Runs last, after every field and collection has been assigned.
	GenerateFWTypesOptions();
    }
    #endregion

    #region private methods

    /// <summary>
    /// Gets the calibration status of a conductivity channel:
    /// 0 when calibrated, 1 when not calibrated, 2 when the calibration is older than 90 days
    /// </summary>
    private int GetConductivityCalibrationStatus(ElectricalConductivityChannel conductivityChannel)
    {
	// A missing calibration record yields a date of 0 through the ?? operator, which then counts
	// as not calibrated.
	uint calibrationDate = (uint)(conductivityChannel.ConductivityCalbration?.CalibrationDate ?? 0);
	var points = conductivityChannel.ConductivityCalbration?.Points;
	// Points decides the result only when it is a non-null, empty list. If Points is null but a
	// date is set, points?.Count is null, null == 0 is false, and the date check below decides
	// instead.
	if (calibrationDate == 0 || points?.Count == 0)
	{
	    return 1;
	}

	// The cutoff is the current time minus 90 days in Unix seconds, compared as uint. A
	// calibration 100 days old lies before the cutoff and returns 2. One 30 days old, or one
	// exactly at the cutoff, is not older and returns 0.
	if ((uint)DateTimeOffset.UtcNow.AddDays(-90).ToUnixTimeSeconds() > calibrationDate)
	{
	    return 2;
	}

	return 0;
    }
    #endregion

    #region public methods

    /// <summary>
    /// Called when the firmware update event will be triggered
    /// </summary>
    /// <param name="obj"></param>
    protected void FirmwareUpdateStatus_Handler(FirmwareUpdateStatusMessage obj)
    {
	// The handler stays synchronous. It starts DisplayFirmwareUpdateStatusMessages and returns
	// without waiting, handing the running task to SafeFireAndForget.
	DisplayFirmwareUpdateStatusMessages(obj)
		   .SafeFireAndForget(null, true);
    }
    #endregion
}
