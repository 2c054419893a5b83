/*
 * Base class for BLE logger commands. It sets the default characteristic, a 20-byte data size and
 * an expected reply. It also gives subclasses a buffer builder that writes a framing header.
 */
using LorraVex.Platform.Devices.BLE;

namespace LorraVex.Commands;

public class BleCommand : DeviceCommand, IBleCommand
{
    public IBLECharacteristic BLECharacteristic { get; protected set; }

    public BleCommand(Logs.ILogger logger, byte commandByte, byte subCommandByte) : base(logger, commandByte, subCommandByte)
    {
        _dataSizeNeeded = 20;
        BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.ONSET_LOGGER_CHARACTERISTICS_UUID;
        IsReponseExpected = true;
    }

    /// <summary>
    /// With overhead, bytes 0 and 1 are set to 1 and byte 2 to the body length (8 gives 8; lengths
    /// above 255 wrap in the cast). Subclasses then write their command from index 3.
    /// </summary>
    protected virtual byte[] InitializeCommandBytes(int length, bool isOverheadIncluded = true)
    {
        byte[] commandBytes = new byte[length + (isOverheadIncluded ? _overheadLength : 0)];
        if (isOverheadIncluded)
        {
            commandBytes[0] = 1;
            commandBytes[1] = 1;
            commandBytes[2] = (byte)length;
        }

        return commandBytes;
    }
}
