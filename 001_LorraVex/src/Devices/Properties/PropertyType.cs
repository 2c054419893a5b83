namespace LorraVex.Devices.Properties;

/// <summary>
/// Represents a property type.
/// </summary>
public enum PropertyType
{
    /// <summary>
    /// Deployment Properties are used to configure the device.
    /// </summary>
    Configurable,

    /// <summary>
    /// Status Properties report the current state of the device.
    /// </summary>
    ReadOnly,

    /// <summary>
    /// Sensor properties are determined by the channels attached to the device.
    /// </summary>
    Sensor
}
