/*
 * Fills a LightInject container at app start-up: Init registers the view models, then the shared
 * services, then resolves the navigation service and tells it which page or popup opens for each
 * view model type or string key. Nearly every registration uses PerContainerLifetime, so the
 * container hands out one instance per type for its whole life and view models keep their state
 * between visits. Three services go to the LorraVex SDK's own registry instead of this container.
 * Callers use AppBootstrapper.Init(container) with a container that can already resolve
 * INavigationService, because no step here registers it.
 */
using HOBOconnect.Services;
using HOBOconnect.ViewModels;
using LightInject;
using NordeTor.UI.Pages;
using NordeTor.UI.Pages.BulkConfiguration;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Popups;
using NordeTor.UI.Popups.BulkConfiguration;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Popups.MBUSCalibration;
using NordeTor.UI.Popups.MX2300Calibration;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Services.SecureStorageService;
using NordeTor.UI.Services.SqliteService;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.BulkConfiguration;
using NordeTor.UI.ViewModels.BulkDownload;
using NordeTor.UI.ViewModels.BulkExport;
using NordeTor.UI.ViewModels.BulkUpload;
using NordeTor.UI.ViewModels.ConfigViewModels;
using NordeTor.UI.ViewModels.ConnectedServices;
using NordeTor.UI.ViewModels.DataAssistants;
using NordeTor.UI.ViewModels.Dashboard;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.ViewModels.HoboFileViewer;
using NordeTor.UI.ViewModels.LoggerCalibration;
using NordeTor.UI.ViewModels.MBUSCalibration;
using NordeTor.UI.ViewModels.Settings;
using NordeTor.UI.ViewModels.USBDeviceViewModels;
using NordeTor.UI.ViewModels.MX2300Calibration;
using NordeTor.UI.Services.UIService;
using NordeTor.UI.Views.USBDevicePages;
using LorraVex.Common;

namespace HOBOconnect.Helpers
{
    /// <summary>
    /// Setup the providers, which can not be injected yet
    /// </summary>
    public class AppBootstrapper
    {
        #region Constructor

        /// <summary>
        /// Protected so the class is not created directly; every method is static, and a derived
        /// bootstrapper can still reach the protected ConfigureNavigationService.
        /// </summary>
        protected AppBootstrapper()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Init the App with the specified container.
        /// </summary>
        public static void Init(IServiceContainer container)
        {
            //Register all the view models
            RegisterViewModels(container);

            // The order between view model and service registrations does not matter to
            // LightInject, which builds constructor arguments only when an instance is first asked
            // for. A view model that needs IBLEService works as long as both are registered before
            // the view model is resolved.
            RegisterCommonServices(container);

            // Must run after the registrations. It is the only step that resolves anything, and it
            // resolves INavigationService, which neither registration method adds. The container
            // therefore has to provide INavigationService before Init is called, or GetInstance
            // throws.
            ConfigureNavigationService(container);
        }

