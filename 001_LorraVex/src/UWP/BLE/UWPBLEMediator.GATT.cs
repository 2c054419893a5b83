/*
 * Finds a connected device's GATT services, picks out the characteristics it needs, and turns
 * their notifications on or off. GetServices queries the service list with retries, then walks
 * every characteristic of every service. A characteristic that the features object expects, or
 * whose id matches a known raw property, gets notifications enabled and is stored in the shared
 * _characteristic map. Notifications are routed through CharacteristicValueChanged, and
 * DisableNotifications later walks the same map to undo them.
 */
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using LorraVex.Platform.Devices.BLE;
using LorraVex.Utilities;
using LorraVex.Devices.Connection;

namespace LorraVex.UWP.BLE
{
    public partial class UWPBLEMediator
    {
        /// <summary>
        /// Delay in milliseconds and retry count for connection attempts; the GATT pair below
        /// bounds the service query loop in GetServices.
        /// </summary>
        private static int CONNECT_TO_DEVICE_DELAYms = 200;
        private static int CONNECT_TO_DEVICE_RETRIES = 10;
        /// <summary>
        /// With 200 ms between tries and 10 retries, GetServices makes at most 11 queries and
        /// spends about 2000 ms in delays before giving up.
        /// </summary>
        private static int GATT_SERVICE_DELAYms = 200;
        private static int GATT_SERVICE_RETRIES = 10;

        private static byte[] ONSET_COMMAND_SERVICE_GUID = { 0x65, 0xe1, 0x6e, 0x4f, 0xed, 0x4e, 0x46, 0x41, 0xac, 0x49, 0x83, 0xcc, 0xbc, 0xe6, 0xcb, 0xcf }; // Command service

        private static byte[] ONSET_COMMAND_CHARACTERISTIC_GUID = { 0x65, 0xe1, 0x6f, 0x4f, 0xed, 0x4e, 0x46, 0x41, 0xac, 0x49, 0x83, 0xcc, 0xbc, 0xe6, 0xcb, 0xcf }; // Command characteristic

        private static byte[] ONSET_DEVINFO_SERVICE_GUID = { 0x00, 0x00, 0x18, 0x0a }; // Devinfo service
        private static byte[] ONSET_DEVICE_SERIAL_NUM_GUID = { 0x00, 0x00, 0x2a, 0x25 }; // Serial number char
        private static byte[] ONSET_DEVICE_FW_REVISION_GUID = { 0x00, 0x00, 0x2a, 0x26 }; // FW revision char
        private static byte[] ONSET_DEVICE_SW_REVISION_GUID = { 0x00, 0x00, 0x2a, 0x28 }; // SW revision char


