using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.BL.Models;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Pages;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Services.LoginService;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.Themes;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Dashboard;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.HoboFileViewer;
using NordeTor.UI.ViewModels.Settings;
using LorraVex;
using LorraVex.Abstractions.Utilities;
using LorraVex.Cloud;
using System.Globalization;
using HOBOconnect.Pages;
using HOBOconnect.ViewModels;
using Microsoft.Maui.Platform;
#if WINDOWS
using Microsoft.UI.Xaml.Automation;
#endif
using Syncfusion.Licensing;
using Syncfusion.Maui.Inputs;
using Application = Microsoft.Maui.Controls.Application;
#if WINDOWS
using Automation = Microsoft.UI.Xaml.Automation.AutomationProperties;
#endif
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
#if WINDOWS
using DispatcherQueueHandler = Microsoft.UI.Dispatching.DispatcherQueueHandler;
#endif
using Preferences = NordeTor.UI.Utilities.Preferences;
using DataTabPage = NordeTor.UI.Services.NavigationService.NavigationTabPage;


namespace HOBOconnect
{
    public partial class App : Application
    {
        private readonly IMixpanelService _mixpanelService;

        public App()
        {
            InitializeComponent();
            _mixpanelService = Bootstrapper.Container.GetInstance<IMixpanelService>();
            GalraLio.AppMessenger.Subscribe<ThemeChangedMessage>(_ => PrepareHandlers());

#if WINDOWS
            //app manual automation
            Microsoft.Maui.Handlers.ElementHandler.ElementMapper.AppendToMapping("SfComboBoxAutomation", (handler, view) =>
            {
                if (view is SfComboBox comboBox && !string.IsNullOrEmpty(comboBox.AutomationId))
                {
                    var parentId = comboBox.AutomationId;

                    // handler.PlatformView is already the ComboBox platform view
                    var nativeView = handler.PlatformView as Microsoft.UI.Xaml.FrameworkElement;

                    nativeView.DispatcherQueue.TryEnqueue(() =>
                    {
                        var textBox = FindVisualChild<Microsoft.UI.Xaml.Controls.TextBox>(nativeView);
                        if (textBox != null)
                        {
                            Automation.SetAutomationId(textBox, $"{parentId}_Edit");
                        }
                    });
                }
            });


            Microsoft.Maui.Handlers.ViewHandler.ViewMapper.AppendToMapping("AutomationId", MapAutomationId);
#endif

            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

            VersionTracking.Track();
            VersionTracking.Track();

            if (VersionTracking.IsFirstLaunchForCurrentVersion && !IsAppRecreating)
            {
                Preferences.IsNewReleaseAvailable = true;
            }
            if (Preferences.EnableLogging)
            {
                NorsaFen.Current.StartLogging();
            }
            else
            {
                NorsaFen.Current.StopLogging();
            }

            NorsaFen.Current.UpdateAppUnits((SDKUnits)Preferences.Units);
            NorsaFen.ShowDevelopmentDevice = Preferences.IsShowDevelopmentDevices;

            ApplicationLogger._LogInfo(this, $"Application Started, v{Bootstrapper.Container.GetInstance<IAppVersion>()}");

            ThemeManager.LoadTheme();

            Application.Current.On<Microsoft.Maui.Controls.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
            ILocalize localize = Bootstrapper.Container.GetInstance<ILocalize>();
            var cultureInfo = localize.GetCurrentCultureInfo();
            ApplicationLogger._LogInfo(this, $"Current CultureInfo => {cultureInfo.Name}");
            AppResources.Culture = cultureInfo;
            localize.SetLocale(cultureInfo);
            Bootstrapper.Container.GetInstance<INavigationService>();
            IList<DataTabPage> pages = GetPages();
            MainPage = new DesktopSplashScreenPage(pages);

            GalraLio.AppMessenger.Subscribe<DesktopMainPageLaunchedMessage>(this, OnDesktopMainPageLaunched);
        }
#if WINDOWS
        private static void MapAutomationId(Microsoft.Maui.IViewHandler handler, Microsoft.Maui.IView view)
        {
            if (string.IsNullOrEmpty(view.AutomationId))
                return;

            // Only apply to layout-style views
            if (!(view is Microsoft.Maui.ILayout) &&
                !(view is Microsoft.Maui.Controls.Page) &&
                !(view is Microsoft.Maui.Controls.ContentView))
                return;

            var nativeView = handler.PlatformView as Microsoft.UI.Xaml.FrameworkElement;

            Microsoft.UI.Xaml.Automation.AutomationProperties.SetName(
                nativeView,
                view.AutomationId);
        }
#endif

