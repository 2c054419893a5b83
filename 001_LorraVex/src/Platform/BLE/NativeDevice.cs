/*
 * Wraps a discovered peripheral: the platform reference object, its advertisement, connection
 * type, address and the time it was last seen. It derives from EventArgs, so it can be passed as
 * event data. The constructor takes the serial and model numbers from the advertisement, using
 * empty strings when it is null. UpdateReference later swaps in a new reference, advertisement and
 * connection type and renews the timestamp, but leaves the address, serial and model unchanged.
 */
using System;
using LorraVex.Advertisements;
using LorraVex.Devices.Properties;
using LorraVex.Platform.Devices;

namespace LorraVex.Platform.BLE
{
    public class NativeDevice : EventArgs, INativeDevice
    {
        public NativeDevice(object peripheralReference, Advertisement adv,
            DeviceConnectionType connectionType, string address)
        {
            ConnectionType = connectionType;
            SerialNumber = adv?.SerialNumber ?? "";
            Ref = peripheralReference;
            Advertisement = adv;
            DeviceAddress = address;
            Timestamp = DateTime.Now;
            ModelNumber = adv?.ModelNumber.ToString() ?? "";
        }

        internal void UpdateReference(object peripheralReference, IAdvertisement adv,
            DeviceConnectionType connectionType)
        {
            Ref = peripheralReference;
            Timestamp = DateTime.Now;
            ConnectionType = connectionType;
            Advertisement = adv;
        }

        public object Ref { get; private set; }
        public IAdvertisement Advertisement { get; set; }
        public DateTime Timestamp { get; set; }
        public string DeviceAddress { get; private set; }
        public string SerialNumber { get; private set; }
        public string ModelNumber { get; private set; }
        public DeviceConnectionType ConnectionType { get; private set; }

    }
}
