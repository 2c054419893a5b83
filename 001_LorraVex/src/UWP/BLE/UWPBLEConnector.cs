/*
 * Connects and disconnects a BLE device through a shared UWPBLEMediator, and keeps a connected
 * flag that gates both operations. Connect takes the Bluetooth address from the device's
 * advertisement and has the mediator open the link. It then has the mediator discover services for
 * the characteristic that matches the connection mode, and only after that marks the connector
 * connected. The mediator's connection state events drive the loss path. An unexpected drop is
 * handed to the device's own Disconnect, while a drop during a reboot closes the link here and
 * raises DeviceDisconnected.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Connection;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.Platform.Devices.BLE;
using LorraVex.Utilities;

namespace LorraVex.UWP.BLE
{
    internal class UWPBLEConnector : IConnector
    {
        private readonly ILogger _logger;
        private readonly UWPBLEMediator bleMediator;

        private BluetoothLEDevice bluetoothDevice;
        private bool _isHardDisconnect;

        /// <summary>
        /// Set true only after service discovery succeeds and cleared by Disconnect; Connect
        /// refuses a second connection and Disconnect does nothing while it is false.
        /// </summary>
        private bool IsDeviceConnected { get; set; }
        public event EventHandler DeviceDisconnected;
        private string SerialNumber { get; set; }

        private IDevice OnsetDevice { get; set; }

        public UWPBLEConnector(UWPBLEMediator callback, ILogger logger)
        {
            bleMediator = callback;
            bleMediator.ConnectionStateChanged += ConnectionStateChanged;
            _logger = logger;
            IsDeviceConnected = false;
            _logger.Debug($"UWPBLEConnector: BLE initialized for device {SerialNumber}");
        }

        
        private const int GATT_SERVICES_TRIES = 5;
        private const int GATT_SERVICES_DELAYms = 600;

        /// <summary>
        /// Only disconnections are handled; a true value is logged and otherwise ignored. Outside a
        /// reboot the device is told the connection was lost, but only if this connector had
        /// finished connecting.
        /// </summary>
        private async void ConnectionStateChanged(object sender, bool connected)
        {
            _logger.Debug($"Connected State Changed: {connected}");
            if (!connected)
            {
                if (!NorsaFen.Current.IsRebooting)
                {
                   
                    if (IsDeviceConnected)
                        await OnsetDevice.Disconnect(STATUS_CODES.STATUS_DEVICE_CONNECTION_LOST, "Callback to native connector delegate");
                }
                else
                {
                    _logger.Debug("UWPBLEConnector.OnConnectionStateChange: Device disconnected in Bootload mode");
                    // Disconnect closes the mediator link only if the connector was connected; the
                    // event below is raised either way.
                    await Disconnect(null);
                    DeviceDisconnected.Invoke(this, null); // needed to create new datastream
                }
            }
        }

        public async Task<bool> Connect(IDevice device, DeviceConnectionMode connectionMode, CancellationToken token)
        {
            // Returns false without touching the mediator when the device has no native handle or
            // a connection is already open.
            if (device.NativeDevice.Ref == null || IsDeviceConnected)
            {
                return false;
            }

            OnsetDevice = device as Device;
            SerialNumber = OnsetDevice.Properties.SerialNumber.Value;
            _isHardDisconnect = false;
            // The open-device timing starts here and is ended only on the success path, so a
            // failed attempt never records an end time.
            StatsManager.Shared[StatsManager.EVENT_OPENDEVICE].StartTime(SerialNumber, OnsetDevice.Properties.ModelNumber.Value);
            // The native handle is cast to the advertisement event args, and its BluetoothAddress
            // is what the mediator connects to.
            var btAddress = ((Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementReceivedEventArgs)device.NativeDevice.Ref).BluetoothAddress;
            bluetoothDevice = await bleMediator.Connect(btAddress);
            if (bluetoothDevice == null) return false;

            try
            {
                IBLECharacteristic bleCharacteristic = device.GetBLEChacteristic(connectionMode);

                _logger.Debug($"UWPBLEConnector.Connect: Connecting to device with characteristics {bleCharacteristic.CommandCharacteristicId}");
                // If service discovery fails, returns false with IsDeviceConnected still false.
                // The mediator link is closed directly, since Disconnect acts only when connected.
                var bRet = await bleMediator.GetServices(bluetoothDevice, bleCharacteristic, token);
                _logger.Debug($"UWPBLEConnector.OpenDevice: Back from GetServices, result = {bRet}");
                if (!bRet)
                {
                    await bleMediator.Disconnect(true);
                    _logger.Error($"UWPBLEConnector.OpenDevice: GetServices failed, returned false");
                    return false;
                }
            }
            catch (OperationCanceledException oce)
            {
                await bleMediator.Disconnect(true);
                return false;
            }
            catch (Exception bae)
            {
                await bleMediator.Disconnect(true);
                return false;
            }
            _logger.Debug($"UWPBLEConnector.OpenDevice: Returning IConnector Interface with serial number {SerialNumber}");
            StatsManager.Shared[StatsManager.EVENT_OPENDEVICE].EndTime(SerialNumber, OnsetDevice.Properties.ModelNumber.Value);
            IsDeviceConnected = true;
            return true;
        }

        /// <summary>
        /// Runs on the thread pool. It returns false when nothing is connected; otherwise it closes
        /// the mediator link, clears the flag and returns true.
        /// </summary>
        public Task<bool> Disconnect(IDevice device)
        {
            return Task.Run(async () =>
            {
                if (!IsDeviceConnected)
                    return false;

                await bleMediator.Disconnect(true);
                IsDeviceConnected = false;

                _logger.Information("Device Closed");
                return true;
            });
        }
    }
}
