/*
 * Ages the non-USB devices held by DeviceManager by their native timestamp, marking them stale or
 * gone and publishing the changes. A device that has not advertised for longer than the stale
 * threshold is marked STALE and kept. A device past the gone threshold is marked GONE and removed
 * from the manager. Each scan that finds any such devices publishes them in one
 * DeviceDataChangeMessage. Thresholds are chosen per platform. StartUpHousekeepingTask starts a
 * timer that runs a scan on a thread-pool task every 15 seconds, and
 * HousekeepingStateChangeMessage toggles a flag that makes scans return early.
 */
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Devices.States;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Platform;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

namespace LorraVex.Devices.Manager
{
    // This singleton is to manage the list of devices that have been discovered. This list
    // is used by the higher layer to determine what is in/out and the state of the device.
    public sealed class DeviceHousekeeping
    {
        /// <summary>
        /// Created on the first read of Instance; the constructor subscribes to state messages, so
        /// that first read needs NorsaFen.Current ready.
        /// </summary>
        private static DeviceHousekeeping? instance = null;

        /// <summary>
        /// Timer period between scans, also used to report the next run time when a scan is
        /// skipped.
        /// </summary>
        private const int NEXT_RUN_DELAY_MILLIS = 15000;

        private readonly ILogger? _logger;
        private readonly IPlatformInfo? _platformService;

        public Timer? scanTimer;
        /// <summary>
        /// Set and cleared by HousekeepingStateChange_Handler and read at the start of each scan;
        /// while true, a scan only logs.
        /// </summary>
        private bool _suspended = false;
        /// <summary>
        /// Null when NorsaFen.Current.DeviceManager is not a DeviceManager; each scan then throws
        /// at RetrieveDeviceReps and the exception is only logged.
        /// </summary>
        private readonly DeviceManager? deviceManager;

        private DeviceHousekeeping()
        {
            _logger = NorsaFen.Current.GetInstance<ILogger>();
            deviceManager = NorsaFen.Current.DeviceManager as DeviceManager;
            _platformService = NorsaFen.Current.GetInstance<IPlatformInfo>();

            NorsaFen.Current.Subscribe<HousekeepingStateChangeMessage>(HousekeepingStateChange_Handler);
        }

