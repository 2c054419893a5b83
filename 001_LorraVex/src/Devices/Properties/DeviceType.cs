namespace LorraVex.Devices.Properties;

/// <summary>
/// Values are implicit from 0, so Unknown is 3 and Shuttle, added after it, is 4.
/// </summary>
public enum DeviceType
{
    /// <summary>
    /// BLE MX Device Type.
    /// </summary>
    MX,

    /// <summary>
    /// presence devtype.
    /// </summary>
    RX,

    /// <summary>
    /// USB.
    /// </summary>
    USB,

    /// <summary>
    /// Unknown Device Type.
    /// </summary>
    Unknown,

    /// <summary>
    /// Shuttle Device Type. Shuttle bank will have in its config block.
    /// </summary>
    Shuttle,

    /// <summary>
    /// X14 Device Type, read out with one block fewer before the EOF block.
    /// </summary>
    X14,

    /// <summary>
    /// X Logger Device Type, whose configurable channels are labelled per channel.
    /// </summary>
    XLogger,
    /// <summary>
    /// Block, cellular modem and base device types the UI tells apart. No file gives their
    /// values: the next ones are assigned.
    /// </summary>
    Block,
    CellModem,
    Base
}
