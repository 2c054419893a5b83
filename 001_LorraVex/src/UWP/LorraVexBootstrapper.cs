using LorraVex.UWP.BLE;
#if WINDOWS
using LorraVex.UWP.BLE.SignalRBLE;
#endif
using LorraVex.Platform.BLE.RemoteBLE;
using LorraVex.UWP.USB;
using LorraVex.UWP.Utilities;
using LorraVex.Platform.Network;
using LorraVex.Platform.Devices;
using LorraVex.Platform;
using LorraVex.Utilities;
using Microsoft.Maui.Devices;
using LightInject;
#if !WINDOWS
using LorraVex.Platform.Host;
#endif

namespace LorraVex.UWP
{
    /// <summary>
    /// Entry point that hands the Windows service registrations to NorsaFen.Bootstrap, which
    /// calls RegisterNativeServices with its container.
    /// </summary>
    public static class LorraVexBootstrapper
    {
        public static void Bootstrap()
        {
            NorsaFen.Bootstrap(container => { RegisterNativeServices(container); });
        }

        /// <summary>
        /// Registrations are keyed by transport name ("BLE" or "USB"), and the device-service
        /// factories below resolve scanners, connectors and data streams by those same keys, so
        /// renaming a key on one side breaks resolution on the other.
        /// </summary>
        private static void RegisterNativeServices(IServiceContainer container)
        {
#if WINDOWS
            // Mediator to handle platform specific scan/connect logic
            container.Register<UWPBLEMediator>(new PerContainerLifetime());
            container.Register<UWPUSBMediator>(new PerContainerLifetime());
#endif

            // Skip BLE scanner and connector registration when mock BLE is in use —
            // the mock library registers its own versions via RegisterInstance.
            if (!NorsaFen.UseMockBleImplementation)
            {
                // With mock BLE in use, no scanner of either transport is registered here, so the
                // "BLE" and "USB" scanner keys must be supplied by the mock library before any
                // device service is resolved.
#if WINDOWS
                container.Register<IScanner, UWPBLEScanner>("BLE", new PerContainerLifetime());
                container.Register<IScanner, UWPUSBScanner>("USB", new PerContainerLifetime());
#else
                container.Register<IScanner, HostScanner>("BLE", new PerContainerLifetime());
                container.Register<IScanner, HostScanner>("USB", new PerContainerLifetime());
#endif
            }

#if WINDOWS
            container.Register<IConnector, UWPBLEConnector>("BLE", new PerContainerLifetime());
            container.Register<IConnector, UWPUSBConnector>("USB", new PerContainerLifetime());
#else
            container.Register<IConnector, HostConnector>("BLE", new PerContainerLifetime());
            container.Register<IConnector, HostConnector>("USB", new PerContainerLifetime());
#endif

            // Both paths use the "USB" data stream, which the USB device service and the
            // basic-info service below resolve by that key. With mock BLE, the MockBle.UWP
            // library registers its own.
            if (!NorsaFen.UseMockBleImplementation)
            {
#if WINDOWS
                container.Register<Platform.Devices.IDataStream, UWPUSBDataStream>("USB", new PerContainerLifetime());
#else
                container.Register<Platform.Devices.IDataStream, HostDataStream>("USB", new PerContainerLifetime());
#endif
            }

            // Remote relaying applies only when a group name is also set; otherwise the local
            // native BLE and USB services are registered instead.
            if (NorsaFen.UseRemoteBLEService && !string.IsNullOrEmpty(NorsaFen.RemoteBleServiceGroupName))
            {
                // If neither controller nor provider mode is set, no BLE data stream or device
                // service is registered at all on this path.
                if (NorsaFen.UseAsControllerClient)
                {
                    // CONTROLLER SIDE
                    // This receives the virtual Service UUIDs from the Provider and "re-broadcasts" them
                    // as if they were physical devices.

                    // Data stream that proxies read/write commands to the remote provider via SignalR
#if WINDOWS
                    container.Register<IDataStream, ControllerBLEDataStream>("BLE", new PerContainerLifetime());
#else
                    container.Register<IDataStream, HostDataStream>("BLE", new PerContainerLifetime());
#endif

                    // The service that makes the remote device "visible" in the UI
                    container.Register<IDeviceService, ControllerBLEService>("BLE", new PerContainerLifetime());

                    // Listens for the service list coming back from the relay
                    container.Register<ControllerAdvertisementReceiver>(new PerContainerLifetime());
                }
                else if (NorsaFen.UseAsProviderClient)
                {
                    // PROVIDER SIDE - Runs on Windows PC
                    // This uses the native Windows hardware to discover and stream data.

                    // Data stream that talks to the local native service and relays via SignalR
#if WINDOWS
                    container.Register<IDataStream, ProviderBLEDataStream>("BLE", new PerContainerLifetime());
#else
                    container.Register<IDataStream, HostDataStream>("BLE", new PerContainerLifetime());
#endif
                    // The provider keeps two device services: the relay one under
                    // "RemoteBleService" and the native one under "BLE", which feeds discovery
                    // events to the relay.
                    container.Register<IDeviceService, ProviderBLEService>("RemoteBleService", new PerContainerLifetime());
                    container.Register<IDeviceService>(
                        factory => new UWPBLEDeviceService(factory.GetInstance<IScanner>("BLE"), factory.GetInstance<IConnector>("BLE"), factory.GetInstance<IDataStream>("BLE"), factory.GetInstance<LorraVex.Logs.ILogger>()), "BLE");
                    // Listens for scan requests and dispatches native BLE discovery events to SignalR
                    container.Register<ProviderAdvertisementDispatcher>(new PerContainerLifetime());
                }
            }
            else
            {
#if WINDOWS
                container.Register<IDataStream, UWPBLEDataStream>("BLE", new PerContainerLifetime());
#else
                container.Register<IDataStream, HostDataStream>("BLE", new PerContainerLifetime());
#endif

                container.Register<IDeviceService>(
                    factory => new UWPBLEDeviceService(factory.GetInstance<IScanner>("BLE"), factory.GetInstance<IConnector>("BLE"), factory.GetInstance<IDataStream>("BLE"), factory.GetInstance<LorraVex.Logs.ILogger>()), "BLE");

                // Do NOT register the USB device service when mock BLE is in use;
                // the MockBle.UWP library registers its own USB simulator service.
                if (!NorsaFen.UseMockBleImplementation)
                {
                    container.Register<IDeviceService>(
                        factory => new UWPUSBDeviceService(factory.GetInstance<IScanner>("USB"), factory.GetInstance<IConnector>("USB"), factory.GetInstance<Platform.Devices.IDataStream>("USB"), factory.GetInstance<LorraVex.Logs.ILogger>()), "USB");
                }
            }

            // Shares the "USB" data stream and the mediator with the USB device service, so
            // basic-info reads and live connections use the same HID device selection.
#if WINDOWS
            container.Register<IUsbDeviceBasicInfoService>(
                factory => new UsbDeviceBasicInfoService(factory.GetInstance<Platform.Devices.IDataStream>("USB"), factory.GetInstance<LorraVex.Logs.ILogger>(), factory.GetInstance<UWPUSBMediator>()), new PerContainerLifetime());
#else
            container.Register<IUsbDeviceBasicInfoService, HostUsbDeviceBasicInfoService>(new PerContainerLifetime());
#endif

            container.Register<IUtilityService, UtilityServiceImplementation>(new PerContainerLifetime());

#if WINDOWS
            container.Register<INetworkService, Network.NetworkService>(new PerContainerLifetime());
#else
            container.Register<INetworkService, HostNetworkService>(new PerContainerLifetime());
#endif
            container.Register<IPlatformInfo, PlatformInfo>(new PerContainerLifetime());
            container.Register<ITimeZoneService, Utilities.TimeZoneService>(new PerContainerLifetime());
            
            // register U26SensorCapService for UWP platform
            container.Register<LorraVex.Services.USBLoggerService.U26SensorCapService>(new PerContainerLifetime());
        }
    }
}
