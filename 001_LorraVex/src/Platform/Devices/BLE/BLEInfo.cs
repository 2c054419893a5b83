/*
 * Lists Bluetooth LE states and exposes the current one as a settable property.
 */
namespace LorraVex.Platform.Devices.BLE;

public enum BLEState
{
    Unknown,
    Active,
    NotPowered,
    InActive,
    NotAllowed,
    Connect,
    Disconnect
}

public interface IBLEInfo
{
    BLEState CurrentState { get; set; }
}
