/*
 * Tracks the device connected through the LorraVex SDK and guards device operations on that state.
 * The constructor subscribes to the SDK's data-change and connection-state messages, then
 * initializes the SDK with the app's mode and a client name. Connection messages set or clear
 * ConnectedDevice and are republished to the app messenger. Data-change messages are republished
 * too, and they can raise a disconnect message for a USB device that has gone away, which comes
 * back through the same connection handler. Configure, rollback, shuttle, alarm and passkey calls
 * do nothing or return false when no device is connected.
 */
using CommunityToolkit.Maui.Core.Extensions;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using LorraVex;
using LorraVex.Bulk;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Manager;
using LorraVex.Devices.Properties;
using LorraVex.Devices.States;
using LorraVex.Sensors;
using PubSub;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace NordeTor.BL.Services
{
	public class DeviceService : IDeviceService
    {
        /// <summary>
        /// Null until the first data-change message creates it; GetDevices returns it as it stands.
        /// </summary>
        private List<IDevice> _devices;


        /// <summary>
        /// Set only by the connection handler; the guarded operations below check it before acting.
        /// </summary>
        public Device ConnectedDevice { get; set; }

        public DeviceService(IAppVersion appVersion)
        {
            // Both subscriptions come before Init, so the handlers are in place by the time the
            // SDK starts.
            NorsaFen.Current.Subscribe<DeviceDataChangeMessage>(OnsetApi_DevicesUpdated);

            NorsaFen.Current.Subscribe<DeviceConnectionStateChangedMessege>(DeviceConnectionStateChanged_Handler);

            appVersion.GetVersion();

            INordeTorService appService = NorsaFen.Current.GetInstance<INordeTorService>();

            // The client name reads as the app name, then "v" and the app version, then "b" and
            // the build number.
            NorsaFen.Current.Init(appService.RequiredSdkMode, 
                                      SDKUnits.US, 
                                      $"{appService.ApplicationName} v{appService.AppVersion} b{appVersion.GetBuild()}",
                                      null);
        }

        /// <summary>
        /// ConnectedDevice holds a device only for an OK status with the connected sub-status; any
        /// other status clears it, and a device that is not a Device also leaves it null. The
        /// message is republished in every case.
        /// </summary>
        private void DeviceConnectionStateChanged_Handler(DeviceConnectionStateChangedMessege obj)
        {
            if (obj.Status == STATUS_CODES.STATUS_OK)
            {
                if (obj.SubStatus == STATUS_CODES.STATUS_DEVICE_CONNECTION_CONNNECTED)
                    ConnectedDevice = obj.Device as Device;
                else
                    ConnectedDevice = null;
            }
            else
                ConnectedDevice = null;

            GalraLio.AppMessenger.Publish(obj);
        }
        public void Connect(IDevice device, string password, CancellationToken cancellationToken)
        {
            device.Connect(password, cancellationToken, null);
        }

        /// <summary>
        /// Runs on a pool thread; returns false when nothing is connected, otherwise whatever the
        /// device's SetPasskey returns.
        /// </summary>
        public Task<bool> SetPassword(string passkey)
        {
            return Task.Run<bool>(() =>
            {
                if (ConnectedDevice != null)
                    return ConnectedDevice.SetPasskey(passkey);
                else
                    return false;
            });
        }

        /// <summary>
        /// Casts to Device, so any other IDevice throws InvalidCastException.
        /// </summary>
        public Task<bool> Disconnect(IDevice device)
        {
            return ((Device)device).Disconnect(STATUS_CODES.STATUS_OK, "");
        }

        private void OnsetApi_DevicesUpdated(DeviceDataChangeMessage e)
        {
            if (_devices == null)
                _devices = new List<IDevice>();

            GalraLio.AppMessenger.Publish(e);

            // Applies only to a USB-controlled connected device. If the discovered list holds a
            // disconnected, USB-controlled device with the same serial number, a
            // disconnected-status message is published. The connection handler receives it and
            // clears ConnectedDevice.
            if (GalraLio.Session.ConnectedDevice?.Device.Properties.IsUSBControlled?.Value == true)
            {
                var wFinded = e.DiscoveredDevices.Where(x => x.Properties.PresenceState.Value == PresenseState.Disconnected && (x.Properties.IsUSBControlled?.Value ?? false)).Select(x => x);
                if (wFinded.Any(x => x.Properties.SerialNumber.Value == GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value))
                {

                    NorsaFen.Current.Publish(new DeviceConnectionStateChangedMessege()
                    {
                        Status = STATUS_CODES.STATUS_DEVICE_DISCONNECTED,
                        Device = GalraLio.Session.ConnectedDevice.Device,
                        SerialNumber = GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value
                    });
                }
            }
        }
        public List<IDevice> GetDevices()
        {
            return _devices;
        }

        /// <summary>
        /// Lists the distinct group names of the known devices; Select throws while _devices is
        /// still null.
        /// </summary>
        public List<string> GetGroups()
        {
            return _devices.Select(d => d.Properties.GroupName.Value).Distinct().ToList();
        }
        /// <summary>
        /// The check is on ConnectedDevice, but the device that is preprocessed and configured is
        /// the one passed in.
        /// </summary>
        public void ConfigureDevice(IDevice device)
        {
            if (ConnectedDevice == null)
                return;

            PreProcessor.Preprocess(device, this);

            ((Device)device).ConfigureDevice(null);
        }
        public void RollbackDevice(IDevice _device)
        {
            if (ConnectedDevice == null)
                return;

            ((Device)_device).Rollback();
        }
        /// <summary>
        /// True when any channel of the connected device has its high or low alarm enabled.
        /// </summary>
        public bool IsAlarmSet()
        {
            if (ConnectedDevice == null)
                return false;

            return ConnectedDevice.Properties.Channels.Any(c => c.Value.HighAlarmEnabled || c.Value.LowAlarmEnabled);
        }

        /// <summary>
        /// Guarded by IsDiscovering, so a second call while discovery runs does not start it again;
        /// StopDiscovery mirrors this.
        /// </summary>
        public void StartDiscovery()
        {
            ApplicationLogger._LogInfo(this, $"======Start Discovery Called {NorsaFen.Current.IsDiscovering}=======", nameof(StartDiscovery));

            if (!NorsaFen.Current.IsDiscovering)
            {
                ApplicationLogger._LogInfo(this, "======Logger Discovery Started=======", nameof(StartDiscovery));
                NorsaFen.Current.StartLoggerDiscovery();
            }
        }

        public void StopDiscovery()
        {
            ApplicationLogger._LogInfo(this, $"======Stop Discovery Called {NorsaFen.Current.IsDiscovering}=======", nameof(StopDiscovery));
            if (NorsaFen.Current.IsDiscovering)
            {
                ApplicationLogger._LogInfo(this, "======Logger Discovery Stopped=======", nameof(StopDiscovery));
                NorsaFen.Current.StopLoggerDiscovery();
            }
        }

        public void LaunchShuttle(IDevice device, int shuttleWrittenBanks)
        {
            if (ConnectedDevice == null)
                return;

            device.LaunchShuttle(shuttleWrittenBanks);
        }

        /// <summary>
        /// Returns false without calling the device when none is connected.
        /// </summary>
        public async Task<bool> SetShuttleClock(IDevice device)
        {
            if (ConnectedDevice == null)
                return false;

            return await device.SetShuttleClock();
        }
    }
}
