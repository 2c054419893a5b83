using LorraVex.Platform.Devices;

namespace LorraVex.Devices.Manager;

/// <summary>
/// Manages discovery and connetion of Hobo devices.
/// </summary>
public interface IDeviceManager
{
    /// <summary>
    /// Gets a value indicating whether gets a value indicating whether the Device Manager is currently scanning for HOBO devices.
    /// returns bool True - LorraVex is currently scanning for HOBO devices. False otherwise.
    /// </summary>
    bool IsScanning { get; }

    /// <summary>
    /// Gets the device scanning mode.
    /// </summary>
    ScanningMode ScanningMode { get; }

    /// <summary>
    /// Sets the scanning mode.
    /// </summary>
    /// <param name="scanningMode">Scanning mode.</param>
    void SetScanningMode(ScanningMode scanningMode);

    /// <summary>
    /// Start scanning for HOBO devices.
    /// </summary>
    /// <param name="addresses">A list of addresses of devices that have already been discovered in the past.</param>
    void StartScanning(string[] addresses);

    /// <summary>
    /// Stop scanning for HOBO devices.
    /// </summary>
    void StopScanning();

    /// <summary>
    /// Used to make a connection to a device.
    /// </summary>
    /// <param name="device"> The device to connect to.</param>
    /// <param name="connectionMode">How to connect - full or single command model. Use full command mode whenever possible.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>An async task.</returns>
    Task<IDataStream> Connect(IDevice device, DeviceConnectionMode connectionMode, CancellationToken cancellationToken);

    /// <summary>
    /// Disconnect from a given device.
    /// </summary>
    /// <param name="device">Device to disconnect from.</param>
    /// <returns>Returns a boolean indicating if the disconnection was success.</returns>
    Task<bool> Disconnect(IDevice device);

    /// <summary>
    /// Event that fires when a device in DFU mode is found.
    /// </summary>
    event EventHandler<IDevice> DFUModeDeviceFound;

    /// <summary>
    /// Finds Device for the given predicate.
    /// </summary>
    /// <param name="predicate">The predicate to match.</param>
    /// <returns>The IDevice that matches the predicate.</returns>
    IEnumerable<IDevice> Find(Func<IDevice, bool> predicate);

    /// <summary>
    /// Finds Device for the given serial number.
    /// </summary>
    /// <param name="serialNumber">The serial number of the HOBO Device.</param>
    /// <returns>The IDevice that matches the serial number.</returns>
    IDevice FindBySerialNumber(string serialNumber);
}
