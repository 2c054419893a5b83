using System.Windows.Input;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Services.NavigationService;
using LorraVex.Common;

namespace NordeTor.UI.ViewModels
{
    public class HelpAboutViewModel : BaseViewModel
    {
        /// <summary>
        /// Used by the handlers that open a link, as opposed to the ones that navigate inside the
        /// app.
        /// </summary>
        private readonly IPlatformService _platformService;
        /// <summary>
        /// Not injected like the platform service; it supplies the key-to-link dictionary, which is
        /// fetched again on every tap that opens a link.
        /// </summary>
        private readonly INordeTorService _nordeTorService;

        private string _version;
        /// <summary>
        /// Each command is assigned once in the constructor; nothing in this class replaces them
        /// afterwards.
        /// </summary>
        public ICommand UserGuideCommand { get; set; }
        public ICommand OnlineSupportCommand { get; set; }
        public ICommand ContactInformationCommand { get; set; }
        public ICommand SupportedDevicesCommand { get; set; }
        public ICommand LicenseAgreementCommand { get; set; }
        public ICommand PrivacyPolicyCommand { get; set; }
        public ICommand QuickStartGuideCommand { get; set; }
        private string _copyRightInformation;
        private string _title;
        private string _appName;
        private string _appLogo;
        private string _userGuideTitle;
        private string _applicationSupportTitle;
        private string _contactInformationTitle;
        private string _supportedDeviceTitle;
        private string _licenseAgreementTitle;
        private string _privacyPolicyTitle;
        private string _quickStartGuide;

        /// <summary>
        /// Every property raises change notification through SetProperty, so values set in the
        /// constructor reach bindings the same way later changes would.
        /// </summary>
        public string Version
        {
            get => _version;
            set => SetProperty(ref _version, value);
        }

