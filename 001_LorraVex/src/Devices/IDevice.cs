using LorraVex.Advertisements;
using LorraVex.Devices.Calibration;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Devices.States;
using LorraVex.Platform.Devices;
using LorraVex.Platform.Devices.BLE;
using LorraVex.Sensors;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Common;

namespace LorraVex.Devices
{
    /// <summary>
    /// The indexer and Property&lt;T&gt; both look up device properties by a string key.
    /// </summary>
    public interface IDevice
    {
        IDeviceProperties Properties { get; }

        IDeviceProperty this[string property] { get; set; }

        IDeviceProperty<T> Property<T>(string key);

        INativeDevice NativeDevice { get; }

        DeviceType DeviceType { get; }

        string DeviceAddress { get; }

        /// <summary>
        /// This is a uint with a public setter, so any caller holding the device can replace it.
        /// </summary>
        uint PrivateKey { get; set; }

        /// <summary>
        /// Percentage of battery left on the device
        /// </summary>
        double BatteryPercentage { get; }

        /// <summary>
        /// Received Signal strength indicator
        /// </summary>
        short Rssi { get; }

        /// <summary>
        /// Advertisement sent by the device
        /// </summary>
        IAdvertisement Advertisement { get; }

        /// <summary>
        /// connection state of the device.
        /// </summary>
        bool IsConnected { get; }


        DeviceStatus Status { get; }

        /// <summary>
        /// Indicates the device is in dfu mode, check if you want the firmware to update the software
        /// </summary>
        bool IsDFUMode { get; }

        /// <summary>
        /// Indicates that the device has a new version available in storage to update
        /// </summary>
        bool IsNewVersionAvailable { get; }

        /// <summary>
        /// There are two connection paths: one by connection mode, and one by password that can
        /// also report status changes through an optional handler.
        /// </summary>
        Task<IDevice> Connect(DeviceConnectionMode connectionMode, CancellationToken token);

        /// <summary>
        /// The status handler is optional; when it is null, status changes are not passed back to
        /// the caller.
        /// </summary>
        Task<IDevice> Connect(string passWord, CancellationToken cancellationToken, Func<ILorraVexMessage, Task>? statusChangedHandler = null);

        /// <summary>
        /// Disconnects the device from the it's connected gateway.
        /// </summary>
        /// <param name="closedConnectionCode">Closed connection status code</param>
        /// <param name="message">description for the closed connection</param>
        /// <returns>Whether the device has been disconnected or not</returns>
        Task<bool> Disconnect(STATUS_CODES closedConnectionCode, string message);

        /// <summary>
        /// Disconnects from the device
        /// </summary>
        /// <param name="message">Description for the reason of the disconnection</param>
        /// <returns>Indication whether the device was disconnected or not</returns>
        Task<bool> Disconnect(string message = "");


        /// <summary>
        /// The characteristic returned depends on the connection mode, Nordic or Onset.
        /// </summary>
        IBLECharacteristic GetBLEChacteristic(DeviceConnectionMode connectionMode);


        /// <summary>
        /// Returns the base interface; to reach type-specific members such as Start with
        /// parameters, callers cast to the matching process interface for that calibration type.
        /// </summary>
        ICalibrationProcess GetCalibration(CalibrationType calibrationType);

        Task<bool> ConfigureDevice();

        /// <summary>
        /// The model number is passed in by the caller rather than read from the device.
        /// </summary>
        Task UpdateFirmware(int modelNumber, CancellationToken cancellationToken);

        Task UpdateSensorFirmware(ISensorPort sensorPort, CancellationToken cancellationToken);

        Task<bool> ExecuteCommand(string commandName);

        Task<bool> StopAlarm();

        Task<bool> ClearAlarm();

        Task<bool> PageDevice();

        Task Rollback();

        Task<bool> StopLogging();

        Task<bool> PauseLogging();

        Task<bool> RestartLogging();

        Task<bool> WriteManufacturingHeader();

        string FormattedRevision();

        bool DeviceRequiresEncryption();

        void CalculateWaterLevel(double currentPsi);

        /// <summary>
        /// Takes a number of written banks, and GetShuttleWrittenBanks returns one.
        /// </summary>
        Task<ConfigurationProgressStatus> LaunchShuttle(int shuttleWrittenBanks);

        Task<bool> SetShuttleClock();

        Task<int> GetShuttleWrittenBanks();
    }
}
