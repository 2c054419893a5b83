using System;
using LightInject;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Services;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.DialogService;
using NordeTor.UI.Services.FileService;
using NordeTor.UI.Services.LoginService;
using NordeTor.UI.Themes;
using NordeTor.UI.Utilities.DynamicUI;

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// Owns the app-wide service container. A platform bootstrapper derives from this class and
    /// calls <see cref="Init"/> with its own registrations.
    /// </summary>
    public class Bootstrapper
    {
        #region Properties

        /// <summary>
        /// The container every page, view model and service is resolved from.
        /// </summary>
        public static IServiceContainer Container { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the container, registers the services of this library and then runs the
        /// platform registrations. The platform runs last, so a service it registers again takes
        /// the place of the one registered here.
        /// </summary>
        /// <param name="registerPlatformServices">Registrations of the platform head.</param>
        public static void Init(Action<IServiceContainer> registerPlatformServices)
        {
            Container = new ServiceContainer();

            RegisterServices(Container);

            registerPlatformServices?.Invoke(Container);
        }

        /// <summary>
        /// Registers the services that this library implements itself.
        /// </summary>
        /// <param name="container">Container.</param>
        protected static void RegisterServices(IServiceContainer container)
        {
            container.Register<IDialogService, DialogService>(new PerContainerLifetime());
            container.Register<IMixpanelService, MixpanelService>(new PerContainerLifetime());
            container.Register<IDeviceService, DeviceService>(new PerContainerLifetime());
            container.Register<IZipFileService, FileZipService>(new PerContainerLifetime());
            container.Register<IDeviceTemplateProvider, DeviceTemplateProvider>(new PerContainerLifetime());
            container.Register<UIUtilities>(new PerContainerLifetime());
            container.Register<HobolinkLoginService>(new PerContainerLifetime());
            container.Register<IConfigUploadDBService, ConfigUploadDBService>(new PerContainerLifetime());
            container.Register<ConfigurationUploadQueue>(new PerContainerLifetime());
            container.Register<NordeTor.BL.Interfaces.IBulkConfigureService, NordeTor.BL.Services.BulkConfigureService>(new PerContainerLifetime());
        }

        #endregion
    }
}