        /// <summary>
        /// Configure navigation mapping for specific viewmodels and view
        /// </summary>
        /// <param name="container">Container.</param>
        protected static void ConfigureNavigationService(IServiceContainer container)
        {

            // ConfigureMapping returns something that itself accepts ConfigureMapping, so all
            // mappings chain into one statement. A key is either a view model type, so navigating
            // to that view model opens the paired page, or a string for views opened by name.
            // String keys need not equal the type name: "PARUserCalibrationFactorPopup" opens
            // UserCalibrationFactorPopup and "WelcomePopup" opens WelcomePopupIos, so callers must
            // pass the key exactly as written here. The nameof keys follow a class rename on their
            // own. Platform variants, such as the WinUI popups, get their own keys.
            container.GetInstance<INavigationService>()
            //Used in device manager display all devices in a list
            .ConfigureMapping(typeof(DevicesViewModel), typeof(DevicesPage))
            //Used in HOBOFileViewer to browse HOBO files list
            .ConfigureMapping(typeof(HOBOFileViewerViewModel), typeof(HOBOFileViewerPage))
            .ConfigureMapping(typeof(DashboardViewModel), typeof(DashboardsPage))
            .ConfigureMapping(typeof(SettingsViewModel), typeof(SettingsPage))
            .ConfigureMapping(typeof(DeviceDetailsViewModel), typeof(DeviceDetailsPage))
            .ConfigureMapping(typeof(HelpAboutViewModel), typeof(HelpAboutPage))
            .ConfigureMapping(typeof(ReleaseNotesViewModel), typeof(ReleaseNotesPage))
            .ConfigureMapping(typeof(SupportedDevicesViewModel), typeof(SupportedDevicesPage))
            .ConfigureMapping(typeof(BulkConfigurationSetupViewModel), typeof(BulkConfigurationPage))
            .ConfigureMapping(typeof(GroupConfigurationSetupViewModel), typeof(GroupConfigurationPage))
            .ConfigureMapping(typeof(ContactInformationViewModel), typeof(ContactInformationPage))
            .ConfigureMapping("FullScreenWidgetPage", typeof(FullScreenWidgetPage))
            .ConfigureMapping(typeof(CommandUtilityPageViewModel), typeof(CommandUtilityPage))

            .ConfigureMapping(typeof(OptionSelectionPopupViewModel), typeof(OptionSelectionPopup))
            .ConfigureMapping(typeof(DevelopmentDevicesViewModel), typeof(DevDeviceDetailsPage))
            .ConfigureMapping(typeof(ConfigurationViewModel), typeof(ConfigurationPage))
            .ConfigureMapping(typeof(LiveDataViewModel), typeof(LiveDataPage))
            .ConfigureMapping(typeof(ShuttleDownloadFilesListViewModel), typeof(ShuttleDownloadFilesListPage))

            .ConfigureMapping(typeof(AdminModeViewModel), typeof(AdminModePage))
            .ConfigureMapping(nameof(SwitchOrganizationPopup), typeof(SwitchOrganizationPopup))

            .ConfigureMapping("DevicesFilterPopup", typeof(DevicesFilterPopup))
            .ConfigureMapping("OrderByPopup", typeof(OrderbyPopup))
            .ConfigureMapping("OptionSelectPopup", typeof(OptionSelectPopup))
            .ConfigureMapping("TimerPopup", typeof(TimerPopup))
            .ConfigureMapping("WaterParametersPopup", typeof(WaterParametersPopup))
            .ConfigureMapping("DialogPage", typeof(DialogPage))
            .ConfigureMapping("EventsAndAxesPopup", typeof(EventsAndAxesPopup))
            .ConfigureMapping("ExportTypePopup", typeof(ExportTypePopup))
            .ConfigureMapping("DevicesFilterPopup", typeof(DevicesFilterPopup))
            .ConfigureMapping("NetworkSettingsPopup", typeof(NetworkSettingsPopup))
            .ConfigureMapping("OrderByPopup", typeof(OrderbyPopup))
            .ConfigureMapping("TimeZonePopup", typeof(TimeZonePopup))
            .ConfigureMapping("HobolinkAccountPopup", typeof(HoboAccountPopup))
            .ConfigureMapping("HoboAccountPopupWinUI", typeof(HoboAccountPopupWinUI))
            .ConfigureMapping("DynamicSensorsPopup", typeof(DynamicSensorsPopup))
            .ConfigureMapping("SensorRangesPopup", typeof(SensorRangesPopup))
            .ConfigureMapping(nameof(UploadReadoutFileQueuePopup), typeof(UploadReadoutFileQueuePopup))
            .ConfigureMapping("DeveloperReadoutOptionsPopup", typeof(DeveloperReadoutOptionsPopup))
            .ConfigureMapping("DataFilePickerPage", typeof(DataFilePickerPage))
            .ConfigureMapping("DevicePasswordPopup", typeof(DevicePasswordPopup))
            .ConfigureMapping("DashboardSensorSelectorPopup", typeof(DashboardSensorSelectorPopup))
            .ConfigureMapping("MultipleLoggingIntervalPopup", typeof(MultipleLoggingIntervalPopup))
            .ConfigureMapping("WaterParameterInfoPopup", typeof(WaterParameterInfoPopup))
            .ConfigureMapping("ReferenceTimeSelectionPopup", typeof(ReferenceTimeSelectionPopup))
            .ConfigureMapping("FullScreenWidgetPage", typeof(FullScreenWidgetPage))
            .ConfigureMapping(nameof(PasswordPopup), typeof(PasswordPopup))
            .ConfigureMapping(nameof(BulkConfigurationNGHLPopup), typeof(BulkConfigurationNGHLPopup))
            .ConfigureMapping(typeof(StopLoggerCmdBtnRestartViewModel), typeof(StopLoggerCmdBtnRestartPopup))
            .ConfigureMapping(typeof(StopLoggerCmdViewModel), typeof(StopLoggerCmdPopup))        
            .ConfigureMapping(typeof(FilePickerPopupViewModel), typeof(FilePickerPopupPage))
            .ConfigureMapping(typeof(HOBOFileDeviceDetailsViewModel), typeof(HOBOFileDeviceDetailsPopup))
            .ConfigureMapping(typeof(PHCalibrationPopupViewModel), typeof(PHCalibrationPopup))
            .ConfigureMapping(typeof(SelectLoggerViewModel), typeof(SelectLoggerPopup))
            .ConfigureMapping(typeof(EditConfigurationViewModel), typeof(EditConfiguration))
            .ConfigureMapping(typeof(SelectConfigurationGroupViewModel), typeof(SelectConfigurationGroupPopup))
            .ConfigureMapping(nameof(ConductivityCalibrationPopup), typeof(ConductivityCalibrationPopup))
            .ConfigureMapping(nameof(DOPercentSaturationCalibrationPopup), typeof(DOPercentSaturationCalibrationPopup))
            .ConfigureMapping(nameof(DOConcentrationCalibrationPopup), typeof(DOConcentrationCalibrationPopup))
            .ConfigureMapping(nameof(MBUSWaterDepthCalibrationPopup), typeof(MBUSWaterDepthCalibrationPopup))
            .ConfigureMapping("PARUserCalibrationFactorPopup", typeof(UserCalibrationFactorPopup))
            .ConfigureMapping("U26DOCalibrationPopup", typeof(U26DoCalibrationPopup))
            .ConfigureMapping(nameof(GroupSummaryPopup), typeof(GroupSummaryPopup))
            .ConfigureMapping(typeof(BulkDownloadLoggersViewModel), typeof(BulkDownloadLoggersPopup))
            .ConfigureMapping(typeof(BulkExportDataFilesViewModel), typeof(BulkExportDataFilesPopup))
            .ConfigureMapping(typeof(ExportAndSharePopupViewModel), typeof(ExportAndSharePopup))
            .ConfigureMapping(typeof(ChannelSelectionPopupViewModel), typeof(ChannelSelectionPopup))
            .ConfigureMapping(typeof(SensorSelectionPopupViewModel), typeof(SensorSelectionPopup))
            .ConfigureMapping(nameof(WaterLevelAssistantPopup), typeof(WaterLevelAssistantPopup))
            .ConfigureMapping(nameof(ConductivityAssistantPopup), typeof(ConductivityAssistantPopup))
            .ConfigureMapping(nameof(PSCAssistantPopup), typeof(PSCAssistantPopup))
            .ConfigureMapping(nameof(UsbDOAssistantPopup), typeof(UsbDOAssistantPopup))
            .ConfigureMapping(typeof(PickDataFileForDataAssistantViewModel), typeof(PickDataFileForDataAssistantPopup))
            .ConfigureMapping(typeof(ParseCSVFileForDataAssistantViewModel), typeof(ParseCSVFileForDataAssistantPopup))
            .ConfigureMapping("ConfigPasswordPopup", typeof(ConfigPasswordPopup))
            .ConfigureMapping("ActivateDataPlanPopupWinUI", typeof(ActivateDataPlanPopupWinUI))
            .ConfigureMapping("ActivateDataPlanPopup", typeof(ActivateDataPlanPopup))
            .ConfigureMapping(typeof(OAuthPopupViewModel), typeof(OAuthPopup))
            .ConfigureMapping(typeof(ShuttleFileDownloadPageViewModel), typeof(ShuttleFileDownloadPopupPage))
            .ConfigureMapping(nameof(WaterParameterInfoWinuiPopup), typeof(WaterParameterInfoWinuiPopup))
            .ConfigureMapping(nameof(VelravikCalibrationConstantPopup), typeof(VelravikCalibrationConstantPopup))
            .ConfigureMapping(nameof(UserCalibrationFactorInfoPopup), typeof(UserCalibrationFactorInfoPopup))
            .ConfigureMapping(nameof(PulseScalingAssistantPopUp), typeof(PulseScalingAssistantPopUp))
            .ConfigureMapping(nameof(KwhScalingAssistantPopUp), typeof(KwhScalingAssistantPopUp))

            .ConfigureMapping("BulkConfigurLoggersPopup", typeof(BulkConfigureLoggersPopup))
            .ConfigureMapping(nameof(BulkDownloadLoggersPopup), typeof(BulkDownloadLoggersPopup))

            .ConfigureMapping("ReleaseNotesPageMac", typeof(ReleaseNotesPageMac))
            .ConfigureMapping(nameof(DeveloperToolPasswordPopup), typeof(DeveloperToolPasswordPopup))
            .ConfigureMapping("WelcomePopup", typeof(WelcomePopupIos))
            ;


        }

