/*
 * Keeps connection state in step with the device and tears a connection down. The status handler
 * raises ConnectionStateChanged, and on any status other than Connected it detaches itself and
 * sets the write, update and disconnect events, which releases waiting callers. Disconnect unhooks
 * characteristics and disposes the services and the device, then waits for that signal before
 * dropping its references.
 */
using LorraVex.Devices.Connection;
using System.Linq;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;

namespace LorraVex.UWP.BLE
{
    public partial class UWPBLEMediator
    {
        /// <summary>
        /// This is a prefix test on the upper-cased id: an id starting 00002a28 becomes 00002A28…
        /// and matches the PIC entry.
        /// </summary>
        public bool IsKnownProperty(string id) => _knownProperties.Any(p => id.ToUpper().StartsWith(p.Value));
        /// <summary>
        /// Gives default(DeviceRawProperty) when nothing matches, so GetServices calls it only
        /// after IsKnownProperty returns true.
        /// </summary>
        public DeviceRawProperty GetRawProperty(string id) => _knownProperties.FirstOrDefault(p => id.ToUpper().StartsWith(p.Value)).Key;

        #region Private Methods

        private void BluetoothLEDevice_ConnectionStatusChanged(BluetoothLEDevice sender, object args)
        {
            if (sender.ConnectionStatus == BluetoothConnectionStatus.Connected)
            {
                ConnectionStateChanged?.Invoke(this, true);
                return;
            }

            bluetoothDevice.ConnectionStatusChanged -= BluetoothLEDevice_ConnectionStatusChanged;

            _logger.Debug($"UWPBLEMediator: DisconnectedPeripheral callback invoked, from {bluetoothDevice.DeviceId} with error {args}");

            writeCharactersticEvent.Set();
            updateCharactersticEvent.Set();
            disconnectEvent.Set();
            ConnectionStateChanged?.Invoke(this, false);
        }

        internal Task Disconnect(bool waitForDisconnection = true)
        {
            return Task.Run(async () =>
            {
                // Reset first, so a signal left over from an earlier drop can't satisfy the wait
                // below.
                disconnectEvent.Reset();
                ClearCharacteristics();

                if (bluetoothDevice != null)
                {
                    await DisableNotifications();
                    await DisposeBleServies();
                    bluetoothDevice.Dispose();
                }

                if (waitForDisconnection)
                {
                    // Waits up to 10 seconds for the handler; the outcome is ignored and teardown
                    // continues.
                    disconnectEvent.WaitOne(new TimeSpan(0, 0, DisconnectEventWaitTime));
                }

                bluetoothDevice = null;
                gattSession = null;
            });
        }

        private async Task DisposeBleServies()
        {
            if (GattServices == null)
                return;

            foreach (GattDeviceService service in GattServices.Services)
            {
                service.Dispose();
            }
        }
        #endregion
    }
}
