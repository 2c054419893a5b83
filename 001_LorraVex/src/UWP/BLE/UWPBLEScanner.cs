/*
 * Scans for BLE advertisements with a Windows BluetoothLEAdvertisementWatcher in active mode,
 * stored on the shared mediator, and passes their manufacturer data to an AdvertisementDispatcher.
 * The constructor builds the watcher and starts an unawaited radio lookup that tracks whether
 * Bluetooth is on. A StartScanning call made while the radio is off, or not yet known, is
 * remembered and replayed if that lookup finds it on. While scanning, a 60 second timer stops and
 * restarts the watcher. Each advertisement is handled on a pool task: while
 * NorsaFen.Current.IsRebooting is true, named advertisements are passed on with their first
 * manufacturer record; otherwise only records with company ID 197 are passed on.
 */
using LorraVex.Advertisements;
using LorraVex.Constants;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Radios;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace LorraVex.UWP.BLE
{
    internal class UWPBLEScanner : IScanner
    {
        /// <summary>
        /// Timer period in milliseconds: 60000 ms gives a forced scan restart every 60 seconds.
        /// </summary>
        private const int BLE_SCAN_RESTART_TIME = 60000;
        private readonly ILogger _logger;
        private readonly UWPBLEMediator _bleMediator;
        private readonly AdvertisementDispatcher _dispatcher;
        /// <summary>
        /// Stays false until InitBluetooth finds a Bluetooth radio in the On state, so
        /// StartScanning does nothing before then.
        /// </summary>
        private bool _isBluetoothEnabled;
        private System.Timers.Timer _restartTimer;
        /// <summary>
        /// Records a start request that came while Bluetooth was off; only the initial radio lookup
        /// in InitBluetooth acts on it.
        /// </summary>
        private bool _isScanningRequested;
        /// <summary>
        /// 197 is 0xC5, the same value as GlobalConstants.VelteTecanyID; advertisements are matched
        /// against it in normal mode.
        /// </summary>
        private static ushort ONSET_COMPANY_ID = 197;
        /// <summary>
        /// Starts at the enum's default value and is only updated by the StateChanged handler,
        /// which uses it to skip repeated events for the same state.
        /// </summary>
        private Windows.Devices.Radios.RadioState _oldState;

        public UWPBLEScanner(AdvertisementDispatcher dispatcher, UWPBLEMediator bleMediator, ILogger logger)
        {
            _bleMediator = bleMediator;
            _dispatcher = dispatcher;
            _logger = logger;
            // Runs during construction, so the watcher exists on the mediator before any
            // StartScanning call reaches it.
            InitializePlatform();
        }

        public bool IsScanning { get; private set; }

        public void InitializePlatform()
        {
            _logger.Debug("InitializePlatform: BLE initialized");

            // Creating a new advertismenet watcher to start scanning with.
            _bleMediator.BLEWatcher = new BluetoothLEAdvertisementWatcher()
            {
                ScanningMode = BluetoothLEScanningMode.Active
            };
            _bleMediator.BLEWatcher.Received += _BLEAdvertisementReceived;
            // Not awaited: the constructor returns before the radio state is known, which is why
            // StartScanning can defer a request.
            InitBluetooth();
        }

        private async Task InitBluetooth()
        {
            IReadOnlyList<Radio> radios = await Radio.GetRadiosAsync();
            // If no Bluetooth radio exists, nothing is subscribed and _isBluetoothEnabled stays
            // false, so scanning never starts.
            var bluetoothRadio = radios.FirstOrDefault(r => r.Kind == RadioKind.Bluetooth);
            if (bluetoothRadio != null)
            {
                _isBluetoothEnabled = bluetoothRadio.State == RadioState.On;
                _logger.Debug($"InitBluetooth: : {bluetoothRadio.State} / {_isBluetoothEnabled}");

                if (_isBluetoothEnabled && _isScanningRequested)
                {
                    
                    _logger.Debug($"Scanning Started After Getting Bluetooth State: {bluetoothRadio.State}");
                    _isScanningRequested = false;
                    // The filter argument is not read by StartScanning, so null is passed.
                    this.StartScanning(null);
                }

                // Only turning the radio off has an effect here, which is to stop scanning;
                // turning it back on does not restart scanning by itself.
                bluetoothRadio.StateChanged += (sender, args) =>
                {
                    if (_oldState != bluetoothRadio.State )
                    {
                        _oldState = bluetoothRadio.State;
                        _logger.Debug($"Bluetooth Radio State Changed: {bluetoothRadio.State}");
                        _isBluetoothEnabled = bluetoothRadio.State == RadioState.On;
                        if (_isBluetoothEnabled == false)
                        {
                            this.StopScanning();
                        }
                    }
                    
                };
            }
        }

        public void StartScanning(string filter)
        {
            _logger.Debug($"StartScanning: Entered StartScanning in UWP: {IsScanning} / {_isBluetoothEnabled}");
            // Examples: not scanning with Bluetooth off gives true, so the request is kept; not
            // scanning with Bluetooth on gives false; already scanning always gives false.
            _isScanningRequested = !IsScanning && !_isBluetoothEnabled;

            if (IsScanning == true || _isBluetoothEnabled == false)
            {
                return;
            }
            _logger.Debug("StartDeviceDiscovery: Entered StartDeviceDiscovery in UWP");
            IsScanning = true;

            // Start is only called from these three states; in any other state the watcher is left
            // as it is, but IsScanning is still set to true.
            if (_bleMediator.BLEWatcher.Status == BluetoothLEAdvertisementWatcherStatus.Created ||
                _bleMediator.BLEWatcher.Status == BluetoothLEAdvertisementWatcherStatus.Stopped ||
                _bleMediator.BLEWatcher.Status == BluetoothLEAdvertisementWatcherStatus.Aborted)
            {
                _bleMediator.BLEWatcher.Start();
            }

            StatsManager.Shared.SetStartTimeToNow();

            // Timer to restart BLE scanning
            if (_restartTimer != null)
            {
                // Any earlier timer is torn down first, so repeated starts, including those from
                // RestartBLEScan, leave only one restart timer running.
                try
                {
                    _restartTimer.Stop();
                    _restartTimer.Elapsed -= RestartBLEScan;
                    _restartTimer.Dispose();
                }
                catch (Exception ex)
                {
                    _logger.Error("Error disposing old restart timer: " + ex.Message + " " + ex.StackTrace);
                }
                finally
                {
                    _restartTimer = null;
                }
            }

            // A System.Timers.Timer repeats by default and raises Elapsed on a pool thread, so
            // RestartBLEScan runs off the caller's thread every 60 seconds.
            _restartTimer = new System.Timers.Timer(BLE_SCAN_RESTART_TIME);
            _restartTimer.Elapsed += RestartBLEScan;
            _restartTimer.Start();
        }

        private void RestartBLEScan(object sender, System.Timers.ElapsedEventArgs e)
        {
            // StopScanning disposes the timer that is firing right now, and StartScanning then
            // builds a new one, so the restart cycle carries on.
            if (IsScanning)
            {
                _logger.Debug("UWPBleScanner.RestartBLEScan: Scanning Restarted");
                StopScanning();
                // Blocks the timer's pool thread for 2 seconds between stop and start; if
                // Bluetooth turns off during that pause, StartScanning defers the request instead.
                Task.Delay(2000).Wait();
                StartScanning(null);
            }
            else
            {
                _logger.Debug(
                    "UWPBleScanner.RestartBLEScan: BLE Restart timer Executed, havent restarted the scanning");
            }
        }

        public void StopScanning()
        {
            _logger.Debug("UWPBleScanner.StopDeviceDiscovery: Entered StopDeviceDiscovery in UWP");
            _bleMediator.BLEWatcher.Stopped += (watcher, btAdv) =>
            {
                return;
            };

            // IsScanning is cleared even if the watcher was never started, so the next
            // StartScanning call can proceed.
            _bleMediator.BLEWatcher.Stop();
            IsScanning = false;

            // Disposing the timer here ends automatic restarts until the next StartScanning call.
            if (_restartTimer != null)
            {
                try
                {
                    _restartTimer.Stop();
                    _restartTimer.Elapsed -= RestartBLEScan;
                    _restartTimer.Dispose();
                }
                catch (Exception ex)
                {
                    _logger.Error("Error disposing restart timer: " + ex.Message + " " + ex.StackTrace);
                }
                finally
                {
                    _restartTimer = null;
                }
            }
        }

        private void _BLEAdvertisementReceived(BluetoothLEAdvertisementWatcher watcher,
            BluetoothLEAdvertisementReceivedEventArgs btAdv)
        {
            // The watcher's event returns at once; the work runs on the thread pool, so several
            // advertisements may be handled at the same time.
            _ = Task.Run(async () =>
            {
                if (NorsaFen.Current.IsRebooting == true)
                {
                    // While rebooting, advertisements without a local name are dropped before any
                    // manufacturer data is read.
                    if(string.IsNullOrEmpty(btAdv.Advertisement.LocalName))
                    {
                        return;
                    }

                    byte[] dtaBytes = null;
                    byte[] bytes = null;
                    _logger.Debug($"UWPBLEScanner._BLEAdvertisementReceived Address: {btAdv.BluetoothAddress.ToString()}, LocalName: {btAdv.Advertisement.LocalName}, ManData: {btAdv.Advertisement.ManufacturerData}");

                    // If ManufacturerData is null, nothing is registered; if it is empty, the
                    // advertisement is registered with null data.
                    if (btAdv.Advertisement.ManufacturerData != null)
                    {
                        byte[] data = null;
                        if (btAdv.Advertisement.ManufacturerData.Count > 0)
                        {
                            // Only the first manufacturer record is used here, whatever its
                            // company ID.
                            var manData = btAdv.Advertisement.ManufacturerData[0];
                            LogAdvertisementComponents(btAdv.Advertisement, manData, btAdv.BluetoothAddress);
                            data = new byte[(int)manData.Data.Length];
                            using (var reader = DataReader.FromBuffer(manData.Data))
                            {
                                reader.ReadBytes(data);
                            }

                            dtaBytes = data;
                            if (dtaBytes.Length > 1)
                            {
                                bytes = new byte[dtaBytes.ToArray().Length - 2];
                                System.Buffer.BlockCopy((dtaBytes.ToArray()), 2, bytes, 0, bytes.Length);
                            }
                        }

                        // Advertisements handled in this branch are always registered as not
                        // connectable.
                        await _dispatcher.RegisterNewAdvertisement(btAdv, btAdv.BluetoothAddress.ToString(), btAdv.Advertisement.LocalName, data, DeviceConnectionType.BLE, btAdv.RawSignalStrengthInDBm, false);
                    }
                }
                else
                {
                    // Each matching record is registered separately, so an advertisement with two
                    // records carrying ID 197 is registered twice.
                    foreach (BluetoothLEManufacturerData manData in btAdv.Advertisement.ManufacturerData)
                    {
                        // We only care about Onset devices. No idea why this is here, but ok.
                        if (manData.CompanyId == ONSET_COMPANY_ID)
                        {
                            LogAdvertisementComponents(btAdv.Advertisement, manData, btAdv.BluetoothAddress);
                            var data = new byte[(int)manData.Data.Length];
                            using (var reader = DataReader.FromBuffer(manData.Data))
                            {
                                reader.ReadBytes(data);
                            }
                            // Only scan-response advertisements are marked connectable; all other
                            // advertisement types are passed on as not connectable.
                            var isConnectable = (btAdv.AdvertisementType == BluetoothLEAdvertisementType.ScanResponse);
                            await _dispatcher.RegisterNewAdvertisement(btAdv, btAdv.BluetoothAddress.ToString(), btAdv.Advertisement.LocalName, data, DeviceConnectionType.BLE, btAdv.RawSignalStrengthInDBm, isConnectable);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Logs the parts of an advertisement for debugging only. The company ID is formatted as
        /// four hex digits, so 197 is logged as 00C5.
        /// </summary>
        private void LogAdvertisementComponents(BluetoothLEAdvertisement advertisement, BluetoothLEManufacturerData manData, ulong bluetoothAddress)
        {
            _logger.Debug("");
            // Get the Local Name from the advertisement
            _logger.Debug("Advertisement Data: " + advertisement.LocalName);

            // Show ManufacturerData's CompanyID
            String velteTecanyID = String.Format("{0:X4}", manData.CompanyId);
            _logger.Debug("ONSET ID: " + velteTecanyID);
            _logger.Debug(" FOUND ONSET ID: " + velteTecanyID);

            // Print Local Name of the Advertisement
            String localName = advertisement.LocalName;
            _logger.Debug("Local Name: " + localName);
            _logger.Debug("Bluetooth Adress: " + bluetoothAddress);

            // Bluetooth Advertisement's ServicesUUID (Guid)
            if (advertisement.ServiceUuids != null)
            {
                // Each service UUID goes into its own debug line.
                foreach (Guid uuid in advertisement.ServiceUuids)
                {
                    _logger.Debug("     Guid: " + uuid.ToString());
                }
            }
        }
    }
}