        public static DeviceHousekeeping Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DeviceHousekeeping();
                }
                return instance;
            }
        }

        public Task ScanDeviceList()
        {
            // Each call runs on its own thread-pool task; callers may await it, but the timer
            // callback discards it.
            return Task.Run(() =>
            {
                DateTime now = DateTime.Now;

                if (_suspended == true)
                {
                    _logger?.Debug($"ScanDeviceList: In Suspended state at {now}, run again at {now.AddMilliseconds(NEXT_RUN_DELAY_MILLIS)}");
                    return;

                }

                try
                {
                    // Example on Android (30/600): with now at 12:00:00 the stale cutoff is
                    // 11:59:30 and the gone cutoff is 11:50:00, so a device last seen at 11:55:00
                    // turns STALE, one at 11:49:00 turns GONE, and one at 11:59:45 is left alone.
                    PlatformThreshold platformThreshold = GetCurrentPlatformThreshold();

                    //anything that has not advertised since this time is "stale"
                    var timestampPastLastAd = now.AddSeconds(-platformThreshold.STALE_THRESHOLD_SECONDS);

                    //anything that has not advertised since this time is "gone"
                    var timestampPastLastStale = now.AddSeconds(-platformThreshold.GONE_THRESHOLD_SECONDS);

                    // RetrieveDeviceReps returns a copy, so removing gone devices inside the loop
                    // does not disturb this enumeration.
                    var currentList = deviceManager!.RetrieveDeviceReps();
                    var goneOrStaleList = new List<IDevice>();

                    foreach (IDevice device in currentList)
                    {
                        //only non-USB devices are aged here

                        if (device.Properties.DeviceConnectionType.Value != DeviceConnectionType.USB)
                        {
                            // A native device that is not a NativeDevice makes this null and
                            // throws, ending the scan in the catch below with nothing published.
                            var nativeDevice = device.NativeDevice as NativeDevice;
                            var deviceTimestamp = nativeDevice!.Timestamp;

                            // The gone test must come first: the gone cutoff is earlier, so any
                            // timestamp before it would also pass the stale test.
                            if (deviceTimestamp.CompareTo(timestampPastLastStale) < 0)
                            {
                                //the "last advertisement" has "aged" beyond the "removable" threshold
                               _logger?.Debug($"ScanDeviceList: Advising consumer that serial number {device.Properties.SerialNumber.Value} is \"Gone\"");
                                ((DeviceProperty)device.Properties.PresenceState).UpdateValueInternally(PresenseState.GONE);

                                //remove the device from the internal collection
                                deviceManager.RemoveDeviceFromList(device);

                                goneOrStaleList.Add(device);
                            }
                            else if (deviceTimestamp.CompareTo(timestampPastLastAd) < 0)
                            {
                                //the "last advertisement" has "aged" beyond the current threshold - time to "stale" it.

                                _logger?.Debug($"ScanDeviceList: Advising consumer that serial number {device.Properties.SerialNumber.Value} is \"Stale\"");
                                ((DeviceProperty)device.Properties.PresenceState).UpdateValueInternally(PresenseState.STALE);

                                //we don't remove it from the internal collection because it is still eligible to be reactivated
                                //through re-advertisment

                                goneOrStaleList.Add(device);
                            }
                        }
                    }

                    // A stale device is listed again on every scan until its timestamp moves past
                    // the stale cutoff or it turns gone.
                    if (goneOrStaleList.Count > 0)
                    {
                        //let the consumer of the device manager know which devices have gone "stale" or "gone".
                        Messenger.Current.Publish(new DeviceDataChangeMessage()
                        {
                            DiscoveredDevices = goneOrStaleList
                        });
                    }
                }
                catch (Exception e)
                {
                    _logger?.Debug("ScanDeviceList: Caught exception (" + e.Message + ") when scanning the collection of devices");
                }
            });
        }
        private void HandleTimerFired(object? data)
        {
            ScanDeviceList();
        }

        public void CancelHousekeepingTask()
        {

            // Requires StartUpHousekeepingTask to have run first, since scanTimer is otherwise
            // null and this throws.
            this.scanTimer!.Dispose();
        }

        public void StartUpHousekeepingTask()
        {
            // The first scan fires after 1 ms and then every 15000 ms; the state argument 0
            // reaches HandleTimerFired unused.
            scanTimer = new Timer(HandleTimerFired, 0, 1, NEXT_RUN_DELAY_MILLIS);
        }

        private void HousekeepingStateChange_Handler(HousekeepingStateChangeMessage obj)
        {
            // STOPPED only logs and leaves both the flag and the timer as they are;
            // CancelHousekeepingTask is what disposes the timer.
            switch (obj._state)
            {
                case HouseKeepingState.HKSTATE_SUSPENDED:
                    _logger?.Debug("HousekeepingStateChange_Handler: Changing state to SUSPENDED");
                    _suspended = true;
                    break;
                case HouseKeepingState.HKSTATE_RUNNING:
                    _logger?.Debug("HousekeepingStateChange_Handler: Changing state to RUNNING");
                    _suspended = false;
                    break;
                case HouseKeepingState.HKSTATE_STOPPED:
                    _logger?.Debug("HousekeepingStateChange_Handler: Received mnessage to change state to STOPPED");
                    break;
            }
        }

        private PlatformThreshold GetCurrentPlatformThreshold()
        {
            PlatformThreshold threshold;
            // On iOS the Desktop idiom selects the Mac thresholds; any other platform falls back
            // to the default pair.
            switch (_platformService!.CurrentPlatform)
            {
                case Platform.Platform.droid:
                    threshold = PlatformThreshold.ANDROIDPLATFORMTHRESHOLD;
                    break;
                case Platform.Platform.iOS:
                    if (_platformService.CurrentIdiom == Idiom.Desktop)
                    {
                        threshold = PlatformThreshold.MACPLATFORMTHRESHOLD;
                    }
                    else
                    {
                        threshold = PlatformThreshold.IOSPLATFORMTHRESHOLD;
                    }
                    break;
                case Platform.Platform.UWP:
                    threshold = PlatformThreshold.UWPPLATFORMTHRESHOLD;
                    break;
                default:
                    threshold = PlatformThreshold.DEFAULTPLATFORMTHRESHOLD;
                    break;
            }

            return threshold;
        }
    }

    /// <summary>
    /// Pairs of ages in seconds: no advertisement for longer than the first marks a device stale,
    /// and longer than the second marks it gone. Every preset is 30/600 except UWP at 180/600.
    /// </summary>
    internal class PlatformThreshold
    {
        public static PlatformThreshold ANDROIDPLATFORMTHRESHOLD = new PlatformThreshold
        {
            STALE_THRESHOLD_SECONDS = 30,
            GONE_THRESHOLD_SECONDS = 600
        };

        public static PlatformThreshold IOSPLATFORMTHRESHOLD = new PlatformThreshold
        {
            STALE_THRESHOLD_SECONDS = 30,
            GONE_THRESHOLD_SECONDS = 600
        };

        public static PlatformThreshold UWPPLATFORMTHRESHOLD = new PlatformThreshold
        {
            STALE_THRESHOLD_SECONDS = 180,
            GONE_THRESHOLD_SECONDS = 600
        };

        public static PlatformThreshold DEFAULTPLATFORMTHRESHOLD = new PlatformThreshold
        {
            STALE_THRESHOLD_SECONDS = 30,
            GONE_THRESHOLD_SECONDS = 600
        };

        public static PlatformThreshold MACPLATFORMTHRESHOLD = new PlatformThreshold
        {
            STALE_THRESHOLD_SECONDS = 30,
            GONE_THRESHOLD_SECONDS = 600
        };

        /// <summary>
        /// The private setters mean the values are only set through the object initializers of the
        /// presets above.
        /// </summary>
        public int STALE_THRESHOLD_SECONDS { get; private set; } = 30;
        public int GONE_THRESHOLD_SECONDS { get; private set; } = 600;
    }
}
