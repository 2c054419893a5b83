/*
 * Connects and disconnects USB devices by turning a device's native reference into an id string
 * and passing it to the shared UWPUSBMediator, which selects or releases the HID device that later
 * data-stream commands talk to. Connect and Disconnect derive the id in the same way, so the id
 * that selected a device is also the one passed to CleanUp.
 */
using LorraVex.Devices;
using LorraVex.Logs;
using LorraVex.Platform.Devices;
using LorraVex.UWP.BLE;
using System;
using System.Linq;
using System.Threading.Tasks;
using HidSharp;
using Windows.Devices.Enumeration;

namespace LorraVex.UWP.USB
{
    internal class UWPUSBConnector : IConnector
    {
        private readonly UWPUSBMediator _uwpUsbMediator;
        private readonly ILogger _logger;

        public UWPUSBConnector(UWPUSBMediator uwpUsbMediator, ILogger logger)
        {
            _uwpUsbMediator = uwpUsbMediator;
            _logger = logger;
        }

        public event EventHandler DeviceDisconnected;

        /// <summary>
        /// Returns the mediator's result for the id; any exception is logged and reported as false
        /// rather than thrown.
        /// </summary>
        public async Task<bool> Connect(IDevice device, DeviceConnectionMode connectionMode, CancellationToken cancellationToken)
        {
            try
            {
                string deviceId = "";
                // A Windows DeviceInformation gives its Id and a HidSharp HidDevice gives its
                // DevicePath; any other reference leaves the id empty, and the empty string still
                // goes to the mediator.
                if (device.NativeDevice.Ref is DeviceInformation deviceInformation)
                {
                    deviceId = deviceInformation.Id;
                }
                else if (device.NativeDevice.Ref is HidDevice uWPDeviceConnectionWrapper)
                {
                    deviceId = uWPDeviceConnectionWrapper.DevicePath;
                }
                _logger.Information("Connecting to device with Id: " + deviceId);
                return await _uwpUsbMediator.SetHidDeviceFromId(deviceId);
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);
            }
            return false;
        }

        public Task<bool> Disconnect(IDevice device)
        {
            string deviceId = "";
            if (device.NativeDevice.Ref is DeviceInformation deviceInformation)
            {
                deviceId = deviceInformation.Id;
            }
            else if (device.NativeDevice.Ref is HidDevice uWPDeviceConnectionWrapper)
            {
                deviceId = uWPDeviceConnectionWrapper.DevicePath;
            }
            _logger.Information("Disconnecting from device with Id: " + deviceId);
            _uwpUsbMediator.CleanUp(deviceId);
            // Reports true whatever CleanUp does with the id.
            return Task.Run(() => { return true; });
        }
    }
}
