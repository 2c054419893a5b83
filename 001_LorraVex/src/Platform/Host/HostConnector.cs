using System;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Platform.Devices;

namespace LorraVex.Platform.Host
{
    /// <summary>
    /// Connector of a host that gives the SDK no Bluetooth LE or HID access: no connection can be
    /// opened, so Connect reports false and DeviceDisconnected is never raised.
    /// </summary>
    internal class HostConnector : IConnector
    {
        private readonly ILogger _logger;

        public HostConnector(ILogger logger)
        {
            _logger = logger;
        }

        public event EventHandler DeviceDisconnected;

        public Task<bool> Connect(IDevice device, DeviceConnectionMode connectionMode, CancellationToken cancellationToken)
        {
            _logger.Information($"HostConnector: this host has no device access; cannot connect to {device?.DeviceAddress}.");
            return Task.FromResult(false);
        }

        /// <summary>
        /// Nothing is open, so there is nothing to close.
        /// </summary>
        public Task<bool> Disconnect(IDevice device)
        {
            return Task.FromResult(true);
        }
    }
}
