/*
 * Relays the local AdvertisementDispatcher's index to the SignalR group, one SendAdvertisement
 * call per entry with its address, name, data, connection type, recovering flag, RSSI and
 * scan-response flag. The timer is one-shot and is re-armed in the finally block. Rounds therefore
 * never overlap, and each starts about a second after the previous one ends, even one that failed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using LorraVex.Advertisements;
using LorraVex.Logs;

namespace LorraVex.Platform.BLE.RemoteBLE
{
    public class ProviderAdvertisementDispatcher
    {

        /// <summary>
        /// A one-shot delay, not a fixed period: if a round takes 300 ms, rounds start roughly 1.3
        /// s apart.
        /// </summary>
        private const int ADV_FREQUENCY = 1000; // ms
        private readonly SignalRClient _signalRClient;
        private readonly AdvertisementDispatcher _advertisementDispatcher;
        private readonly ILogger _logger;
        private readonly Timer _advTimer;

        public ProviderAdvertisementDispatcher(SignalRClient signalRClient, AdvertisementDispatcher advertisementDispatcher, ILogger logger)
        {
            _signalRClient = signalRClient;
            _advertisementDispatcher = advertisementDispatcher;
            _logger = logger;
            // The first round runs one second after construction; the period of 0 means only the
            // finally block repeats it.
            _advTimer = new Timer(SendAdvertisements, null, ADV_FREQUENCY, 0);
        }

        public void SendAdvertisements(object state)
        {
            Task.Run(async () =>
            {
                try
                {
                    // One failed send aborts the rest of this round, but the finally still
                    // schedules the next one.
                    // The entries are copied under the dispatcher's lock, so registrations that
                    // add to the index do not break the round.
                    List<KeyValuePair<string, AdvertisementIndex>> entries;
                    lock (_advertisementDispatcher.indexLock)
                    {
                        entries = _advertisementDispatcher.Index.ToList();
                    }
                    foreach(var device in entries)
                    {
                        _logger.Information($"Sending Advertisements from Provider Device \n" +
                            $"Group Name : {NorsaFen.RemoteBleServiceGroupName} | Device Address : {device.Value.DeviceAddress} |" +
                            $"Device Name : {device.Value.DeviceName} | " +
                            $"RSSI : {device.Value.Rssi} | Is Scan Respoonse : {device.Value.IsScanResponse} |\n" +
                            $"Adv Data (Base64): {Convert.ToBase64String(device.Value.AdvData)}");
                        
                        // Each send is awaited before the next one, so a round makes one hub call
                        // per entry, in snapshot order.
                        await _signalRClient.HubConnection.InvokeAsync("SendAdvertisement",NorsaFen.RemoteBleServiceGroupName,
                            device.Value.DeviceAddress, device.Value.DeviceName, device.Value.AdvData, device.Value.ConnectionType.ToString(), 
                        device.Value.IsRecovering, device.Value.Rssi, device.Value.IsScanResponse);
                    }

                }
                catch (Exception ex)
                {
                    // Only the exception message is logged; the stack trace is dropped.
                    _logger.Error(ex.Message);
                }
                finally
                {
                    _advTimer.Change(ADV_FREQUENCY, 0);
                }
            });  
        }
    }
}
