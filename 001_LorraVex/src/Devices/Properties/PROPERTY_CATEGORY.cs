/*
 * Categories a device property can belong to, numbered from 0 for CONFIGURABLE to 7 for CUSTOM.
 */
namespace LorraVex.Devices.Properties;

#pragma warning disable SA1602 // Enumeration items should be documented
public enum PROPERTY_CATEGORY
{
    CONFIGURABLE,
    STATIC,
    READONLY,
    REALTIME,
    SOURCE,
    SENSOR,
    SENSORDEF,
    CUSTOM
}
#pragma warning restore SA1602 // Enumeration items should be documented
