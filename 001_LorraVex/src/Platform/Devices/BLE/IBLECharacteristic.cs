/*
 * Names a BLE service with its command and argument characteristic IDs, plus predicates to match
 * discovered IDs.
 */
namespace LorraVex.Platform.Devices.BLE;

public interface IBLECharacteristic
{
    string ServiceId { get; }

    string CommandCharacteristicId { get; }

    string ArgumentCharacteristicId { get; }

    bool IsExpectedService(string serviceId);
    bool IsExpectedCharacterstic(string characteristicId);
}
