using Microsoft.AspNetCore.SignalR.Client;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Utilities;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace LorraVex.UWP.BLE.SignalRBLE
{
    /// <summary>
    /// The providing side: it runs characteristic writes requested over the hub against the local
    /// BLE device and sends each processed chunk back.
    /// </summary>
    public class ProviderBLEDataStream : UWPBLEDataStream, IDataStream
    {
        private readonly SignalRClient _signalRClient;

        /// <summary>
        /// Set to false at the start of each request and to the write's success flag at the end, so
        /// results sent before the write finishes rely on the response status instead.
        /// </summary>
        private bool _result;

        public ProviderBLEDataStream(ILogger logger, UWPBLEMediator bleMediator, SignalRClient signalRClient) :
            base(bleMediator, logger)
        {
            _signalRClient = signalRClient;
            _signalRClient.HubConnection.On<string, string, int, byte[], bool, int, bool>("ReceiveWriteCharacteristics",
                ExecuteWriteCharacteristics);
        }

        private void ExecuteWriteCharacteristics(string commandName, string characteristicId,
            int dataSizeNeeded, byte[] bytesToWrite, bool isResultExpected, int timeout, bool isArguments)
        {
            // Runs off the hub callback thread so the hub can keep delivering incoming data while
            // the write waits.
            _ = Task.Run(async () =>
            {
                _result = false;

                //Create result once first response received and use that to check for timeouts and data disruptions.
                CommandResponse = new CommandResponse(dataSizeNeeded) { CommandStatus = isResultExpected ? STATUS_CODES.DATA_STREAMING_IN_PROGRESS : STATUS_CODES.STATUS_OK };
                var writeResult = await WriteCharacteristics(commandName, characteristicId, dataSizeNeeded, bytesToWrite,
                    isResultExpected, timeout, isArguments);
                _result = writeResult.Item1;
            });
        }

        protected override bool OnProcessData(byte[] data)
        {
            // Every received chunk is forwarded to the group with the current result, after the
            // base class processes it; the send is not awaited.
            var processed = base.OnProcessData(data);
            _ = _signalRClient.HubConnection.InvokeAsync("WriteCharacteristicsResult",
                    NorsaFen.RemoteBleServiceGroupName, _result || CommandResponse?.CommandStatus == STATUS_CODES.STATUS_OK, data);

            return processed;
        }
    }
}
