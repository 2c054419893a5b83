/*
 * Signs the app in to the cloud account and turns each outcome into bindable state for the UI:
 * status text, warning text, validating flag, login flag, selected organisation and a retry
 * countdown. LoginOrRefresh is the core and blocks overlapping calls with IsLoginInProcess. When a
 * saved Nghl access token exists, AutoLoginNghlUser rebuilds the account from secure storage
 * instead of signing in again. It may switch organisation silently and then loads the organisation
 * list from the cloud or the cache. With no network it waits for ConnectivityChanged and retries
 * with the stored credentials. Server-side failures start a five-minute countdown that retries
 * once it runs out.
 */
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Settings;
using LorraVex;
using LorraVex.Abstractions.Cloud;
using LorraVex.Cloud;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Cloud.Services;
using LorraVex.Common;
using LorraVex.Common.Cloud.HOBOlink;
using LorraVex.Platform;
using LorraVex.Platform.Network;

namespace NordeTor.UI.Services.LoginService;

/// <summary>
/// Each text is read from the resources on every access, and the interpolation turns a null
/// resource into an empty string; CurrentAccountStatus is later compared with Verifying as a plain
/// string.
/// </summary>
public static class AccountStatus
{
    public static string Inactive => $"{Resources.AppResources.LabelInactive}";
    public static string Verifying => $"{Resources.AppResources.MessageVerifyingAccount}";
    public static string TryingIn => $"{Resources.AppResources.MessageRetryLoginIn}";
}

public class HobolinkLoginService : ObservableObject
{
    #region App Level Events

    public event EventHandler<EventArgs> OnHoboLinkAccountSet;
    public event EventHandler<EventArgs> OnReceivingOrganizationInfo;
    public event EventHandler<string> OnSelectedOrgChange;
    public event EventHandler<EventArgs> OnLogout;

    #endregion

    #region Private Fields

    private readonly INetworkService _networkService;
    private readonly IAccountService _accountService;
    private readonly IUserOrganizationsService _userOrganizationsService;
    private readonly IOrganisationService _organizationService;
    private readonly IPlatformInfo _platformInfo;
    /// <summary>
    /// Minutes, not seconds: TimeSpan.FromMinutes(5) gives the 05:00 retry countdown.
    /// </summary>
    private readonly int _retryDelayIn = 5;
    private string _currentaccountStatus = AccountStatus.Inactive;
    /// <summary>
    /// Created only by StartCountDown; Change(-1, -1) after a successful login disarms it.
    /// </summary>
    private Timer _timer;
    /// <summary>
    /// Re-entry guard: a call made while a login is running returns the current AuthStatus
    /// (normally LoggingIn) at once, and each return inside the guarded block clears it again.
    /// </summary>
    private bool IsLoginInProcess = false;
    /// <summary>
    /// Created just before the OAuth popup opens and then awaited, so the login only finishes once
    /// the popup sets a result on it; until then IsLoginInProcess stays set.
    /// </summary>
    public TaskCompletionSource<CloudResult> WinUiOAuthResult;

    #endregion Private Fields

    public HobolinkLoginService()
    {
        _networkService = NorsaFen.Current.GetInstance<INetworkService>();
        _accountService = NorsaFen.Current.CloudManager.HOBOlink;
        _userOrganizationsService = Bootstrapper.Container.GetInstance<IUserOrganizationsService>();
        _organizationService = NorsaFen.Current.GetInstance<IOrganisationService>();
        _platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>();
    }

    #region Public properties

    /// <summary>
    /// The setter also formats the display value as minutes and seconds, so 4 min 59 s shows as
    /// "04:59"; the hours part is not shown.
    /// </summary>
    public TimeSpan NextLoginRemainingTime
    {
        get => _nextLoginRemainingTime;
        private set
        {
            _nextLoginRemainingTime = value;
            NextLoginRemainingTimeDisplayValue = value.ToString(@"mm\:ss");
            OnPropertyChanged();
        }
    }

    public string NextLoginRemainingTimeDisplayValue
    {
        get => _nextLoginRemainingTimeDisplayValue;
        private set
        {
            _nextLoginRemainingTimeDisplayValue = value;
            OnPropertyChanged();
        }
    }

    public bool IsValidating
    {
        get => _isValidating;
        set => SetProperty(ref _isValidating, value);
    }

