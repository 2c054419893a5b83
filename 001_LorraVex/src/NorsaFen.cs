using System;
using System.Linq;
using LorraVex.Advertisements;
using LorraVex.Bulk;
using LorraVex.Cloud;
using LorraVex.Cloud.HOBOlink;
using LorraVex.Cloud.Services;
using LorraVex.Cloud.Upload;
using LorraVex.Cloud.Upload.Configuration;
using LorraVex.Common;
using LorraVex.Common.Sensors.Xfer;
using LorraVex.Devices.Manager;
using LorraVex.Firmware;
using LorraVex.Logs;
using LorraVex.Platform;
using LorraVex.Platform.BLE;
using LorraVex.Platform.BLE.Mock;
using LorraVex.Platform.Devices;
using LorraVex.Platform.Devices.BLE;
using LorraVex.Platform.Network;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfer.USBXfer;
using LorraVex.Utilities;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Threading.Tasks;
using LorraVex.Common.Sensors.Xfer.USBXfer;
using LightInject;
using LorraVex.Abstractions.Cloud;
using LorraVex.Common.Cloud.HOBOlink;

// The mock device library composes the device-service wrappers the way the platform bootstrapper does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("MockBle")]

namespace LorraVex
{
    public class NorsaFen : INorsaFen
    {
        public string Launcher { get; set; }
        private static NorsaFen _current;
        private static IServiceContainer Container = new ServiceContainer();
        public System.Threading.Timer yamlTimer;
        private IFirmwareManager _firmwareManager;
        private readonly IPlatformInfo _platformInfo;
        private string currentSystem;
        public ILogger Logger => Container.GetInstance<ILogger>();
        public IDeviceManager DeviceManager { get; private set; }

        public static NorsaFen Current
        {
            get
            {
                if (_current == null)
                {
                    _current = new NorsaFen();
                }
                return _current;
            }
        }
        private void Init()
        {

            DeviceManager = GetInstance<IDeviceManager>();
            Task.Run(() => DeviceHousekeeping.Instance.StartUpHousekeepingTask());


        }
        public SDKMode SDKMode { get; private set; }
        public SDKUnits SDKUnits { get; private set; }
        public SDKUnits AppUnits { get; private set; }
        public static bool MockCXDevice { get; set; } = false;
        public static bool MockMXDevice { get; set; } = false;

        public INorsaFen Init(SDKMode mode = SDKMode.MX, SDKUnits units = SDKUnits.SI, string launcher = "", IResourceService resourceService = null)
        {
            SDKUnits = units;
            SDKMode = mode;
            NorsaFen.Current.Launcher = launcher + " " + currentSystem;
            Init();
            return NorsaFen.Current;
        }

        public void Subscribe<ILorraVexMessage>(Action<ILorraVexMessage> handler)
        {
            Messenger.Current.Subscribe<ILorraVexMessage>(handler);
        }

        public void Unsubscribe<ILorraVexMessage>(Action<ILorraVexMessage> handler)
        {
            Messenger.Current.Unsubscribe(handler);
        }

        public bool Exists<ILorraVexMessage>()
        {
            return Messenger.Current.Exists<ILorraVexMessage>();
        }

        public void Publish<ILorraVexMessage>(ILorraVexMessage message)
        {
            Messenger.Current.Publish<ILorraVexMessage>(message);
        }

        public T GetInstance<T>(string serviceName = "")
        {
            if (!string.IsNullOrEmpty(serviceName))
                return Container.GetInstance<T>(serviceName);
            else
                return Container.GetInstance<T>();
        }

        public IEnumerable<T> GetAllInstances<T>()
        {
            return Container.GetAllInstances<T>();
        }

        internal static void Bootstrap(Action<IServiceContainer> bootstrap)
        {
            RegisterCommonServices();
            bootstrap(Container);
        }

        public static bool UseMockBleImplementation { get; set; } = false;

        public static bool UseAsControllerClient { get; set; } = false;

        public static bool UseAsProviderClient { get; set; } = false;

        public static bool UseRemoteBLEService { get; set; } = false;

        public static string RemoteBLEServiceUrl { get; set; }

