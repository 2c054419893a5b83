/*
 * Simulates a BLE scanner with random mock devices. On construction it creates the configured
 * number of devices and a timer that fires every second. Each tick replaces a second timer that
 * picks one random device 10 to 29 times a second and registers its advertisement data with the
 * AdvertisementDispatcher. AdvertisementIndex holds the latest data for one device address, plus a
 * one-shot timer that clears IsRecent a second after the last refresh. OnAdvertisedDevice filters
 * by model code and fills _index under advIndexLock. SendAdvertisements turns the recent entries
 * into native devices and raises DevicesDiscovered with them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Advertisements;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Mock;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Platform.Devices.BLE;
using LorraVex.Utilities;

namespace LorraVex.Platform.BLE.Mock
{
    
    /// <summary>
    /// One entry per advertising device; it counts as recent only while its one-shot timer has not
    /// fired since creation or the last Refresh.
    /// </summary>
    public class AdvertisementIndex
    {
        static readonly int ADV_EXPIRY_TIME = 1000; // 1 second
        
        public MockNativeBleDevice Device;
        public bool IsRecent;
        private Timer timer;
        public byte[] advData;
        public bool IsRecovering;
        public short Rssi;

        public AdvertisementIndex(MockNativeBleDevice device, byte[] manData, bool isRecovering, short rssi)
        {
            Device = device;
            // A period of 0 makes the timer one-shot: it fires once, ADV_EXPIRY_TIME ms after
            // creation, unless Refresh moves it.
            timer = new Timer(MarkStale, null, ADV_EXPIRY_TIME, 0);
            IsRecent = true;
            IsRecovering = isRecovering;
            advData = manData;
            Rssi = rssi;
        }

        public void Refresh(byte[] manData, short rssi, bool isRecovering)
        {
            // Pushes the single expiry a full second past now, so an entry stays recent as long as
            // refreshes arrive less than a second apart.
            timer.Change(ADV_EXPIRY_TIME, 0);
            IsRecent = true;
            advData = manData;
            IsRecovering = isRecovering;
            Rssi = rssi;
        }

        /// <summary>
        /// Only the flag is cleared; the data stays and the entry stays in the dictionary, so
        /// readers must filter on IsRecent.
        /// </summary>
        private void MarkStale(object state)
        {
            IsRecent = false;
        }
    }

    public class MockNativeBleImplementation : IScanner
    {
        /// <summary>
        /// Bounds for the per-second rate chosen in AdvertiseDevice; Random.Next excludes its upper
        /// bound, so rates run from 10 to 29.
        /// </summary>
        private const int MaximumAdvertisementPerSecond = 30;
        private const int MinimumAdvertisementPerSecond = 10;
        /// <summary>
        /// Static, so constructing another instance replaces the logger that every instance uses.
        /// </summary>
        public static ILogger _logger;
        /// <summary>
        /// The constructor overwrites this with NumberOfMockDevices; it sets how many devices each
        /// StartScanning call creates and the index range OnMockAdvertisement draws from.
        /// </summary>
        private readonly int DeviceCount = 50;

        public event EventHandler<EventArgs> BLEStateChanged;
        public event EventHandler<EventArgs> DeviceDiscovered;
        public event EventHandler<List<INativeDevice>> DevicesDiscovered;
        private readonly System.Random _random;
        private readonly List<MockNativeBleDevice> _availableDevice;
        private bool BluetoothInitialized { get; set; }
        public bool IsScanning { get; private set; }
        public IConnector NativeConnector { get; set; }
        public bool IsBLEEnabled => true;
        private System.Threading.Timer scanTimer;
        private System.Threading.Timer scanIntervalTimer;
        private System.Threading.Timer advTimer;
        private object advIndexLock = new object();
        /// <summary>
        /// Keyed by device address; OnAdvertisedDevice adds and refreshes entries while holding
        /// advIndexLock.
        /// </summary>
        public Dictionary<string, AdvertisementIndex> _index = new Dictionary<string, AdvertisementIndex>();

        private AdvertisementDispatcher _dispatcher;

        public MockNativeBleImplementation(AdvertisementDispatcher dispatcher, ILogger logger, INordeTorService nordeTorService)
        {

            _logger = logger;
            _random = new System.Random();
            _dispatcher = dispatcher;
            DeviceCount = nordeTorService.NumberOfMockDevices;
            _availableDevice = new List<MockNativeBleDevice>();
            BluetoothInitialized = true;
            // Scanning starts at construction, so devices and timers exist without any caller
            // action.
            StartScanning(null);
        }

        public IConnector GetNativeConnector()
        {

            return NativeConnector;
        }

        private void SendAdvertisements(object state)
        {
            Task.Run(() =>
            {
                try
                {
                   List<INativeDevice> nativeDeviceList = new List<INativeDevice>();
                    // Keeps only entries whose expiry timer has not fired; the ?. also skips null
                    // values.
                    List<AdvertisementIndex> recentAdvs = _index.Values.Where(s => s?.IsRecent == true).ToList();
                    for (int i = 0; i < recentAdvs.Count(); i++)
                    {
                        AdvertisementIndex advIndex = recentAdvs[i];


                        // During a reboot a device is reported without parsing its advertisement
                        // and with a null address.
                        if (NorsaFen.Current.IsRebooting)
                        {
                            NativeDevice dev = new NativeDevice(advIndex.Device, null, DeviceConnectionType.BLE, null);
                            nativeDeviceList.Add(dev);

                        }
                        else
                        {
                            var adv = new Advertisement(advIndex.advData, advIndex.Rssi, advIndex.IsRecovering);

                            // A recovering entry passes even when its data does not parse into a
                            // valid advertisement with a serial number.
                            if ((adv != null && adv.IsValidAdvertisement && adv.SerialNumber?.Length > 0) || advIndex.IsRecovering)
                            {

                                _logger.Debug($"OnAdvertisedDevice: Peripheral is an Telnotro device, serial # = {adv.SerialNumber}, model # = {adv.ModelNumber} ");
                                // An unsupported model is logged with its raw data in hex and
                                // skipped; the other devices in the round are still reported.
                                if (!UtilityMethods.SupportedModelNumber(adv.ModelNumber))
                                {
                                    _logger.Debug($"OnAdvertisedDevice: Telnotro device serial # = {adv.SerialNumber}, model number is not supported <{UtilityMethods.ByteArrayToHexString(advIndex.advData)}> ");
                                    continue;
                                }

                                _logger.Debug("OnAdvertisedDevice: Telnotro supported device - sending it to DeviceManager via event");
                                NativeDevice nativeDevice = new NativeDevice(advIndex.Device, adv, DeviceConnectionType.BLE, advIndex.Device.DeviceAddress);
                                nativeDeviceList.Add(nativeDevice);
                            }
                            else
                            {
                                _logger.Debug("OnAdvertisedDevice: Telnotro device advertising data error");
                            }

                        }
                    }
                    // The event is raised only when at least one device qualified in this round.
                    if (nativeDeviceList.Any())
                    {
                        DevicesDiscovered(this, nativeDeviceList);
                    }

                }
                catch (Exception)
                {
                }
                finally
                {
                    // Runs whether the round finished or threw, scheduling advTimer once, one
                    // second out.
                    advTimer.Change(1000, 0);
                }
            });
        }

        public void EnableBLE()
        {
            BluetoothInitialized = true;
        }


        /// <summary>
        /// Restarts only while IsScanning is set; each restart goes through StartScanning, which
        /// appends another DeviceCount random devices to _availableDevice.
        /// </summary>
        private void RestartBLEScan(Object sender, System.Timers.ElapsedEventArgs e)
        {

            if (IsScanning)
            {
                _logger.Debug($"AndroidNativeBLEImplementation: Scanning Restarted");

                StopScanning();
                StartScanning(null);
                return;
            }

            _logger.Debug($"AndroidNativeBLEImplementation: BLE Restart timer Executed, havent restarted the scanning");
        }


        public void OnMockAdvertisement(object state)
        {
            Task.Run(async () =>
            {
                // Random.Next(DeviceCount) returns 0 to DeviceCount - 1, so with 50 devices each
                // tick picks an index from 0 to 49 among the first devices in the list.
                var device = _availableDevice.ElementAt(_random.Next(DeviceCount));
                // Random.Next(-99, -55) gives an RSSI from -99 to -56.
                await _dispatcher.RegisterNewAdvertisement(device, device.DeviceAddress, string.Empty, device.AdvertisementData,
                        DeviceConnectionType.BLE, (short)_random.Next(-99, -55), false);
            });
        }

        private void OnAdvertisedDevice(MockNativeBleDevice device, byte[] rawData, short rssi, bool isRecoveryMode = false)
        {
            Task.Run(async () =>
            {
                // The lock keeps the contains check and the Add on _index together, so two
                // advertisements from one address cannot both add an entry.
                lock (advIndexLock)
                {
                    // Core BLE Advertisement consists of 
                    // [0] - Length of data packet
                    // [1] - SDK::BLE::ADVERTISEMENT_MFG_DATA_SERIAL_BYTE = 255
                    // [2-4] Vendor ID
                    // [5-6] Model Code
                    // [7-X] Installation Site
                    if (NorsaFen.Current.IsRebooting == false && rawData != null && rawData.Length >= 7)
                    {

                        // Bytes 5 and 6 hold the model code, and the length check of at least 7
                        // makes both indexes valid. BitConverter reads them in the machine's byte
                        // order. During a reboot, or with null or short data, this check is
                        // skipped and the data goes straight to the index.
                        byte[] manModelBytes = new byte[2];
                        System.Buffer.BlockCopy(rawData, 5, manModelBytes, 0, 2);
                        if (!UtilityMethods.SupportedModelNumber(BitConverter.ToInt16(manModelBytes, 0)))
                        {
                            return;
                        }

                    }

                    // A known address is refreshed only after its entry has gone stale; data
                    // arriving while it is still recent is dropped, so an entry changes at most
                    // about once per expiry period.
                    if (_index.ContainsKey(device.DeviceAddress))
                    {
                        // If the index already has this advertisement, set it to recent if it isn't already recent
                        var advInfo = _index[device.DeviceAddress];

                        if (advInfo.IsRecent == true)
                        {
                            return;
                        }

                        advInfo.Refresh(rawData, rssi, isRecoveryMode);
                        return;
                    }


                    var deviceAddress = device.DeviceAddress;

                    var advInOut = new AdvertisementIndex(device, rawData, isRecoveryMode, rssi);
                    // An address that is null or empty gets no entry.
                    if (!string.IsNullOrEmpty(deviceAddress) && advInOut != null)
                    {
                        _index.Add(deviceAddress, advInOut);
                    }
                }
            });
        }

        /// <summary>
        /// The filter is ignored. Each call appends DeviceCount new random devices and assigns a
        /// new scanTimer that first fires AdvertiseDevice after 1 ms, then every 1000 ms.
        /// </summary>
        public void StartScanning(string filter)
        {
            Task.Run(() =>
          {
              for (var i = 0; i < DeviceCount; i++)
              {
                  _availableDevice.Add(MockNativeBleDevice.CreateRandomDevice());
              }

              scanTimer = new System.Threading.Timer(AdvertiseDevice, 0, 1, 1000);
          });
        }

        private void AdvertiseDevice(object state)
        {
            Task.Run(() =>
          {
              // Each tick disposes the previous rate timer before making one with a fresh random
              // rate, so the advertisement rate changes about once a second.
              if (scanIntervalTimer != null)
              {
                  scanIntervalTimer.Dispose();
              }
              var interval = _random.Next(MinimumAdvertisementPerSecond, MaximumAdvertisementPerSecond);
              // The period is 1000 / interval ms in integer division; for example, an interval of
              // 25 gives 40 ms, which is 25 advertisements a second, starting at once.
              scanIntervalTimer = new System.Threading.Timer(OnMockAdvertisement, 0, 0, 1000 / interval);
          });
        }

        /// <summary>
        /// Disposes both timers; CloseDevice calls StartScanning, which creates them again.
        /// </summary>
        public void StopScanning()
        {
            scanTimer.Dispose();
            scanIntervalTimer.Dispose();
        }

        public async Task<bool> CommSystemInitialized()
        {
            return BluetoothInitialized;
        }

        /// <summary>
        /// The mock opens no connections and always returns null.
        /// </summary>
        public async Task<IDevice> OpenDevice(IDevice telnotroDevice, INativeDevice deviceRepresentative, IBLECharacteristic features, CancellationToken token)
        {
            return null;
        }
        // This method is called to close the bluetooth connection with this device
        public async Task<bool> CloseDevice(IDevice device)
        {
            _logger.Debug($"MNBLE.CloseDevice: Started - invoking Device.CloseDevice");
            // Disconnects through the device itself, passing an empty string.
            var res = await device.Disconnect(string.Empty);

            // Since the device was closed, start scanning again
            this.StartScanning(null);
            return res;

        }

        protected virtual void OnDeviceDiscovered(EventArgs e)
        {
            DeviceDiscovered?.Invoke(this, e);
        }

        // This method is called when there is a change in the status of the BLE comm
        // system - on or off or unavailable or resetting.
        protected virtual void OnBLEStateChanges(EventArgs e)
        {
            BLEStateChanged?.Invoke(this, e);
        }
    }
}