    public string WarningMessage
    {
        get => _warningMesssage;
        set => SetProperty(ref _warningMesssage, value);
    }

    public bool HasWarning
    {
        get => _hasWarning;
        set => SetProperty(ref _hasWarning, value);
    }

    /// <summary>
    /// Assigns and raises the change on every set, even for the same value, and derives HasLoggedIn
    /// from it, so any status other than LoggedIn clears HasLoggedIn.
    /// </summary>
    public CloudConnectionStatus AuthStatus
    {
        get => _authStatus;
        set
        {
            _authStatus = value;
            HasLoggedIn = AuthStatus == CloudConnectionStatus.LoggedIn;
            OnPropertyChanged(nameof(AuthStatus));
        }
    }

    public string CurrentAccountStatus
    {
        get => _currentaccountStatus;
        set => SetProperty(ref _currentaccountStatus, value);
    }

    public bool HasLoggedIn
    {
        get => _hasLoggedIn;
        set => SetProperty(ref _hasLoggedIn, value);
    }

    /// <summary>
    /// OnSelectedOrgChange fires on every assignment, even when the value is unchanged, including
    /// the reset to empty at the start of each login.
    /// </summary>
    public string SelectedOrg
    {
        get => _selectedOrg;
        set
        {
            SetProperty(ref _selectedOrg, value);
            OnSelectedOrgChange?.Invoke(this, value);
        }
    }

    /// <summary>
    /// OnReceivingOrganizationInfo fires on every assignment, including the reset to false at the
    /// start of each login.
    /// </summary>
    public bool HasMultipleOrg
    {
        get => _hasMultipleOrg;
        set
        {
            SetProperty(ref _hasMultipleOrg, value);
            OnReceivingOrganizationInfo?.Invoke(this, EventArgs.Empty);
        }
    }