        /// <summary>
        /// Only characteristics flagged for both Notify and Write are unsubscribed. The descriptor
        /// is set to None first, and then the handler is detached.
        /// </summary>
        private async Task DisableNotifications() // Disable bluetooth characteristics notifications
        {
            foreach (var characteristic in _characteristic)
            {
                if (characteristic.Value.CharacteristicProperties.HasFlag(GattCharacteristicProperties.Notify))
                {
                    if (characteristic.Value.CharacteristicProperties.HasFlag(GattCharacteristicProperties.Write))
                    {
                        await characteristic.Value.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.None);
                        characteristic.Value.ValueChanged -= CharacteristicValueChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Discover list of services
        /// </summary>
        public async Task<bool> GetServices(BluetoothLEDevice bluetoothLeDevice, IBLECharacteristic features, CancellationToken token)
        {
            // This starts false and becomes true once an expected characteristic is stored. Each
            // early return hands back its current value, so a stop partway through can still
            // report true.
            bool foundOnsetCommandCharacteristic = false;

            // Unhooks and drops characteristics from any earlier discovery, so the map is rebuilt
            // from scratch on each call.
            ClearCharacteristics();

            int gattServicesRetries = 0;
            GattServices = await bluetoothLeDevice.GetGattServicesAsync();
            // An empty service list counts as a failure, just like a missing or unsuccessful
            // result.
            while ((GattServices == null || GattServices.Status != GattCommunicationStatus.Success || GattServices.Services.Count < 1)
                    && gattServicesRetries < GATT_SERVICE_RETRIES)
            {
                await Task.Delay(GATT_SERVICE_DELAYms);
                GattServices = await bluetoothLeDevice.GetGattServicesAsync();
                gattServicesRetries++;
            }

            // After the loop, the same test decides the outcome; on failure it returns false with
            // the map left empty.
            if (GattServices == null || GattServices.Status != GattCommunicationStatus.Success || GattServices.Services.Count < 1)
            {
                _logger.Error("UWPBLEMediator.GetServices: GattServices was null or were unacceptable");
                return foundOnsetCommandCharacteristic;
            }

            _logger.Debug($"UWPBLEMediator.GetServices: {bluetoothLeDevice.BluetoothAddress} Services: {GattServices.Services.Count}, {GattServices.Status}, {GattServices.ProtocolError}");
            // The flag is checked here and again after each service, so discovery stops once it is
            // cleared.
            if (!IsDeviceConnected)
            {
                _logger.Error("UWPBLEMediator.GetServices: Spontaneous Disconnect happened, abandoning GetServices after Services enumeration");
                return foundOnsetCommandCharacteristic;
            }
            byte[] guidBytes = new byte[16]; // Guid is 16 bytes
            foreach (GattDeviceService service in GattServices.Services)
            {
                // The parsed bytes are used only for the debug log line.
                guidBytes = UtilityMethods.HexStringToByteArray(service.Uuid.ToString());
                _logger.Debug("UWPBLEMediator.GetServices:  Service = " + UtilityMethods.ByteArrayToHexString(guidBytes));

                _logger.Debug("UWPBLEMediator.GetServices:  Found Device Info service");
                GattCharacteristicsResult chars = await service.GetCharacteristicsAsync();

                if (chars != null)
                {
                    foreach (GattCharacteristic character in chars.Characteristics)
                    {
                        byte[] guidBytes2 = new byte[16]; // Guid is 16 bytes
                        string charId = character.Uuid.ToString();
                        byte[] charGuid = character.Uuid.ToByteArray();
                        UtilityMethods.Uuid2Guid(charGuid, guidBytes2);  // Convert Laird UUID into MS format Guid
                        _logger.Debug("GetServices Characterstics ID: " + charId);

                        // Expected characteristics are stored under their upper-cased UUID text,
                        // and known-property ones under the DeviceRawProperty name. Lookups
                        // through GetCharacteristics must use the matching key form.
                        if (features.IsExpectedCharacterstic(character.Uuid.ToString()))
                        {
                            _logger.Debug("GetServices:  Characteristic = " + charId + " is the Vendor Command Characteristic");
                            await EnableNotiofication(character);
                            AddCharacteristic(charId.ToUpper(), character);

                            foundOnsetCommandCharacteristic = true;
                        }
                        else if (IsKnownProperty(charId))
                        {
                            var rawProperty = GetRawProperty(charId);
                            _logger.Debug("GetServices:  Characteristic = " + charId + " is the rawProperty info service");
                            await EnableNotiofication(character);
                            AddCharacteristic(rawProperty.ToString(), character);
                        }
                    }
                }
                if (!IsDeviceConnected)
                {
                    _logger.Error("UWPBLEMediator.GetServices: Spontaneous Disconnect happened, abandoning GetServices after Characteristics enumeration");
                    return foundOnsetCommandCharacteristic;
                }
            }
            return foundOnsetCommandCharacteristic;
        }

        /// <summary>
        /// TryAdd keeps the first characteristic stored under an id, and a later duplicate is
        /// ignored instead of throwing.
        /// </summary>
        public void AddCharacteristic(string id, GattCharacteristic characteristic)
        {
            _characteristic.TryAdd(id, characteristic);
        }

        /// <summary>
        /// Writes Notify to the client configuration descriptor and attaches
        /// CharacteristicValueChanged only if that write succeeds. Characteristics without the
        /// Notify property are left as they are.
        /// </summary>
        public async Task EnableNotiofication(GattCharacteristic characteristic)
        {
            GattCharacteristicProperties properties = characteristic.CharacteristicProperties;

            if (properties.HasFlag(GattCharacteristicProperties.Notify))
            {
                _logger.Debug("UWPBLEMediator.EnableNotification : Enabled notification for characteristics <" + characteristic.Uuid.ToString() + ">");

                if (await characteristic.WriteClientCharacteristicConfigurationDescriptorAsync(
                    GattClientCharacteristicConfigurationDescriptorValue.Notify) == GattCommunicationStatus.Success)
                {
                    characteristic.ValueChanged += CharacteristicValueChanged;
                }
            }
        }
    }
}
