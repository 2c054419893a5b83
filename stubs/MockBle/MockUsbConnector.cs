// Device stand-in (MockBle): opens and closes the link to a simulated USB logger.
using System;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Platform.Devices;

namespace MockBle
{
    /// <summary>
    /// A USB "connection" selects the logger whose HID device the scanner reported (by its device
    /// path, as the USB connector selects the HID device); disconnecting clears that selection.
    /// </summary>
    public class MockUsbConnector : IConnector
    {
        private readonly MockUsbScanner _scanner;
        private readonly ILogger _logger;

        public MockUsbConnector(MockUsbScanner scanner, ILogger logger)
        {
            _scanner = scanner;
            _logger = logger;
        }

        public event EventHandler DeviceDisconnected;

        public Task<bool> Connect(IDevice device, DeviceConnectionMode connectionMode, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var mockLogger = (device.NativeDevice?.Ref is MockUsbHidDevice hidDevice) ? _scanner.Find(hidDevice.GetSerialNumber()) : null;
            if (mockLogger == null)
            {
                _logger.Error($"MockUsbConnector.Connect: No mock USB logger for device {device.DeviceAddress}");
                return Task.FromResult(false);
            }
            mockLogger.IsConnected = true;
            _logger.Debug($"MockUsbConnector.Connect: Connected to mock USB logger {mockLogger.SerialNumber}, model {mockLogger.ModelNumber}, mode {connectionMode}");
            return Task.FromResult(true);
        }

        public Task<bool> Disconnect(IDevice device)
        {
            var mockLogger = _scanner.Find(device.Properties.SerialNumber.Value);
            if (mockLogger != null)
            {
                mockLogger.IsConnected = false;
            }
            _logger.Debug($"MockUsbConnector.Disconnect: Disconnected from mock USB logger {mockLogger?.SerialNumber}");
            return Task.FromResult(true);
        }
    }
}