        public static string RemoteBleServiceGroupName { get; set; }

        public static bool ShowDevelopmentDevice { get; set; } = false;

        public static bool IsUpdateProfileTrue { get; set; } = true;

        public static bool IsNghlUser { get; set; }

        public static Guid NghlCurrentOrgUuid { get; set; } = Guid.Empty;

        public static Guid NghlUserUuid { get; set; } = Guid.Empty;

        public static bool AllowUserToConnectToNghlDevices { get; set; }

        public static string CurrentNghlOrgGatewayToken { get; set; }

        public static string CurrentNghlOrgPassKey { get; set; }

        public static bool AllowPurchaseFromHcForCurrentOrg { get; set; } = false;

        public static bool IsInAdminMode { get; set; } = false;

        private static void RegisterCommonServices()
        {
            if (UseMockBleImplementation)
                Container.Register<IScanner, MockNativeBleImplementation>("BLE", new PerContainerLifetime());

            Container.Register<IBulkOperationQueue, BulkOperationQueue>(new PerRequestLifeTime());

            Container.Register<IBLEInfo, BLEInfo>(new PerContainerLifetime());
            Container.Register<IDeviceManager, DeviceManager>(new PerContainerLifetime());

            Container.Register<ILogger, TelnotroDefaultLogger>(new PerContainerLifetime());

            Container.Register<IWebService, WebService>(new PerContainerLifetime());

#if !NCRUNCH
            Container.Register<IFirmwareManager, FirmwareManager>(new PerContainerLifetime());
#endif
            Container.Register<IConfigurationUploadService, ConfigurationUploadService>(new PerContainerLifetime());
            Container.Register<IHttpUploadReadoutService, HttpUploadReadoutService>(new PerContainerLifetime());

            Container.Register<IAccountService, HOBOlinkAccountService>("HOBOlink", new PerContainerLifetime());
            Container.Register<ICloudManager, CloudManager>(new PerContainerLifetime());

            // Register advertisements dispatchers.
            Container.Register<AdvertisementDispatcher>(new PerContainerLifetime());
            Container.Register<USBAdvertisementDispatcher>(new PerContainerLifetime());

            // Register Sensor Transformers
            Container.Register<BarometricPressureXfer1>(new PerContainerLifetime());
            Container.Register<BatteryXfer1>(new PerContainerLifetime());
            Container.Register<BatteryXfer2>(new PerContainerLifetime());
            Container.Register<BatteryXfer3>(new PerContainerLifetime());
            Container.Register<BatteryXfer4>(new PerContainerLifetime());
            Container.Register<BatteryXfer5>(new PerContainerLifetime());
            Container.Register<BatteryXfer6>(new PerContainerLifetime());
            Container.Register<BatteryXfer7>(new PerContainerLifetime());
            Container.Register<BatteryXfer8>(new PerContainerLifetime());
            Container.Register<BatteryXfer9>(new PerContainerLifetime());
            Container.Register<BatteryXfer12>(new PerContainerLifetime());
            Container.Register<BatteryXfer13>(new PerContainerLifetime());
            Container.Register<BatteryXfer14>(new PerContainerLifetime());
            Container.Register<BatteryXfer15>(new PerContainerLifetime());
            Container.Register<BatteryXfer16>(new PerContainerLifetime());
            Container.Register<CO2Xfer1>(new PerContainerLifetime());
            Container.Register<DewPointXfer1>(new PerContainerLifetime());
            Container.Register<DifferentialPressureXfer1>(new PerContainerLifetime());
            Container.Register<LightXfer1>(new PerContainerLifetime());
            Container.Register<LightXfer2>(new PerContainerLifetime());
            Container.Register<MVXfer1>(new PerContainerLifetime());
            Container.Register<pHXfer1>(new PerContainerLifetime());
            Container.Register<RHXfer1>(new PerContainerLifetime());
            Container.Register<RHXfer2>(new PerContainerLifetime());
            Container.Register<RHXfer3>(new PerContainerLifetime());
            Container.Register<RHXfer4>(new PerContainerLifetime());
            Container.Register<TempXfer1>(new PerContainerLifetime());
            Container.Register<TempXfer2>(new PerContainerLifetime());
            Container.Register<TempXfer3>(new PerContainerLifetime());
            Container.Register<TempXfer4>(new PerContainerLifetime());
            Container.Register<TempXfer5>(new PerContainerLifetime());
            Container.Register<TempXfer6>(new PerContainerLifetime());
            Container.Register<TempXfer7>(new PerContainerLifetime());
            Container.Register<TempXfer8>(new PerContainerLifetime());
            Container.Register<TempXfer9>(new PerContainerLifetime());
            Container.Register<TempXfer11>(new PerContainerLifetime());
            Container.Register<TempXfer12>(new PerContainerLifetime());
            Container.Register<TempXfer13>(new PerContainerLifetime());
            Container.Register<ConductivityXfer1>(new PerContainerLifetime());
            Container.Register<AbsolutePressureXfer1>(new PerContainerLifetime());
            Container.Register<WaterDepthXfer1>(new PerContainerLifetime());
            Container.Register<UXRuntimeXfer>(new PerContainerLifetime());
            Container.Register<AnalogSensorXFer>(new PerContainerLifetime());
            Container.Register<PercentOfFieldCapacityXfer1>(new PerContainerLifetime());
            Container.Register<SoilMoistureXfer1>(new PerContainerLifetime());
            Container.Register<TempXfer10>(new PerContainerLifetime());
            Container.Register<BatteryXfer10>(new PerContainerLifetime());
            Container.Register<GenericIEE754FloatingXfer>(new PerContainerLifetime());
            Container.Register<PressureGenericIEE754FloatingXfer>(new PerContainerLifetime());
            Container.Register<BatteryXfer11>(new PerContainerLifetime());
            Container.Register<DissolvedOxygenXfer1>(new PerContainerLifetime());
            Container.Register<InAirPARXfer>(new PerContainerLifetime());
            Container.Register<IOrganisationService, OrganisationService>(new PerContainerLifetime());

            Container.Register<ActiveEnergyXfer>(new PerContainerLifetime());
            Container.Register<ActivePowerXfer>(new PerContainerLifetime());
            Container.Register<ApparentPowerXfer>(new PerContainerLifetime());
            Container.Register<PowerFactorXfer>(new PerContainerLifetime());
            Container.Register<RMSCurrentXfer>(new PerContainerLifetime());
            Container.Register<RMSVoltageXfer>(new PerContainerLifetime());
            Container.Register<ThermocoupleXfer>(new PerContainerLifetime());
            Container.Register<TemperatureThermistorSteinhartXfer>(new PerContainerLifetime());
            Container.Register<SerialXfer>(new PerContainerLifetime());
            Container.Register<SoilMoistureXfer2>(new PerContainerLifetime());

            if (UseRemoteBLEService && !string.IsNullOrEmpty(RemoteBleServiceGroupName))
            {
                var client = new SignalRClient(RemoteBLEServiceUrl);
                Container.RegisterInstance<SignalRClient>(client);
            }
        }

