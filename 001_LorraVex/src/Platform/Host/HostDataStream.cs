using System;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Commands;
using LorraVex.Devices;
using LorraVex.Devices.Connection;
using LorraVex.Platform.Devices;

namespace LorraVex.Platform.Host
{
    /// <summary>
    /// Data stream of a host that gives the SDK no Bluetooth LE or HID access. HostConnector never
    /// connects, so a device service never hands this stream out; a call to it fails.
    /// </summary>
    internal class HostDataStream : IDataStream
    {
        public Task<T> GetDeviceRawProperty<T>(IDevice device, DeviceRawProperty rawProperty)
        {
            throw new InvalidOperationException("No device is connected on this host.");
        }

        public Task<ICommandResponse> ExecuteCommand(IDevice device, IDeviceCommand command, CancellationToken token)
        {
            throw new InvalidOperationException("No device is connected on this host.");
        }

        /// <summary>
        /// No link, so no payload.
        /// </summary>
        public int GetMtu()
        {
            return 0;
        }
    }
}
