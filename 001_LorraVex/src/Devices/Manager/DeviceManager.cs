/*
 * Keeps the shared collection of discovered devices and drives scanning and connections through
 * the registered IDeviceService instances. Both advertisement dispatchers feed
 * AdvertisementHandler, which works under thisLock on a thread-pool task. It adds new devices and
 * updates known ones. While NorsaFen reports a reboot, it instead matches known devices against
 * the addresses given to StartScanning and raises DFUModeDeviceFound. Each batch that yields
 * devices is published as a DeviceDataChangeMessage. Connect stops scanning while connecting and
 * restarts it when no stream results. DeviceHousekeeping ages the same collection through
 * RetrieveDeviceReps and RemoveDeviceFromList.
 */
using LorraVex.Advertisements;
using LorraVex.Common;
using LorraVex.Common.APIExceptions;
using LorraVex.Devices.Connection;
using LorraVex.Devices.States;
using LorraVex.Logs;
using LorraVex.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Platform.Devices;
using LorraVex.Platform.BLE;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;

namespace LorraVex.Devices.Manager
{
    public class DeviceManager : IDeviceManager
    {
        /// <summary>
        /// Guards discoveredDevices between the advertisement task and the public lookups and
        /// removal; a whole advertisement batch, including its publish, runs while holding it.
        /// </summary>
        private readonly object thisLock = new object();
        /// <summary>
        /// Keyed by the native device's DeviceAddress, so a later advertisement from the same
        /// address updates the existing entry instead of adding one.
        /// </summary>
        internal Dictionary<string, IDevice> discoveredDevices; //k:device address, v:IDevice object reference
        /// <summary>
        /// Resolved once in the constructor; services are picked by their ScanningMode for scanning
        /// and by connection type for connect and disconnect.
        /// </summary>
        private readonly List<IDeviceService> deviceServices;
        protected readonly ILogger _logger;

        /// <summary>
        /// Set by StartScanning and cleared by StopScanning; read only while rebooting, to decide
        /// which known devices count as found in DFU mode. When null, no device matches.
        /// </summary>
        private string[]? _addresses;

        public DeviceManager(AdvertisementDispatcher dispatcher, USBAdvertisementDispatcher usbdispatcher,ILogger logger)
        {
            this.dispatcher = dispatcher;
            this.usbDispatcher = usbdispatcher;
            deviceServices = NorsaFen.Current.GetAllInstances<IDeviceService>().ToList();
            _logger = logger;

            // Starts as All, so StartScanning starts every service unless SetScanningMode is
            // called first.
            this.ScanningMode = ScanningMode.All;

            _logger.Debug($"Constructor: ScanningMode is {this.ScanningMode}");

            discoveredDevices = new Dictionary<string, IDevice>();

            // Both dispatchers share one handler; thisLock keeps their batches from interleaving.
            dispatcher.AdvertisementDispatcherHandler += AdvertisementHandler;

            usbDispatcher.AdvertisementDispatcherHandler += AdvertisementHandler;

            //register for connection state change messages here
            NorsaFen.Current.Subscribe<DeviceConnectionStateChangedMessege>(DeviceConnectionStateChanged_Handler);
        }

        /// <summary>
        /// Read on each StartScanning call, so changing it does not affect services already
        /// started; StopScanning ignores it.
        /// </summary>
        public ScanningMode ScanningMode
        {
            get;
            set;
        }

        #region events
        public event EventHandler<IDevice>? DFUModeDeviceFound;
        #endregion

        public AdvertisementDispatcher dispatcher { get; }
        public USBAdvertisementDispatcher usbDispatcher { get; }

        #region IDeviceManager implementation
        /// <summary>
        /// True only when every service reports scanning; with no registered services it is true.
        /// </summary>
        public bool IsScanning => deviceServices.TrueForAll(d => d.IsScanning);

        public void SetScanningMode(ScanningMode scanningMode)
        {
            this.ScanningMode = scanningMode;
        }

