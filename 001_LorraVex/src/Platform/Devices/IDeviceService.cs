/*
 * Controls scanning, which can be narrowed to given IDs. Connecting a device in a chosen mode
 * yields an IDataStream for reading raw properties and running commands; the service can also
 * disconnect the device.
 */
namespace LorraVex.Platform.Devices;

using LorraVex.Devices;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Manager;

using System.Threading.Tasks;
using System.Threading;

public interface IDeviceService
{
    ScanningMode ScanningMode { get; }

    bool IsScanning { get; }

    void StartScanning();
    void StartScanning(string[] udid);
    void StopScanning();

    public Task<IDataStream> Connect(IDevice device, DeviceConnectionMode connectionMode, CancellationToken cancellationToken);
    public Task<bool> Disconnect(IDevice device);
}