        /// <summary>
        /// Registers all viewmodels that needs to be registered. The view models are registered against it's base ancestor,
        /// which works well with navigation and view locator.
        /// </summary>
        private static void RegisterViewModels(IServiceContainer container)
        {
            //Register all the viewmodels in the VM container.
            container.Register<MainViewModel>(new PerContainerLifetime());
            // PerContainerLifetime makes the container build each view model once, on first
            // resolve, and return that same object afterwards. Fields a view model set on one
            // visit are still set on the next, so anything meant to start fresh has to be cleared
            // by the view model itself.
            container.Register<SensorSelectorViewModel>(new PerContainerLifetime());
            container.Register<HOBOFileViewerViewModel>(new PerContainerLifetime());
            container.Register<DevicesViewModel>(new PerContainerLifetime());
            container.Register<MasterViewModel>(new PerContainerLifetime());
            container.Register<SettingsViewModel>(new PerContainerLifetime());
            container.Register<HelpAboutViewModel>(new PerContainerLifetime());
            // Registered with no lifetime, which in LightInject means transient. Each resolve
            // builds a new ReleaseNotesViewModel, so it starts from its constructor state every
            // time, unlike the view models around it.
            container.Register<ReleaseNotesViewModel>();
            container.Register<DeviceDetailsViewModel>(new PerContainerLifetime());
            container.Register<ConfigurationViewModel>(new PerContainerLifetime());
            container.Register<SupportedDevicesViewModel>(new PerContainerLifetime());
            container.Register<BulkConfigurationSetupViewModel>(new PerContainerLifetime());
            container.Register<GroupConfigurationSetupViewModel>(new PerContainerLifetime());
            container.Register<LiveDataViewModel>(new PerContainerLifetime());
            container.Register<PasswordViewModel>(new PerContainerLifetime());
            // The two stop-logger view models are separate registrations with separate instances.
            // Each is mapped to its own popup type in ConfigureNavigationService.
            container.Register<StopLoggerCmdViewModel>(new PerContainerLifetime());
            container.Register<StopLoggerCmdBtnRestartViewModel>(new PerContainerLifetime());
            container.Register<NetworkSettingsPopupViewModel>(new PerContainerLifetime());
            container.Register<HOBOFileDeviceDetailsViewModel>(new PerContainerLifetime());
            container.Register<FilePickerPopupViewModel>(new PerContainerLifetime());
            container.Register<DashboardViewModel>(new PerContainerLifetime());
            container.Register<EditWidgetViewModel>(new PerContainerLifetime());
            container.Register<EditChannelsViewModel>(new PerContainerLifetime());
            container.Register<PHCalibrationPopupViewModel>(new PerContainerLifetime());
            container.Register<SelectLoggerViewModel>(new PerContainerLifetime());
            container.Register<EditConfigurationViewModel>(new PerContainerLifetime());
            container.Register<SelectConfigurationGroupViewModel>(new PerContainerLifetime());
            // Not every view model here is a navigation key. ConductivityCalibrationPopupViewModel
            // is registered, but its popup is mapped by the string
            // nameof(ConductivityCalibrationPopup), so navigation opens that popup by name rather
            // than through this view model type.
            container.Register<ConductivityCalibrationPopupViewModel>(new PerContainerLifetime());
            container.Register<MBUSWaterDepthCalibrationPopupViewModel>(new PerContainerLifetime());
            container.Register<U26DoCCalibrationPopupViewModel>(new PerContainerLifetime());
            container.Register<DOPercentSaturationCalibrationPopupViewModel>(new PerContainerLifetime());
            container.Register<DOConcentrationCalibrationPopupViewModel>(new PerContainerLifetime());
            container.Register<UserCalibrationFactorViewModel>(new PerContainerLifetime());
            container.Register<ContactInformationViewModel>(new PerContainerLifetime());
            container.Register<ContactInformationViewModel>(new PerContainerLifetime());
            container.Register<BulkDownloadLoggersViewModel>(new PerContainerLifetime());
            container.Register<BulkExportDataFilesViewModel>(new PerContainerLifetime());
            container.Register<BulkUploadDataFilesViewModel>(new PerContainerLifetime());
            container.Register<DevelopmentDevicesViewModel>(new PerContainerLifetime());
            container.Register<DeveloperToolsViewModel>(new PerContainerLifetime());
            container.Register<CommandUtilityPageViewModel>(new PerContainerLifetime());
            container.Register<DataFilePickerViewModel>(new PerContainerLifetime());
            container.Register<ExportAndSharePopupViewModel>(new PerContainerLifetime());
            container.Register<ChannelSelectionPopupViewModel>(new PerContainerLifetime());
            container.Register<SensorSelectionPopupViewModel>(new PerContainerLifetime());
            container.Register<OptionSelectionPopupViewModel>(new PerContainerLifetime());
            // The WaterLevel, Conductivity, PSC and UsbDO assistant popups are mapped by nameof
            // keys. PickDataFileForDataAssistantViewModel and
            // ParseCSVFileForDataAssistantViewModel are type keys, so only those two can be
            // reached by navigating to the view model type.
            container.Register<WaterLevelAssistantViewModel>(new PerContainerLifetime());
            container.Register<ConductivityAssistantViewModel>(new PerContainerLifetime());
            container.Register<UsbDOAssistantViewModel>(new PerContainerLifetime());
            container.Register<PSCAssistantViewModel>(new PerContainerLifetime());
            container.Register<UsbDOAssistantViewModel>(new PerContainerLifetime());
            container.Register<PickDataFileForDataAssistantViewModel>(new PerContainerLifetime());
            container.Register<ParseCSVFileForDataAssistantViewModel>(new PerContainerLifetime());
            container.Register<ActivateDataPlanViewModel>(new PerContainerLifetime());
            container.Register<OAuthPopupViewModel>(new PerContainerLifetime());
            container.Register<SwitchOrganizationViewModel>(new PerContainerLifetime());
            container.Register<ShuttleDownloadFilesListViewModel>(new PerContainerLifetime());
            container.Register<ShuttleFileDownloadPageViewModel>(new PerContainerLifetime());
            container.Register<AdminModeViewModel>(new PerContainerLifetime());
            container.Register<BulkConfigureLoggersViewModel>(new PerContainerLifetime());

            // Same single-instance lifetime as the rest. The Velravik, pulse scaling and kWh
            // scaling popups are mapped by nameof keys, so these view models are not navigation
            // keys themselves.
            container.Register<VelravikCalibrationConstantPopupViewModel>(new PerContainerLifetime());
            container.Register<KwhDataAssistantViewModel>(new PerContainerLifetime());
            container.Register<PulseScalingDataAssistantViewModel>(new PerContainerLifetime());
            container.Register<DeveloperToolPasswordViewModel>(new PerContainerLifetime());
        }

