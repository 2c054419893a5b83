namespace LorraVex.Devices.Properties;

/// <summary>
/// This has the same member order as the first three ScanningMode values, but the two enums are
/// separate types.
/// </summary>
public enum DeviceConnectionType
{
    /// <summary>
    /// BLE Device Type.
    /// </summary>
    BLE,

    /// <summary>
    /// USB Device Type.
    /// </summary>
    USB,

    /// <summary>
    /// Network Device Type.
    /// </summary>
    Network,

    /// <summary>
    /// No native device, so no connection type.
    /// </summary>
    NONE
}