        private void OnDesktopMainPageLaunched(DesktopMainPageLaunchedMessage obj)
        {
            CommandUtility.SafeFireAndForget(Bootstrapper.Container.GetInstance<IPermissionService>()
                .RequestPermissionsAsync(AppPermission.Location));

            CommandUtility.SafeFireAndForget(ConnectNghlAccount());
            GalraLio.AppMessenger.Subscribe<BluetoothStateChangedMessage>(OnBluetoothStateChanged);
        }

        private void OnBluetoothStateChanged(BluetoothStateChangedMessage message)
        {
            if (message.IsBluetoothEnabled)
            {
                return;
            }

            BaseViewModel.NavigationService.JumpToSection(0);
        }

        private async Task ConnectNghlAccount()
        {
            var loginService = Bootstrapper.Container.GetInstance<HobolinkLoginService>();
            NorsaFen.Current.ChangeTelnotroEnvironmentAsync((LorraVex.Cloud.CloudEnvironment)Preferences.CurrentEnvironment, Preferences.WebserviceEndpointURL);
            CloudConnectionStatus result = CloudConnectionStatus.WrongServicesURL;//default value
            if ((Preferences.IsNGHLMigrationComplete && Preferences.CurrentEnvironment != (int)LorraVex.Cloud.CloudEnvironment.CustomURL) || LorraVex.NorsaFen.Current.IsNghlEnvironment())
            {
                ApplicationLogger._LogInfo(this, "HL system Migration completed");
                if (!LorraVex.NorsaFen.Current.IsNghlEnvironment())
                {
                    ApplicationLogger._LogInfo(this, "Changing environment to NGHL");
                    Preferences.CurrentEnvironment = Preferences.AllowNghlLogin ? (int)LorraVex.Cloud.CloudEnvironment.Development : (int)LorraVex.Cloud.CloudEnvironment.NGHL_Production;
                    LorraVex.NorsaFen.Current.ChangeTelnotroEnvironmentAsync((LorraVex.Cloud.CloudEnvironment)Preferences.CurrentEnvironment, Preferences.WebserviceEndpointURL);
                }
                if (!string.IsNullOrEmpty(SecureStorageUtility.NghlAccessToken))
                {
                    result = await loginService.TryLoginToHobolinkAsync(string.Empty, string.Empty, isAppStart: true);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(SecureStorageUtility.Username) || string.IsNullOrEmpty(SecureStorageUtility.Password))
                {
                    return;
                }
                result = await loginService.TryLoginToHobolinkAsync(SecureStorageUtility.Username, SecureStorageUtility.Password);
                if (result == CloudConnectionStatus.Invalid_Credentials)
                {
                    _ = await BaseViewModel.DialogService.ShowMessage(AppResources.MessageTitleInvalidCredentialsAppStart, AppResources.MessageInvalidCredentialsAppStart, string.Empty, AppResources.ButtonOK);
                }
                else if (result == CloudConnectionStatus.NetworkError)
                {
                    _ = await BaseViewModel.DialogService.ShowMessage(AppResources.MessageNoInternetTitle, loginService.WarningMessage, string.Empty, AppResources.ButtonOK);
                }
            }
            ApplicationLogger._LogInfo(this, $"AuthenticationResult: {result}");
        }

        protected override void OnSleep()
        {
        }

