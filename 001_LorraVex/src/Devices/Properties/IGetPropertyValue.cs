/*
 * Reads one property value from a Device and returns it boxed as object.
 */
namespace LorraVex.Devices.Properties;

public interface IGetPropertyValue
{
    object GetValue(Device device);
}
