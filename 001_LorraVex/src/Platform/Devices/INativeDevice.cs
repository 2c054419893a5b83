/*
 * Exposes a platform device's connection type, advertisement, address, serial and model numbers,
 * and an untyped Ref object.
 */
namespace LorraVex.Platform.Devices;

using LorraVex.Advertisements;
using LorraVex.Devices.Properties;

public interface INativeDevice
{

    DeviceConnectionType ConnectionType { get; }

    IAdvertisement Advertisement { get; }
    string DeviceAddress { get; }

    string SerialNumber { get; }

    string ModelNumber { get; }
    
    object Ref { get; }
}