    public void InvokeHobolinkAccountSet()
    {
        OnHoboLinkAccountSet?.Invoke(this, EventArgs.Empty);
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// refreshAccount picks RefreshToken over Login only outside the Nghl environment; isAppStart
    /// only reaches AutoLoginNghlUser.
    /// </summary>
    private async Task<CloudConnectionStatus> LoginOrRefresh(string userName, string password, bool refreshAccount = false, bool isAppStart = false)
    {
        if (!IsLoginInProcess)
        {
            IsLoginInProcess = true;
            // LoggingIn also clears HasLoggedIn through the AuthStatus setter.
            AuthStatus = CloudConnectionStatus.LoggingIn;

            // Read before anything else so the saved token decides whether the silent path below
            // is used.
            var currentAccessToken = SecureStorageUtility.NghlAccessToken;
            NorsaFen.IsNghlUser = NorsaFen.Current.IsNghlEnvironment();
            //reset previously used orgs/Current Org
            SelectedOrg = string.Empty;
            HasMultipleOrg = false;

            // A saved token in the Nghl environment skips network checks and sign-in;
            // AutoLoginNghlUser sets AuthStatus to LoggedIn, which is returned.
            if (NorsaFen.Current.IsNghlEnvironment() && !string.IsNullOrEmpty(currentAccessToken))
            {
                await AutoLoginNghlUser(isAppStart, currentAccessToken);
                IsLoginInProcess = false;
                return AuthStatus;
            }


            // No connection profile at all: the handler subscribes so the login is retried once
            // connectivity returns, and AuthStatus keeps the LoggingIn value set above.
            if (!_networkService.ConnectionProfiles.Any())
            {
                _networkService.ConnectivityChanged += ConnectivityConnectivityChanged;
                WarningMessage = Resources.AppResources.MessageNoWifiOrCellularDataConnected;
                HasWarning = true;
                IsLoginInProcess = false;
                return CloudConnectionStatus.NetworkError;
            }
            // A profile exists but the service is not reachable, which gets a different warning
            // text.
            var isReachable = await _networkService.IsReachable();
            if (!isReachable)
            {
                _networkService.ConnectivityChanged += ConnectivityConnectivityChanged;
                WarningMessage = Resources.AppResources.MessageHoboAccountNoInternet;
                HasWarning = true;
                IsLoginInProcess = false;
                return CloudConnectionStatus.NetworkError;
            }

            WarningMessage = string.Empty;
            HasWarning = false;
            IsValidating = true;
            // The countdown timer checks for this exact text and leaves the status alone while it
            // is shown.
            CurrentAccountStatus = AccountStatus.Verifying;

            CloudResult result;
            ApplicationLogger._LogInfo(this, "Invoked Login API call done in HOBOLinkLoginService");
            // In the Nghl environment userName, password and refreshAccount are ignored; on UWP
            // the OAuth popup supplies the result through WinUiOAuthResult.
            if (NorsaFen.Current.IsNghlEnvironment())
            {
                if ((_platformInfo.CurrentPlatform == Platform.UWP || _platformInfo.CurrentPlatform == Platform.UWP))
                {
                    WinUiOAuthResult = new TaskCompletionSource<CloudResult>();
                    await BaseViewModel.NavigationService.NavigateToAsync<OAuthPopupViewModel>(DisplayType.Popup);
                    result = await WinUiOAuthResult.Task;
                }
                else
                {
                    result = await _accountService.Login(String.Empty, String.Empty);
                }
            }
            else
            {
                if (refreshAccount)
                {
                    result = await _accountService.RefreshToken();
                }
                else
                {
                    result = await _accountService.Login(userName, password);
                }
            }
            // The branches below map the status to the UI; a status not matched by any branch
            // leaves the warning and status text as they were.
            AuthStatus = result.Result;
            IsValidating = false;
            ApplicationLogger._LogInfo(this,
                $"Login Done : Environment => {Preferences.CurrentEnvironment}, Status : {AuthStatus}");
            if (AuthStatus == CloudConnectionStatus.LoggedIn)
            {
                WarningMessage = string.Empty;
                HasWarning = false;
                // The user name is shown first and is replaced by the full name in the Nghl
                // environment.
                CurrentAccountStatus = _accountService.Account.Username;
                NorsaFen.IsNghlUser = NorsaFen.Current.IsNghlEnvironment();
                if (NorsaFen.Current.IsNghlEnvironment())
                {
                    // The cast requires the Nghl account service to hold a HOBOlinkAccount.
                    var account = (HOBOlinkAccount)_accountService.Account;
                    CurrentAccountStatus = account.FirstName + " " + account.LastName;
                    SelectedOrg = account.SelectedOrg;
                    // These values are stored so that the next login can take the
                    // AutoLoginNghlUser path without signing in again.
                    SecureStorageUtility.NghlUuid = account.Uuid.ToString();
                    SecureStorageUtility.NghlFirstName = account.FirstName;
                    SecureStorageUtility.NghlLastName = account.LastName;
                    SecureStorageUtility.NghlCurrentOrg = account.SelectedOrg;
                    SecureStorageUtility.NghlAccessToken = account.AuthToken;
                    NorsaFen.NghlUserUuid = account.Uuid;
                    Preferences.IsTechSupportUser = account.IsTechSupportUser;
                }
                else
                {
                    // Kept for the sign-in at the next start and for the uploads, which sign in
                    // with them, before the queued uploads start.
                    SecureStorageUtility.Username = userName;
                    SecureStorageUtility.Password = password;
                    // Only this non-Nghl branch raises the event here; the Nghl silent path raises
                    // it at the end of AutoLoginNghlUser.
                    OnHoboLinkAccountSet?.Invoke(this, EventArgs.Empty);
                }
                // Stops a retry countdown that may still be pending from an earlier server
                // failure.
                _timer?.Change(-1, -1);
            }
            else if (AuthStatus == CloudConnectionStatus.Error || AuthStatus == CloudConnectionStatus.Invalid_Credentials)
            {
                // Credential problems show a warning but start no retry.
                WarningMessage = Resources.AppResources.MessageInvalidCredentialsAppStart;
                HasWarning = true;
                CurrentAccountStatus = AccountStatus.Inactive;
            }
            else if (AuthStatus == CloudConnectionStatus.ServerError
                     || AuthStatus == CloudConnectionStatus.PassWordExpiry
                     || AuthStatus == CloudConnectionStatus.EmailConfirmation)
            {
                WarningMessage = Resources.AppResources.MessageLoginVELRAVIKCloudServerDown;
                HasWarning = true;
                // The countdown starts at 05:00; the timer ticks once a second, reaches zero after
                // 300 ticks and retries on the tick after that.
                NextLoginRemainingTime = TimeSpan.FromMinutes(_retryDelayIn);
                CurrentAccountStatus = string.Empty;
                HasLoggedIn = false;
                if (!refreshAccount) // Start count down only if they are trying to log in not refresh the account.
                {
                    StartCountDown(userName, password);
                }
            }
            else if (AuthStatus == CloudConnectionStatus.CompatibleAppNotFound)
            {
                WarningMessage = Resources.AppResources.WarningCompatibleAppNotFound;
                HasWarning = true;
                HasLoggedIn = false;
                CurrentAccountStatus = AccountStatus.Inactive;
            }
            else if (AuthStatus == CloudConnectionStatus.Cancelled)
            {
                // A cancelled sign-in shows no warning.
                CurrentAccountStatus = AccountStatus.Inactive;
            }
        }
        else
        {
            // A concurrent call gets the in-progress status without touching any state.
            return AuthStatus;
        }
        IsLoginInProcess = false;
        return AuthStatus;
    }

    /// <summary>
    /// Rebuilds a logged-in account from secure storage and the given token, then syncs the
    /// organisation state. NghlUuid and NghlCurrentOrgUuid must parse as Guids, or Guid.Parse
    /// throws. If the stored organisation differs from the last one used online and the network is
    /// reachable, it first switches organisation, stores the new token and calls itself again.
    /// </summary>
    private async Task AutoLoginNghlUser(bool isAppStart,
        string accessToken)
    {
        ApplicationLogger._LogInfo(this,
            "Getting NGHL user organizations information in background");
        //Do a user organization info api call in background in App Start time to be up to date with the latests status of the access token persists
        HOBOlinkAccount loginDetails =
            new HOBOlinkAccount(Guid.Parse(SecureStorageUtility.NghlUuid), SecureStorageUtility.NghlFirstName,
                SecureStorageUtility.NghlLastName, SecureStorageUtility.NghlCurrentOrg,
                accessToken,
                Preferences.IsTechSupportUser
                    ? Guid.Parse(SecureStorageUtility.NghlCurrentOrgUuid)
                    : Guid.Empty,
                Preferences.IsTechSupportUser,
                type: CloudType.NGHLHOBOlink,
                status: CloudConnectionStatus.LoggedIn);
        // The account service gets the rebuilt account with LoggedIn status, so later cloud calls
        // use the saved token.
        _accountService.SetAccountDetails(loginDetails);
        Preferences.UploadData =
            false; // Setting this false to avoid nhgl user uploading data to normal hobo server directly after login
        AuthStatus = CloudConnectionStatus.LoggedIn;
        WarningMessage = string.Empty;
        HasWarning = false;
        CurrentAccountStatus = loginDetails.FirstName + " " + loginDetails.LastName;
        SelectedOrg = loginDetails.SelectedOrg;
        NorsaFen.IsNghlUser = true;
        NorsaFen.NghlUserUuid = loginDetails.Uuid;
        NorsaFen.NghlCurrentOrgUuid = Guid.Parse(SecureStorageUtility.NghlCurrentOrgUuid);
        //a common guid initially (mainly used when the app comes to this state first time after a fresh install)
        if (string.IsNullOrWhiteSpace(Preferences.LastOnlineNGHLOrgUUID))
            Preferences.LastOnlineNGHLOrgUUID = NorsaFen.NghlCurrentOrgUuid.ToString();
        // For example, last online org A and current org B with a connection profile gives true;
        // the reachability check below can still turn it false.
        bool isOrgChanged = !NorsaFen.NghlCurrentOrgUuid.ToString()
            .Equals(Preferences.LastOnlineNGHLOrgUUID) && _networkService.ConnectionProfiles.Any();
        if (isOrgChanged)
            isOrgChanged = await _networkService.IsReachable();
        if (isOrgChanged)
        {
            ApplicationLogger._LogInfo(this,
                $"Do a silent Org Switch and then call auto login API again, with correct accessToken");
            var orgChangeResult = await _organizationService.SwitchOrganisation(
                Guid.Parse(Preferences.LastOnlineNGHLOrgUUID),
                NorsaFen.NghlCurrentOrgUuid);
            // If the switch returns null or any status other than LoggedIn, the code goes on with
            // the stored token.
            if (orgChangeResult != null && orgChangeResult.Result == CloudConnectionStatus.LoggedIn)
            {
                if (orgChangeResult.ParsedObject is Dictionary<string, string> dictResult)
                {
                    Preferences.LastOnlineNGHLOrgUUID = NorsaFen.NghlCurrentOrgUuid.ToString();
                    // The switch result must be a dictionary holding a "token" entry; a missing
                    // key throws KeyNotFoundException.
                    SecureStorageUtility.NghlAccessToken = dictResult["token"];
                    //get the passkey to compare with gateway advertising packet's
                    OrganizationModel org =
                        await _userOrganizationsService.GetOrganization(NorsaFen.NghlCurrentOrgUuid);
                    NorsaFen.CurrentNghlOrgPassKey = org.PassKey;
                    NorsaFen.CurrentNghlOrgGatewayToken = org.GatewayToken;
                    NorsaFen.AllowPurchaseFromHcForCurrentOrg = org.AllowPurchaseFromHc;
                    // LastOnlineNGHLOrgUUID now equals the current org, so the recursive call
                    // skips the switch; its own ending sets the org values and raises the events,
                    // which is why this call returns at once.
                    await AutoLoginNghlUser(isAppStart, SecureStorageUtility.NghlAccessToken);
                    return;
                }
            }
        }
        // The cloud organisation list is fetched only at app start with a reachable network; every
        // other case reads the cached list.
        if (isAppStart && _networkService.ConnectionProfiles.Any())
            
        {
          bool isReachable = await _networkService.IsReachable();
          if (isReachable)
          {
            CloudResult result;
            // A tech-support user fetches only the organisation given by OrgUuid; other users
            // fetch all their organisations.
            if (loginDetails.IsTechSupportUser)
            {
              result = await _organizationService.GetUserOrganisationByOrgUuid(loginDetails.OrgUuid);
            }
            else
            {
              result = await _organizationService.GetUserOrganisations();
            }
            if (result.Result == CloudConnectionStatus.LoggedIn)
            {
              object deserializedJson = result.ParsedObject;
              if (deserializedJson is List<UserOrganizationsResponseModel> userOrganizations)
              {
                await _userOrganizationsService.SaveUserOrganizationsInfo(userOrganizations);
                // Count > 1 is what decides, so one organisation gives false and two or more give
                // true.
                HasMultipleOrg = userOrganizations.Any() && userOrganizations.Count > 1;
                if (!HasMultipleOrg && string.IsNullOrWhiteSpace(Preferences.LastOnlineNGHLOrgUUID))
                  Preferences.LastOnlineNGHLOrgUUID = userOrganizations[0].Uuid.ToString();
              }
              else
              {
                // Falls back to the cached organisations; HasMultipleOrg then comes from
                // GalraLio.Session.CurrentNghlUser, and a null user counts as having a single
                // organisation.
                await _userOrganizationsService
                  .GetUserOrganizationsByUuid(Guid.Parse(SecureStorageUtility.NghlUuid));
                HasMultipleOrg = BL.Helpers.GalraLio.Session.CurrentNghlUser != null &&
                                 BL.Helpers.GalraLio.Session.CurrentNghlUser.Organizations.Any() &&
                                 BL.Helpers.GalraLio.Session.CurrentNghlUser.Organizations.Count > 1;
              }
            }
            else
            {
              // The cloud call did not return LoggedIn, so the same cache fallback is used.
              await _userOrganizationsService
                .GetUserOrganizationsByUuid(Guid.Parse(SecureStorageUtility.NghlUuid));
              HasMultipleOrg = BL.Helpers.GalraLio.Session.CurrentNghlUser != null &&
                               BL.Helpers.GalraLio.Session.CurrentNghlUser.Organizations.Any() &&
                               BL.Helpers.GalraLio.Session.CurrentNghlUser.Organizations.Count > 1;
            }
          }
          else
          {
            //need to get cached organizations to get the correct org
            await _userOrganizationsService
              .GetUserOrganizationsByUuid(Guid.Parse(SecureStorageUtility.NghlUuid));
            HasMultipleOrg = BL.Helpers.GalraLio.Session.CurrentNghlUser != null &&
                             BL.Helpers.GalraLio.Session.CurrentNghlUser.Organizations.Any() &&
                             BL.Helpers.GalraLio.Session.CurrentNghlUser.Organizations.Count > 1;
          }
        }
        else
        {
          //need to get cached organizations to get the correct org
          await _userOrganizationsService
            .GetUserOrganizationsByUuid(Guid.Parse(SecureStorageUtility.NghlUuid));
          HasMultipleOrg = BL.Helpers.GalraLio.Session.CurrentNghlUser != null &&
                           BL.Helpers.GalraLio.Session.CurrentNghlUser.Organizations.Any() &&
                           BL.Helpers.GalraLio.Session.CurrentNghlUser.Organizations.Count > 1;
        }
        // orgInfo may be null; the null-conditionals then leave the pass key and gateway token
        // null and the purchase flag false.
        OrganizationModel orgInfo =
          await _userOrganizationsService.GetOrganization(NorsaFen.NghlCurrentOrgUuid);
        NorsaFen.CurrentNghlOrgPassKey = orgInfo?.PassKey;
        NorsaFen.CurrentNghlOrgGatewayToken = orgInfo?.GatewayToken;
        NorsaFen.AllowPurchaseFromHcForCurrentOrg = orgInfo?.AllowPurchaseFromHc ?? false;
        OnHoboLinkAccountSet?.Invoke(this, EventArgs.Empty);
        // Stops any pending retry countdown, as a successful interactive login does.
        _timer?.Change(-1, -1);

    }

    #endregion Private Methods

    #region Public Methods

    /// <summary>
    /// Called whenever the user logs in OR switches between the two cloud environments (and logs in)
    /// </summary>
    public async Task<CloudConnectionStatus> TryLoginToHobolinkAsync(string userName, string password, bool isAppStart = false)
    {
        // Always signs in rather than refreshing the token; the connectivity handler and the
        // countdown timer come back through here as well.
        return await LoginOrRefresh(userName, password, false, isAppStart);

    }

    /// <summary>
    /// Disconnect events are ignored. Unsubscribing first makes one reconnect lead to one retry,
    /// which uses the Username and Password stored after an earlier successful login.
    /// </summary>
    private async void ConnectivityConnectivityChanged(object sender, bool isConnected)
    {
        if (isConnected)
        {
            _networkService.ConnectivityChanged -= ConnectivityConnectivityChanged;
            ApplicationLogger._LogInfo(this, "Invoked TryLogin from ConnectivityChanged in HOBOLinkLoginService");
            await TryLoginToHobolinkAsync(SecureStorageUtility.Username, SecureStorageUtility.Password);
        }
    }

    #region Recurrent attempt login

    private TimeSpan _nextLoginRemainingTime;

    private string _nextLoginRemainingTimeDisplayValue;
    private bool _isValidating;
    private string _warningMesssage;
    private bool _hasWarning;
    private CloudConnectionStatus _authStatus;
    private bool _hasLoggedIn;
    private string _selectedOrg;
    private bool _hasMultipleOrg;

    /// <summary>
    /// One-shot timer with period -1, re-armed from inside the callback, so ticks cannot overlap.
    /// It captures the credentials, and a server failure in the retried login calls this again,
    /// which replaces _timer with a fresh 5-minute countdown.
    /// </summary>
    private void StartCountDown(string userName, string password)
    {
        int updateNextCountDownInMs = 1000;
        _timer = new Timer(async state =>
        {
            // At zero the timer is not re-armed; the retried login decides whether a new countdown
            // starts.
            if (NextLoginRemainingTime <= TimeSpan.Zero)
            {
                await TryLoginToHobolinkAsync(userName, password);
                return;
            }
            NextLoginRemainingTime = NextLoginRemainingTime.Subtract(TimeSpan.FromMilliseconds(updateNextCountDownInMs));
            _timer.Change(updateNextCountDownInMs, -1);

            // The remaining time keeps dropping, but the "Verifying" text is not overwritten while
            // a login is running.
            if (CurrentAccountStatus == AccountStatus.Verifying)
            {
                return;
            }
            // For example, the retry text followed by "04:59".
            CurrentAccountStatus = AccountStatus.TryingIn + " " + NextLoginRemainingTimeDisplayValue;

        }, null, updateNextCountDownInMs, -1);
    }

    #endregion Retrial region
    /// <summary>
    /// AuthStatus is left unchanged here, and setting SelectedOrg to null fires OnSelectedOrgChange
    /// with null after OnLogout.
    /// </summary>
    public void Logout()
    {
        HasLoggedIn = false;
        NorsaFen.Current.CloudManager.HOBOlink.Logout();
        OnLogout?.Invoke(this, EventArgs.Empty);
        SelectedOrg = null;
    }

    #endregion
}
