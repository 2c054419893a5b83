// Device stand-in (MockBle): the USB scanner, which finds no simulated USB logger.
using LorraVex.Logs;
using LorraVex.Platform.Devices;

namespace MockBle
{
    /// <summary>
    /// Simulated USB scanner. A USB logger is announced through the USB advertisement dispatcher
    /// with the HID device it was found on, whose serial number becomes the device address; a mock
    /// logger has no HID device, so a scan starts and stops and reports no logger. Mock loggers are
    /// reached over the mock BLE scanner.
    /// </summary>
    public class MockUsbScanner : IScanner
    {
        private readonly ILogger _logger;

        public MockUsbScanner(ILogger logger)
        {
            _logger = logger;
        }

        public bool IsScanning { get; private set; }

        public void StartScanning(string filter)
        {
            _logger.Debug("MockUsbScanner: Scanning started, no mock USB logger to report");
            IsScanning = true;
        }

        public void StopScanning()
        {
            IsScanning = false;
        }
    }
}
