/*
 * BLE data stream that sends characteristic writes through a SignalR hub instead of the local
 * radio and waits for the reply to come back over the same hub. WriteCharacteristics clears an
 * AutoResetEvent, invokes the hub method, then blocks a pool thread until the hub result handler
 * signals the event or the timeout runs out. The handler and the writer share one result field:
 * the handler fills it in and the writer reads it after the wait. Only one write can be in flight
 * at a time, because all writes share that single event and field.
 */
using Microsoft.AspNetCore.SignalR.Client;
using System;
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Utilities;
using System.Threading.Tasks;
using System.Threading;
using LorraVex.Devices.Connection;


namespace LorraVex.UWP.BLE.SignalRBLE
{
    public class ControllerBLEDataStream : UWPBLEDataStream, IDataStream
    {
        private readonly SignalRClient _signalRClient;
        private readonly ILogger _logger;
        private readonly AutoResetEvent _writeCharacteristicsAutoResetEvent;
        private (bool success, byte[] data) _writeCharacteristicsResult;

        public ControllerBLEDataStream(UWPBLEMediator mediator, ILogger logger, SignalRClient signalRClient) :
            base(mediator, logger)
        {
            _signalRClient = signalRClient;
            _logger = logger;
            _writeCharacteristicsAutoResetEvent = new AutoResetEvent(false);
            // Subscribed once per instance; every hub result goes through
            // ReceiveWriteCharacteristicsResult no matter which write it answers.
            _signalRClient.HubConnection.On<bool, byte[]>("ReceiveWriteCharacteristicsResult", ReceiveWriteCharacteristicsResult);
        }

        private void ReceiveWriteCharacteristicsResult(bool success, byte[] data)
        {
            // A result is stored and signalled only when the base OnProcessData accepts the chunk;
            // rejected chunks leave the waiting writer blocked.
            if (OnProcessData(data))
            {
                // The result is stored before Set so that the released writer reads this reply and
                // not an older one.
                _writeCharacteristicsResult = (success, data);
                _writeCharacteristicsAutoResetEvent.Set();
            }
        }

        protected override async Task<(bool, byte[])> WriteCharacteristics(string commandName, string characteristicId,
            int dataSizeNeeded, byte[] bytesToWrite,
            bool isResultExpected, int timeout, bool isArguments)
        {
            // Clears any signal left over from an earlier reply, so the wait below cannot be
            // released by stale data.
            _writeCharacteristicsAutoResetEvent.Reset();
            try
            {
                await _signalRClient.HubConnection.InvokeAsync("WriteCharacteristics",
                    NorsaFen.RemoteBleServiceGroupName, commandName, characteristicId, dataSizeNeeded, bytesToWrite, isResultExpected, timeout, isArguments);
            }
            catch (Exception e)
            {
                // A failed send is logged and reported as a failed write, as the local stream does.
                _logger.Error($"ControllerBLEDataStream : WriteCharacteristics => {commandName}, {e.ToString()}");
                return (false, null);
            }
            // Waits up to the timeout (in seconds) for an accepted result; a failure is returned if
            // none arrives.
            bool signaled = await Task.Run(() => _writeCharacteristicsAutoResetEvent.WaitOne(timeout * 1000));
            if (!signaled)
            {
                return (false, null);
            }

            // The AutoResetEvent resets itself once the wait is released, so each accepted reply
            // releases exactly one wait.
            return _writeCharacteristicsResult;
        }

        /// <summary>
        /// Returns the type's default value without contacting the device, whatever property is
        /// asked for.
        /// </summary>
        public override Task<T> GetDeviceRawProperty<T>(IDevice device, DeviceRawProperty rawProperty)
        {
            return Task.FromResult<T>(default);
        }
    }
}
