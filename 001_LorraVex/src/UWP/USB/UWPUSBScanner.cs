/*
 * Watches for USB HID interfaces and reports those whose device id contains the manufacturer id to
 * a USBAdvertisementDispatcher. A DeviceWatcher built in the constructor raises added, updated and
 * removed events. Added devices are stored in an id-keyed map and matched to a HidSharp device by
 * path, and later updates and removals act only on ids found in that map. Enabled devices are
 * registered with the dispatcher and disabled or removed ones unregistered. IsScanning controls
 * the watcher's life: StartScanning starts it, StopScanning stops it, and a stop while the flag is
 * still set restarts it.
 */
using LorraVex.Advertisements;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Windows.Devices.Enumeration;
using HidSharp;

namespace LorraVex.UWP.USB
{
    internal class UWPUSBScanner : IScanner
    {
        private readonly USBAdvertisementDispatcher _dispatcher;

        private readonly ILogger _logger;

        private readonly string _manufacturerId = "HID#VID_0F1B";
        private readonly string _vendorId = "0F1B";

        private readonly DeviceWatcher _watcher;

        /// <summary>
        /// Filled only by ProcessDeviceInfo and cleared on every watcher start, so update and
        /// removal events for devices not added since the last start are ignored.
        /// </summary>
        private readonly Dictionary<string, DeviceInformation> _devinfoMap;
        
        /// <summary>
        /// HidSharp devices whose path contains a watched device id, compared without case; kept in
        /// step with each device's enabled state on updates.
        /// </summary>
        private List<HidDevice> hiddevices;

        private Timer _timer;

        public UWPUSBScanner(USBAdvertisementDispatcher dispatcher, ILogger logger)
        {
            _dispatcher = dispatcher;
            _logger = logger;
            hiddevices = new List<HidDevice>();

            _devinfoMap = new Dictionary<string, DeviceInformation>();

            //Get all by interface class, instead of specific VID and PID in case there are more than one.
            var usbSelector = @"System.Devices.InterfaceClassGuid:=""{4D1E55B2-F16F-11CF-88CB-001111000030}""";

            _watcher = DeviceInformation.CreateWatcher(usbSelector);
            _watcher.Added += OnDeviceAdded;
            _watcher.Removed += OnDeviceRemoved;
            _watcher.Updated += OnDeviceUpdated;
            _watcher.Stopped += OnWatcherStopped;
        }

        public bool IsScanning { get; private set; }

        /// <summary>
        /// Exceptions are caught and logged here because the method is async void; a call while
        /// already scanning does nothing. IsScanning is set before the await so overlapping calls
        /// do not both enter.
        /// </summary>
        public async void StartScanning(string filter)
        {
            if (!IsScanning)
            {
                _logger.Information("SCANNER STARTSCANNING ");
                try
                {
                    IsScanning = true;

                    var deviceinfocoll = await DeviceInformation.FindAllAsync();
                    _devinfoMap.Clear();
                    StartWatcher();
                }
                catch (Exception e)
                {
                    _logger.Error("Caught exception in StartScanning. " + e.Message + ". Stacktrace is " + e.StackTrace);
                }
            }
        }

        /// <summary>
        /// Starts the watcher only from the Created, Stopped or Aborted states; in any other state
        /// the call does nothing.
        /// </summary>
        internal void StartWatcher()
        {
            if (_watcher.Status == DeviceWatcherStatus.Created || _watcher.Status == DeviceWatcherStatus.Stopped ||
                    _watcher.Status == DeviceWatcherStatus.Aborted)
            {
                _logger.Information("StartWatcher Called");
                _devinfoMap.Clear();
                _watcher.Start();
                IsScanning = true;
            }
        }

