using LorraVex.Platform.Devices;
using LorraVex.Logs;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Channels;
using LorraVex.Devices;
using System;

namespace LorraVex.UWP.USB
{
    /// <summary>
    /// Bundles the services required to carry of the operation for a specific operating system
    /// </summary>
    internal class UWPUSBDeviceService : IDeviceService
    {
        private readonly ILogger _logger;
        public bool IsScanning => _scanner.IsScanning;

        /// <summary>
        /// Fixed to USB whichever scanner is injected.
        /// </summary>
        public Devices.Manager.ScanningMode ScanningMode => Devices.Manager.ScanningMode.USB;

        /// <summary>
        /// Underlying datastream
        /// </summary>
        public readonly IDataStream _dataStream;

        /// <summary>
        /// Scanner for this operating system/BLE type
        /// </summary>
        private readonly IScanner _scanner;

        /// <summary>
        /// Connection for this operating system/BLE type
        /// </summary>
        private readonly IConnector _connector;

        public UWPUSBDeviceService(IScanner scanner, IConnector connector, IDataStream dataStream, ILogger logger)
        {
            _scanner = scanner;
            _connector = connector;
            _dataStream = dataStream;
            _logger = logger;
        }

        public async Task<IDataStream> Connect(IDevice device, DeviceConnectionMode connectionMode, CancellationToken cancellationToken)
        {
            bool didConnect = await _connector.Connect(device, connectionMode, cancellationToken);
#if WINDOWS
            (_scanner as UWPUSBScanner).StartWatcher();
#endif
            return didConnect ? _dataStream : null;
        }

        public Task<bool> Disconnect(IDevice device)
        {
            // Scanning stops before the disconnect is queued, so it stops even if the disconnect
            // fails.
            _scanner.StopScanning();

            return Task.Run(async () => await _connector.Disconnect(device));
        }

        public void StartScanning()
        {
            _scanner.StartScanning(null);
        }

        /// <summary>
        /// The udid filter is ignored and the scan runs unfiltered, exactly like StartScanning().
        /// </summary>
        public void StartScanning(string[] udid)
        {
            _scanner.StartScanning(null);
        }

        public void StopScanning()
        {

            _scanner.StopScanning();
        }
    }
}
