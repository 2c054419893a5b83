/*
 * Provider side of the remote BLE link. It carries out controller requests received over the
 * SignalR hub using the local BLE scanner and connector, both taken from NorsaFen.Current. The
 * constructor joins the group and binds four hub messages to the scan, connect and disconnect
 * handlers. Connect and disconnect outcomes go back to the group as ConnectStatus and
 * DisconnectStatus calls, which ControllerBLEService waits for. The IDeviceService Connect here
 * returns null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using LorraVex.Devices;
using LorraVex.Devices.Manager;
using LorraVex.Logs;
using LorraVex.Platform.Devices;

namespace LorraVex.Platform.BLE.RemoteBLE
{
    public class ProviderBLEService : IDeviceService
    {
        private readonly ILogger _logger;
        public ScanningMode ScanningMode { get { return ScanningMode.BLE; } }
        /// <summary>
        /// Reports the local scanner's state; this service keeps no scanning flag of its own.
        /// </summary>
        public bool IsScanning { get { return _scanner.IsScanning; } }
        private readonly SignalRClient _signalRClient;
        private readonly ProviderAdvertisementDispatcher _providerAdvertisementDispatcher;
        private readonly IConnector _connector;
        private readonly IScanner _scanner;

        public ProviderBLEService(ILogger logger, SignalRClient signalRClient, ProviderAdvertisementDispatcher providerAdvertisementDispatcher)
        {
            _signalRClient = signalRClient;
            _providerAdvertisementDispatcher = providerAdvertisementDispatcher;
            // Both instances are resolved by the name "BLE" from ScanningMode.
            _connector = NorsaFen.Current.GetInstance<IConnector>(ScanningMode.BLE.ToString());
            _scanner = NorsaFen.Current.GetInstance<IScanner>(ScanningMode.BLE.ToString());
            _logger = logger;

            
             // The join is not awaited, so the constructor does not wait for it.
             _ = _signalRClient.HubConnection.InvokeAsync("JoinGroup", NorsaFen.RemoteBleServiceGroupName);

            _signalRClient.HubConnection.On("ReceiveStartScanning", StartScanning);
            _signalRClient.HubConnection.On("ReceiveStopScanning", StopScanning);
            _signalRClient.HubConnection.On<string, string>("ReceiveConnect", ConnectToDeviceBySerialNumber);
            _signalRClient.HubConnection.On<string>("ReceiveDisconnect", ReceiveDisconnect);
        }

        private void ReceiveDisconnect(string serialNumber)
        {
             // The hub handler returns at once; the lookup and Disconnect run on a thread-pool
             // task, and Disconnect reports the result to the group.
             Task.Run(async () =>
            {
                _logger.Information("Received Disconnect Request at Provider Device for Serial Number : " + serialNumber);
                var device = NorsaFen.Current.DeviceManager.FindBySerialNumber(serialNumber);
                await Disconnect(device);
            });
        }

        private void ConnectToDeviceBySerialNumber(string serialNumber,string connectionMode)
        {
            Task.Run(async () =>
            {

                _logger.Information("Received Connection Request at Provider Device for Serial Number : " + serialNumber);

                // Scanning is stopped first; the request then waits three seconds before looking
                // up the device and connecting.
                StopScanning();

                await Task.Delay(3000);

                var device = NorsaFen.Current.DeviceManager.FindBySerialNumber(serialNumber);

                try
                {
                    DeviceConnectionMode mode;
                    // If the name does not parse, TryParse leaves mode at the enum's zero value
                    // and the connection goes ahead with it.
                    Enum.TryParse(connectionMode, true, out mode);
                    // No token is passed, so this side sets no time limit on the connect.
                    var connectResult = await _connector.Connect(device, mode, CancellationToken.None);
                    _logger.Information($"Connection Request was completed with Serial number : {serialNumber} . Status => {connectResult} ");

                    // Reports true whenever Connect returns without throwing; connectResult itself
                    // is only logged.
                    await _signalRClient.HubConnection.InvokeAsync("ConnectStatus",NorsaFen.RemoteBleServiceGroupName,
                    device.Properties.SerialNumber.Value, true);
                }
                catch (Exception ex)
                {
                    // Any exception leads to a false status; the serial number sent is read from
                    // the device's properties, not taken from the request string.
                    _logger.Error("Connection Failed to device with Serial number : " + serialNumber + " . Exception : " + ex.StackTrace);
                    NorsaFen.Current.Logger.Error(ex.Message);
                    await _signalRClient.HubConnection.InvokeAsync("ConnectStatus",NorsaFen.RemoteBleServiceGroupName,
                    device.Properties.SerialNumber.Value, false);
                }
                

            });
        }

        /// <summary>
        /// Connections are driven by hub messages; this always completes at once with null.
        /// </summary>
        public Task<IDataStream> Connect(IDevice device, DeviceConnectionMode connectionMode, CancellationToken cancellationToken)
        {

             return Task.FromResult<IDataStream>(null);
        }


        public async Task<bool> Disconnect(IDevice device)
        {
            var disconnectResult = await _connector.Disconnect(device);
            _logger.Information($"Disconnect Request was completed with Serial number : {device.Properties.SerialNumber.Value} . Status => {disconnectResult} ");
            // The result goes to the group without a serial number; the controller stores it as
            // the latest disconnect status.
            await _signalRClient.HubConnection.InvokeAsync("DisconnectStatus",NorsaFen.RemoteBleServiceGroupName,disconnectResult);
            return disconnectResult;
        }

        public void StartScanning()
        {
            _logger.Information("Started Scanning at Provider Device.");
            _scanner.StartScanning(null);
        }

        /// <summary>
        /// The udid array is ignored; this scans the same way as StartScanning().
        /// </summary>
        public void StartScanning(string[] udid)
        {
            _logger.Information("Started Scanning at Provider Device for udid.");
            StartScanning();
        }

        public void StopScanning()
        {
            _logger.Information("Stopping Scanning at Provider Device.");
            _scanner.StopScanning();
        }

    }
}
