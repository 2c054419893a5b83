/*
 * Holds a device's properties as a dictionary of named IDeviceProperty entries and also exposes
 * the well-known ones through IProperties. Commit and Revert act on the whole set. SetValue stores
 * a value under a key; by default it is a configurable property that is neither real-time nor
 * minimal.
 */
using LorraVex.Sensors;

namespace LorraVex.Devices.Properties;

/// <summary>
/// Device properties store the properties for the associated device.
/// </summary>
public interface IDeviceProperties :  IDictionary<string, IDeviceProperty>, IProperties
{
    void Commit();

    void Revert();

    IDeviceProperty<T> Property<T>(string key);

    IDeviceProperty SetValue<T>(string key, T value, bool isRealTime = false, bool isMinimal = false, PropertyType type = PropertyType.Configurable);

    IDeviceProperty<ISensorPort> SensorPort(IChannel channel);

    IDeviceProperty<ISensorPort> SensorPort(string channelName);

    IList<IDeviceProperty<IChannel>>ChannelsFor(string sensorPortName);

    /// <summary>
    /// ChannelBy has a byte overload and an int overload. A plain literal such as ChannelBy(1) is
    /// an int, so it calls the int overload; a byte variable calls this one.
    /// </summary>
    IDeviceProperty<IChannel> ChannelBy(byte ordinal, string sensorPortName = "");

    IDeviceProperty<IChannel> ChannelBy(int channelId, string sensorPortName = "");
}
