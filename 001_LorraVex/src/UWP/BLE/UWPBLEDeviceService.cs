/*
 * Combines a scanner, a connector and one data stream into the BLE device service. Scanning calls
 * go to the scanner, and Connect hands back the data stream after a successful connection or null
 * when the connector refuses or fails. Disconnect forwards to the connector on the thread pool.
 */
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Devices;
using LorraVex.Devices.Manager;
using LorraVex.Logs;
using LorraVex.Platform.Devices;

namespace LorraVex.UWP.BLE
{
    internal class UWPBLEDeviceService : IDeviceService
    {
        private readonly ILogger _logger;
        private readonly IScanner _scanner;
        private readonly IConnector _connector;
        public readonly IDataStream _dataStream;

        public UWPBLEDeviceService(IScanner scanner, IConnector connector, IDataStream dataStream, ILogger logger)
        {
            _scanner = scanner;
            _connector = connector;
            _dataStream = dataStream;
            _logger = logger;
        }

        public bool IsScanning
        {
            get { return _scanner.IsScanning; }
        }

        public ScanningMode ScanningMode
        {
            get { return ScanningMode.BLE; }
        }

        public async Task<IDataStream> Connect(IDevice device, DeviceConnectionMode connectionMode, CancellationToken cancellationToken)
        {
            // No new stream is created per connection, so every successful Connect returns the
            // instance passed to the constructor.
            return (await _connector.Connect(device, connectionMode, cancellationToken)) ? _dataStream : null;
        }

        public Task<bool> Disconnect(IDevice device)
        {
            return Task.Run(async () =>
            {
                return await _connector.Disconnect(device);
            });
        }

        public void StartScanning()
        {
            _scanner.StartScanning((string)null);
        }

        public void StartScanning(string[] udid)
        {
            _scanner.StartScanning((string)null);
        }

        public void StopScanning()
        {
            _scanner.StopScanning();
        }
    }
}
