/*
 * Fields a device list can be filtered by, from name and serial number to location and logging
 * interval; latitude and longitude are separate members.
 */
namespace LorraVex.Devices.Manager;

#pragma warning disable SA1602 // Enumeration items should be documented
public enum DEVICE_FILTER_TYPE
{
    NAME,
    SERIAL_NUMBER,
    MODEL_NUMBER,
    GROUP,
    FAVORITE,
    LAT_LOCATION,
    LONG_LOCATION,
    DEPLOYMENT_NUMBER,
    LOGGING_INTERVAL
}
#pragma warning restore SA1602 // Enumeration items should be documented
