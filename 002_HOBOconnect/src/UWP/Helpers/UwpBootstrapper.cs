using System.Collections.Generic;
using HOBOconnect.Helpers;
using LightInject;
using Microsoft.Maui.Devices;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.UWP.Services;
using NordeTor.UI.Utilities;
using LorraVex.UWP;
#if !WINDOWS
using HOBOconnect.Host.Services;
#endif
using HOBO = HOBOconnect.Services.MasterDetailNavigationService;

namespace HOBOconnect.UWP.Helpers
{
 /// <summary>
 /// Platform bootstrapper for Windows that adds the platform service registrations to the shared
 /// container set up by Bootstrapper.
 /// </summary>
 class UwpBootstrapper : Bootstrapper
    {
        /// <summary>
        /// The SDK is bootstrapped before the container callback runs, so anything registered there
        /// can rely on it.
        /// </summary>
        public static new void Init()
        {
            // Bootstrap the LorraVex
            LorraVexBootstrapper.Bootstrap();

#if !WINDOWS
            // With mock devices on, the mock library registers its own scanners, connectors, data
            // streams and device services, before the app container resolves the device manager.
            if (LorraVex.NorsaFen.UseMockBleImplementation)
            {
                MockBle.MockBleBootstrapper.Register();
            }
#endif

            Bootstrapper.Init(container =>
            {

				// On WinUI the master-detail navigation service is used; any other platform gets
				// the tab navigation service.
				if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
				{
					// PerContainerLifetime keeps one instance per container, so every consumer of
					// INavigationService shares the same navigation state.
					container.Register<INavigationService, HOBO>(new PerContainerLifetime());

				}
				else
				{
					// Register the UWP specific navigation service instance 
					container.Register<INavigationService, TabNavigationService>(new PerContainerLifetime());

				}

				// Bootstrap the Shared Code Application
				AppBootstrapper.Init(container);

                // Localize Service registration
                container.Register<ILocalize, Localize>(new PerContainerLifetime());

                // Register the UWP specific hardware first start services instance 
                container.Register<NordeTor.BL.Interfaces.IAppVersion, AppVersion>(new PerContainerLifetime());
                // The platform services below are registered after AppBootstrapper.Init, so when
                // the shared code registers the same interface, these later registrations take its
                // place.
#if WINDOWS
                container.Register<IWIFIHelper, WIFIHelper>(new PerContainerLifetime());
#else
                container.Register<IWIFIHelper, HostWIFIHelper>(new PerContainerLifetime());
#endif
                container.Register<IToastMessageService, ToastMessageService>(new PerContainerLifetime());
                container.Register<IApplicationIdleObserverService, ApplicationIdleObserverService>(new PerContainerLifetime());

                // Register the UWP specific Analytic service instance 
                container.RegisterInstance<AnalyticsDispatcher>(new AnalyticsDispatcher(new List<IAnalyticsService>() { new SentryService() }));

                // Register the UWP specific application/settings/permissions services
#if WINDOWS
                container.Register<IPlatformService, PlatformService>(new PerContainerLifetime());
#else
                container.Register<IPlatformService, HostPlatformService>(new PerContainerLifetime());
#endif
                container.Register<IKeyboardService, KeyboardService>(new PerContainerLifetime());
#if WINDOWS
                container.Register<NordeTor.BL.Interfaces.IFileService, FileService>(new PerContainerLifetime());
                container.Register<NordeTor.UI.Services.FileService.IShareFileService, ShareFileService>(new PerContainerLifetime());
#else
                container.Register<NordeTor.BL.Interfaces.IFileService, HostFileService>(new PerContainerLifetime());
                container.Register<NordeTor.UI.Services.FileService.IShareFileService, HostShareFileService>(new PerContainerLifetime());
#endif
                container.Register<NordeTor.UI.Services.EmailService.IEmailService, EmailService>(new PerContainerLifetime());
                container.Register<NordeTor.UI.Services.PermissionService.IPermissionService, PermissionService>(new PerContainerLifetime());
                container.Register<NordeTor.UI.Services.PermissionService.IPermissionManager, PermissionManager>(new PerContainerLifetime());
                container.Register<IDeviceBatteryService, DeviceBatteryService>(new PerContainerLifetime());
                container.Register<IPhoneDialerService, PhoneDialerService>(new PerContainerLifetime());
                container.Register<NordeTor.UI.Services.FileService.IImportFileService, NordeTor.UI.Services.FileService.ImportFileService>(new PerContainerLifetime());
            });
        }
    }
}
