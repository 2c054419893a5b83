using Microsoft.AspNetCore.SignalR.Client;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Utilities;
using System.Threading.Tasks;
using System.Threading;
using LorraVex.Devices.Connection;


namespace LorraVex.UWP.BLE.SignalRBLE
{
    /// <summary>
    /// The controlling side: it sends characteristic writes over the SignalR hub and blocks until
    /// the providing side sends back a result.
    /// </summary>
    public class ControllerBLEDataStream : UWPBLEDataStream, IDataStream
    {
        private readonly SignalRClient _signalRClient;
        private readonly AutoResetEvent _writeCharacteristicsAutoResetEvent;
        private (bool success, byte[] data) _writeCharacteristicsResult;

        public ControllerBLEDataStream(UWPBLEMediator mediator, ILogger logger, SignalRClient signalRClient) :
            base(mediator, logger)
        {
            _signalRClient = signalRClient;
            _writeCharacteristicsAutoResetEvent = new AutoResetEvent(false);
            // Every ReceiveWriteCharacteristicsResult message from the hub is routed to this
            // instance's handler.
            _signalRClient.HubConnection.On<bool, byte[]>("ReceiveWriteCharacteristicsResult", ReceiveWriteCharacteristicsResult);
        }

        private void ReceiveWriteCharacteristicsResult(bool success, byte[] data)
        {
            // Releases the waiting writer only when OnProcessData returns true; other chunks are
            // processed but the waiter is not woken.
            if (OnProcessData(data))
            {
                _writeCharacteristicsResult = (success, data);
                _writeCharacteristicsAutoResetEvent.Set();
            }
        }

        protected override Task<(bool, byte[])> WriteCharacteristics(string commandName, string characteristicId,
            int dataSizeNeeded, byte[] bytesToWrite,
            bool isResultExpected, int timeout, bool isArguments)
        {
            _ = _signalRClient.HubConnection.InvokeAsync("WriteCharacteristics",
                NorsaFen.RemoteBleServiceGroupName, commandName, characteristicId, dataSizeNeeded, bytesToWrite, isResultExpected, timeout, isArguments);
            // Waits with no timeout, and the timeout argument is only forwarded. If no accepted
            // result arrives, the caller's thread stays blocked.
            _writeCharacteristicsAutoResetEvent.WaitOne();

            // Returns whatever the last accepted result was; the field is shared by all callers.
            return Task.FromResult(_writeCharacteristicsResult);
        }

        public override Task<T> GetDeviceRawProperty<T>(IDevice device, DeviceRawProperty rawProperty)
        {
            // Raw properties are not fetched through the hub here; callers always get default(T).
            return Task.FromResult<T>(default);
        }
    }
}
