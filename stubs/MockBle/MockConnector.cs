// Device stand-in (MockBle): opens and closes the link to a simulated logger.
using System;
using System.Threading;
using System.Threading.Tasks;
using LorraVex;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Platform.Devices;

namespace MockBle
{
    /// <summary>
    /// Opens the link to a simulated logger: every logger that the mock scanners advertise can be
    /// connected. The logger is looked up (or made) by serial number, and stays connected until
    /// Disconnect.
    /// </summary>
    public class MockConnector : IConnector
    {
        private readonly MockLoggerStore _loggers;
        private readonly ILogger _logger;

        public MockConnector(MockLoggerStore loggers, ILogger logger)
        {
            _loggers = loggers;
            _logger = logger;
        }

        public event EventHandler DeviceDisconnected;

        /// <summary>
        /// The link takes a moment to open, as a radio link does (the app shows its connecting
        /// dialog meanwhile).
        /// </summary>
        public async Task<bool> Connect(IDevice device, DeviceConnectionMode connectionMode, CancellationToken cancellationToken)
        {
            await Task.Delay(300, cancellationToken);
            var mockLogger = _loggers.GetOrAdd(device, _logger);
            mockLogger.IsConnected = true;
            mockLogger.LinkDropped = () => LinkDropped(device, mockLogger);
            _logger.Debug($"MockConnector.Connect: Connected to mock logger {mockLogger.SerialNumber}, model {mockLogger.ModelNumber}, mode {connectionMode}");
            return true;
        }

        public Task<bool> Disconnect(IDevice device)
        {
            var mockLogger = _loggers.Find(device);
            if (mockLogger != null)
            {
                mockLogger.IsConnected = false;
            }
            _logger.Debug($"MockConnector.Disconnect: Disconnected from mock logger {mockLogger?.SerialNumber}");
            return Task.FromResult(true);
        }

        /// <summary>
        /// The logger dropped the link by restarting, as a native connector sees it: during a
        /// reboot the link is closed and listeners are told, so that a new connection can be made;
        /// otherwise the device is told that the connection was lost.
        /// </summary>
        private async void LinkDropped(IDevice device, MockLogger mockLogger)
        {
            if (!mockLogger.IsConnected)
            {
                return;
            }
            _logger.Debug($"MockConnector.LinkDropped: Mock logger {mockLogger.SerialNumber} restarted, rebooting {NorsaFen.Current.IsRebooting}");
            if (NorsaFen.Current.IsRebooting)
            {
                await Disconnect(device);
                DeviceDisconnected?.Invoke(this, null);
            }
            else
            {
                await ((LorraVex.Devices.Device)device).Disconnect(STATUS_CODES.STATUS_DEVICE_CONNECTION_LOST, "Mock logger restarted");
            }
        }
    }
}
