/*
 * Wraps a Windows BLE device connection: it opens the connection, reads and writes GATT
 * characteristics, and passes notifications to a data handler. Connect stores the device and its
 * GattSession and subscribes to status changes, and GetMtu sizes payloads from that session. When
 * a reply is expected, WriteCharacteristics blocks on updateCharactersticEvent.
 * CharacteristicValueChanged sets that event once ProcessDataAction accepts an incoming payload.
 */
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;
using LorraVex.Platform.Devices.BLE;
using LorraVex.Logs;
using LorraVex.Utilities;
using System.Text;
using Windows.Foundation;
using System.Collections.Concurrent;
using Windows.Storage.Streams;
using LorraVex.Devices.Connection;

namespace LorraVex.UWP.BLE
{
    public partial class UWPBLEMediator
    {
        private BluetoothLEDevice? bluetoothDevice = null;

        private readonly IBLEInfo _bleInfo;
        private readonly ILogger _logger;
        public GattCharacteristic? OnsetCommandCharacteristic = null;

        private GattDeviceServicesResult? GattServices = null;
        private GattSession? gattSession = null;


        /// <summary>
        /// Maps each raw property to the upper-case prefix that a characteristic UUID must start
        /// with to count as that property.
        /// </summary>
        private readonly Dictionary<DeviceRawProperty, string> _knownProperties;

        /// <summary>
        /// In seconds, because Disconnect uses it as the seconds part of a TimeSpan.
        /// </summary>
        private const int DisconnectEventWaitTime = 10; // How long we will wait to confirm a disconnect happened

        public UWPBLEDataStream bleDataStream { get; set; }

        public Func<byte[], bool>? ProcessDataAction { get; set; }

        public event EventHandler<bool>? ConnectionStateChanged;

        public string GetPICFirmwareVersion() => PICFirmwareVersion;
        private string PICFirmwareVersion { get; set; }
        public string GetRadioFirmwareVersion() => RadioFirmwareVersion;
        private string RadioFirmwareVersion { get; set; }
        /// <summary>
        /// Filled by GetServices and emptied by ClearCharacteristics; it is the lookup used for
        /// later reads and writes.
        /// </summary>
        private Dictionary<string, GattCharacteristic> _characteristic = new Dictionary<string, GattCharacteristic>();

        #region Events and Delegates
        /// <summary>
        /// Auto-reset events link the write path with the callbacks; each Set releases one waiter
        /// and then resets itself.
        /// </summary>
        private AutoResetEvent writeCharactersticEvent = new AutoResetEvent(false);
        private AutoResetEvent updateCharactersticEvent = new AutoResetEvent(false);
        private AutoResetEvent connectEvent = new AutoResetEvent(false);
        private AutoResetEvent disconnectEvent = new AutoResetEvent(false);
        #endregion

        public UWPBLEMediator(ILogger logger)
        {
            _logger = logger;
            bleDataStream = new UWPBLEDataStream(this, _logger);
            _knownProperties = new()
            {
                { DeviceRawProperty.PIC, "00002A28"},           // PIC firmware revision
                { DeviceRawProperty.RADIO, "00002A26"}          // Radio firmware revision
            };
        }

        public BluetoothLEAdvertisementWatcher BLEWatcher { get; set; } = null;
        public DeviceWatcher? Watcher { get; set; }
        private bool IsDeviceConnected { get; set; } = false;

        public int GetMtu()
        {
            _logger.Information("Requesting MTU when called SendArguments");

            int mtu;

            if (gattSession != null)
            {
                // PDU sizes under 23 are raised to 23, and 3 bytes are removed for the ATT header.
                // For example, 247 gives 244 bytes. With no session, the 20-byte fallback equals
                // 23 − 3.
                int maxPduSize = (gattSession.MaxPduSize < 23) ? 23 : gattSession.MaxPduSize;

                _logger.Information($"Mtu is {maxPduSize}");
                mtu = maxPduSize - 3;
            }
            else
                mtu = 20;

            return mtu;
        }

        public async Task<BluetoothLEDevice?> Connect(ulong bluetoothAddress)
        {
            _logger.Debug($"UWPBLEMediator.OpenDevice: Attempting BLE connection to UWP device address {bluetoothAddress}");
            try
            {
                bluetoothDevice = await BluetoothLEDevice.FromBluetoothAddressAsync(bluetoothAddress);

                if (bluetoothDevice == null)
                {
                    _logger.Error("UWPBLEMediator.OpenDevice: BluetoothLEDevice.FromBluetoothAddressAsync returned null");
                    return null;
                }

                // GetMtu reads its PDU size from this session. IsDeviceConnected is set before the
                // status handler is attached.
                gattSession = await GattSession.FromDeviceIdAsync(bluetoothDevice.BluetoothDeviceId);

                IsDeviceConnected = true;
                bluetoothDevice.ConnectionStatusChanged += BluetoothLEDevice_ConnectionStatusChanged;
                return bluetoothDevice;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and end in a null return, the same result as when no
                // device is found.
                _logger.Error($"UWPBLEMediator.OpenDevice: Caught exception on connection attempt, = {ex.Message}");
            }
            return null;
        }

