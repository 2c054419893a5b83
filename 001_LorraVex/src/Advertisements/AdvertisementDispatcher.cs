/*
 * Collects raw BLE advertisements per device address and republishes them about once a second as
 * parsed devices. RegisterNewAdvertisement filters each packet by length, recovery state, model
 * number and device type, then adds or refreshes an AdvertisementIndex in Index under indexLock. A
 * one-shot timer runs SendAdvertisements, which copies the entries still marked recent and builds
 * an Advertisement from their advertising and scan response bytes. It keeps the valid, supported
 * ones, raises AdvertisementDispatcherHandler and re-arms the timer. While the SDK reports a
 * reboot, only recovery-mode packets get in, and every recent entry is published without parsing.
 */
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Platform.Devices;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Buffer = System.Buffer;

namespace LorraVex.Advertisements
{
    public class AdvertisementDispatcher
    {
        /// <summary>
        /// Milliseconds from the end of one dispatch pass to the start of the next; used both as
        /// the first due time and whenever the timer is re-armed.
        /// </summary>
        private const int ADV_FREQUENCY = 1000;
        /// <summary>
        /// Keyed by device address, with one entry per device; each entry goes stale on its own
        /// timer a second after its last refresh. In this class every read and write of it happens
        /// under indexLock.
        /// </summary>
        public Dictionary<string, AdvertisementIndex> Index { get; set; } = new Dictionary<string, AdvertisementIndex>();
        private readonly Timer advTimer;
        private readonly ILogger _logger;
        private readonly Dictionary<string, string> _idMap;

        /// <summary>
        /// This class fills the first list with the devices accepted in the current pass, and the
        /// event fires only when at least one list has entries.
        /// </summary>
        public event EventHandler<(List<INativeDevice>, List<INativeDevice>)> AdvertisementDispatcherHandler;
        /// <summary>
        /// Read once when the dispatcher is created, using the SDK mode current at that moment.
        /// </summary>
        private readonly List<Devices.Properties.DeviceType> supportedDeviceType = UtilityMethods.GetSupportedDeviceTypes(NorsaFen.Current.SDKMode);

        internal readonly object indexLock = new object();

        public AdvertisementDispatcher(ILogger logger)
        {
            _logger = logger;
            // A period of 0 makes the timer fire only once; SendAdvertisements re-arms it in its
            // finally block, so passes never overlap and a pass that fails still schedules the
            // next one.
            advTimer = new Timer(SendAdvertisements, null, ADV_FREQUENCY, 0);
            _idMap = new Dictionary<string, string>();
        }

        private void SendAdvertisements(Object state)
        {
            Task.Run(() =>
            {
                try
                {
                    List<INativeDevice> advertisedDevices = new List<INativeDevice>();
                    List<INativeDevice> gettingDevices = new List<INativeDevice>();

                    List<AdvertisementIndex> recentEntries;
                    // Only the recent entries are copied under the lock, so registration can go on
                    // while the copy is processed.
                    lock (indexLock)
                    {
                        recentEntries = Index.Values.Where((s) => s?.IsRecent == true).ToList();
                    }
                    foreach (var entry in recentEntries)
                    {
                        byte[] completePayload;
                        Advertisement advertisement;
                        // During a reboot the payload is not parsed: each recent entry becomes a
                        // device with no Advertisement, keeping only its handle and address.
                        if (NorsaFen.Current.IsRebooting)
                        {
                            _logger.Verbose("RegisterNewAdvertisement Model Number For Logger:" + entry.DeviceAddress + "/" + entry.DeviceName);
                            INativeDevice deviceRecovery = new NativeDevice(entry.Ref, null, DeviceConnectionType.BLE, entry.DeviceAddress);
                            advertisedDevices.Add(deviceRecovery);
                            continue;
                        }
                        else
                        {
                            // Scan response bytes are appended after the advertising bytes so the
                            // parser sees a single payload; with no scan response the advertising
                            // bytes are used alone.
                            if (entry.ScanData != null)
                            {
                                completePayload = entry.AdvData.Concat(entry.ScanData).ToArray();
                            }
                            else
                            {
                                completePayload = entry.AdvData;
                            }
                            advertisement = new Advertisement(completePayload, entry.Rssi, entry.IsRecovering);
                        }

                        // An entry is accepted when the parse is valid and yields a non-empty
                        // serial number, or in any case when the entry is in recovery mode.
                        if ((advertisement.IsValidAdvertisement && (advertisement.SerialNumber != null && advertisement.SerialNumber.Length > 0)) || entry.IsRecovering)
                        {
                            _logger.Debug($"OnAdvertisedDevice: Peripheral is an Onset device, serial # = {advertisement.SerialNumber}, model # = {advertisement.ModelNumber}, Bluetooth Address: {entry.DeviceAddress}");
                            // Unless development devices are shown, unsupported model numbers are
                            // dropped here, recovery entries included.
                            if (!NorsaFen.ShowDevelopmentDevice
                                 && !UtilityMethods.SupportedModelNumber(advertisement.ModelNumber))
                            {
                                _logger.Debug($"OnAdvertisedDevice: Onset device serial # = {advertisement.SerialNumber}, model number is not supported <{UtilityMethods.ByteArrayToHexString(entry.AdvData)}> ");
                                continue;
                            }
                            INativeDevice device = new NativeDevice(entry.Ref, advertisement, DeviceConnectionType.BLE, entry.DeviceAddress);
                            advertisedDevices.Add(device);
                        }
                        else
                        {
                            _logger.Debug("OnAdvertisedDevice: Onset device advertising data error");
                        }
                    }

                    if (advertisedDevices.Any() || gettingDevices.Any())
                    {
                        AdvertisementDispatcherHandler?.Invoke(this, (advertisedDevices, gettingDevices));
                    }
                }
                catch (Exception ex)
                {
                    // A failure ends only the current pass: devices collected so far are not
                    // published, and the finally block still re-arms the timer.
                    _logger.Error(ex.Message);
                }
                finally
                {
                    advTimer.Change(ADV_FREQUENCY, 0);
                }
            });
        }

