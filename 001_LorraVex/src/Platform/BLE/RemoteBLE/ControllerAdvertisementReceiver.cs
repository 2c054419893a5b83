/*
 * Receives advertisements forwarded over a SignalR hub connection and passes them to the
 * AdvertisementDispatcher while a scan is running. The constructor registers ReceiveAdvertisement
 * for the hub's "ReceiveAdvertisement" method, so its seven parameter types must match what the
 * hub sends. Each call first logs the raw bytes as Base64. It then drops the advertisement unless
 * the IDeviceService instance it resolves reports that it is scanning.
 */
using System;
using Microsoft.AspNetCore.SignalR.Client;
using LorraVex.Advertisements;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Platform.Devices;

namespace LorraVex.Platform.BLE.RemoteBLE;

public class ControllerAdvertisementReceiver
{
    private readonly ILogger _logger;
    private readonly SignalRClient _signalRClient;
    private readonly AdvertisementDispatcher _advertisementDispatcher;

    public ControllerAdvertisementReceiver(ILogger logger, SignalRClient signalRClient,AdvertisementDispatcher advertisementDispatcher)
    {
        _logger = logger;
        _signalRClient = signalRClient;
        _advertisementDispatcher = advertisementDispatcher;
        _signalRClient.HubConnection.On<string, string, byte[], string, bool, short, bool>("ReceiveAdvertisement", ReceiveAdvertisement);
    }

    public void ReceiveAdvertisement(string deviceAddress, string deviceName, byte[] rawData, string connectionType, bool isRecovring, short rssi, bool isScanResponse)
    {
        _logger.Information($"Received Advertisement to Controller Device \n" +
        $"Device Address : {deviceAddress} | Device Name : {deviceName} | RSSI : {rssi} | Is Scan Respoonse : {isScanResponse} |\n" +
        $"Raw Data (Base64): {Convert.ToBase64String(rawData)}");

        var isScanning = NorsaFen.Current.GetInstance<IDeviceService>("").IsScanning;

        if (!isScanning)
            return;

        // If the string does not parse, TryParse leaves type at the enum default, and the
        // advertisement is still dispatched with that value.
        Enum.TryParse(connectionType, true, out DeviceConnectionType type);
        
        _advertisementDispatcher
            .RegisterNewAdvertisement(null, deviceAddress, deviceName, rawData, 
            type, rssi, isScanResponse);
    }

}