        internal void ClearCharacteristics()
        {
            foreach (var characteristic in _characteristic.Values)
            {
                // Detaching first keeps notifications from old characteristics away from
                // ProcessDataAction once the map is cleared.
                characteristic.ValueChanged -= CharacteristicValueChanged;
            }

            _characteristic.Clear();
        }

        internal GattCharacteristic? GetCharacteristics(string argumentCharacteristicId)
        {
            GattCharacteristic? picCharacteristic = null;
            // Returns null when the id isn't stored, and the key must use the same form
            // GetServices used.
            _characteristic.TryGetValue(argumentCharacteristicId, out picCharacteristic);
            return picCharacteristic;
        }

        public Task<(bool, string)> ReadStringValue(GattCharacteristic characteristic)
        {
            return Task.Run(async () =>
            {
                if (characteristic == null)
                {
                    // A null characteristic gives (false, "0") and a failed read gives (false,
                    // empty), so callers should check the flag and not the text.
                    return (false, "0");
                }

                GattReadResult result = await characteristic.ReadValueAsync();

                if (result.Status != GattCommunicationStatus.Success)
                    return (false, string.Empty);

                DataReader reader = DataReader.FromBuffer(result.Value);
                byte[] input = new byte[reader.UnconsumedBufferLength];
                reader.ReadBytes(input);
                string betFirmwareVersionStr = Encoding.UTF8.GetString(input, 0, input.Length);
                return (true, betFirmwareVersionStr);
            });
        }

        internal Task<(bool, byte[])> WriteCharacteristics(GattCharacteristic characteristic, byte[] bytesToWrite, bool isResultExpected, int timeOut)
        {
            return Task.Run(async () =>
            {
                // Both events are reset so that a signal from an earlier exchange can't end this
                // exchange's wait early.
                writeCharactersticEvent.Reset();
                updateCharactersticEvent.Reset();

                var writer = new Windows.Storage.Streams.DataWriter();
                writer.WriteBytes(bytesToWrite);

                _logger.Debug($"UWPBLEMediator.WriteCharacteristics: Writing characteristics => {characteristic?.Uuid.ToString() ?? string.Empty} IsResultExpected {isResultExpected}");

                // WriteWithResponse is used only when a result is expected and the characteristic
                // can notify.
                var writeOption = ((isResultExpected) && (characteristic != null))
                    && (characteristic.CharacteristicProperties.HasFlag(GattCharacteristicProperties.Notify)) ?
                                          GattWriteOption.WriteWithResponse : GattWriteOption.WriteWithoutResponse;

                if (characteristic != null && await characteristic.WriteValueAsync(writer.DetachBuffer(), writeOption) == GattCommunicationStatus.Success)
                {
                    if (isResultExpected)
                    {
                        // timeOut is in seconds, so 5 waits up to 5000 ms. The wait's outcome is
                        // not checked, so a timeout still returns success with the bytes written.
                        await Task.Run(() => updateCharactersticEvent.WaitOne(timeOut * 1000));
                    }
                    writeCharactersticEvent.Set();
                    return (true, bytesToWrite);
                }
                // Reached when the characteristic is null or the write status is anything other
                // than Success.
                return (false, null);
            });
        }

        private void CharacteristicValueChanged(GattCharacteristic characteristic, GattValueChangedEventArgs args)
        {
            var reader = Windows.Storage.Streams.DataReader.FromBuffer(args.CharacteristicValue);
            byte[] input = new byte[reader.UnconsumedBufferLength];
            reader.ReadBytes(input);

            _logger.Debug($"UWPBLEMediator.CharacteristicValueChanged: Service <{characteristic.Service.Uuid.ToString()}> Characteristic <{characteristic.Uuid.ToString()}> response : <{UtilityMethods.ByteArrayToHexString(input)}>.");

            // Only data that ProcessDataAction accepts releases a waiting write; otherwise the
            // writer keeps waiting until a later notification or its timeout.
            if (ProcessDataAction(input))
            {
                updateCharactersticEvent.Set();
            }
        }
    }
}