        public Task<IDataStream?> Connect(IDevice device, DeviceConnectionMode connectionMode, CancellationToken cancellationToken)
        {
            return Task.Run(async () =>
            {
                try
                {
                    // Scanning is stopped on all services before connecting, whichever service
                    // then makes the connection.
                    StopScanning();
                    // Get the correct device service for the connection type
                    IDataStream? stream = await GetDeviceServiceFor(device.Properties.DeviceConnectionType.Value!)!.Connect(device, connectionMode, cancellationToken);
                    await Task.Delay(100);
                    // A null stream means no connection, so scanning resumes; after a successful
                    // connection it stays stopped.
                    if(stream == null)
                    {
                        StartScanning(null);
                    }
                    return stream;

                }
                catch (OperationCanceledException e)
                {
                    // Cancellation restarts scanning and then propagates to the caller. Any other
                    // exception is logged and turned into a null stream.
                    _logger.Debug("AndroidBLEDeviceService.Connect: Exception: Operation Cancelled" + e.Message);
                    StartScanning(null);
                    throw;
                }
                catch (Exception e)
                {
                    {
                        _logger.Debug("Connect: Caught exception " + e.Message);
                        StartScanning(null);
                        return (IDataStream?)null;
                    }
                }
            });
        }

        public Task<bool> Disconnect(IDevice device)
        {
            // No exception handling here: an unmatched connection type throws, and faults from the
            // service reach the caller.
            return GetDeviceServiceFor(device.Properties.DeviceConnectionType.Value!)!.Disconnect(device);
        }



        public IEnumerable<IDevice> Find(Func<IDevice, bool> predicate)
        {
            // Filtered copy taken under thisLock, so later advertisements do not affect it.
            lock (thisLock)
            {
                // The predicate runs while thisLock is held, so a slow predicate holds up
                // advertisement batches.
                return discoveredDevices.Values.Where(s => predicate(s)).ToList();
            }
        }
        #endregion

        #region private methods
        private void DeviceConnectionStateChanged_Handler(DeviceConnectionStateChangedMessege obj)
        {
        }