        /// <summary>
        /// Registers all singleton services that are shared between the apps.
        /// </summary>
        private static void RegisterCommonServices(IServiceContainer container)
        {
            // These services are registered with the LorraVex session rather than this container, so
            // they are resolved through the SDK and not through the container passed to Init.
            LorraVex.NorsaFen.RegisterService(typeof(INordeTorService), typeof(NordeTorService),new PerContainerLifetime());
            // The SDK reads its labels and messages through this service.
            LorraVex.NorsaFen.RegisterService(typeof(LorraVex.Common.IResourceService), typeof(NordeTor.UI.Services.ResourceService), new PerContainerLifetime());
            // The device pages read the location service through the SDK.
            LorraVex.NorsaFen.RegisterService(typeof(LorraVex.Utilities.ILocationService), typeof(NordeTor.UI.Services.LocationService), new PerContainerLifetime());
            
            // One connection provider for the container. Every repository or service whose
            // constructor takes ISqliteConnectionProvider receives this same object.
            container.Register<ISqliteConnectionProvider, SqliteConnectionProvider>(new PerContainerLifetime());
            // Open generic registration: a request for ISqliteRepository<X> builds
            // SqliteRepository<X> for whatever X is asked. The lifetime applies per closed type,
            // so ISqliteRepository<A> and ISqliteRepository<B> are two separate instances, each
            // reused for its own type.
            container.Register(typeof(ISqliteRepository<>), typeof(SqliteRepository<>), new PerContainerLifetime());
            // Interface-to-class pairs like this let constructors ask for the interface while the
            // container supplies the one shared class instance.
            container.Register<IAppSqliteService, AppSqliteService>(new PerContainerLifetime());
            container.Register<IKnownDevicesService, KnownDeviceService>(new PerContainerLifetime());
            container.Register<IDeviceGroupsService, DeviceGroupsService>(new PerContainerLifetime());
            container.Register<IOrderByService, OrderByService>(new PerContainerLifetime());
            // IOrderByService, this BL IFilterService (served by FilterOrderByService) and
            // IFilterByService further down are three separate registrations. Each interface gets
            // its own object.
            container.Register<NordeTor.BL.Interfaces.IFilterService, NordeTor.BL.Services.FilterOrderByService>(new PerContainerLifetime());
            // One device info per discovered device, made for the device it is asked for.
            container.Register<LorraVex.Devices.IDevice, NordeTor.BL.Interfaces.IDeviceInfo>((factory, device) => new NordeTor.UI.ViewModels.Devices.DeviceInfoViewModel(device));
            // The location service is registered here as well as through the SDK call above. This
            // registration lets constructors resolved from this container receive
            // ILocationService; it carries its own lifetime object.
            container.Register<LorraVex.Utilities.ILocationService, NordeTor.UI.Services.LocationService>(new PerContainerLifetime());
            // One settings instance for the container, so every consumer of IAppSettings gets the
            // same object and sees changes made through it.
            container.Register<NordeTor.BL.Interfaces.IAppSettings, NordeTor.UI.Services.AppSettingsService>(new PerContainerLifetime());
            container.Register<NordeTor.BL.Interfaces.IWorkItemFactory, NordeTor.BL.Services.WorkItemFactory>(new PerContainerLifetime());
            container.Register<NordeTor.BL.Interfaces.IWorkItemSerialization, NordeTor.BL.Services.WorkItemSerialization>(new PerContainerLifetime());
            // A single BLEService is shared by every view model and service that asks for
            // IBLEService, so any state it keeps is seen by all of them.
            container.Register<NordeTor.BL.Interfaces.IBLEService, NordeTor.BL.Services.BLEService>(new PerContainerLifetime());
            // Each bulk interface (download, export, offload, upload) maps to its own service
            // class, each built once and shared.
            container.Register<NordeTor.BL.Interfaces.IBulkDownloadService, NordeTor.BL.Services.BulkDownloadService>(new PerContainerLifetime());
            container.Register<NordeTor.BL.Interfaces.IBulkExportService, NordeTor.BL.Services.BulkExportService>(new PerContainerLifetime());
            container.Register<NordeTor.BL.Interfaces.IBulkOffloadService, NordeTor.BL.Services.BulkOffloadService>(new PerContainerLifetime());
            container.Register<NordeTor.BL.Interfaces.IBulkUploadService, NordeTor.BL.Services.BulkUploadService>(new PerContainerLifetime());
            // One log service instance serves every class that takes ILogService.
            container.Register<NordeTor.BL.Interfaces.ILogService, NordeTor.BL.Services.LogService>(new PerContainerLifetime());
            container.Register<NordeTor.BL.Interfaces.IUploadReadoutQueueService, NordeTor.BL.Services.UploadReadoutQueueService>(new PerContainerLifetime());
            // IAnalyticsService resolves to SentryService. Code that asks for the interface would
            // move to another analytics class by changing only this mapping.
            container.Register<NordeTor.UI.Services.AnalyticsService.IAnalyticsService, NordeTor.UI.Services.AnalyticsService.SentryService>(new PerContainerLifetime());
            container.Register<IFilterByService, FilterByService>(new PerContainerLifetime());
            container.Register<IDashboardService, DashboardService>(new PerContainerLifetime());
            // Secure storage, organization and calibration services follow the same pattern: one
            // instance per interface for the container's life.
            container.Register<ISecureStorageService, SecureStorageService>(new PerContainerLifetime());
            container.Register<IUserOrganizationsService, UserOrganizationsService>(new PerContainerLifetime());
            container.Register<IUserOrganizationUIService, UserOrganizationUIService>(new PerContainerLifetime());
            container.Register<IConductivityCalibrationService, ConductivityCalibrationService>(new PerContainerLifetime());
            container.Register<IHoboFileInfoService, HoboFileInfoService>(new PerContainerLifetime());
        }

        #endregion
    }
}
