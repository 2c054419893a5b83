/*
 * Names four raw device properties, RSSI, Battery, PIC and RADIO, numbered 0 to 3.
 */
namespace LorraVex.Devices.Connection;

public enum DeviceRawProperty
{
    RSSI,
    Battery,
    PIC,
    RADIO
}
