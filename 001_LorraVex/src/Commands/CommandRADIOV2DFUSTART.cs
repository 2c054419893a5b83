/*
 * Builds a two-byte command and subcommand for the radio characteristic, with a reply expected. A
 * 12-byte argument block holds the image size in reversed byte order in its last four bytes.
 * CommandResponse.ProcessBLEPacket accepts any reply to this command as STATUS_OK.
 */
using LorraVex.Logs;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;

namespace LorraVex.Commands;

public class CommandRADIOV2DFUSTART : BleCommand
{
    public CommandRADIOV2DFUSTART(ILogger logger, int imageSize)
        : base(logger, 1, 4)
    {
        BLECharacteristic = Platform.BLE.BLECharacteristic.NORDIC_RADIO_CHARACTERISTICS_UUID;
        CommandName = nameof(CommandRADIOV2DFUSTART);
        CommandBytes = InitializeCommandBytes(2, false);
        CommandBytes[0] = CommandByte;
        CommandBytes[1] = SubCommandByte;
        CommandTimeOut = 60;

        // Offsets 0 to 7 stay as InitializeCommandBytes produced them. The size starts at offset
        // 8, so a converted size longer than four bytes would overrun the block and make
        // ConstrainedCopy throw.
        ArgumentBytes = InitializeCommandBytes(12, false);
        var imageSizeBytes = UtilityMethods.ConvertIntegerToBytes(imageSize);
        Array.ConstrainedCopy(imageSizeBytes.Reverse().ToArray(), 0, ArgumentBytes, 8, imageSizeBytes.Length);
    }

    public static string ParameterInfo()
    {
        return $"imageSize: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int32)}]";
    }

    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        var theCommandResponse = (CommandResponse)commandResponse;
        var status = theCommandResponse.CommandStatus;
        return true;
    }
}
