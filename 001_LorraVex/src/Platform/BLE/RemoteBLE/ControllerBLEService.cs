/*
 * Controller side of a remote BLE link over a SignalR hub. Instead of using a local radio, it asks
 * a provider in the group NorsaFen.RemoteBleServiceGroupName to scan, connect and disconnect. The
 * constructor joins the group and binds the two status handlers. Each handler stores the reported
 * result in a flag and then sets an AutoResetEvent. Connect and Disconnect invoke the hub method,
 * block on the matching event, then read the flag. An AutoResetEvent stays set until one waiter
 * takes it, so a reply that arrives with no request pending releases the next wait at once.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using LorraVex.Devices;
using LorraVex.Devices.Manager;
using LorraVex.Logs;
using LorraVex.Platform.Devices;

namespace LorraVex.Platform.BLE.RemoteBLE
{
    public class ControllerBLEService : IDeviceService
    {
        private readonly ILogger _logger;
        public ScanningMode ScanningMode { get { return ScanningMode.BLE; } }
        /// <summary>
        /// Set when a scan request is queued, not when the provider confirms it.
        /// </summary>
        private bool _isScanning;
        public bool IsScanning { get { return _isScanning; } }
        private readonly SignalRClient _signalRClient;
        private readonly ControllerAdvertisementReceiver _controllerAdvertisementReceiver;
        private readonly IDataStream _dataStream;

        /// <summary>
        /// One event per request kind; each Set releases one waiter and the event then resets
        /// itself.
        /// </summary>
        private readonly AutoResetEvent _connectAutoResetEvent;
        private readonly AutoResetEvent _disConnectAutoResetEvent;
        private bool _isConnectionCompleted;
        private bool _isDisconnectionCompleted;

        public ControllerBLEService(ILogger logger, SignalRClient signalRClient, ControllerAdvertisementReceiver controllerAdvertisementReceiver, IDataStream dataStream)
        {
            _signalRClient = signalRClient;
            _controllerAdvertisementReceiver = controllerAdvertisementReceiver;
            _dataStream = dataStream;
            _logger = logger;
            _connectAutoResetEvent = new AutoResetEvent(false);
            _disConnectAutoResetEvent = new AutoResetEvent(false);

            // The join is not awaited, so the constructor returns at once and a failure of that
            // call is not observed here.
            _ = _signalRClient.HubConnection.InvokeAsync("JoinGroup", NorsaFen.RemoteBleServiceGroupName);

            // The serial number in the reply is only logged; it is not matched against the serial
            // of the pending Connect.
            _signalRClient.HubConnection.On<string,bool>("ReceiveConnectStatus", ReceiveConnectStatus);

            _signalRClient.HubConnection.On<bool>("ReceiveDisconnectStatus", ReceiveDisconnectStatus);
        }

        private void ReceiveDisconnectStatus(bool disconnectStatus)
        {
            _logger.Information($"Received Disconnection Status to Controller Device. Status : {disconnectStatus}");
            // Stored before Set so that Disconnect, released by Set, reads this reply's value.
            _isDisconnectionCompleted = disconnectStatus;
            _disConnectAutoResetEvent.Set();
        }

        private void ReceiveConnectStatus(string serialNumber,bool connectionStatus){

            _logger.Information($"Received Connection Status to Controller Device. Serial Number : {serialNumber} | Status : {connectionStatus}");
            // Records the provider's result before signalling so Connect reads the value for this
            // reply.
            _isConnectionCompleted = connectionStatus;
            _connectAutoResetEvent.Set();

        }
        /// <summary>
        /// Returns the injected local data stream on success; cancelling the token ends the
        /// wait.
        /// </summary>
        public async Task<IDataStream> Connect(IDevice device, DeviceConnectionMode connectionMode, CancellationToken cancellationToken)
        {
            _logger.Information($"Initiate Connection Request from Controller Device. Group Name : {NorsaFen.RemoteBleServiceGroupName} | " +
                $"Serial Number : {device.Properties.SerialNumber.Value} .");

            // Disconnect returns whatever the latest disconnect reply stored, so this puts it back
            // to false for each new connection attempt.
            _isDisconnectionCompleted = false;

            // The mode is sent as its enum name; ProviderBLEService parses it back with
            // Enum.TryParse, ignoring case.
            await _signalRClient.HubConnection.InvokeAsync("Connect", NorsaFen.RemoteBleServiceGroupName,device.Properties.SerialNumber.Value, connectionMode.ToString());
            // Blocks the calling thread until the provider reports its connect status or the
            // token is cancelled.
            if (WaitHandle.WaitAny(new WaitHandle[] { _connectAutoResetEvent, cancellationToken.WaitHandle }) != 0)
                cancellationToken.ThrowIfCancellationRequested();

            // The flag holds the result of the latest reply from the provider.
            if(_isConnectionCompleted){
                 _logger.Information("Connection Successfully established. Serial Number : "+ device.Properties.SerialNumber.Value);
                 // Every successful connection gets the same injected stream; it is not created
                 // per device.
                 return _dataStream;
            }

            _logger.Information("Connection Not established. Serial Number : " + device.Properties.SerialNumber.Value);
            return null;

        }

        public async Task<bool> Disconnect(IDevice device)
        {
            _logger.Information($"Initiate Disconnect Request from Controller Device. Group Name : {NorsaFen.RemoteBleServiceGroupName} | " +
                $"Serial Number : {device.Properties.SerialNumber.Value} .");

            await _signalRClient.HubConnection.InvokeAsync("Disconnect", NorsaFen.RemoteBleServiceGroupName, device.Properties.SerialNumber.Value);
             // Unlike Connect, this waits with no token or timeout, so it returns only once a
             // disconnect status has arrived.
             _disConnectAutoResetEvent.WaitOne();
            _logger.Information("Device Disconnected. Serial Number : " + device.Properties.SerialNumber.Value);
            return _isDisconnectionCompleted;
        }

        public void StartScanning()
        {

            // Set before the request is sent, and sending happens on a thread-pool task, so this
            // method does not wait for the hub.
            _isScanning = true;
             Task.Run(async () =>
            {
                _logger.Information("Starting Scanning request from Controller device. Group Name : " + NorsaFen.RemoteBleServiceGroupName);
                await _signalRClient.HubConnection.InvokeAsync("StartScanning", NorsaFen.RemoteBleServiceGroupName);
            });
        }

        /// <summary>
        /// The udid array is not sent; this overload makes the same hub call as StartScanning().
        /// </summary>
        public void StartScanning(string[] udid)
        {
            _isScanning = true;
             Task.Run(async () =>
            {
                _logger.Information("Starting Scanning from Controller device for udid. Group Name : " + NorsaFen.RemoteBleServiceGroupName);
                await _signalRClient.HubConnection.InvokeAsync("StartScanning", NorsaFen.RemoteBleServiceGroupName);
            });
        }

        public void StopScanning()
        {
            _isScanning = false;

             Task.Run(async () =>
            {
                _logger.Information("Stopping Scanning from Controller device. Group Name : " + NorsaFen.RemoteBleServiceGroupName);
                await _signalRClient.HubConnection.InvokeAsync("StopScanning", NorsaFen.RemoteBleServiceGroupName);
            });
          
        }



    }
}