        public static void RegisterService(Type serviceInterface, Type serviceImplementor)
        {
            Container.Register(serviceInterface, serviceImplementor, new PerContainerLifetime());
        }

        public static void RegisterService(Type serviceInterface, Type serviceImplementor, ILifetime lifetime)
        {
            Container.Register(serviceInterface, serviceImplementor, lifetime);
        }

        /// <summary>
        /// Registers a service under a name, built by the factory; a device library registers its
        /// scanners, connectors, data streams and device services this way, keyed by transport
        /// ("BLE" or "USB"), after the platform bootstrap and before the device manager is resolved.
        /// </summary>
        public static void RegisterService<TService>(Func<IServiceFactory, TService> factory, string serviceName, ILifetime lifetime)
        {
            Container.Register(factory, serviceName, lifetime);
        }



        public ICloudManager CloudManager { get; set; }

        private NorsaFen()
        {

            CloudManager = GetInstance<ICloudManager>();
#if !NCRUNCH
            _firmwareManager = Container.GetInstance<IFirmwareManager>();
#endif
            _platformInfo = Container.GetInstance<IPlatformInfo>();

            currentSystem = $"({_platformInfo.CurrentPlatform} - {_platformInfo.SystemVersion})";
        }
        public bool IsDiscovering
        {
            get
            {
                return DeviceManager.IsScanning;
            }
        }

