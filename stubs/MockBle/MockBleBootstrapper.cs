// Device stand-in: this library stands in for the mock device library that the SDK's platform
// bootstrapper names. With mock devices on, it supplies the "BLE" and "USB" scanners, connectors and
// data streams, and the device services built from them, so that simulated loggers can be found,
// connected, configured, started, stopped and read out on a host with no radio and no USB logger.
using LightInject;
using LorraVex;
using LorraVex.Advertisements;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.BLE.Mock;
using LorraVex.Platform.Devices;
using LorraVex.UWP.BLE;
using LorraVex.UWP.USB;
using LorraVex.Utilities;

namespace MockBle
{
    /// <summary>
    /// Registers the mock devices into the SDK container. Call Register once, after the platform
    /// bootstrap (LorraVexBootstrapper.Bootstrap) and before the device manager is first resolved:
    /// the registrations here take the place of the host's "BLE" and "USB" ones, keyed the same way,
    /// and the device manager gathers the device services only once.
    /// </summary>
    public static class MockBleBootstrapper
    {
        public static void Register()
        {
            // One set of simulated BLE loggers, so a logger keeps its state between connections.
            var loggers = new MockLoggerStore();

            // Scanners: BLE advertises the mock pool, USB reports the simulated USB loggers plugged
            // in (they answer over USB only, so they keep their state apart).
            NorsaFen.RegisterService<IScanner>(factory => new MockNativeBleImplementation(factory.GetInstance<AdvertisementDispatcher>(), factory.GetInstance<ILogger>(), factory.GetInstance<INordeTorService>()), "BLE", new PerContainerLifetime());
            // A gateway advertises beside the loggers.
            MockGateway.Advertise();
            NorsaFen.RegisterService<MockUsbScanner>(factory => new MockUsbScanner(factory.GetInstance<USBAdvertisementDispatcher>(), factory.GetInstance<ILogger>()), string.Empty, new PerContainerLifetime());
            NorsaFen.RegisterService<IScanner>(factory => factory.GetInstance<MockUsbScanner>(), "USB", new PerContainerLifetime());

            // Connectors and data streams answer for the simulated loggers of each transport.
            NorsaFen.RegisterService<IConnector>(factory => new MockConnector(loggers, factory.GetInstance<ILogger>()), "BLE", new PerContainerLifetime());
            NorsaFen.RegisterService<IConnector>(factory => new MockUsbConnector(factory.GetInstance<MockUsbScanner>(), factory.GetInstance<ILogger>()), "USB", new PerContainerLifetime());
            NorsaFen.RegisterService<IDataStream>(factory => new MockDataStream(loggers, factory.GetInstance<ILogger>()), "BLE", new PerContainerLifetime());
            NorsaFen.RegisterService<MockUsbDataStream>(factory => new MockUsbDataStream(factory.GetInstance<MockUsbScanner>(), factory.GetInstance<ILogger>()), string.Empty, new PerContainerLifetime());
            NorsaFen.RegisterService<IDataStream>(factory => factory.GetInstance<MockUsbDataStream>(), "USB", new PerContainerLifetime());

            // Device services composed the way the platform bootstrapper composes them; the USB one
            // is the USB simulator service that the bootstrapper leaves to this library.
            NorsaFen.RegisterService<IDeviceService>(factory => new UWPBLEDeviceService(factory.GetInstance<IScanner>("BLE"), factory.GetInstance<IConnector>("BLE"), factory.GetInstance<IDataStream>("BLE"), factory.GetInstance<ILogger>()), "BLE", new PerContainerLifetime());
            NorsaFen.RegisterService<IDeviceService>(factory => new UWPUSBDeviceService(factory.GetInstance<IScanner>("USB"), factory.GetInstance<IConnector>("USB"), factory.GetInstance<IDataStream>("USB"), factory.GetInstance<ILogger>()), "USB", new PerContainerLifetime());

            // The basic information of a USB logger that the dispatcher reads when it is plugged
            // in, over the same USB data stream, as the platform bootstrapper shares it.
            NorsaFen.RegisterService<IUsbDeviceBasicInfoService>(factory => new MockUsbDeviceBasicInfoService(factory.GetInstance<MockUsbScanner>(), factory.GetInstance<MockUsbDataStream>(), factory.GetInstance<ILogger>()), string.Empty, new PerContainerLifetime());
        }
    }
}