        /// <summary>
        /// Matches the advertised name exactly and case-sensitively against a fixed list; any other
        /// name, null included, gives false.
        /// </summary>
        private bool IsOnsetDevice(string deviceName)
        {
            _logger.Verbose("Device Name:" + deviceName);
            switch (deviceName)
            {
                case "MX1101":
                case "MX2001":
                case "MX2311":
                case "MX1102":
                case "MX2502":
                case "MX2308":
                case "MX2309":
                case "MX2310":
                case "MX1101A":
                case "DfuTarg":
                case "MX2307A":
                case "UWPH":
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads as ((listed name and no data) or 7 to 9 bytes of data) and not a scan response. A
        /// listed name with null data gives true, any 8-byte packet gives true, a 12-byte packet
        /// gives false, and a scan response always gives false.
        /// </summary>
        private bool IsRecoveryModeDevice(string deviceName, byte[] rawData, bool isScanResponse)
        {
            return (IsOnsetDevice(deviceName) && (rawData == null) || ((rawData != null) && rawData.Length >= 7 && rawData.Length <= 9)) && !isScanResponse;
        }

        public Task RegisterNewAdvertisement(object device, string deviceAddress, string deviceName, byte[] rawData, DeviceConnectionType connectionType, short rssi, bool isScanResponse = false)
        {
            return Task.Run(() =>
            {
                bool isRecoveryDevice = IsRecoveryModeDevice(deviceName, rawData, isScanResponse);
                var adv_data = rawData != null ? UtilityMethods.ByteArrayToHexString(rawData) : string.Empty;
                var adv_size = rawData != null ? rawData.Length : 0;
                _logger.Verbose($"[\n\tDevice address: {deviceAddress}, " +
                                    $"\n\tDevice Name: {deviceName}," +
                                    $"\n\tAdvertisement packet: {adv_data}, " +
                                    $"\n\tIs scan response: {isScanResponse}, " +
                                    $"\n\tAdvertisement Packent Length: {adv_size}, " +
                                    $"\n\tIsRecoveryMode: {isRecoveryDevice} \n]");

                // Ignore this device if it is not an MX Bluetooth device
                if (rawData == null && !isRecoveryDevice)
                {
                    return;
                }

                // Ignore this device if it does not contain manufacturer data
                if ((rawData != null && rawData.Length < 12) &&
                    !isRecoveryDevice && !isScanResponse)
                {
                    return;
                }

                // While rebooting, only recovery-mode packets reach the index, and normal packets
                // are ignored until the reboot flag clears.
                if (NorsaFen.Current.IsRebooting && !isRecoveryDevice)
                {
                    _logger.Verbose($"Returning from RegisterNewAdvertisement:{NorsaFen.Current.IsRebooting}/{isRecoveryDevice}/{rawData?.Length}");
                    return;
                }

                lock (indexLock)
                {
                    //NOTE: These advertisement are for normal mode
                    if (!NorsaFen.Current.IsRebooting && rawData != null && rawData.Length >= 7 && !isScanResponse)
                    {
                        // Bytes 5 and 6 hold the model number, matching MODEL_OFFSET in the packet
                        // maps. BitConverter reads them in machine byte order, so the bytes 0x34,
                        // 0x12 give 0x1234 (4660) on a little-endian host.
                        byte[] dataValues = new byte[2];
                        Buffer.BlockCopy(rawData, 5, dataValues, 0, 2);
                        var modelNumber = BitConverter.ToInt16(dataValues, 0);
                        _logger.Verbose($"RegisterNewAdvertisement Model Number For Logger:{modelNumber}");

                        // With development devices shown, unknown model numbers pass, and only
                        // known models of an unsupported device type are dropped. Otherwise a
                        // packet needs a known model of a supported type.
                        if (NorsaFen.ShowDevelopmentDevice)
                        {
                            if (UtilityMethods.SupportedModelNumber(modelNumber)
                                && !supportedDeviceType.Contains(UtilityMethods.GetDeviceType(modelNumber)))
                            {
                                return;
                            }
                        }
                        else if (
                            !UtilityMethods.SupportedModelNumber(modelNumber)
                            || !supportedDeviceType.Contains(UtilityMethods.GetDeviceType(modelNumber)))
                        {
                            return;
                        }
                    }

                    if (Index.ContainsKey(deviceAddress))
                    {
                        var entry = Index[deviceAddress];

                        // A recent entry keeps its first advertising packet until it expires, so
                        // repeat packets are dropped. Scan responses always refresh the entry,
                        // filling ScanData without touching AdvData.
                        if (entry.IsRecent && !isScanResponse)
                        {
                            return;
                        }

                        // Refreshing also restarts the entry's expiry timer, so a device that
                        // keeps advertising stays recent.
                        entry.Refresh(device, rawData, rssi, isRecoveryDevice, isScanResponse);
                    }
                    else
                    {
                        if (isScanResponse)
                        {
                            return; // Avoids some attempts from macOS where scan responses are re-registered as advertisements
                        }

                        string mapKey = deviceAddress;
                        AdvertisementIndex newEntry = new AdvertisementIndex(device, deviceAddress, deviceName, rawData, connectionType, isRecoveryDevice, rssi);

                        // An entry with a null or empty address is built but never stored.
                        if (!String.IsNullOrEmpty(mapKey))
                            Index.Add(mapKey, newEntry);
                    }
                }
            });
        }
    }
}