        public string CopyRightInformation
        {
            get => _copyRightInformation;
            set => SetProperty(ref _copyRightInformation, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string AppName
        {
            get => _appName;
            set => SetProperty(ref _appName, value);
        }
        public string AppLogo
        {
            get => _appLogo;
            set => SetProperty(ref _appLogo, value);
        }

        public string UserGuideTitle
        {
            get => _userGuideTitle;
            set => SetProperty(ref _userGuideTitle, value);
        }

        public string ApplicationSupportTitle
        {
            get => _applicationSupportTitle;
            set => SetProperty(ref _applicationSupportTitle, value);
        }

        public string ContactInformationTitle
        {
            get => _contactInformationTitle;
            set => SetProperty(ref _contactInformationTitle, value);
        }

        public string SupportedDeviceTitle
        {
            get => _supportedDeviceTitle;
            set => SetProperty(ref _supportedDeviceTitle, value);
        }

        public string LicenseAgreementTitle
        {
            get => _licenseAgreementTitle;
            set => SetProperty(ref _licenseAgreementTitle, value);
        }

        public string PrivacyPolicyTitle
        {
            get => _privacyPolicyTitle;
            set => SetProperty(ref _privacyPolicyTitle, value);
        }
        public string QuickStartGuide
        {
            get => _quickStartGuide;
            set => SetProperty(ref _quickStartGuide, value);
        }

        public HelpAboutViewModel(IPlatformService platformService, IAppVersion appVersion)
        {
            _platformService = platformService;
            // Looked up with an empty key string instead of being passed into the constructor.
            _nordeTorService = LorraVex.NorsaFen.Current.GetInstance<INordeTorService>("");
            // Stored as a plain file name string for the view to bind to.
            AppLogo = "ic_launcher_round.png";
            // The interpolation uses appVersion's string conversion; a label "Version" and an
            // object rendering as "2.4" give "Version 2.4".
            Version = $"{Resources.AppResources.Version} {appVersion}";
            // The year comes from the local clock at construction, so an instance kept across a
            // year change keeps showing the earlier year.
            CopyRightInformation = $"{DateTime.Now.Year} {Resources.AppResources.CopyRightInformation}";
            Title = Resources.AppResources.ButtonAboutHC;
            AppName = Resources.AppResources.AppName;
            UserGuideTitle = Resources.AppResources.ButtonNameUserGuideAndManuals;
            ApplicationSupportTitle = Resources.AppResources.ButtonNameSupport;
            ContactInformationTitle = Resources.AppResources.ButtonNameContactInformation;
            SupportedDeviceTitle = Resources.AppResources.ButtonNameSupportedDevices;
            LicenseAgreementTitle = Resources.AppResources.ButtonNameLicenseAgreement;
            PrivacyPolicyTitle = Resources.AppResources.ButtonNamePrivacyPolicy;
            QuickStartGuide = Resources.AppResources.TitleQuickStartGuide;
            // AsyncCommand wraps each Task-returning handler so that a tap runs the asynchronous
            // work.
            UserGuideCommand = new UI.Utilities.AsyncCommand(UserGuideTapped);
            OnlineSupportCommand = new UI.Utilities.AsyncCommand(OnlineSupportTapped);
            ContactInformationCommand = new UI.Utilities.AsyncCommand(ContactInformationTapped);
            SupportedDevicesCommand = new UI.Utilities.AsyncCommand(SupportedDevicesTapped);
            LicenseAgreementCommand = new UI.Utilities.AsyncCommand(LicenseAgreementTapped);
            PrivacyPolicyCommand = new UI.Utilities.AsyncCommand(PrivacyPolicyTapped);
            QuickStartGuideCommand = new UI.Utilities.AsyncCommand(QuickStartGuideTapped);
        }
        
        /// <summary>
        /// Opens a fixed address directly, while the other link handlers look theirs up through the
        /// service.
        /// </summary>
        private async Task QuickStartGuideTapped()
        {
            BaseViewModel.RecordMixpanelEvent("HC_Quick_User_Guide", "About HOBOconnect");
            await _platformService.OpenUriAsync("https://www.vendor.example/resources/mx-data-logger-guide/");
        }

        private async Task UserGuideTapped()
        {
            // Two events are recorded: the one tagged with the screen name, and one through
            // RecordEvent with the scene "About".
            BaseViewModel.RecordMixpanelEvent("HC_User_Guide", "About HOBOconnect");
            RecordEvent("Documentation_Accessed", "About");
            // The fixed string is only a key into the returned dictionary; the value stored under
            // it is the address opened.
            await _platformService.OpenUriAsync(_nordeTorService.GetAboutPageUrls()["http://www.veltetec.com/hoboconnect/"]);
        }

        private async Task OnlineSupportTapped()
        {
            BaseViewModel.RecordMixpanelEvent("HC_Online_Support", "About HOBOconnect");
            RecordEvent("Online_Support", "About");
            await _platformService.OpenUriAsync(_nordeTorService.GetAboutPageUrls()["http://www.veltetec.com/hoboconnect/"]);
        }

        /// <summary>
        /// Navigates inside the app instead of opening a link, showing the contact view model as a
        /// full page.
        /// </summary>
        private async Task ContactInformationTapped()
        {
            BaseViewModel.RecordMixpanelEvent("HC_Contact_Info", "About HOBOconnect");
            await NavigationService.NavigateToAsync<ContactInformationViewModel>(DisplayType.Page);
        }

        private async Task SupportedDevicesTapped()
        {
            BaseViewModel.RecordMixpanelEvent("HC_Supported_Devices", "About HOBOconnect");
            await NavigationService.NavigateToAsync<SupportedDevicesViewModel>(DisplayType.Page);
        }

        private async Task LicenseAgreementTapped()
        {
            // Only the tagged event is recorded here; unlike the user guide and support handlers,
            // there is no RecordEvent call.
            BaseViewModel.RecordMixpanelEvent("HC_License_Agreement", "About HOBOconnect");
            await _platformService.OpenUriAsync(_nordeTorService.GetAboutPageUrls()["http://www.veltetec.com/corporate/legal/software-license-agreement"]);
        }

        private async Task PrivacyPolicyTapped()
        {
            BaseViewModel.RecordMixpanelEvent("HC_Privacy_Policy", "About HOBOconnect");
            await _platformService.OpenUriAsync(_nordeTorService.GetAboutPageUrls()["http://www.veltetec.com/corporate/legal/privacy-policy"]);
        }
    }
}
