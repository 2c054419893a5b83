namespace LorraVex.Devices.Manager;

/// <summary>
/// Represents device filter type.
/// </summary>
public enum ScanningMode
{
    /// <summary>
    /// Scan for BLE devices.
    /// </summary>
    BLE,

    /// <summary>
    /// Scan for USB devices.
    /// </summary>
    USB,

    /// <summary>
    /// Scan for Network devices.
    /// </summary>
    Network,

    /// <summary>
    /// Scan for Mock Devices.
    /// </summary>
    Mock,

    /// <summary>
    /// scan for all device types.
    /// </summary>
    All
}