        private void OnDeviceUpdated(DeviceWatcher sender, DeviceInformationUpdate updatedDevice)
        {
            System.Threading.Tasks.Task.Delay(500);
            _logger.Information("SCANNER ONDEVICEUPDATED -> " + updatedDevice.Id);
            DeviceInformation deviceInfo;
            // Updates for ids the map does not hold are dropped.
            if (_devinfoMap.TryGetValue(updatedDevice.Id, out deviceInfo))
            {
                deviceInfo.Update(updatedDevice);
                _logger.Information($"Device Updated -> {deviceInfo.Id}/{deviceInfo.IsEnabled}");
                // Maintain a list of Hid devices using the USB(v1) Scanner

                var hidDevice = (DeviceList.Local.GetHidDevices().Where(x=> x.DevicePath.ToLower().Contains(updatedDevice.Id.ToLower()))).FirstOrDefault();
                // An enabled device joins the HID list; a device that was listed and is now
                // disabled leaves it, and its updated info is stored again.
                if (!hiddevices.Contains(hidDevice) && deviceInfo.IsEnabled) hiddevices.Add(hidDevice);
                else if (hiddevices.Contains(hidDevice) && !deviceInfo.IsEnabled)
                {
                    hiddevices.Remove(hidDevice);
                    ProcessDeviceInfo(deviceInfo);
                }
                // Registration follows the enabled state on every update, so the dispatcher may
                // receive repeated registrations for the same id.
                if (deviceInfo.IsEnabled)
                {
                    _dispatcher.RegisterUSBConnection(deviceInfo, deviceInfo.Id, UtilityMethods.EncodeToBytes(deviceInfo.Name), hidDevice);
                }
                else
                {
                    _dispatcher.UnregisterUSBConnection(deviceInfo, deviceInfo.Id, UtilityMethods.EncodeToBytes(deviceInfo.Name));
                }
            }
        }
        private void OnDeviceAdded(DeviceWatcher sender, DeviceInformation device)
        {
            _logger.Information($"SCANNER OnDeviceAdded-> {device.Id}/{device.IsEnabled}/{device.Name}");

            // Only ids that contain the manufacturer id are tracked; others are logged and
            // ignored.
            if (device.Id.Contains(_manufacturerId))
            {
                _logger.Information($"Device Added -> {device.Id}/{device.IsEnabled}/{device.Name}");

                // Maintain a list of Hid devices using the USB(v1) Scanner
                var hidDevice = (DeviceList.Local.GetHidDevices().Where(x => x.DevicePath.ToLower().Contains(device.Id.ToLower()))).FirstOrDefault();
                if (!hiddevices.Contains(hidDevice)) hiddevices.Add(hidDevice);

                // Stored before registering, so later update and removal events find it.
                ProcessDeviceInfo(device);
                if (device.IsEnabled)
                {
                    _dispatcher.RegisterUSBConnection(device, device.Id, UtilityMethods.EncodeToBytes(device.Name), hidDevice);
                }
                else
                {
                    _dispatcher.UnregisterUSBConnection(device, device.Id, UtilityMethods.EncodeToBytes(device.Name));
                }
            }
            else
            {
                _logger.Information($"SCANNER OnDeviceAdded else-> {device.Id}/{device.IsEnabled}/{device.Name}");
            }
        }

        /// <summary>
        /// Replaces any entry with the same id, since Dictionary.Add throws on a duplicate key.
        /// </summary>
        private void ProcessDeviceInfo(DeviceInformation device)
        {
            _logger.Information($"SCANNER ProcessDeviceInfo entered-> {device.Id}/{device.IsEnabled}/{device.Name}");
            if (_devinfoMap.ContainsKey(device.Id))
            {
                _devinfoMap.Remove(device.Id);
            }

            _devinfoMap.Add(device.Id, device);
        }

        private void OnDeviceRemoved(DeviceWatcher sender, DeviceInformationUpdate updatedDevice)
        {
            DeviceInformation deviceInfo;
            // The entry stays in the map after removal; only the dispatcher is told, using the
            // name from the stored info.
            if (_devinfoMap.TryGetValue(updatedDevice.Id, out deviceInfo))
            {
                deviceInfo.Update(updatedDevice);
                _logger.Information($"Device Removed -> {deviceInfo.Id}/{deviceInfo.IsEnabled}/{deviceInfo.Name}");
                _dispatcher.UnregisterUSBConnection(deviceInfo, updatedDevice.Id, UtilityMethods.EncodeToBytes(deviceInfo.Name));
            }
        }

        private void OnWatcherStopped(DeviceWatcher sender, object args)
        {
            _logger.Information("SCANNER WATCHER STOPPED");
            // The watcher is restarted whenever it stops while scanning is still wanted;
            // StopScanning clears the flag right after calling Stop.
            if (IsScanning)
            {
                _devinfoMap.Clear();
                _watcher.Start();
            }
        }

        public void StopScanning()
        {
            try
            {
                // Stop is called only from Started or EnumerationCompleted, while IsScanning is
                // cleared in every case, so a later Stopped event does not restart the watcher.
                if (_watcher.Status == DeviceWatcherStatus.Started ||
                    _watcher.Status == DeviceWatcherStatus.EnumerationCompleted)
                {
                    if (_watcher.Status != DeviceWatcherStatus.Stopped)
                    {
                        _logger.Information("Watcher stopped");
                        _watcher.Stop();
                    }
                }

                IsScanning = false;
            }
            catch (Exception e)
            {
                _logger.Error("Caught exception in StopScanning. " + e.Message + ". Stacktrace is " + e.StackTrace);
            }
        }
    }
}
