/*
 * Backs a settings screen with bindable properties, most of which read and write the shared
 * Preferences store, and with commands for signing in and out, sharing logs, migrating files,
 * picking the cloud environment and unlocking developer tools. The public isInitalising flag is
 * true from construction until UpdateValues clears it, and most setters return early while it is
 * set, so the page's first binding pass neither overwrites stored values nor fires side effects.
 * Upload-related setters pass each accepted change to a shared BulkUploadDataFilesViewModel
 * through its matching PreferenceChanged method. The environment flags store CurrentEnvironment
 * and start UpdateHobolinkEnvironment, which switches NorsaFen's environment and signs in again
 * with the stored credentials. In the NGHL_Production environment, developer tools depend on a
 * stored scope and expiry time, and a one-shot timer checks them again when access runs out.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Timers;
using System.Windows.Input;
using CommunityToolkit.Maui.Storage;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Services.UIService;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.EmailService;
using NordeTor.UI.Services.FileService;
using NordeTor.UI.Services.LoginService;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.BulkConfiguration;
using NordeTor.UI.ViewModels.BulkUpload;
using NordeTor.UI.ViewModels.ConfigViewModels;

using LorraVex;
using LorraVex.HOBO;
using LorraVex.Abstractions.Cloud;
using LorraVex.Cloud;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Cloud.Services;
using LorraVex.Cloud.Upload;
using LorraVex.Common;
using LorraVex.Common.Cloud.HOBOlink;
using LorraVex.Enums;
using LorraVex.Logs;
using LorraVex.Platform;
using LorraVex.Platform.Network;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels.Settings;

public class SettingsViewModel : BaseViewModel
{
    /// <summary>
    /// A single message object is reused on every log share. ShareLogsTapped stores the ID returned
    /// by the indeterminate dialog in it, changes its Message, IsInderminate and Description, and
    /// publishes it on GalraLio.AppMessenger. Subscribers can then use that ID to find the dialog
    /// being described.
    /// </summary>
    private readonly DialogStateChangedMessage _shareLogsWithOnsetDialog = new DialogStateChangedMessage();
    /// <summary>
    /// Counts taps on the developer-mode target. It is reset to 0 only when the threshold is
    /// reached, so the count carries over between visits to the page for as long as this view model
    /// lives.
    /// </summary>
    private int _taps;
    /// <summary>
    /// Tap count that unlocks developer tools. Taps one to four only raise _taps, and the fifth tap
    /// acts and resets the count to 0.
    /// </summary>
    private const int _requiredTapsForDeveloperMode = 5;
    /// <summary>
    /// The constructor fills this from the container. RecordEvent calls it with ?., so if no
    /// dispatcher is set, events are dropped without an error.
    /// </summary>
    private readonly AnalyticsDispatcher _analyticService = null;
    /// <summary>
    /// Re-entry guard for TryLogin. A second login command that arrives while one is running
    /// returns at once instead of waiting for it.
    /// </summary>
    private bool _isBusy;
    /// <summary>
    /// Cleared only by UpdateValues. Until that call, the guarded setters ignore every write,
    /// including the page's initial binding pushes.
    /// </summary>
    public bool isInitalising = true;

    /// <summary>
    /// These two start as a pair of radio states taken from the stored format. For XLSX only the
    /// first is true, for CSV only the second, and for any other format both start false.
    /// </summary>
    private bool _isDefaultExportFormatAsXlsx = Preferences.DefaultExportFormat == ReportType.XLSX;
    private bool _isDefaultReportFormatAsCsv = Preferences.DefaultExportFormat == ReportType.CSV;
    /// <summary>
    /// Like _filterOutDupliateData and several fields below, this is used only as the SetProperty
    /// target that raises change notification. The property getter reads Preferences, so the field
    /// never drives the value shown.
    /// </summary>
    private bool _compressUploadData = true;
    private bool _uwpLogBatteryData = Preferences.UWPLogBatteryData;
    private bool _filterOutDupliateData = true;
    private bool _isDeveloperModeOn = Preferences.IsDeveloperModeOn;
    private bool _useMockBleImplementation = Preferences.UseMockImplementation;
    private bool isAnswerNegative;
    /// <summary>
    /// Stored as text for an entry field. The setter parses it into the integer preference.
    /// </summary>
    private string _numberOfMockDevices = Preferences.NumberOfMockDevices.ToString();

    /// General Settings
    private bool isShareLogsWithOnsetButtonOn = Preferences.EnableLogging;
    /// <summary>
    /// Drives whether the logging switch can be toggled. Nothing in this class sets it after
    /// construction.
    /// </summary>
    private bool shouldEnableLogsSwitch = true;
    /// <summary>
    /// Besides enabling the share button, this acts as ShareLogsTapped's busy flag. That method
    /// clears it on entry, and each success or error path sets it back to true.
    /// </summary>
    private bool shouldEnableShareWithOnset = true;
    private bool _useRemoteBleService = Preferences.UseRemoteBleService;
    private bool _useAsAControllerDevice = Preferences.UseAsAContollerDevice;
    private bool _useAsAProviderDevice = Preferences.UseAsAProviderDevice;
    /// <summary>
    /// One-shot timer that runs SetDeveloperToolsState again when the developer-tools access period
    /// ends. SetDeveloperToolsResetTimer creates a new one on each call.
    /// </summary>
    private System.Timers.Timer _devToolsResetTimer;
    /// <summary>
    /// Starts from the stored preference. The setter keeps the preference,
    /// NorsaFen.AllowUserToConnectToNghlDevices and this field in step.
    /// </summary>
    private bool _allowUserToConnectToNghlDevices = Preferences.AllowUserToConnectNghlDevices;
    private readonly IPermissionService _permissionService;
    private readonly IAccountService _accountService;
    private readonly IPlatformService _platformService;
    private readonly IShareFileService _shareFileService;
    private readonly IPlatformInfo _platformInfo;
    private readonly IFileService _fileService;
    private readonly IKnownDevicesService _knownDevicesService;
    private readonly IUserOrganizationsService _userOrganizationsService;
    private readonly IUserOrganizationUIService _userOrganizationUIService;
    private readonly ILogger _logger;
    private readonly IImportFileService _importFileService;
    private readonly IOrganisationService _organizationService;
    private readonly INetworkService _networkService;
    /// <summary>
    /// Not persisted. It starts true, and its setter reports each accepted change to the upload
    /// view model through UploadDataPreferenceChanged.
    /// </summary>
    private bool _canUploadData = true;

    /// <summary>
    /// Bound to the target that is tapped repeatedly to unlock developer tools. See
    /// DeveloperModeTapped for the count and the environment check.
    /// </summary>
    public AsyncRelayCommand DeveloperModeCommand { get; set; }
    public ICommand ResetMyDevicesCommand { get; set; }
    public ICommand CompileStatsCommand { get; set; }

    public ICommand CancelLoginCommand { get; private set; }
    public ICommand EditTimeSavingCommand { get; private set; }
    public ICommand MigrateOldHoboFiles { get; private set; }

    public ICommand ShareDBCommand { get; private set; }
    public ICommand SwitchOrgnizationCommand { get; set; }
    public ICommand SaveCommand { get; set; }
    public ICommand CancelCommand { get; set; }
    public ICommand ShareWithOnset { get; set; }
    public ICommand LoginCommand { get; private set; }
    public ICommand ShowHoboAcountSetupCommand { get; private set; }
    public ICommand CreateNewHLAccountCommand { get; private set; }
    public ICommand LogoutCommand { get; private set; }
    public ICommand ClearDataCommand { get; private set; }
    public ICommand AboutCommand { get; set; }
    public ICommand ReleaseNoteCommand { get; set; }
    public ICommand AdminModeUploadFilesCommand { get; set; }
    public ICommand ExitDeveloperToolCommand { get; set; }

    public AsyncRelayCommand OpenPrivacyPolicyCommand { get; set; }

    /// <summary>
    /// Resolved from the container in the constructor. Every guarded upload setter below reports
    /// its change here, and LogoutAndCleanUp uses it to cancel pending work.
    /// </summary>
    public BulkUploadDataFilesViewModel UploadDataStatusViewModel { get; }

    private bool _isNewRelease;
    public bool IsNewRelease
    {
        get => _isNewRelease;
        set => SetProperty(ref _isNewRelease, value);
    }

    private bool _myDevicesAvailable;
    public bool MyDevicesAvailable
    {
        get => _myDevicesAvailable;
        set => SetProperty(ref _myDevicesAvailable, value);
    }

    /// <summary>
    /// Kept in memory for binding. The setter also stores the enum as an int in Preferences.
    /// </summary>
    private UploadType uploadType;
    public UploadType UploadType
    {
        get => uploadType;
        set
        {
            // This setter has no isInitalising guard, so it persists a value even while the page
            // is still initialising. UpdateValues writes back the stored value, which leaves it
            // unchanged.
            SetProperty(ref uploadType, value);
            Preferences.UploadType = (int)(value);
        }
    }

    private string username;
    public string Username { get => username; set => SetProperty(ref username, value); }

    /// <summary>
    /// Filled from SecureStorageUtility by UpdateValues and CancelLogin. TryLogin reads it through
    /// the field when it calls TryLoginToHobolinkAsync.
    /// </summary>
    private string password;
    public string Password { get => password; set => SetProperty(ref password, value); }

    /// <summary>
    /// One of two radio-style properties for the default export format. Only a write of true
    /// changes the preference. A write of false only updates the field. For example, choosing CSV
    /// sets IsDefaultReportFormatAsCsv to true, which stores CSV, and the false pushed to this
    /// property changes nothing in Preferences.
    /// </summary>
    public bool IsDefaultExportFormatAsXlsx
    {
        get
        {
            return _isDefaultExportFormatAsXlsx;
        }

        set
        {
            SetProperty(ref _isDefaultExportFormatAsXlsx, value);
            // The preference is written before the isInitalising check. The first binding pass
            // therefore still stores the format but records no analytics event.
            if (value == true)
            {
                Preferences.DefaultExportFormat = ReportType.XLSX;
                var mixPanelParams = new Dictionary<string, object>
                {
                    { "format", ReportType.XLSX.ToString() }
                };
                // Returning here skips only RecordMixpanelEvent. Preferences.DefaultExportFormat
                // has already been set above.
                if (isInitalising)
                    return;
                RecordMixpanelEvent("HC_Default_Export_Format", "Settings", mixPanelParams);
            }
        }
    }

    /// <summary>
    /// Mirror of IsDefaultExportFormatAsXlsx for CSV. The same rules apply: only true is stored,
    /// and the event is skipped while initialising.
    /// </summary>
    public bool IsDefaultReportFormatAsCsv
    {
        get
        {
            return _isDefaultReportFormatAsCsv;
        }

        set
        {
            SetProperty(ref _isDefaultReportFormatAsCsv, value);
            if (value == true)
            {
                Preferences.DefaultExportFormat = ReportType.CSV;
                var mixPanelParams = new Dictionary<string, object>
                {
                    { "format", ReportType.CSV.ToString() }
                };
                if (isInitalising)
                    return;
                RecordMixpanelEvent("HC_Default_Export_Format", "Settings", mixPanelParams);
            }
        }
    }

    /// <summary>
    /// The getter reads Preferences. The backing field exists only for SetProperty notification.
    /// </summary>
    private bool uploadData;
    public bool UploadData
    {
        get => Preferences.UploadData;
        set
        {
            // Ignored until UpdateValues has run. This also applies to the writes TryLogin and
            // LogoutAndCleanUp make if they happen first.
            if (isInitalising) return;

            // The upload view model is told only when the stored value actually changes. Writing
            // the value already stored just raises change notification and records the event.
            if (Preferences.UploadData != value)
            {
                Preferences.UploadData = value;
                UploadDataStatusViewModel.UploadDataPreferenceChanged();
            }
            SetProperty(ref uploadData, value);

            string eventProp = "HOBOlink_Share_On";
            RecordEvent(eventProp);
        }
    }

    private bool _isNghlUser;
    public bool IsNghlUser
    {
        get => _isNghlUser;
        set
        {
            // Refreshed from NorsaFen.IsNghlUser by OnHoboLinkAccountSet and LogoutAndCleanUp.
            // UpdateHobolinkEnvironment sets it to false before signing in again.
            SetProperty(ref _isNghlUser, value);
        }
    }

    /// <summary>
    /// Guarded upload setting. The order is to store the preference, notify bindings, then tell the
    /// upload view model, so the view model sees the new stored value.
    /// </summary>
    public bool CompressUploadData
    {
        get => Preferences.CompressUploadData;
        set
        {
            if (isInitalising) return;

            Preferences.CompressUploadData = value;
            SetProperty(ref _compressUploadData, value);
            UploadDataStatusViewModel.CompressUploadDataPreferenceChanged();
        }
    }

    /// <summary>
    /// Has no backing field. The getter reads Preferences, so a manual OnPropertyChanged refreshes
    /// bindings.
    /// </summary>
    public bool UWPBypassLoggingIntervals
    {
        get => Preferences.UWPBypassLoggingIntervals;
        set
        {
            if (isInitalising) return;

            Preferences.UWPBypassLoggingIntervals = value;
            OnPropertyChanged(nameof(UWPBypassLoggingIntervals));
        }
    }

    /// <summary>
    /// Has no isInitalising guard, but returns early on an unchanged value. For example,
    /// ResetDeveloperTools writing false when it is already false touches neither Preferences nor
    /// bindings.
    /// </summary>
    public bool UWPLogBatteryData
    {
        get => _uwpLogBatteryData;
        set
        {
            if (_uwpLogBatteryData == value)
                return;
            Preferences.UWPLogBatteryData = value;
            SetProperty(ref _uwpLogBatteryData, value);
        }
    }

    /// <summary>
    /// Guarded. The setter stores the preference, then asks the upload view model to apply the
    /// duplicate filter.
    /// </summary>
    public bool FilterOutDuplicateData
    {
        get => Preferences.FilterOutDuplicateData;
        set
        {
            if (isInitalising) return;

            Preferences.FilterOutDuplicateData = value;
            SetProperty(ref _filterOutDupliateData, value);
            UploadDataStatusViewModel.FilterDuplicateDataPreferenceChanged();
        }
    }

    /// <summary>
    /// Set to true only by OnAppearing on iOS. Nothing here sets it back to false.
    /// </summary>
    private bool _isMigrateFilesAvailable;
    public bool IsMigrateFilesAvailable
    {
        get => _isMigrateFilesAvailable;
        set
        {
            SetProperty(ref _isMigrateFilesAvailable, value);
        }
    }

    /// <summary>
    /// Guarded. The preference is written first, and then the upload view model is told that
    /// chunked upload was switched.
    /// </summary>
    private bool _uploadInChunks;
    public bool UploadInChunks
    {
        get { return Preferences.UploadInChunks; }
        set
        {
            if (isInitalising) return;

            Preferences.UploadInChunks = value;
            SetProperty(ref _uploadInChunks, value);
            UploadDataStatusViewModel.UploadDataInChunksPreferenceChanged();
        }
    }

    /// <summary>
    /// Stored exactly as given, with no range check in this setter. The upload view model is told
    /// after the preference changes.
    /// </summary>
    private int _uploadDataChunkSize;
    public int UploadDataChunkSize
    {
        get { return Preferences.UploadDataChunkSize; }
        set
        {
            if (isInitalising) return;

            Preferences.UploadDataChunkSize = value;
            SetProperty(ref _uploadDataChunkSize, value);
            UploadDataStatusViewModel.UploadChunkSizePreferenceChanged();
        }
    }

    private int _uploadMixpanelDataBatchSize;

    /// <summary>
    /// Only persisted. Unlike the upload settings above, no other view model is notified.
    /// </summary>
    public int UploadMixpanelDataBatchSize
    {
        get { return Preferences.UploadMixpanelDataBatchSize; }
        set
        {
            if (isInitalising) return;

            Preferences.UploadMixpanelDataBatchSize = value;
            SetProperty(ref _uploadMixpanelDataBatchSize, value);
        }
    }

    private int _analyticsSyncInterval;

    /// <summary>
    /// Only persisted, like UploadMixpanelDataBatchSize. Whatever reads the sync interval picks it
    /// up from Preferences.
    /// </summary>
    public int AnalyticsSyncInterval
    {
        get { return Preferences.AnalyticsSyncInterval; }
        set
        {
            if (isInitalising) return;

            Preferences.AnalyticsSyncInterval = value;
            SetProperty(ref _analyticsSyncInterval, value);
        }
    }

    /// <summary>
    /// Dependencies arrive partly by injection and partly from NorsaFen and the container.
    /// isInitalising stays true until UpdateValues runs, so most setters are no-ops until then.
    /// </summary>
    public SettingsViewModel(IPermissionService permissionService,
        IPlatformService platformService,
        IShareFileService shareFileService,
        IFileService fileService,
        IImportFileService importFileService,
        IKnownDevicesService knownDevicesService,
        IUserOrganizationsService userOrganizationsService,
        IUserOrganizationUIService userOrganizationUIService)
    {
        isInitalising = true;
        _shareFileService = shareFileService;
        _fileService = fileService;
        _importFileService = importFileService;
        _platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>();
        _knownDevicesService = knownDevicesService;
        _userOrganizationsService = userOrganizationsService;
        _userOrganizationUIService = userOrganizationUIService;
        // The HOBOlink cloud account service taken from NorsaFen. GetUserOrganizationsInfo and
        // UpdateHobolinkEnvironment both read its Account.
        _accountService = NorsaFen.Current.CloudManager.HOBOlink;
        _networkService = NorsaFen.Current.GetInstance<INetworkService>();

        DeveloperModeCommand = new AsyncRelayCommand(DeveloperModeTapped);
        ResetMyDevicesCommand = new Command(ResetMyDevicesTapped);
        SaveCommand = new Command(SaveTapped);
        CancelCommand = new Command(CancelTapped);
        ShareDBCommand = new Command(ShareDBTapped);
        CompileStatsCommand = new Command(CompileStats);
        ShareWithOnset = new AsyncCommand(ShareLogsTapped);
        LoginCommand = new AsyncCommand(TryLogin);
        CancelLoginCommand = new Command(CancelLogin);
        ShowHoboAcountSetupCommand = new AsyncCommand(ShowHoboAcountSetup);
        CreateNewHLAccountCommand = new Command(CreateNewHLAccount);
        LogoutCommand = new AsyncCommand(Logout);
        ClearDataCommand = new AsyncCommand(ClearBackgroundQueues);
        // Navigation is started and its task discarded, so the command returns before the bulk
        // configuration page opens.
        EditTimeSavingCommand = new Command((args) =>
        {
            _ = NavigationService.NavigateToAsync<BulkConfigurationSetupViewModel>(DisplayType.Page);
        });

        _analyticService = BaseViewModel.Container.GetInstance<AnalyticsDispatcher>();
        // Sets CurrentAccount to the inactive label before the page binds. TryLogin,
        // LogoutAndCleanUp and UpdateValues call it again.
        SetHoboLinkAccountStatusAndLogoutVisibility();
        AboutCommand = new Command(AboutTapped);
        ReleaseNoteCommand = new Command(ReleaseNoteTapped);
        MigrateOldHoboFiles = new AsyncCommand(HandleMigrateOldHoboFiles);
        // Bound straight to the injected service's popup method, so switching organisation
        // involves no logic in this view model.
        SwitchOrgnizationCommand = new AsyncCommand(userOrganizationUIService.ShowOrganizationPopup);
        AdminModeUploadFilesCommand = new Command(AdminModeUploadFilesCommandHanlder);
        OpenPrivacyPolicyCommand = new AsyncRelayCommand(OpenPrivacyPolicy);
        ExitDeveloperToolCommand = new Command(ResetDeveloperTools);
        ((PubSub.Hub)LorraVex.Common.Messenger.Current).Subscribe<CloudConnectionStatusChangeMessage>(AuthenticationChanged);
        // LoginService must be set before any environment change runs, because
        // UpdateHobolinkEnvironment dereferences loginService without a null check.
        LoginService = Container.GetInstance<HobolinkLoginService>();
        // After an account is set, IsNghlUser is refreshed through OnHoboLinkAccountSet.
        LoginService.OnHoboLinkAccountSet += OnHoboLinkAccountSet;
        // Assigned after the commands are created. Every setter that forwards to it returns early
        // while isInitalising is true, and the permission subscription that uses it is added only
        // below.
        UploadDataStatusViewModel = BaseViewModel.Container.GetInstance<BulkUploadDataFilesViewModel>();
        _organizationService = NorsaFen.Current.GetInstance<IOrganisationService>();
        _permissionService = permissionService;
        _platformService = platformService;
        _logger = NorsaFen.Current.GetInstance<ILogger>();
        // Storage permission changes make the upload view model check its storage access again
        // (see PermissionStateChanged_Handler).
        GalraLio.AppMessenger.Subscribe<PermissionStateChangedMessage>(PermissionStateChanged_Handler);
        // Runs last, when every field it touches is ready. The setters it may call through
        // ResetDeveloperTools have no isInitalising guard, so a reset here persists at once.
        SetDeveloperToolsState();
    }

    /// <summary>
    /// Opens a fixed privacy-policy address through the platform service.
    /// </summary>
    private async Task OpenPrivacyPolicy()
    {
        await _platformService.OpenUriAsync("https://www.quorvane.example/corp/privacy-policy");
    }

    /// <summary>
    /// Closes the login UI first, then signs in with the bound Username and Password. On LoggedIn
    /// it enables upload and, for NGHL users, loads organisations and finishes or undoes the
    /// sign-in. On WebServiceUnavailable, Unknown or NetworkError it shows a failure message, and
    /// any other result is left with no dialog. _isBusy is reset in finally whatever happens.
    /// </summary>
    public async Task TryLogin()
    {
        if (_isBusy)
            return;

        _isBusy = true;
        try
        {
            try
            {
                // Desktop platforms show the login form as a dialog, while others push it as a
                // modal page. Each is closed in its own way.
                if (DeviceInfo.Platform == DevicePlatform.WinUI || DeviceInfo.Platform == DevicePlatform.MacCatalyst)
                {
                    // hide the login pop up
                    await NavigationService.HideDialog().ConfigureAwait(true);
                }
                else
                {
                    await NavigationService.RemoveModalPageAsync().ConfigureAwait(true);
                }

                // Uses the field values, so whatever the login form last bound to Username and
                // Password is what gets sent.
                var result = await LoginService.TryLoginToHobolinkAsync(username, password, false).ConfigureAwait(true);

                if (result == CloudConnectionStatus.LoggedIn)
                {
                    // These setters are no-ops if UpdateValues has not run yet, so upload is
                    // switched on only after the page has initialised.
                    UploadData = true;
                    CanUploadData = true;
                    RecordMixpanelEvent("HC_Connect_Account", "Settings");

                    SetHoboLinkAccountStatusAndLogoutVisibility();

                    // NGHL accounts need an organisation chosen before the sign-in counts as
                    // complete.
                    if (NorsaFen.IsNghlUser)
                    {
                        // Upload is turned back off for NGHL users right after the generic success
                        // path switched it on.
                        UploadData = false;
                        // GetUserOrganizationsInfo leaves an indeterminate dialog open. Each
                        // branch below therefore calls HideDialog before anything else is shown.
                        bool success = await GetUserOrganizationsInfo();

                        if (success)
                        {
                            LoginService.InvokeHobolinkAccountSet();
                            // Users with more than one organisation get the organisation picker.
                            // With one organisation, the selection made in
                            // GetUserOrganizationsInfo stands.
                            if (LoginService.HasMultipleOrg)
                            {
                                await HideDialog().ConfigureAwait(true);
                                await _userOrganizationUIService.ShowOrganizationPopup().ConfigureAwait(true);
                            }
                            else
                            {
                                await HideDialog().ConfigureAwait(true);
                            }
                        }
                        else
                        {
                            await HideDialog().ConfigureAwait(true);
                            // Organisation lookup failed. The account is fully signed out and a
                            // warning is shown, and the status fields are reset so the login form
                            // can be used again.
                            LogoutAndCleanUp();

                            LoginService.WarningMessage = AppResources.MessageErrorDuringNghlLogin;
                            LoginService.HasWarning = true;

                            // Allow user to login again
                            LoginService.HasLoggedIn = false;
                            LoginService.CurrentAccountStatus = AccountStatus.Inactive;
                        }
                    }
                }
                else if (result == CloudConnectionStatus.WebServiceUnavailable || result == CloudConnectionStatus.Unknown || result == CloudConnectionStatus.NetworkError)
                {
                    await BaseViewModel.DialogService.ShowMessage(AppResources.TitleHoboAccountVerificationFailed, AppResources.ErrorWebServicesDown, string.Empty, AppResources.ButtonOK).ConfigureAwait(true);
                }
            }
            catch (Exception ex)
            {
                // The catch closes the login UI again in case the exception was thrown before it
                // was closed above, then rethrows so the caller still sees the failure.
                ApplicationLogger._LogError(this, "SettingsViewModel.TryLogin: failed to Login  " + ex.ToString());

                if (DeviceInfo.Platform == DevicePlatform.WinUI || DeviceInfo.Platform == DevicePlatform.MacCatalyst)
                {
                    await NavigationService.HideDialog().ConfigureAwait(true);
                }
                else
                {
                    await NavigationService.RemoveModalPageAsync().ConfigureAwait(true);
                }

                // A bare throw rethrows the exception with its stack trace intact.
                throw;
            }
        }
        finally
        {
            // _isBusy is cleared on every exit, including the rethrow, so another login attempt is
            // always possible afterwards.
            _isBusy = false;
        }
    }

    /// <summary>
    /// Waits one second, shows an indeterminate dialog that the caller closes, and then asks for
    /// organisations. A tech-support account fetches only its own OrgUuid, while any other account
    /// fetches its full list. It returns true only if the result is LoggedIn, the payload is a
    /// list, and one entry's Name equals the account's SelectedOrg. For example, a list of orgs A
    /// and B with SelectedOrg B stores B's Uuid and returns true. With SelectedOrg C,
    /// HasMultipleOrg is still set to true but the method returns false.
    /// </summary>
    private async Task<bool> GetUserOrganizationsInfo()
    {
        ApplicationLogger._LogInfo(this, "Getting NGHL user organization info after successful login", nameof(GetUserOrganizationsInfo));
        await Task.Delay(1000);
        await BaseViewModel.DialogService.ShowInderminate(AppResources.TitleInformation, AppResources.MessageGettingUserOrganization, string.Empty).ConfigureAwait(true);

        // The direct cast throws if Account is of another type. TryLogin's catch then logs, closes
        // the login UI and rethrows.
        var hobolinkAccount = (HOBOlinkAccount)_accountService.Account;
        CloudResult cloudResult = null;

        if (hobolinkAccount.IsTechSupportUser)
        {
            cloudResult = await _organizationService.GetUserOrganisationByOrgUuid(hobolinkAccount.OrgUuid).ConfigureAwait(true);
        }
        else
        {
            cloudResult = await _organizationService.GetUserOrganisations().ConfigureAwait(true);
        }

        ApplicationLogger._LogInfo(this, "Getting Organization aftr Login in SettingsViewModel", nameof(GetUserOrganizationsInfo));
        if (cloudResult.Result == CloudConnectionStatus.LoggedIn)
        {
            if (cloudResult.ParsedObject is List<UserOrganizationsResponseModel> userOrganizations)
            {
                // True only for two or more entries. For example, one organisation gives false and
                // three give true, and an empty list gives false.
                LoginService.HasMultipleOrg = userOrganizations.Any() && userOrganizations.Count > 1;

                // The match is on display name, and Find returns the first entry with that name.
                var currentLoginUserOrg = userOrganizations.Find(c => c.Name == hobolinkAccount.SelectedOrg);
                if (currentLoginUserOrg != null)
                {
                    ApplicationLogger._LogInfo(this, "Current Org UUID set aftr Login in SettingsViewModel", nameof(GetUserOrganizationsInfo));

                    // The same Uuid is written to secure storage, to Preferences and to NorsaFen.
                    // LogoutAndCleanUp clears the first two.
                    SecureStorageUtility.NghlCurrentOrgUuid = currentLoginUserOrg.Uuid.ToString();
                    Preferences.LastOnlineNGHLOrgUUID = currentLoginUserOrg.Uuid.ToString();
                    NorsaFen.NghlCurrentOrgUuid = currentLoginUserOrg.Uuid;
                    await _userOrganizationsService.SaveUserOrganizationsInfo(userOrganizations);
                    return true;
                }

                // The list arrived but contains none of the account's selected organisation, so
                // TryLogin signs out.
                return false;
            }
        }

        // Reached when the call returned a status other than LoggedIn, or when its payload was not
        // a list of organisations.
        ApplicationLogger._LogInfo(this, $"User Organization api failed status code is {cloudResult.Result}", nameof(GetUserOrganizationsInfo));
        return false;
    }

    private void OnHoboLinkAccountSet(object sender, EventArgs e)
    {
        IsNghlUser = NorsaFen.IsNghlUser;
    }

    /// <summary>
    /// Returns true only when storage permission is already granted. Otherwise it runs the
    /// rationale or request dialogs and returns false, and the callback gets the final outcome.
    /// </summary>
    public async Task<bool> ManageStoragePermissionSatus(Action<bool> onPermissionResult)
    {
        var permissionStatus = await _permissionService.CurrentPermissionStatus(AppPermission.Storage).ConfigureAwait(true);
        if (permissionStatus != AppPermissionStatus.Granted)
        {
            await ManageStoragePermissionMessages(onPermissionResult).ConfigureAwait(true);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Unguarded wrapper over the preference. ChangeEnableLogging and
    /// CheckPermissionStatusAndManageEnableLoggingSwitch set it after they decide.
    /// </summary>
    public bool EnableLogging
    {
        get => Preferences.EnableLogging;
        set
        {
            Preferences.EnableLogging = value;
            OnPropertyChanged(nameof(EnableLogging));
        }
    }

    /// <summary>
    /// Here value is the state the user asked for. A confirmation dialog decides: Yes applies it
    /// and No reverts it, and the callback reports the resulting state. For example, turning the
    /// switch on and answering No stops logging, clears the logs, disables the share button and
    /// calls OnEnableLoggingResult(false).
    /// </summary>
    public async Task ChangeEnableLogging(bool value, Action<bool> OnEnableLoggingResult, Action<bool> OnDisbleLoggingResult)
    {
        if (value == true)
        {
            await BaseViewModel.DialogService.ShowMessage(AppResources.LabelEnableLoggingQuestion,
                AppResources.MessageEnableLoggingMesssage,
                string.Empty,
                AppResources.ButtonYes,
                AppResources.ButtonNo, async choice =>
                {
                    if (choice == true)
                    {
                        EnableLogging = true;
                        NorsaFen.Current.Logger.StartLogging();
                        IsShareLogsWithOnsetButtonOn = true;
                        ShouldEnableShareWithOnset = true;
                        OnEnableLoggingResult(true);
                    }
                    else
                    {
                        isAnswerNegative = true;
                        EnableLogging = false;
                        // Declining to enable also clears any existing logs, not just the
                        // recording.
                        NorsaFen.Current.Logger.StopLogging();
                        NorsaFen.Current.Logger.ClearLogs();
                        IsShareLogsWithOnsetButtonOn = false;
                        ShouldEnableShareWithOnset = false;
                        OnEnableLoggingResult(false);
                    }
                }).ConfigureAwait(true);
        }
        else
        {
            await BaseViewModel.DialogService.ShowMessage(AppResources.LabelDisableLoggingQuestion,
                AppResources.MessageShareWithTechnicalSupport,
                string.Empty,
                AppResources.ButtonYes,
                AppResources.ButtonNo,
                async choice =>
                {
                    if (choice == true)
                    {
                        EnableLogging = false;
                        // Confirming disable stops the logger and deletes the collected logs, and
                        // sharing is disabled because there is nothing left to send.
                        NorsaFen.Current.Logger.StopLogging();
                        NorsaFen.Current.Logger.ClearLogs();
                        IsShareLogsWithOnsetButtonOn = false;
                        ShouldEnableShareWithOnset = false;
                        OnDisbleLoggingResult(true);
                    }
                    else
                    {
                        isAnswerNegative = true;
                        EnableLogging = true;
                        // The logger is started only if it is not running, so answering No to
                        // disable never starts it twice.
                        if (!NorsaFen.Current.Logger.IsLoggingEnabled)
                            NorsaFen.Current.Logger.StartLogging();
                        IsShareLogsWithOnsetButtonOn = true;
                        ShouldEnableShareWithOnset = true;
                        OnDisbleLoggingResult(false);
                    }
                }).ConfigureAwait(true);


            // Recorded only on the disable path. The name uses EnableLogging as it stands when the
            // awaited ShowMessage returns.
            string eventProp = EnableLogging ? "Logging_On" : "Logging_Off";
            RecordEvent(eventProp);

        }
    }

    /// <summary>
    /// The switches of the settings page store their value through the matching property first;
    /// each of these records the new state, as ChangeEnableLogging does.
    /// </summary>
    public void ChangeAppTiltDisplay() => RecordEvent(AppTiltDisplay ? "AppTiltDisplay_On" : "AppTiltDisplay_Off");

    public void ChangeDisableVisualWarnings() => RecordEvent(DisableVisualWarnings ? "DisableVisualWarnings_On" : "DisableVisualWarnings_Off");

    public void ChangeSoundWarnings() => RecordEvent(SoundWarnings ? "SoundWarnings_On" : "SoundWarnings_Off");

    public void ChangeShareLogsWith() => RecordEvent(ShareLogsWith ? "ShareLogsWith_On" : "ShareLogsWith_Off");

    public void ChangeShareLogsWithModem() => RecordEvent(ShareLogsWithModem ? "ShareLogsWithModem_On" : "ShareLogsWithModem_Off");

    public void ChangeShareLogsWithReferrer() => RecordEvent(ShareLogsWithReferrer ? "ShareLogsWithReferrer_On" : "ShareLogsWithReferrer_Off");

    public void ChangeEnableAnalytics() => RecordEvent(EnableAnalytics ? "Analytics_On" : "Analytics_Off");

    public void ChangeAllowEmailLogs() => RecordEvent(AllowEmailLogs ? "AllowEmailLogs_On" : "AllowEmailLogs_Off");

    public void ChangeAutoDeleteOldLogs() => RecordEvent(AutoDeleteOldLogs ? "AutoDeleteOldLogs_On" : "AutoDeleteOldLogs_Off");

    /// <summary>
    /// Stores which orientations the app follows, an OrientationMode value.
    /// </summary>
    public void ChangeOrientationMode(int orientationMode)
    {
        // The preference is stored as a raw int. For the event name the int is cast to the enum,
        // and a value with no named member prints as digits: 7 gives "OrientationMode_7".
        Preferences.OrientationMode = orientationMode;
        RecordEvent($"OrientationMode_{(NordeTor.UI.Controls.Components.OrientationMode)orientationMode}");
    }

    /// <summary>
    /// Stores the orientation a locked page is shown in, a PageOrientationType value.
    /// </summary>
    public void ChangePageOrientation(int pageOrientation)
    {
        // Same pattern as ChangeOrientationMode: the raw int is stored and the enum name, or
        // digits, goes into the event.
        Preferences.PageOrientation = pageOrientation;
        RecordEvent($"PageOrientation_{(NordeTor.UI.Themes.PageOrientationType)pageOrientation}");
    }

    /// <summary>
    /// The getter ignores its field and reads the live account. A null Account gives null, which is
    /// not LoggedIn, so the result is false. The setter only updates the field so that SetProperty
    /// raises change notification and bindings read the getter again.
    /// </summary>
    public bool IsUserAuthenticated
    {
        get => NorsaFen.Current.CloudManager.HOBOlink.Account?.Status == CloudConnectionStatus.LoggedIn;
        set => SetProperty(ref _isUserAuthenticated, value);
    }

    /// <summary>
    /// Holds the last result carried by a CloudConnectionStatusChangeMessage, set in
    /// AuthenticationChanged.
    /// </summary>
    private CloudResult _authenticationStatus;

    public CloudResult AuthenticationStatus
    {
        get => _authenticationStatus;
        set => SetProperty(ref _authenticationStatus, value);
    }

    private HobolinkLoginService loginService;
    /// <summary>
    /// The private setter always raises change notification, even when the same instance is
    /// assigned again.
    /// </summary>
    public HobolinkLoginService LoginService
    {
        get => loginService;
        private set
        {
            loginService = value;
            OnPropertyChanged(nameof(LoginService));
        }
    }

    /// <summary>
    /// Each time the page appears, the release flag and analytics switch are reloaded from
    /// Preferences. On iOS the migrate-files entry is also revealed.
    /// </summary>
    public override void OnAppearing()
    {
        base.OnAppearing();
        IsNewRelease = Preferences.IsNewReleaseAvailable;
        // Writes the stored value back to itself. The useful effect is the change notification the
        // setter raises.
        EnableAnalytics = Preferences.EnableAnalytics;

        if (_platformInfo.CurrentPlatform == Platform.iOS)
        {
            IsMigrateFilesAvailable = true;
        }
    }

    /// <summary>
    /// Guarded. The field is set first and compared with the stored preference. If they differ, a
    /// restart notice is shown without being awaited, and the preference is then written. For
    /// example, stored false and switched on gives a notice naming "Mock" and stores true.
    /// Switching back gives "Native".
    /// </summary>
    public bool UseMockBleImplementation
    {
        get => _useMockBleImplementation;
        set
        {
            if (isInitalising) return;

            SetProperty(ref _useMockBleImplementation, value);

            if (Preferences.UseMockImplementation != _useMockBleImplementation)
            {
                // Not awaited, so the preference below is written while the notice may still be on
                // screen.
                BaseViewModel.DialogService.ShowMessage(AppResources.TitleSettings, string.Format(AppResources.MessageRestartAppToUseMockBleImplementation, (UseMockBleImplementation ? "Mock" : "Native")), string.Empty, AppResources.ButtonNameOk);
            }
            Preferences.UseMockImplementation = UseMockBleImplementation;
        }
    }

    /// <summary>
    /// Same flow as UseMockBleImplementation: a restart notice is shown only when the value differs
    /// from the stored preference, and the preference is then stored.
    /// </summary>
    public bool UseRemoteBleService
    {
        get => _useRemoteBleService;
        set
        {
            if (isInitalising) return;

            SetProperty(ref _useRemoteBleService, value);

            if (Preferences.UseRemoteBleService != _useRemoteBleService)
            {
                BaseViewModel.DialogService.ShowMessage(AppResources.TitleSettings, AppResources.MessageRestartAppForRemoteBle, string.Empty, AppResources.ButtonNameOk);
            }
            Preferences.UseRemoteBleService = _useRemoteBleService;
        }
    }

    /// <summary>
    /// Unguarded, so even the page's initial binding writes the preference. UpdateValues later
    /// writes the stored value back.
    /// </summary>
    public bool UseAsAControllerDevice
    {
        get => _useAsAControllerDevice;
        set
        {
            SetProperty(ref _useAsAControllerDevice, value);
            Preferences.UseAsAContollerDevice = value;
        }
    }

    /// <summary>
    /// Unguarded, like UseAsAControllerDevice. Each write goes straight to Preferences.
    /// </summary>
    public bool UseAsAProviderDevice
    {
        get => _useAsAProviderDevice;
        set
        {
            SetProperty(ref _useAsAProviderDevice, value);
            Preferences.UseAsAProviderDevice = value;
        }
    }

    private bool _isDeveloperToolsEnabled;

    public bool IsDeveloperToolsEnabled
    {
        get => _isDeveloperToolsEnabled;
        set => SetProperty(ref _isDeveloperToolsEnabled, value);
    }

    private bool _isCustomerToolsEnabled;

    public bool IsCustomerToolsEnabled
    {
        get => _isCustomerToolsEnabled;
        set => SetProperty(ref _isCustomerToolsEnabled, value);
    }

    private ToolsAccessScope _devToolsAccessScope;

    /// <summary>
    /// The preference is written before SetProperty, so even an unchanged value is stored again.
    /// </summary>
    public ToolsAccessScope DevToolsAccessScope
    {
        get => _devToolsAccessScope;
        set
        {
            Preferences.DevToolsAccessScope = (int)value;

            SetProperty(ref _devToolsAccessScope, value);
        }
    }

    /// <summary>
    /// Unguarded, but equal values return early. ResetDeveloperTools relies on this to avoid extra
    /// writes.
    /// </summary>
    public bool IsDeveloperModeOn
    {
        get => _isDeveloperModeOn;
        set
        {
            if (_isDeveloperModeOn == value)
                return;

            Preferences.IsDeveloperModeOn = value;
            SetProperty(ref _isDeveloperModeOn, value);
        }
    }

    /// <summary>
    /// The getter reads Preferences. The field exists only so SetProperty can raise notification.
    /// </summary>
    public string RemoteBLEServiceUrl
    {     
        get => Preferences.RemoteBLEServiceUrl;
        set
        {
            if (isInitalising) return;

            Preferences.RemoteBLEServiceUrl = value;
            SetProperty(ref _remoteBLEServiceUrl, value);            
        }
    }

    public string RemoteBleServiceGroupName
    {
        get => Preferences.RemoteBleServiceGroupName;
        set
        {
            if (isInitalising) return;

            Preferences.RemoteBleServiceGroupName = value;
            SetProperty(ref _remoteBleServiceGroupName, value);
        }
    }

    /// <summary>
    /// The getter reloads the field from Preferences on every read. The setter, which has no
    /// isInitalising guard, acts only when the URL changes: it stores the URL and then starts
    /// UpdateHobolinkEnvironment without waiting. That method reads the URL back through this
    /// getter.
    /// </summary>
    public string WebserviceEndpointURL
    {
        get
        {
            _webserviceEndpointURL = Preferences.WebserviceEndpointURL;
            return _webserviceEndpointURL;
        }
        set
        {
            if (Preferences.WebserviceEndpointURL != value)
            {
                Preferences.WebserviceEndpointURL = value;
                SetProperty(ref _webserviceEndpointURL, value);

                // SafeFireAndForget lets the setter return at once while the switch of environment
                // and the new sign-in run in the background.
                CommandUtility.SafeFireAndForget(UpdateHobolinkEnvironment());
            }
        }
    }

    /// <summary>
    /// One of a radio group of environment flags. SetProperty returns true only on a change, and
    /// only a change to true stores the environment and refreshes. For example, moving from
    /// Production to Development sets IsProduction to false, which does nothing, and IsDevelopment
    /// to true, which stores Development and runs UpdateHobolinkEnvironment once.
    /// </summary>
    private bool _isDevelopment;
    public bool IsDevelopment
    {
        get => _isDevelopment;
        set
        {
            if (SetProperty(ref _isDevelopment, value))
            {
                if (value == true)
                {
                    Preferences.CurrentEnvironment = (int)CloudEnvironment.Development;
                    CommandUtility.SafeFireAndForget(UpdateHobolinkEnvironment());
                }
            }
        }
    }

    private bool _isNGHL_Dev;
    /// <summary>
    /// Same radio-flag pattern as IsDevelopment, selecting the NHGL_Dev environment.
    /// </summary>
    public bool IsNGHL_Dev
    {
        get => _isNGHL_Dev;
        set
        {
            if (SetProperty(ref _isNGHL_Dev, value))
            {
                if (value == true)
                {
                    Preferences.CurrentEnvironment = (int)(CloudEnvironment.NHGL_Dev);
                    CommandUtility.SafeFireAndForget(UpdateHobolinkEnvironment());
                }
            }
        }
    }

    private bool _isNGHL_Staging;
    /// <summary>
    /// Same radio-flag pattern, selecting NGHL_Staging.
    /// </summary>
    public bool IsNGHL_Staging
    {
        get => _isNGHL_Staging;
        set
        {
            if (SetProperty(ref _isNGHL_Staging, value))
            {
                if (value == true)
                {
                    Preferences.CurrentEnvironment = (int)CloudEnvironment.NGHL_Staging;
                    CommandUtility.SafeFireAndForget(UpdateHobolinkEnvironment());
                }
            }
        }
    }

    private bool _isNGHL_Production;
    /// <summary>
    /// Same radio-flag pattern, selecting NGHL_Production. SetDeveloperToolsState and
    /// DeveloperModeTapped both check for this environment.
    /// </summary>
    public bool IsNGHL_Production
    {
        get => _isNGHL_Production;
        set
        {
            if (SetProperty(ref _isNGHL_Production, value))
            {
                if (value == true)
                {
                    Preferences.CurrentEnvironment = (int)CloudEnvironment.NGHL_Production;
                    CommandUtility.SafeFireAndForget(UpdateHobolinkEnvironment());
                }
            }
        }
    }


    /// <summary>
    /// Applies to the running logger at once as well as persisting. It raises no change
    /// notification.
    /// </summary>
    public bool IsVerboseLoggingMode
    {
        get => Preferences.IsVerboseLoggingMode;
        set
        {
            Preferences.IsVerboseLoggingMode = value;
            NorsaFen.Current.Logger.EnableVerboseLogging = value;
        }
    }

    /// <summary>
    /// Updates NorsaFen's flag first, then the preference, so device lists that read either one
    /// agree. It raises no notification.
    /// </summary>
    public bool IsShowDevelopmentDevices
    {
        get => Preferences.IsShowDevelopmentDevices;
        set
        {
            NorsaFen.ShowDevelopmentDevice = value;
            Preferences.IsShowDevelopmentDevices = value;
        }
    }

    private bool _isDevelopmentReleaseCandidate;
    /// <summary>
    /// Same radio-flag pattern, selecting DevelopmentRC.
    /// </summary>
    public bool IsDevelopmentReleaseCandidate
    {
        get => _isDevelopmentReleaseCandidate;
        set
        {
            if (SetProperty(ref _isDevelopmentReleaseCandidate, value))
            {
                if (value == true)
                {
                    Preferences.CurrentEnvironment = (int)CloudEnvironment.DevelopmentRC;
                    CommandUtility.SafeFireAndForget(UpdateHobolinkEnvironment());
                }
            }
        }
    }

    private bool _isProduction;
    /// <summary>
    /// Same radio-flag pattern, selecting the production environment.
    /// </summary>
    public bool IsProduction
    {
        get => _isProduction;
        set
        {
            if (SetProperty(ref _isProduction, value))
            {
                if (value == true)
                {
                    Preferences.CurrentEnvironment = (int)CloudEnvironment.Prodcution;
                    CommandUtility.SafeFireAndForget(UpdateHobolinkEnvironment());
                }
            }
        }
    }

    private bool _isCustomUrl;
    /// <summary>
    /// Same radio-flag pattern, selecting CustomURL. UpdateHobolinkEnvironment then passes the
    /// current WebserviceEndpointURL.
    /// </summary>
    public bool IsCustomUrl
    {
        get => _isCustomUrl;
        set
        {
            if (SetProperty(ref _isCustomUrl, value))
            {
                if (value == true)
                {
                    Preferences.CurrentEnvironment = (int)CloudEnvironment.CustomURL;
                    CommandUtility.SafeFireAndForget(UpdateHobolinkEnvironment());
                }
            }
        }
    }

    /// <summary>
    /// Unguarded, with an early return on equal values. It keeps the preference, the NorsaFen flag
    /// and the field in step.
    /// </summary>
    public bool AllowUserToConnectToNghlDevices
    {
        get => _allowUserToConnectToNghlDevices;
        set
        {
            if (_allowUserToConnectToNghlDevices == value)
                return;

            Preferences.AllowUserToConnectNghlDevices = value;
            NorsaFen.AllowUserToConnectToNghlDevices = value;
            SetProperty(ref _allowUserToConnectToNghlDevices, value);
        }
    }

    /// <summary>
    /// Guarded wrapper over the preference. CreateNewHLAccount's default case reads it to choose
    /// the registration page.
    /// </summary>
    public bool AllowNghlLogin
    {
        get => Preferences.AllowNghlLogin;
        set
        {
            if (isInitalising) return;

            Preferences.AllowNghlLogin = value;
            OnPropertyChanged(nameof(AllowNghlLogin));
        }
    }

    /// <summary>
    /// Guarded. The developer override and the real IsNGHLLaunched flag are written together, so
    /// toggling it changes what CreateNewHLAccount treats as launched.
    /// </summary>
    public bool IsNGHLLaunchedDevSetting
    {
        get => Preferences.IsNGHLLaunchedDevSetting;
        set
        {
            if (isInitalising) return;

            Preferences.IsNGHLLaunchedDevSetting = value;
            Preferences.IsNGHLLaunched = value;
            OnPropertyChanged(nameof(IsNGHLLaunchedDevSetting));
        }
    }

    /// <summary>
    /// Guarded. Like IsNGHLLaunchedDevSetting, it writes the override and the real
    /// IsNGHLMigrationComplete flag together.
    /// </summary>
    public bool IsHLMigrationCompleteDevSetting
    {
        get { return Preferences.IsHLMigrationCompleteDevSetting; }
        set
        {
            if (isInitalising) return;

            Preferences.IsHLMigrationCompleteDevSetting = value;
            Preferences.IsNGHLMigrationComplete = value;
            OnPropertyChanged(nameof(IsHLMigrationCompleteDevSetting));
        }
    }

    /// <summary>
    /// Guarded wrapper. The value is only persisted, and whatever runs the inactivity timer reads
    /// it from Preferences.
    /// </summary>
    public bool ShouldDisableShortInactivityTimer
    {
        get { return Preferences.ShouldDisableShortInactivityTimer; }
        set
        {
            if (isInitalising) return;

            Preferences.ShouldDisableShortInactivityTimer = value;
            OnPropertyChanged(nameof(ShouldDisableShortInactivityTimer));
        }
    }


    /// <summary>
    /// Guarded wrapper over the battery-data export preference.
    /// </summary>
    public bool ExportBatteryDataEvent
    {
        get { return Preferences.ExportBatteryDataEvent; }
        set
        {
            if (isInitalising) return;

            Preferences.ExportBatteryDataEvent = value;
            OnPropertyChanged(nameof(ExportBatteryDataEvent));
        }
    }

    /// <summary>
    /// Guarded wrapper. It persists whether development configuration options are shown.
    /// </summary>
    public bool ShowDevelopmentConfigurationOptions
    {
        get { return Preferences.ShowDevelopmentConfigurationOptions; }
        set
        {
            if (isInitalising) return;

            Preferences.ShowDevelopmentConfigurationOptions = value;
            OnPropertyChanged(nameof(ShowDevelopmentConfigurationOptions));
        }
    }

    /// <summary>
    /// Acts only in NGHL_Production, so elsewhere the flags keep whatever tapping set. If now is at
    /// or before the expiry and the scope is not NONE, the scope switches on customer tools,
    /// developer tools or both, and a timer is set for the time left. Otherwise everything is
    /// reset. For example, with expiry 90 seconds away and scope DEV, developer tools turn on and
    /// the timer is set to 90000 ms. When it fires, this method runs again, finds the time has
    /// passed and resets.
    /// </summary>
    private void SetDeveloperToolsState()
    {
        if (Preferences.CurrentEnvironment == (int)CloudEnvironment.NGHL_Production)
        {
            if (DateTime.UtcNow <= Preferences.AdvancedDeveloperToolsExpirationTime && Preferences.DevToolsAccessScope != (int)ToolsAccessScope.NONE)
            {
                switch ((ToolsAccessScope)Preferences.DevToolsAccessScope)
                {
                    case ToolsAccessScope.CUST:
                        IsCustomerToolsEnabled = true;
                        break;
                    case ToolsAccessScope.DEV:
                        IsDeveloperToolsEnabled = true;
                        break;
                    case ToolsAccessScope.FULL:
                        IsCustomerToolsEnabled = true;
                        IsDeveloperToolsEnabled = true;
                        break;
                    default:
                        // An unrecognised scope resets the tools and stores NONE. The timer below
                        // is still started, and its later check then takes the reset branch.
                        ResetDeveloperTools(string.Empty);
                        break;
                }

                // The time left in milliseconds. It is not negative here because the branch
                // requires now to be at or before the expiry.
                var timeTillAccessExpires = Preferences.AdvancedDeveloperToolsExpirationTime.Subtract(DateTime.UtcNow).TotalMilliseconds;
                SetDeveloperToolsResetTimer(timeTillAccessExpires);
            }
            else
                ResetDeveloperTools(string.Empty);
        }
    }

    /// <summary>
    /// The object parameter lets this method serve directly as ExitDeveloperToolCommand's handler.
    /// It turns off developer mode, access to NGHL devices, battery logging and both tool flags,
    /// then stores scope NONE directly in Preferences without going through the DevToolsAccessScope
    /// property.
    /// </summary>
    private void ResetDeveloperTools(object obj)
    {
        IsDeveloperModeOn = false;
        AllowUserToConnectToNghlDevices = false;
        UWPLogBatteryData = false;
        IsCustomerToolsEnabled = false;
        IsDeveloperToolsEnabled = false;
        Preferences.DevToolsAccessScope = (int)ToolsAccessScope.NONE;
    }

    /// <summary>
    /// Creates a timer that fires once, with the given interval in milliseconds.
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the recheck does not run on
    /// the UI thread.
    /// </summary>
    public void SetDeveloperToolsResetTimer(double toolsResetTime)
    {
        _devToolsResetTimer = new System.Timers.Timer(toolsResetTime);
        _devToolsResetTimer.Elapsed += DeveloperToolsResetTimerElapsed;
        _devToolsResetTimer.Enabled = true;
        _devToolsResetTimer.AutoReset = false;
    }

    /// <summary>
    /// The expiry check runs again, and because the time has now passed, developer tools are
    /// normally reset.
    /// </summary>
    private void DeveloperToolsResetTimerElapsed(object sender, ElapsedEventArgs e)
    {
        SetDeveloperToolsState();
    }

    /// <summary>
    /// The import runs on the thread pool so the UI stays responsive. The outcome dialog is then
    /// shown, and the analytics event is recorded whatever the result.
    /// </summary>
    private async Task HandleMigrateOldHoboFiles()
    {
        var status = await Task.Run(() =>
        {
            return _importFileService.ImportHoboFiles(false, false);
        });

        UpdateFileImportStatus(status);
        RecordMixpanelEvent("HC_Migrated_Old_Hobo_Files", "Settings");
    }

    /// <summary>
    /// Maps the import result to a dialog. A value other than these three shows nothing.
    /// </summary>
    private void UpdateFileImportStatus(FileImportResult status)
    {
        switch (status)
        {
            case FileImportResult.Success:
                BaseViewModel.DialogService.ShowMessage(AppResources.TitleSuccess, AppResources.FileMigrationSuccessMessage, string.Empty, AppResources.ButtonOK);
                break;
            case FileImportResult.Fail:
                BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.FileMigrationFailureMessage, string.Empty, AppResources.ButtonOK);
                break;
            case FileImportResult.InvalidFiles:
                BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.InvalidMigrationFilesMessage, string.Empty, AppResources.ButtonOK);
                break;
        }
    }

    /// <summary>
    /// Reacts whenever the message carries a Storage entry, whether granted or denied. The upload
    /// view model's recheck is started on the thread pool and not awaited.
    /// </summary>
    internal void PermissionStateChanged_Handler(PermissionStateChangedMessage obj)
    {
        if (obj.PermissionResult.ContainsKey(AppPermission.Storage))
        {
            _ = Task.Run(async () =>
            {
                await UploadDataStatusViewModel.ManageStoragePermission().ConfigureAwait(true);
            });
        }
    }

    /// <summary>
    /// Does nothing once either tool set is on. On the fifth tap, NGHL_Production opens the
    /// password popup, while any other environment unlocks both tool sets directly. The event is
    /// then recorded and the count reset.
    /// </summary>
    private async Task DeveloperModeTapped()
    {
        if (IsCustomerToolsEnabled || IsDeveloperToolsEnabled)
            return;

        _taps += 1;
        if (_taps >= _requiredTapsForDeveloperMode)
        {
            if (Preferences.CurrentEnvironment == (int)CloudEnvironment.NGHL_Production)
            {
                // ConfigureAwait(false) means the event recording and count reset below may run
                // off the UI thread.
                await BaseViewModel.NavigationService.NavigateToAsync("DeveloperToolPasswordPopup", DisplayType.Popup, null).ConfigureAwait(false);
            }
            else
            {
                IsCustomerToolsEnabled = true;
                IsDeveloperToolsEnabled = true;
            }

            RecordMixpanelEvent("HC_Developer_Mode", "Settings");
            _taps = 0;
        }
    }

    /// <summary>
    /// Handler for the shared messenger. It stores the result and writes IsUserAuthenticated, whose
    /// setter raises notification while the getter still reads the live account.
    /// </summary>
    private void AuthenticationChanged(CloudConnectionStatusChangeMessage message)
    {
        AuthenticationStatus = message.AuthResult;
        IsUserAuthenticated = message.AuthResult.Result == CloudConnectionStatus.LoggedIn;
    }

    private string _webserviceEndpointURL;
    private bool _isUserAuthenticated;
    private string _remoteBLEServiceUrl;
    private string _remoteBleServiceGroupName;
    private string _currentAccount;
    private int units;
    private bool isUs;
    /// <summary>
    /// This field holds the opposite of SetTimeZoneAutomatically, so IsAutomaticTimezone is true
    /// exactly when that preference is false. For example, a stored true starts the property at
    /// false.
    /// </summary>
    private bool _isAutoTimezone = !Preferences.SetTimeZoneAutomatically;

    private ObservableCollection<IOptionItem> _timeZones;

    /// <summary>
    /// Built once, on first read, from a temporary TimeZoneLoggingPopupViewModel. The option
    /// matching the stored time-zone id is marked selected only then, and later preference changes
    /// do not move that mark.
    /// </summary>
    public ObservableCollection<IOptionItem> TimeZones
    {
        get
        {
            if (_timeZones is null)
            {
                _timeZones = new TimeZoneLoggingPopupViewModel(null, null, false, Preferences.TimeZoneIdForConfiguration, null, null).TimeZones;

                // set selected option
                var option = _timeZones.FirstOrDefault(x => x.Value == Preferences.TimeZoneIdForConfiguration);

                if (option != null)
                    option.IsSelected = true;
            }

            return _timeZones;
        }
    }
    /// <summary>
    /// Searched again on every read against the current preference. It is null when no option's
    /// Value matches.
    /// </summary>
    public IOptionItem SelectedTimeZone => TimeZones.FirstOrDefault(x => x.Value.Equals(Preferences.TimeZoneIdForConfiguration));

    /// <summary>
    /// Guarded. It writes NorsaFen.IsInAdminMode and the field. The getter reads only the field, so
    /// it starts false whatever NorsaFen holds.
    /// </summary>
    public bool IsInAdminMode
    {
        get => _isInAdminMode;

        set
        {
            if (isInitalising)
                return;
            NorsaFen.IsInAdminMode = value;
            SetProperty(ref _isInAdminMode, value);
        }
    }

    private bool _isInAdminMode;
    public bool IsAutomaticTimezone
    {
        get { return _isAutoTimezone; }
        set
        {
            SetProperty(ref _isAutoTimezone, value);

            // Writes only when the value equals the preference, which keeps the rule property
            // equals NOT preference. For example, with a stored true, setting true stores false
            // and refreshes SelectedTimeZone, while setting false is already consistent and writes
            // nothing.
            if (value == (Preferences.SetTimeZoneAutomatically))
            {
                Preferences.SetTimeZoneAutomatically = !value;
                OnPropertyChanged(nameof(SelectedTimeZone));
            }
        }
    }
    /// <summary>
    /// Guarded and not persisted. Every accepted write reports an upload preference change, even
    /// when the value is unchanged.
    /// </summary>
    public bool CanUploadData
    {
        get
        {
            return _canUploadData;
        }
        set
        {
            if (isInitalising) return;

            SetProperty(ref _canUploadData, value);
            UploadDataStatusViewModel.UploadDataPreferenceChanged();
        }
    }

    /// <summary>
    /// Set only inside this class, through SetHoboLinkAccountStatusAndLogoutVisibility.
    /// </summary>
    public string CurrentAccount { get => _currentAccount; private set => SetProperty(ref _currentAccount, value); }

    /// <summary>
    /// Guarded. The text is kept as typed and parsed into the preference, and a failed TryParse
    /// stores 0. For example, "12" stores 12, while "abc" stores 0 and the text box still shows
    /// "abc".
    /// </summary>
    public string NumberOfMockDevices { get => _numberOfMockDevices; set { if (isInitalising) return; SetProperty(ref _numberOfMockDevices, value); int.TryParse(_numberOfMockDevices, out int numberOfMockDevices); Preferences.NumberOfMockDevices = numberOfMockDevices; } }

    /// <summary>
    /// Unguarded wrapper. OnAppearing reloads it, and ChangeEnableAnalytics reads it to name its
    /// event.
    /// </summary>
    public bool EnableAnalytics
    {
        get => Preferences.EnableAnalytics;
        set
        {
            Preferences.EnableAnalytics = value;
            OnPropertyChanged(nameof(EnableAnalytics));
        }
    }

    /// <summary>
    /// This property and the seven like it below are unguarded preference wrappers. The view sets
    /// them first, and the matching Change method then records an On or Off event from the stored
    /// value.
    /// </summary>
    public bool AppTiltDisplay
    {
        get => Preferences.AppTiltDisplay;
        set
        {
            Preferences.AppTiltDisplay = value;
            OnPropertyChanged(nameof(AppTiltDisplay));
        }
    }

    public bool DisableVisualWarnings
    {
        get => Preferences.DisableVisualWarnings;
        set
        {
            Preferences.DisableVisualWarnings = value;
            OnPropertyChanged(nameof(DisableVisualWarnings));
        }
    }

    public bool SoundWarnings
    {
        get => Preferences.SoundWarnings;
        set
        {
            Preferences.SoundWarnings = value;
            OnPropertyChanged(nameof(SoundWarnings));
        }
    }

    public bool ShareLogsWith
    {
        get => Preferences.ShareLogsWith;
        set
        {
            Preferences.ShareLogsWith = value;
            OnPropertyChanged(nameof(ShareLogsWith));
        }
    }

    public bool ShareLogsWithModem
    {
        get => Preferences.ShareLogsWithModem;
        set
        {
            Preferences.ShareLogsWithModem = value;
            OnPropertyChanged(nameof(ShareLogsWithModem));
        }
    }

    public bool ShareLogsWithReferrer
    {
        get => Preferences.ShareLogsWithReferrer;
        set
        {
            Preferences.ShareLogsWithReferrer = value;
            OnPropertyChanged(nameof(ShareLogsWithReferrer));
        }
    }

    public bool AllowEmailLogs
    {
        get => Preferences.AllowEmailLogs;
        set
        {
            Preferences.AllowEmailLogs = value;
            OnPropertyChanged(nameof(AllowEmailLogs));
        }
    }

    public bool AutoDeleteOldLogs
    {
        get => Preferences.AutoDeleteOldLogs;
        set
        {
            Preferences.AutoDeleteOldLogs = value;
            OnPropertyChanged(nameof(AutoDeleteOldLogs));
        }
    }

    /// <summary>
    /// Kept in memory only. The logging flows and the permission check set it together with
    /// ShouldEnableShareWithOnset.
    /// </summary>
    public bool IsShareLogsWithOnsetButtonOn { get => isShareLogsWithOnsetButtonOn; set => SetProperty(ref isShareLogsWithOnsetButtonOn, value); }
    public bool ShouldEnableLogsSwitch { get => shouldEnableLogsSwitch; set => SetProperty(ref shouldEnableLogsSwitch, value); }
    public bool ShouldEnableShareWithOnset { get => shouldEnableShareWithOnset; set => SetProperty(ref shouldEnableShareWithOnset, value); }

    /// <summary>
    /// In an NGHL environment it first checks connectivity: there must be a connection profile and
    /// an external address must be reachable. When offline, it shows a warning and waits for a
    /// change in connectivity. When online, NGHL signs in directly through LoginCommand, and other
    /// environments open the login popup with this view model as its context.
    /// </summary>
    private async Task ShowHoboAcountSetup()
    {

        bool showNetworkLogin = NorsaFen.Current.IsNghlEnvironment();

        if (showNetworkLogin)
        {
            // With no connection profile at all, the reachability probe is skipped and the device
            // is treated as offline.
            bool isConnected = _networkService.ConnectionProfiles.Any();

            if (isConnected)
            {
                isConnected = await _networkService.IsReachable("https://www.google.com");
            }

            showNetworkLogin = !isConnected;
        }

        if (showNetworkLogin)
        {
            LoginService.WarningMessage = AppResources.ReadoutQueueMessageNoInternet;
            LoginService.HasWarning = true;
            // Subscribed once per offline attempt. The handler removes itself on the first event.
            _networkService.ConnectivityChanged += ConnectivityChangedHandler;
        }
        else
        {
            if (NorsaFen.Current.IsNghlEnvironment())
            {
                // Skips the popup and signs in with the current Username and Password. The command
                // starts TryLogin without this method waiting for it.
                LoginCommand.Execute(null);
                return;
            }

            await NavigationService.NavigateToAsync(DeviceInfo.Platform == DevicePlatform.WinUI ||
            DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? "HoboAccountPopupWinUI" : "HobolinkAccountPopup", DisplayType.Popup, this).ConfigureAwait(true);
        }
    }

    /// <summary>
    /// Any change in connectivity clears the warning, whether the device went online or offline.
    /// The handler then unsubscribes.
    /// </summary>
    private void ConnectivityChangedHandler(object sender, bool e)
    {
        _networkService.ConnectivityChanged -= ConnectivityChangedHandler;
        LoginService.HasWarning = false;
    }

    /// <summary>
    /// Chooses a registration page by environment. When NGHL is active or launched, the dev and
    /// staging environments each get their own page and every other environment depends on
    /// AllowNghlLogin. Otherwise a separate account site is used. The URL is logged and the event
    /// recorded, and the browser is opened without waiting.
    /// </summary>
    private void CreateNewHLAccount(object obj)
    {
        string url = string.Empty;

        if (NorsaFen.Current.IsNghlEnvironment() || Preferences.IsNGHLLaunched)
        {
            switch ((CloudEnvironment)Preferences.CurrentEnvironment)
            {
                case CloudEnvironment.NHGL_Dev:
                    url = "https://dev.quorvane.example/users/register";
                    break;
                case CloudEnvironment.NGHL_Staging:
                    url = "https://stg.quorvane.example/users/register";
                    break;
                default:
                    url = Preferences.AllowNghlLogin ? "https://dev.quorvane.example/users/register" : "https://quorvane.example/users/register";
                    break;
            }
        }
        else
        {
            url = "https://www.hobolink.example/new";
        }

        ApplicationLogger._LogInfo(this, $"Redirecting user to {url} for account creation.", nameof(CreateNewHLAccount));
        RecordMixpanelEvent("HC_Create_Account", "Settings");

        _ = Browser.OpenAsync(url);
    }

    /// <summary>
    /// Cancelling throws away any edits by reloading both fields from secure storage, then closes
    /// the login form the same way TryLogin does.
    /// </summary>
    private async void CancelLogin(object obj)
    {
        Password = SecureStorageUtility.Password;
        Username = SecureStorageUtility.Username;

        if (DeviceInfo.Platform == DevicePlatform.WinUI ||
            DeviceInfo.Platform == DevicePlatform.MacCatalyst)
        {
            // hide the login pop up
            await NavigationService.HideDialog().ConfigureAwait(true);
        }
        else
        {
            await NavigationService.RemoveModalPageAsync().ConfigureAwait(true);
        }
    }


    /// <summary>
    /// Confirms first. Only Yes signs out and records the event, and No leaves everything as it
    /// was.
    /// </summary>
    private async Task Logout()
    {
        await BaseViewModel.DialogService.ShowMessage(AppResources.TitleLogout,
            AppResources.MessageLogout,
            string.Empty,
            AppResources.ButtonYes,
            AppResources.ButtonNo, async choice =>
            {
                if (choice == true)
                {
                    LogoutAndCleanUp();

                    RecordMixpanelEvent("HC_Logout", "Settings");
                }
            }).ConfigureAwait(true);
    }

    /// <summary>
    /// Full sign-out. It calls the service logout, cancels queued uploads, wipes stored and bound
    /// credentials, turns upload and Wi-Fi-only off, resets the login service's state, clears every
    /// stored NGHL identity value and cleans the organisation database.
    /// </summary>
    private void LogoutAndCleanUp()
    {
        LoginService.Logout();
        // The sign-out publishes no status message, so the page is told here that the account
        // is gone and shows its sign-in entries again.
        IsUserAuthenticated = false;
        UploadDataStatusViewModel.CancelAllWorkItems();
        SecureStorageUtility.Password = string.Empty;
        SecureStorageUtility.Username = string.Empty;
        Username = string.Empty;
        Password = string.Empty;
        // The preferences are set to false before the properties. The UploadData and WifiOnly
        // setters then see no change against Preferences and skip their upload-view-model
        // notifications.
        Preferences.UploadData = false;
        Preferences.WifiOnly = false;
        UploadData = false;
        WifiOnly = false;
        SetHoboLinkAccountStatusAndLogoutVisibility();
        LoginService.CurrentAccountStatus = AccountStatus.Inactive;
        LoginService.HasLoggedIn = false;
        LoginService.HasMultipleOrg = false;

        // Stored NGHL identity values are emptied so that a later sign-in starts with no leftover
        // organisation or token.
        SecureStorageUtility.NghlUuid = string.Empty;
        SecureStorageUtility.NghlAccessToken = string.Empty;
        SecureStorageUtility.NghlCurrentOrgUuid = string.Empty;
        SecureStorageUtility.NghlFirstName = string.Empty;
        SecureStorageUtility.NghlLastName = string.Empty;
        SecureStorageUtility.NghlCurrentOrg = string.Empty;
        Preferences.LastOnlineNGHLOrgUUID = string.Empty;
        // Re-read after the clears above, so the flag reflects NorsaFen's state after sign-out.
        IsNghlUser = NorsaFen.IsNghlUser;
        GalraLio.Session.CurrentNghlUser = null;
        LoginService.HasWarning = false;
        _userOrganizationsService.LogoutDBCleanup();
    }

    /// <summary>
    /// Waits for the upload view model to empty its queue.
    /// </summary>
    public async Task ClearBackgroundQueues()
    {
        await UploadDataStatusViewModel.ClearUploadQueue();
    }

    /// <summary>
    /// When the platform says to show a rationale, it offers to open the settings, and the callback
    /// then gets false whatever the user picks. Otherwise it offers to grant the permission, and
    /// only a granted request reports true. Cancel and denial report false.
    /// </summary>
    private async Task ManageStoragePermissionMessages(Action<bool> onPermissionResult)
    {
        if (await _permissionService.ShouldShowRationale(AppPermission.Storage).ConfigureAwait(true))
        {
            await BaseViewModel.DialogService.ShowMessage(AppResources.LabelEnableLoggingQuestion,
                AppResources.MessageLoggingRationaleStoragePermissions,
                string.Empty,
                AppResources.ButtonOpenSettings,
                AppResources.ButtonNameCancel, (result) =>
                {
                    if (result == true)
                    {
                        _platformService.OpenPermissionsSettings();
                    }
                }).ConfigureAwait(true);

            onPermissionResult(false);
            return;
        }

        await BaseViewModel.DialogService.ShowMessage(AppResources.LabelEnableLoggingQuestion,
            AppResources.MessageLoggingGrantStoragePermissions,
            string.Empty,
            AppResources.ButtonTextGrantPermission,
            AppResources.ButtonNameCancel, async (result) =>
            {
                if (result == true)
                {
                    // ConfigureAwait(false) means onPermissionResult may run off the UI thread.
                    var requestResult = await _permissionService.RequestPermissionAsync(AppPermission.Storage).ConfigureAwait(false);
                    if (requestResult == true)
                    {
                        onPermissionResult(requestResult);
                        return;
                    }
                }

                onPermissionResult(false);
                return;
            }).ConfigureAwait(true);
    }

    /// <summary>
    /// Reads the environment from Preferences and hands it, with the current endpoint URL, to
    /// NorsaFen. It then signs in again with the stored credentials, unless a validation is already
    /// running or no account exists. Every call shown uses the default shouldRefresh of true.
    /// </summary>
    private async Task UpdateHobolinkEnvironment(bool shouldRefresh = true)
    {            
        // Set the NorsaFen Current Environment
        var cloudEnvironment = (CloudEnvironment)Preferences.CurrentEnvironment;

        // The call's result is not awaited, so the new sign-in below may start before the
        // environment switch completes.
        NorsaFen.Current.ChangeTelnotroEnvironmentAsync(cloudEnvironment, WebserviceEndpointURL);

        // Avoid the Rapid Login when url is changed      
        if (loginService.IsValidating || _accountService.Account == null)
            return;

        // IsNghlUser is cleared before the new sign-in, and the account-set handler fills it in
        // again afterwards.
        IsNghlUser = false;
        if (shouldRefresh)
        {
            await loginService.TryLoginToHobolinkAsync(SecureStorageUtility.Username, SecureStorageUtility.Password).ConfigureAwait(true);
        }
    }

    /// <summary>
    /// Runs on the thread pool so the command returns at once. It shows progress, compiles, hides
    /// the dialog and confirms. Exceptions are logged and not shown to the user.
    /// </summary>
    public void CompileStats(object obj)
    {
        _ = Task.Run(async () =>
       {
           try
           {
               await BaseViewModel.DialogService.ShowInderminate("", AppResources.MessageCompilingStats, "");


               await NorsaFen.Current.CompileStats().ConfigureAwait(true);

               await BaseViewModel.NavigationService.HideDialog().ConfigureAwait(true);

               await BaseViewModel.DialogService.ShowMessage(AppResources.TitleStatistics, AppResources.MessageStatistics, string.Empty, AppResources.ButtonOK);
           }
           catch (Exception ex)
           {
               _logger.Error("SettingsViewModel.CompileStats: failed to CompileStats  " + ex.ToString());
           }
       });
    }

    /// <summary>
    /// Guarded by ShouldEnableShareWithOnset. It stops the logger, zips the logs folder into its
    /// parent, hides the progress dialog, and then delivers the zip: Android copies it into the app
    /// folder, Mac saves it through a folder picker, and other platforms attach it to an email. The
    /// logger restarts in finally.
    /// </summary>
    public async Task ShareLogsTapped()
    {
        if (!ShouldEnableShareWithOnset)
            return;
        ShouldEnableShareWithOnset = false;

        var isZippingSuccessful = false;

        try
        {
            NorsaFen.Current.Logger.StopLogging();
            // The returned dialog ID is kept so the later publish can update this same progress
            // dialog.
            _shareLogsWithOnsetDialog.ID = await BaseViewModel.DialogService.ShowInderminate(AppResources.MessageOnSetLogs, AppResources.MessageGettingLogsToShare, string.Empty);
            var defaultLogsFolder = NorsaFen.Current.GetLogsPath();
            // Throws FileNotFoundException when the folder is missing, and the outer catch shows
            // the "no logs" message for that case.
            CheckIfLogFolderExists(defaultLogsFolder);

            if (DeviceInfo.Platform == DevicePlatform.MacCatalyst)
            {
                // "New" is appended to the folder path itself, so this creates a sibling folder,
                // not a subfolder. It holds a copy of the single log file that the Mac build zips.
                Directory.CreateDirectory(defaultLogsFolder + "New");
                string fileName = "ble_onset_log.txt";
                File.Copy(Path.Combine(defaultLogsFolder, fileName), Path.Combine(defaultLogsFolder + "New", fileName));
            }

            // Android and Mac get a timestamped name, "HOBOconnectLogs-" followed by the
            // yyyy-MM-dd HH_mm_ss time. The leading space of the format is trimmed and underscores
            // replace the colons. Other platforms always reuse "HOBOconnectLogs.zip".
            string zipFileName = _platformInfo.CurrentPlatform == Platform.droid || _platformInfo.CurrentPlatform == Platform.Mac ? "HOBOconnectLogs-" + DateTime.Now.ToString(" yyyy-MM-dd HH_mm_ss").Trim() + ".zip" : "HOBOconnectLogs.zip";
            // The zip goes in the parent of the logs folder so the archive is not inside the
            // folder being zipped.
            string filename = Path.Combine(Directory.GetParent(defaultLogsFolder).FullName, zipFileName);
            _shareLogsWithOnsetDialog.Message = AppResources.MessageCompressingLogs;
            _shareLogsWithOnsetDialog.IsInderminate = true;
            _shareLogsWithOnsetDialog.Description = string.Empty;
            GalraLio.AppMessenger.Publish(_shareLogsWithOnsetDialog);
            // Mac zips the "New" copy, while every other platform zips the whole logs folder.
            isZippingSuccessful = await Container.GetInstance<IZipFileService>().ZipFileAsync(_platformInfo.CurrentPlatform == Platform.Mac ? defaultLogsFolder + "New" : defaultLogsFolder, filename);
            await BaseViewModel.NavigationService.HideDialog().ConfigureAwait(true);

            try
            {
                if (isZippingSuccessful)
                {
                    if (_platformInfo.CurrentPlatform == Platform.droid) //Copy to HOBOconnect
                    {
                        // Remove(0, 1) drops the first character of LogFolderName before the rest
                        // is used as a folder under the root path.
                        var logFolder = NorsaFen.Current.GetInstance<INordeTorService>().LogFolderName.Remove(0, 1);
                        _fileService.CreateFolder(logFolder);
                        var homeRootPath = Path.Combine(_fileService.GetRootFolderPath(), logFolder);
                        _fileService.CopyFileToFolder(filename, homeRootPath, true);
                        // On Android the share button is enabled again only when the user
                        // dismisses this message.
                        await BaseViewModel.DialogService.ShowMessage(AppResources.MessageOnSetLogs, string.Format(AppResources.MessageShareLogsWithOnset, zipFileName), string.Empty, AppResources.ButtonNameOk, () =>
                        {
                            ShouldEnableShareWithOnset = true;
                        });
                    }
                    else if (_platformInfo.CurrentPlatform == Platform.Mac)
                    {
                        // CommunityToolkit's folder picker. A cancelled pick returns an
                        // unsuccessful result, so nothing is copied.
                        var folderPickerResult = await FolderPicker.Default.PickAsync();

                        if (folderPickerResult != null && folderPickerResult.IsSuccessful)
                        {
                            string saveFilePath = Path.Combine(folderPickerResult.Folder.Path, zipFileName);
                            File.Copy(filename, saveFilePath);
                            await BaseViewModel.DialogService.ShowMessage(AppResources.MessageOnSetLogs, string.Format(AppResources.MessageShareLogsWithOnsetMac, zipFileName), string.Empty, AppResources.ButtonNameOk, null, null);
                            ShouldEnableShareWithOnset = true;
                        }
                        // The zip and the temporary log copy are deleted whether or not a folder
                        // was picked.
                        File.Delete(filename);
                        Directory.Delete(defaultLogsFolder + "New", true);
                        ShouldEnableShareWithOnset = true;
                    }
                    else
                    {
                        // Hands the zip to the email service with a fixed subject, body and
                        // recipient.
                        await BaseViewModel.Container
                        .GetInstance<IEmailService>()
                        .ComposeAndSendEmailWithAttachment("Fieldmetrics log files",
                                  "Hello,\n I am attaching the log files. \n Thanks.",
                                  filename, new string[] { "loggerhelp@fieldmetrics.example" });
                        ShouldEnableShareWithOnset = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only a failure while delivering lands here. It is logged and the button enabled
                // again, with no message to the user.
                ShouldEnableShareWithOnset = true;
                _logger.Error("SettingsViewModel.ShareLogsTapped: Failed to Share Logs  " + ex.ToString());
            }

        }
        catch (Exception ex)
        {
            // A failure before or during zipping lands here. The progress dialog is closed, and a
            // missing folder gets the "no logs" message while any other error gets the generic
            // one.
            _logger.Error("SettingsViewModel.ShareLogsTapped: Failed to Share Logs  " + ex.ToString());
            await BaseViewModel.NavigationService.HideDialog().ConfigureAwait(true);
            if (ex is FileNotFoundException)
                await BaseViewModel.DialogService.ShowMessage(AppResources.MessageOnSetLogs, AppResources.MessageNoLogsPresent, string.Empty, AppResources.ButtonNameOk);
            else
                await BaseViewModel.DialogService.ShowMessage(AppResources.MessageOnSetLogs, AppResources.MessageErrorLogs, string.Empty, AppResources.ButtonNameOk);
            ShouldEnableShareWithOnset = true;
        }
        finally
        {
            // Logging is restarted on every exit path, including failures after StopLogging above.
            NorsaFen.Current.Logger.StartLogging();
        }
    }

    private void CheckIfLogFolderExists(string logDirectory)
    {
        // Turning a missing folder into FileNotFoundException lets ShareLogsTapped tell "no logs
        // yet" apart from other errors.
        if (!Directory.Exists(logDirectory))
        {
            throw new FileNotFoundException("The source file for zipping was not found");
        }
    }

    /// <summary>
    /// Blocks the calling thread until every known device is deleted, and a failure there surfaces
    /// as an AggregateException from Wait. Stored logger passwords are then removed and the list
    /// flag cleared.
    /// </summary>
    public void ResetMyDevicesTapped(object obj)
    {
        Task.Run(async () =>
        {
            await _knownDevicesService.DeleteAllKnownDevicesAsync().ConfigureAwait(true);
        }).Wait();

        SecureStorageUtility.LoggerPassword.RemoveAll();
        MyDevicesAvailable = false;
    }

    /// <summary>
    /// Clears isInitalising first so the guarded setters below take effect. It then pushes stored
    /// values through them, loads credentials, counts known devices and checks storage permission.
    /// CancelTapped also calls it to reload every displayed value.
    /// </summary>
    public void UpdateValues()
    {
        ApplicationLogger._LogInfo(this, "OnAppearing UpdateValues Called", nameof(UpdateValues));
        isInitalising = false;
        Username = SecureStorageUtility.Username;
        Password = SecureStorageUtility.Password;

        // Each stored value is written back through its property. UploadData and WifiOnly compare
        // with Preferences and stay quiet. UploadInChunks and UploadDataChunkSize have no such
        // check, so each call notifies the upload view model again.
        UploadData = Preferences.UploadData;
        UploadInChunks = Preferences.UploadInChunks;
        UploadDataChunkSize = Preferences.UploadDataChunkSize;
        UploadType = (UploadType)Preferences.UploadType;
        WifiOnly = Preferences.WifiOnly;
        Units = Preferences.Units;
        // Only the flag matching the stored environment becomes true. On the first call it changes
        // from false, so that setter stores the same environment again and starts
        // UpdateHobolinkEnvironment.
        IsDevelopment = (CloudEnvironment)Preferences.CurrentEnvironment == CloudEnvironment.Development;
        IsDevelopmentReleaseCandidate = (CloudEnvironment)Preferences.CurrentEnvironment == CloudEnvironment.DevelopmentRC;
        IsProduction = (CloudEnvironment)Preferences.CurrentEnvironment == CloudEnvironment.Prodcution;
        IsNGHL_Dev = (CloudEnvironment)Preferences.CurrentEnvironment == CloudEnvironment.NHGL_Dev;
        IsNGHL_Staging = (CloudEnvironment)Preferences.CurrentEnvironment == CloudEnvironment.NGHL_Staging;
        IsNGHL_Production = (CloudEnvironment)Preferences.CurrentEnvironment == CloudEnvironment.NGHL_Production;

        UseAsAControllerDevice = Preferences.UseAsAContollerDevice;
        UseAsAProviderDevice = Preferences.UseAsAProviderDevice;
        // IsUs writes Units back as 0 or 1. For example, a stored 0 stays 0, while a stored 2
        // gives IsUs false and stores 1.
        IsUs = Preferences.Units == 0;
        // Blocks until the count of known devices returns, so MyDevicesAvailable is set before the
        // method continues.
        Task.Run(async () =>
        {
            var count = await _knownDevicesService.GetCountOfKnownDevicesAsync().ConfigureAwait(true);
            MyDevicesAvailable = count > 0;
        }).Wait();
        SetHoboLinkAccountStatusAndLogoutVisibility();
        // An async void call that is not awaited. The logging switch may be turned off shortly
        // after UpdateValues returns.
        CheckPermissionStatusAndManageEnableLoggingSwitch();
    }

    /// <summary>
    /// Guarded. The upload view model is told only when the value differs from the stored
    /// preference, the same pattern as UploadData.
    /// </summary>
    public bool WifiOnly { get => Preferences.WifiOnly; set { if (isInitalising) return; if (Preferences.WifiOnly != value) { Preferences.WifiOnly = value; UploadDataStatusViewModel.WifiOnlyPreferenceChanged(); } SetProperty(ref wifiOnly, value); } }
    private bool wifiOnly;

    /// <summary>
    /// Only a Denied or Restricted storage status turns logging off and disables sharing. Unlike
    /// the explicit disable path, existing logs are not cleared, and any other status leaves the
    /// switches as they are.
    /// </summary>
    private async void CheckPermissionStatusAndManageEnableLoggingSwitch()
    {
        var result = await Container.GetInstance<IPermissionService>().CurrentPermissionStatus(AppPermission.Storage).ConfigureAwait(true);
        if (result == AppPermissionStatus.Denied || result == AppPermissionStatus.Restricted)
        {
            isAnswerNegative = true;
            EnableLogging = false;
            NorsaFen.Current.Logger.StopLogging();
            IsShareLogsWithOnsetButtonOn = false;
            ShouldEnableShareWithOnset = false;
        }
    }

    /// <summary>
    /// Records the event, then starts navigation without waiting.
    /// </summary>
    private void AboutTapped(object obj)
    {
        RecordMixpanelEvent("HC_About_Page", "Settings");
        BaseViewModel.NavigationService.NavigateToAsync<HelpAboutViewModel>(DisplayType.Page);
    }

    /// <summary>
    /// Mac Catalyst uses its own release-notes page. IsNewRelease is cleared only here, and
    /// OnAppearing reloads it from Preferences.IsNewReleaseAvailable, which this method does not
    /// change.
    /// </summary>
    private void ReleaseNoteTapped(object obj)
    {
        RecordMixpanelEvent("HC_Release_Notes", "Settings");
        if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            BaseViewModel.NavigationService.NavigateToAsync("ReleaseNotesPageMac", DisplayType.Page, null);
        else
            BaseViewModel.NavigationService.NavigateToAsync<ReleaseNotesViewModel>(DisplayType.Page);

        IsNewRelease = false;
    }

    /// <summary>
    /// Guarded and not persisted. Only IsUs writes the Units preference.
    /// </summary>
    public int Units { get => units; set { if (isInitalising) return; SetProperty(ref units, value); } }
    public bool IsUs { get => isUs; set { if (isInitalising) return; SetProperty(ref isUs, value); Preferences.Units = IsUs ? 0 : 1; } }

    /// <summary>
    /// Cancelling reloads every displayed value from storage. Values already written through
    /// setters stay as they are.
    /// </summary>
    private void CancelTapped(object obj)
    {
        UpdateValues();
    }

    /// <summary>
    /// Only confirms with a dialog. The guarded setters have already persisted each change as it
    /// was made.
    /// </summary>
    private void SaveTapped(object obj)
    {
        BaseViewModel.DialogService.ShowMessage(AppResources.TitleApplicationSettings, AppResources.MessageSettingsSaved, string.Empty, AppResources.ButtonOK);
    }

    /// <summary>
    /// Builds the database path from the platform's storage folder and the service's database name,
    /// then shares the file without waiting.
    /// </summary>
    private void ShareDBTapped(object obj)
    {
        var appService = NorsaFen.Current.GetInstance<INordeTorService>();
        var pathForStoringDatabase = Path.Combine(_platformService.GetPathForStoringDatabase(), appService.LocalDatabaseName);
        _shareFileService.ShareFileAsync(pathForStoringDatabase);
    }

    private void RecordEvent(string eventName)
    {
        // Every event from this page carries Scene=Settings, and nothing is recorded when no
        // dispatcher was resolved.
        _analyticService?.RecordEvent(eventName, new Dictionary<string, string>()
       {
            { "Scene", "Settings" }
       });
    }

    private void SetHoboLinkAccountStatusAndLogoutVisibility()
    {
        // Sets the inactive label without looking at the account. All four callers get the same
        // result.
        CurrentAccount = AppResources.LabelInactive;
    }

    private void AdminModeUploadFilesCommandHanlder(object obj)
    {
        // Opens the admin-mode page without waiting.
        BaseViewModel.NavigationService.NavigateToAsync<AdminModeViewModel>(DisplayType.Page);
    }
}
