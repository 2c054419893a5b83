using LorraVex.Logs;
using LorraVex.Platform.Devices;

namespace LorraVex.Platform.Host
{
    /// <summary>
    /// Scanner of a host that gives the SDK no Bluetooth LE or HID access: a scan starts and stops,
    /// and no device is ever reported.
    /// </summary>
    internal class HostScanner : IScanner
    {
        private readonly ILogger _logger;

        public HostScanner(ILogger logger)
        {
            _logger = logger;
        }

        public bool IsScanning { get; private set; }

        public void StartScanning(string filter)
        {
            _logger.Information("HostScanner: this host has no device access; no device will be found.");
            IsScanning = true;
        }

        public void StopScanning()
        {
            IsScanning = false;
        }
    }
}
