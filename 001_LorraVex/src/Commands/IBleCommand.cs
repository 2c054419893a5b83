/*
 * Extends a device command with its associated BLE characteristic.
 */
namespace LorraVex.Commands
{
    using LorraVex.Platform.Devices.BLE;

    public interface IBleCommand : IDeviceCommand
    {
        IBLECharacteristic BLECharacteristic { get; }
    }
}
