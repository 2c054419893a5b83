/*
 * Turns USB connect and disconnect notifications into device events. RegisterUSBConnection finds a
 * serial and model number for the device id, from an RX manager query or from the HID serial
 * number and the id's product value. It then fetches battery or sensor details for shuttle and
 * logger families and raises AdvertisementDispatcherHandler with the device in the first list.
 * UnregisterUSBConnection rebuilds the device from _idMap and raises the event with the device in
 * the second list. _idMap links each raw device id to the identity recorded at registration.
 */
using HidSharp;
using LorraVex.Abstractions.Devices;
using LorraVex.Common.Models;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Platform.Devices;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LorraVex.Advertisements
{
    public class USBAdvertisementDispatcher
    {
        public Dictionary<string, AdvertisementIndex> Index { get; set; } = new Dictionary<string, AdvertisementIndex>();
        private readonly ILogger _logger;
        /// <summary>
        /// Maps a raw device id to the RX manager id or HID serial number learned at registration.
        /// The first value stored for an id is kept, and this class never removes entries.
        /// </summary>
        private readonly Dictionary<string, string> _idMap;

        public event EventHandler<(List<INativeDevice>, List<INativeDevice>)> AdvertisementDispatcherHandler;

        /// <summary>
        /// Serialises the checks and event raising of registrations and unregistrations.
        /// </summary>
        private readonly object indexLock = new object();

        public USBAdvertisementDispatcher(ILogger logger)
        {
            _logger = logger;
            _idMap = new Dictionary<string, string>();
        }

        /// <summary>
        /// Builds a USB-typed device from the fields the registration filled in: name, data, model,
        /// battery, clock delta and logger details.
        /// </summary>
        INativeDevice GetNativeDeviceUsingAdvertisement(AdvertisementIndex advertisement)
        {
            var model = new Advertisement(advertisement.DeviceName, advertisement.AdvData, advertisement.ModelNumber, advertisement.BatteryPercentage, advertisement.ShuttleClockDelta, advertisement.USBLoggerInfo);
            return new NativeDevice(advertisement.Ref, model, DeviceConnectionType.USB, advertisement.DeviceAddress);
        }

        public Task RegisterUSBConnection(object device, string deviceId, byte[] data, HidDevice hidDevice)
        {
            return Task.Run(async () =>
            {
                _logger.Information("Register USB Connection Called : " + deviceId);
                double batteryPercentage = 0;
                int? shuttleClockDelta = null;
                short modelNumber = 0;
                string serialNumber = string.Empty;
                var isRXManagerDevice = false;
                USBLoggerInfo uSBLoggerInfo = new USBLoggerInfo();
                string slDeviceId = string.Empty;
                //NOTE: We can't get model number for RXManager.
                //So, workaround is to get the serial number from manager, map that serial number of that RXManager with the deviceId assuming the same serial number will remain the same for the rest of session.
                if (UtilityMethods.IsRxManagerDevice(deviceId))
                {
                    // The result is cast to string; serial and model numbers are parsed from this
                    // id, and unregistration later looks it up.
                    slDeviceId = (string)await NorsaFen.Current.GetInstance<IUsbDeviceBasicInfoService>().GetRXManagerBasicInfoAsync(deviceId);
                    isRXManagerDevice = true;

                    // Only the first id seen for this device id is stored; a later, different
                    // value is parsed here but not remembered.
                    if (!_idMap.TryGetValue(deviceId, out string actualId))
                    {
                        _idMap.Add(deviceId, slDeviceId);
                    }
                    (serialNumber, modelNumber) = UtilityMethods.GetSerialNumberAndModelNumberFromDeviceId(slDeviceId, isRXManagerDevice);
                }
                else
                {
                    // Use serial number provided by HidSharp.net. Shuttle going forward
                    serialNumber = hidDevice?.GetSerialNumber();
                    // A null hidDevice gives a null serial number; non-blank values are trimmed.
                    if (!string.IsNullOrWhiteSpace(serialNumber)) serialNumber = serialNumber.Trim();

                    _logger.Information("USB SERIAL NUMBER: " + serialNumber);

                    (_, short model) = UtilityMethods.GetSerialNumberAndModelNumberFromDeviceId(deviceId, isRXManagerDevice);
                    // The device id yields a product value that is converted to the model number;
                    // the serial part of that parse is discarded.
                    modelNumber = (short)UtilityMethods.GetModelNumberFromPIDInt(model);

                    // The mapping is recorded only when a serial number was found, so a device
                    // without one raises no event on unregistration.
                    if (!_idMap.TryGetValue(deviceId, out string actualId) && !string.IsNullOrEmpty(serialNumber))
                    {
                        _idMap.Add(deviceId, serialNumber);
                    }
                }

                // Each family needs a different extra query; other models go on with battery 0 and
                // a newly constructed USBLoggerInfo.
                if (UtilityMethods.IsWaterProofShuttle(modelNumber))
                {
                    (batteryPercentage, shuttleClockDelta) = await NorsaFen.Current.GetInstance<IUsbDeviceBasicInfoService>().GetShuttleBasicInfoAsync(deviceId);
                }
                else if (UtilityMethods.IsUSeriesLogger(modelNumber))
                {
                    _logger.Information("Register USB Connection IsUSeriesLogger: " + deviceId);
                    uSBLoggerInfo = await NorsaFen.Current.GetInstance<IUsbDeviceBasicInfoService>().GetUSBLoggerBasicInfoAsync(deviceId, modelNumber);
                }
                else if (UtilityMethods.IsUSBPhoenixLogger(modelNumber))
                {
                    _logger.Information("Register USB Connection IsUSBPhoenixLogger: " + deviceId);
                    uSBLoggerInfo = await NorsaFen.Current.GetInstance<IUsbDeviceBasicInfoService>().GetUSBPhoenixLoggerBasicInfoAsync(deviceId, modelNumber);
                }

                lock (indexLock)
                {
                    // Unsupported models are dropped only here, after any queries above have
                    // already run.
                    if (!UtilityMethods.SupportedUSBDevice(modelNumber))
                    {
                        return;
                    }

                    // The serial number serves as both address and name, with rssi 0 and the raw
                    // data stored as advertising bytes.
                    AdvertisementIndex advertisement = new AdvertisementIndex(hidDevice, serialNumber, serialNumber
                                                                                            , data, DeviceConnectionType.USB, false, 0, false,
                                                                                            modelNumber);
                    _logger.Information($"Register USB Connection Called : MODELNUMBER: {modelNumber}");

                    if (UtilityMethods.IsWaterProofShuttle(modelNumber))
                    {
                        // A shuttle whose clock delta could not be read is not announced.
                        if (shuttleClockDelta == null)
                        {
                            return;
                        }
                        advertisement.ShuttleClockDelta = (int)shuttleClockDelta;
                        advertisement.BatteryPercentage = batteryPercentage;
                    }
                    else if (UtilityMethods.IsUSBLogger(modelNumber))
                    {
                        // A logger is announced only with sensor details; its battery value comes
                        // from the entry keyed by the battery sensor type.
                        if (uSBLoggerInfo.SensorDetails != null && uSBLoggerInfo.SensorDetails.Count > 0)
                        {
                            advertisement.USBLoggerInfo = uSBLoggerInfo;
                            _logger.Information($"Register USB Connection: {uSBLoggerInfo.SensorDetails.Count}");
                            advertisement.BatteryPercentage = (double)uSBLoggerInfo.SensorDetails.FirstOrDefault(x => x.Key == SensorType.Battery).Value;
                        }
                        else
                        {
                            _logger.Information("Register USB Connection: SensorDetails is null. Preventing advertisment registration");
                            return;
                        }
                    }

                    _logger.Information($"Connected USB Device ID: {serialNumber}/{modelNumber}");

                    // A model number of 0 is never announced.
                    if (modelNumber != 0)
                    { 
                        AdvertisementDispatcherHandler?.Invoke(this, (new List<INativeDevice>() { GetNativeDeviceUsingAdvertisement(advertisement) }, new List<INativeDevice>()));
                    }
                }
            });
        }

        public Task UnregisterUSBConnection(object device, string deviceId, byte[] data)
        {
            return Task.Run(() =>
            {
                lock (indexLock)
                {
                    _logger.Information("UnRegister USB Connection Called: " + deviceId);
                    short modelNumber = 0;
                    string serialNumber = string.Empty;
                    bool isRXManagerDevice = false;

                    // RX manager ids can be resolved only through _idMap, so an id that was never
                    // registered raises no event.
                    if (UtilityMethods.IsRxManagerDevice(deviceId))
                    {
                        isRXManagerDevice = true;

                        // deviceId is replaced by the stored manager id before serial and model
                        // are parsed from it.
                        if (_idMap.TryGetValue(deviceId, out string actualId))
                        {
                            deviceId = actualId;

                            (serialNumber, modelNumber) = UtilityMethods.GetSerialNumberAndModelNumberFromDeviceId(actualId, isRXManagerDevice);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Only the model number comes from the raw id; the serial number is the
                        // value _idMap stored at registration, or null if nothing was stored.
                        var deviceInfo = UtilityMethods.GetSerialNumberAndModelNumberFromDeviceId(deviceId, isRXManagerDevice);
                        modelNumber = deviceInfo.Item2;

                        if (!_idMap.TryGetValue(deviceId, out string actualId) && !string.IsNullOrEmpty(serialNumber))
                        {
                            _idMap.Add(deviceId, serialNumber);
                        }

                        serialNumber = string.IsNullOrEmpty(serialNumber) ? actualId : serialNumber;
                    }

                    if (!UtilityMethods.SupportedUSBDevice(modelNumber))
                    {
                        return;
                    }

                    // A null or empty serial number means no disconnect event.
                    if (!string.IsNullOrEmpty(serialNumber))
                    {
                        serialNumber = serialNumber.Trim();

                        AdvertisementIndex advertisement = new AdvertisementIndex(device, serialNumber, serialNumber, data
                                                                , DeviceConnectionType.USB, false, 0, false, modelNumber);
                        _logger.Information($"Disconncted USB Device ID: {serialNumber}/{modelNumber}");

                        // The handle passed in becomes the Ref, and the device goes in the second
                        // list, the one unregistration uses.
                        AdvertisementDispatcherHandler?.Invoke(this, (new List<INativeDevice>(), new List<INativeDevice>() { GetNativeDeviceUsingAdvertisement(advertisement) }));
                    }
                }
            });
        }

    }
}