        private IList<DataTabPage> GetPages()
        {
            string fontString = LorraVex.Abstractions.Utilities.MauiUtilities.GetResource("Onset")?.ToString();
            var colorValue = (Color)Application.Current.Resources["TabBarItemColor"];
            var pageList = new List<DataTabPage>();
            if (DeviceInfo.Current.Platform == DevicePlatform.Android || DeviceInfo.Current.Platform == DevicePlatform.iOS || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            {
                pageList.Add(new DataTabPage { Page = typeof(Pages.MainPage), ViewModel = typeof(MainViewModel) });
            }

            pageList.Add(new DataTabPage
            {
                Title = AppResources.MenuName_Decvices,
                Page = typeof(DevicesPage),
                ViewModel = typeof(DevicesViewModel),
                Icon = new FontImageSource { FontFamily = fontString, Glyph = "\uE01F" }
            });
            pageList.Add(new DataTabPage
            {
                Title = AppResources.MenuName_HOBOFileViewer,
                Page = typeof(DataFilePickerPage),
                ViewModel = typeof(DataFilePickerViewModel),
                Icon = new FontImageSource { FontFamily = fontString, Glyph = "\uE019" }
            });
            pageList.Add(new DataTabPage
            {
                Title = AppResources.TitleDashboard,
                Page = typeof(DashboardsPage),
                ViewModel = typeof(DashboardViewModel),
                Icon = new FontImageSource { FontFamily = fontString, Glyph = "\uE033" }
            });
            pageList.Add(new DataTabPage
            {
                Title = AppResources.MenuName_Settings,
                Page = typeof(SettingsPage),
                ViewModel = typeof(SettingsViewModel),
                Icon = new FontImageSource { FontFamily = fontString, Glyph = "\uE02B" },
                IsBadgeShowing = Preferences.IsNewReleaseAvailable
            });

            return pageList;
        }

        private void PrepareHandlers()
        {
#if WINDOWS
            Microsoft.Maui.Handlers.EntryHandler.Mapper.AppendToMapping("entry", (handler, view) =>
            {
                var color = (Color)Application.Current.Resources["EntryPlaceHolderColor"];
                if (view is Microsoft.Maui.Controls.Entry)
                {
                    handler.PlatformView.BorderThickness =      new Microsoft.UI.Xaml.Thickness(1);
                    handler.PlatformView.BorderBrush =          color.ToPlatform();
                    handler.PlatformView.CornerRadius =         new Microsoft.UI.Xaml.CornerRadius(0);
                }
            });

            Microsoft.Maui.Handlers.PickerHandler.Mapper.AppendToMapping("picker", (handler, view) =>
            {
                if (view is Microsoft.Maui.Controls.Picker)
                {
                    var color = (Color)Application.Current.Resources["EntryPlaceHolderColor"];
                    handler.PlatformView.BorderThickness =    new Microsoft.UI.Xaml.Thickness(1);
                    handler.PlatformView.BorderBrush =        color.ToPlatform();
                    handler.PlatformView.CornerRadius =       new Microsoft.UI.Xaml.CornerRadius(0);
                }
            });

            Microsoft.Maui.Handlers.DatePickerHandler.Mapper.AppendToMapping("Datepicker", (handler, view) =>
            {
                if (view is Microsoft.Maui.Controls.DatePicker)
                {
                    var color = (Color)Application.Current.Resources["EntryPlaceHolderColor"];
                    handler.PlatformView.BorderThickness =      new Microsoft.UI.Xaml.Thickness(1);
                    handler.PlatformView.BorderBrush =          color.ToPlatform();
                    handler.PlatformView.CornerRadius =         new Microsoft.UI.Xaml.CornerRadius(0);
                }
            });
#endif
        }

        public static Theme AppTheme { get; set; }

        /// <summary>
        /// This property indicates if the app is launched due to recreation of app by OS.
        /// </summary>
        public static bool IsAppRecreating { get; set; }
    }
}
