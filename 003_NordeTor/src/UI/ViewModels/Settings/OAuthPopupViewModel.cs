using System.Text.Json;
using System.Windows.Input;
using NordeTor.BL.Helpers;
using NordeTor.UI.Services.LoginService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Cloud;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Cloud.Services;

namespace NordeTor.UI.ViewModels.Settings
{
    public class OAuthPopupViewModel : BaseViewModel
    {
        #region Private Properties

        /// <summary>
        /// The HOBOlink login service.
        /// </summary>
        private readonly HobolinkLoginService _hoboLinkLoginService;

        /// <summary>
        /// Gets or sets interface instance for the account service.
        /// </summary>
        private readonly IAccountService _accountService;

        /// <summary>
        /// Gets or sets a value indicating whether this oAuth popup webview is loaded.
        /// </summary>
        private bool _isWebPageLoaded;

        #endregion


        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating whether cancellation of oAuth login is allowed.
        /// </summary>
        public bool IsCancellationAllowed { get; set; }

        /// <summary>
        /// Gets or sets the HOBOlink login URL.
        /// </summary>
        public string NghlLoginUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this oAuth popup webview is loaded.
        /// </summary>
        public bool IsWebPageLoaded
        {
            get => _isWebPageLoaded;
            set => SetProperty(ref _isWebPageLoaded, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets or sets the cancel command.
        /// </summary>
        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// Gets or sets the parse command.
        /// </summary>
        public ICommand ParseResponseCommand { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OAuthPopupViewModel"/> class.
        /// </summary>
        public OAuthPopupViewModel(HobolinkLoginService hobolinkLoginService)
        {
            _hoboLinkLoginService = hobolinkLoginService;
            _accountService = NorsaFen.Current.CloudManager.HOBOlink;
            // The login URL ends with the "WinUI" suffix, and the result comes back through
            // WinUiOAuthResult.
            NghlLoginUrl = HOBOlinkConstants.NGHL_LOGIN_API + "WinUI";
            // Cancel can run only while IsCancellationAllowed is true. OnAppearing sets it to
            // true.
            CancelCommand = new AsyncCommand(CancelNghlLogin, (obj) => IsCancellationAllowed);
            ParseResponseCommand =
                new AsyncCommand<string>(ParseLoginResponse);
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// Cancel nghl login.
        /// </summary>
        private async Task CancelNghlLogin()
        {
            await HideDialog();
            // This completes the pending login task as Disconnected. SetResult throws if that task
            // has already been completed.
            _hoboLinkLoginService.WinUiOAuthResult.SetResult(new CloudResult(CloudConnectionStatus.Disconnected, CloudType.HOBOlink, string.Empty));
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            IsCancellationAllowed = true;
            IsWebPageLoaded = false;
        }

        /// <summary>
        /// Reads the login details from the redirect URL and sets them as the account details.
        /// </summary>
        private async Task ParseLoginResponse(string url)
        {
            try
            {
                ApplicationLogger._LogInfo(this, $"NGHL user has been authenticated", nameof(ParseLoginResponse));
                // The dialog is hidden before parsing, so it closes even when parsing fails.
                await HideDialog();
                ApplicationLogger._LogInfo(this, $"User account has been set", nameof(ParseLoginResponse));
                WebAuthenticatorResult webresult = new WebAuthenticatorResult(new Uri(url));
                // A missing key or a value that is not a valid Guid or bool throws. The catch then
                // reports OperationFailure, and no account is set.
                var account = new HOBOlinkAccount(Guid.Parse(webresult.Properties["userId"]),
                    webresult.Properties["firstName"],
                    webresult.Properties["lastName"], webresult.Properties["org"],
                    webresult.AccessToken,
                    Guid.Parse(webresult.Properties["orgUUID"]),
                    bool.Parse(webresult.Properties["techSupportUser"]));
                _accountService.SetAccountDetails(account);
                _hoboLinkLoginService.WinUiOAuthResult.SetResult(new CloudResult(CloudConnectionStatus.LoggedIn, CloudType.HOBOlink, string.Empty));
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogInfo(this, $"Exception occured while logging through webview in WINUI", nameof(ParseLoginResponse));
                ApplicationLogger._LogError(this, $"{ex.Message}",
                    methodName: nameof(ParseLoginResponse));
                _hoboLinkLoginService.WinUiOAuthResult.SetResult(new CloudResult(CloudConnectionStatus.OperationFailure, CloudType.HOBOlink, string.Empty));
            }
        }


        #endregion
    }
}