        private IDeviceService? GetDeviceServiceFor(DeviceConnectionType connectionType)
        {
            switch (connectionType)
            {
                case DeviceConnectionType.BLE:
                    // Each connection type takes the first service whose ScanningMode matches; any
                    // other type yields null.
                    return deviceServices.FirstOrDefault(s => s.ScanningMode == ScanningMode.BLE);
                case DeviceConnectionType.USB:
                    return deviceServices.FirstOrDefault(s => s.ScanningMode == ScanningMode.USB);
                case DeviceConnectionType.Network:
                    return deviceServices.FirstOrDefault(s => s.ScanningMode == ScanningMode.Network);
                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Item1 lists advertising native devices, which become new or updated entries. Item2 lists
        /// devices to republish, and the USB ones among them are marked gone. The handler returns
        /// at once because the work runs on a thread-pool task.
        /// </summary>
        private void AdvertisementHandler(object? sender, ValueTuple<List<INativeDevice>?, List<INativeDevice>?> snap)
        {
            Task.Run(async() =>
            {
                // The whole batch, up to and including the publish, runs under thisLock, so two
                // batches never interleave and readers see the collection before or after a batch.
                lock (thisLock)
                {
                    var syncLock = new object();
                    List<IDevice> currentlyAdvertisingDevices = new();
                    List<IDevice> currentlyDisconnectedDevices = new();
                    if (snap.Item1 != null)
                    {
                        foreach (INativeDevice nativeDevice in snap.Item1)
                        {
                            if (nativeDevice != null)
                            {

                                var recentNativeDevice = nativeDevice;

                                _logger.Debug($"DeviceDiscoveredImpl: {recentNativeDevice.SerialNumber} IsBootLoadingOn {NorsaFen.Current.IsRebooting}");

                                // While rebooting, no entries are added and UpdateDevice is not
                                // called. An address that is in _addresses and already in the
                                // collection only gets its native reference swapped and
                                // DFUModeDeviceFound raised, and nothing from this branch is
                                // published.
                                if (NorsaFen.Current.IsRebooting)
                                {
                                    _logger.Debug("DeviceDiscoveredImpl: DFU Mode ON " + recentNativeDevice.SerialNumber + " finding the device object in collection");
                                    if (_addresses != null && _addresses.Any(e => e == recentNativeDevice!.DeviceAddress) && discoveredDevices.ContainsKey(recentNativeDevice!.DeviceAddress))
                                    {
                                        _logger.Debug($"DeviceDiscoveredImpl: DFU Mode ON {recentNativeDevice.SerialNumber} | {recentNativeDevice.DeviceAddress} found device object");
                                        IDevice device = discoveredDevices.Values.First(e => e.DeviceAddress == recentNativeDevice.DeviceAddress);
                                        (device.NativeDevice as NativeDevice)!.UpdateReference(recentNativeDevice.Ref, recentNativeDevice.Advertisement, recentNativeDevice.ConnectionType);
                                        DFUModeDeviceFound?.Invoke(this, device);
                                    }

                                }
                                else
                                {
                                    // Example: the first advertisement from an address creates a
                                    // Device and adds it, and the next one from that address takes
                                    // the update branch below. Either way the device goes on the
                                    // publish list, unless it is in DFU mode.
                                    if (discoveredDevices.ContainsKey(recentNativeDevice.DeviceAddress) == false)
                                    {
                                        // if it does not exist, make a new one and add it to the collection of devices
                                        Device deviceRep = new(_logger, recentNativeDevice);
                                        discoveredDevices.Add(recentNativeDevice.DeviceAddress!, deviceRep);
                                        _logger.Debug($"DeviceDiscoveredImpl: Added serial number {recentNativeDevice.SerialNumber} & {(recentNativeDevice.ConnectionType == DeviceConnectionType.USB ? deviceRep.NativeDevice.Advertisement.ModelNumber : deviceRep.NativeDevice.Advertisement.PacketRevision)} to the collection");

                                        lock (syncLock)
                                        {
                                            currentlyAdvertisingDevices.Add(deviceRep);
                                        }
                                    }
                                    else
                                    {
                                        discoveredDevices.TryGetValue(recentNativeDevice.DeviceAddress, out IDevice? disc);

                                        if (disc != null)
                                        {
                                            // A device flagged IsDFUMode is neither updated nor
                                            // published from advertisements.
                                            if (disc.IsDFUMode == true)
                                            {
                                                _logger.Debug("DeviceManager.DeviceDiscoveredImpl : Ignored some of the advertisements which are escaped from the isBootloading flag of NorsaFen because of the lock on the code and multiple frequent advertisements.");
                                                // Only this device is skipped; the rest of the
                                                // batch is still handled.
                                                continue;
                                            }
                                            (disc as Device)!.UpdateDevice(recentNativeDevice);
                                            _logger.Debug($"DeviceDiscoveredImpl: Serial number {recentNativeDevice.SerialNumber} & {recentNativeDevice.Advertisement!.PacketRevision} updated in the collection");

                                            lock (syncLock)
                                            {
                                                currentlyAdvertisingDevices.Add(disc);
                                            }
                                        }
                                        else
                                        {
                                            _logger.Error($"DeviceDiscoveredImpl: Serial number {recentNativeDevice.SerialNumber} not found in the collection");
                                        }
                                    }

                                    _logger.Verbose($"DeviceDiscoveredImpl: There are {discoveredDevices.Count} entries in the collection");
                                }
                            }
                            else
                            {
                                _logger.Debug("DeviceDiscoveredImpl: Object received was not an instance of BLEDeviceRep - ignored");
                                return;
                            }
                        }
                    }


                    if (snap.Item2 != null)
                    {
                        foreach (INativeDevice nativeDevice in snap.Item2)
                        {
                            if (nativeDevice != null)
                            {
                                var recentNativeDevice = nativeDevice;
                                // Only addresses already in the collection are handled. A USB
                                // entry is marked gone but stays in discoveredDevices, and non-USB
                                // entries are republished unchanged. DeviceHousekeeping skips USB
                                // devices, so this is where they turn gone.
                                if (discoveredDevices.ContainsKey(recentNativeDevice.DeviceAddress))
                                {
                                    discoveredDevices.TryGetValue(recentNativeDevice.DeviceAddress, out IDevice? disc);

                                    lock (syncLock)
                                    {
                                        if (recentNativeDevice.ConnectionType == DeviceConnectionType.USB)
                                        {
                                            // USB devices will not advertise again, so they are marked as gone here
                                            ((disc as Device)!.Properties.PresenceState as DeviceProperty)!.UpdateValueInternally(PresenseState.GONE);
                                        }
                                        currentlyAdvertisingDevices.Add(disc!);
                                    }

                                }
                                else
                                {
                                    _logger.Error($"DeviceDiscoveredImpl: Serial number {recentNativeDevice.SerialNumber} not found in the collection");
                                }

                                _logger.Verbose($"DeviceDiscoveredImpl: There are {discoveredDevices.Count} entries in the collection");
                            }
                        }

                    }

                    // Nothing is published for a batch that produced no devices, such as one
                    // handled entirely in the rebooting branch.
                    if (currentlyAdvertisingDevices.Any() || currentlyDisconnectedDevices.Any())
                    {
                        // Notify the DeviceModel Layer to Update view model 1.Completed Scanning 2.Got New Device 3.Found and Updated already discovered Device
                        Messenger.Current.Publish<DeviceDataChangeMessage>(new DeviceDataChangeMessage()
                        {
                            DiscoveredDevices = currentlyAdvertisingDevices
                        });
                    }
                }
            });
        }

        public void StartScanning(string[]? addresses)
        {
            // The task is not returned, so this call returns before any service starts, and
            // exceptions other than BLE_READY_EXCEPTION never reach the caller.
            Task.Run(() =>
            {
                try
                {
                    _logger.Information($"Device Manager StartScanning Called: {this.ScanningMode}");
                    _addresses = addresses;

                    List<IDeviceService> deviceCall = deviceServices;

                    // With All, every service starts; otherwise only the services whose
                    // ScanningMode equals the current mode. Example: mode USB starts only the USB
                    // service.
                    if (this.ScanningMode != ScanningMode.All)
                    {
                        deviceCall = deviceServices.Where(s => s.ScanningMode == this.ScanningMode).ToList();
                    }
                    deviceCall.ForEach(s => { s.StartScanning(addresses); });

                    // Reached only when no service threw; after a BLE_READY_EXCEPTION the stats
                    // start time is not set, though services before the throwing one have already
                    // started.
                    StatsManager.Shared.SetStartTimeToNow();
                }
                catch (BLE_READY_EXCEPTION)
                {
                    _logger.Debug("StartDeviceDiscovery: Caught BLE not ready exception");
                }
            });
        }

        public void StopScanning()
        {
            // Clearing the addresses ends DFU matching in AdvertisementHandler; every service is
            // stopped, whatever ScanningMode is set.
            _addresses = null;
            deviceServices.ForEach(s => s.StopScanning());
        }

        public List<IDevice> RetrieveDeviceReps()
        {
            // Returns a snapshot copy taken under thisLock.
            lock (thisLock)
            {
                return discoveredDevices.Values.ToList();
            }
        }

        public bool RemoveDeviceFromList(IDevice telnotroDevice)
        {
            lock (thisLock)
            {
                // Removes by DeviceAddress and returns false when no entry has that address;
                // DeviceHousekeeping calls this for gone devices.
                return discoveredDevices.Remove(telnotroDevice.DeviceAddress);
            }
        }

        private object? RetrieveDeviceHandle(string deviceAddress)
        {
            foreach (NativeDevice device in discoveredDevices.Values)
            {
                if (device.DeviceAddress.Equals(deviceAddress))
                {
                    return device.Ref;
                }
            }

            return null;
        }

        public IDevice? FindBySerialNumber(string serialNumber)
        {
            // Throws if a device has no serial number value; returns the first match or null.
            // Searched under thisLock, so advertisements do not change the collection meanwhile.
            lock (thisLock)
            {
                return discoveredDevices.Values.FirstOrDefault(c => c.Properties.SerialNumber.Value!.Equals(serialNumber));
            }
        }
        #endregion
    }
}
