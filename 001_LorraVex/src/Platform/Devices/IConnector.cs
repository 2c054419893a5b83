/*
 * Connects a device in a chosen mode with cancellation, disconnects it, reports success as bool,
 * and raises an event on disconnection.
 */
namespace LorraVex.Platform.Devices;

using System;
using System.Threading.Tasks;
using System.Threading;
using LorraVex.Devices;

public interface IConnector
{
    public event EventHandler DeviceDisconnected;
    Task<bool> Connect(IDevice device, DeviceConnectionMode connectionMode, CancellationToken cancellationToken);
    Task<bool> Disconnect(IDevice device);
}