        public void StartLoggerDiscovery()
        {
            Task.Run(() => DeviceManager.StartScanning(null));
        }

        public void StopLoggerDiscovery()
        {
            Task.Run(() => DeviceManager.StopScanning());
        }

        public Task CompileStats()
        {
            return StatsManager.Shared.CompileStats();
        }

        public void StopLogging()
        {
            Current.GetInstance<ILogger>().StopLogging();
        }

        public void StartLogging()
        {
            Current.GetInstance<ILogger>().StartLogging();
        }
        public void ClearLogs()
        {
            Current.GetInstance<ILogger>().ClearLogs();
        }

        public void CloseAndFlushLog()
        {
            Current.GetInstance<ILogger>().CloseAndFlush();
        }

        public bool IsLoggingEnabled()
        {
            return Current.GetInstance<ILogger>().IsLoggingEnabled;
        }

        public string GetLogsPath()
        {
            return Current.GetInstance<IUtilityService>().GetLogsPath();
        }

        public void EnableVerboseLogging(bool enableVerboseLogging)
        {
            Current.GetInstance<ILogger>().EnableVerboseLogging = enableVerboseLogging;
        }

        public ISensorSpec GetSensorSpecBySID(int sid, bool externalOnly = false)
        {
            return SensorSpec.SensorSpecs.FirstOrDefault(s => s.SID == Convert.ToInt16(sid) && (externalOnly ? s.IsExternalSensor : true));
        }

        public ISensorSpec GetSensorSpecBySensorType(SensorType sensorType)
        {
            return SensorSpec.SensorSpecs.FirstOrDefault(s => s.SensorType == sensorType);
        }

        public List<ISensorSpec> GetExternalSensorSpecsBySID(int sid)
        {
            return SensorSpec.GetListOfSupportedSensorsBySID(Convert.ToByte(sid));
        }

        public void ChangeTelnotroEnvironmentAsync(CloudEnvironment newEnvironment, string customURL = "", bool setUrlsAndCallFirmware = true)
        {
            Environment = newEnvironment;

            if (setUrlsAndCallFirmware)
            {
                CloudManager.HOBOlink.ChangeEnvironment(newEnvironment, customURL);
                _firmwareManager?.FetchFirmwareInformation(CloudManager.HOBOlink);
            }
        }
        public void UpdateAppUnits(SDKUnits appUnits)
        {
            Current.AppUnits = appUnits;
        }

        public CloudEnvironment Environment { get; internal set; }
        public bool IsRebooting { get; internal set; } = false;

        public string GetOSName()
        {
            IPlatformInfo platformInfo = this.GetInstance<IPlatformInfo>();

            if (platformInfo.CurrentPlatform == Platform.Platform.droid)
                return "Android";

            if (platformInfo.CurrentPlatform == Platform.Platform.iOS)
                return "iOS";

            if (platformInfo.CurrentPlatform == Platform.Platform.UWP)
                return "Windows";

            if (platformInfo.CurrentPlatform== Platform.Platform.Mac) return "MacOs";

            return string.Empty;
        }

        public string GetOSVersion()
        {
            IPlatformInfo platformInfo = this.GetInstance<IPlatformInfo>();

            return platformInfo.SystemVersion.ToString();
        }

        public string AppName
        { 
            get 
            { 
                return GetInstance<INordeTorService>().ApplicationName;
            }
        }

        public string ConnectedDeviceSerialNumber { get; set; }

        public async System.Threading.Tasks.Task CloseSignalrConnection()
        {
            if (!UseRemoteBLEService)
                return;

            SignalRClient client = this.GetInstance<SignalRClient>();

            await client.HubConnection.StopAsync();
        }

        public bool IsNghlEnvironment()
        {
            return Environment.IsEqualsToAny(CloudEnvironment.NHGL_Dev, CloudEnvironment.NGHL_Staging, CloudEnvironment.NGHL_Production);
        }
    }
}
