/*
 * Builds a single-byte command aimed at the NORDIC_RADIO_CHARACTERISTICS_UUID characteristic with
 * no reply expected. The image size travels separately as four argument bytes in reversed order.
 */
using LorraVex.Logs;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;

namespace LorraVex.Commands;

public class CommandRADIOV1DFUSTART : BleCommand
{
    public CommandRADIOV1DFUSTART(ILogger logger, int imageSize)
        : base(logger, 1, 0)
    {
        IsReponseExpected = false;
        BLECharacteristic = Platform.BLE.BLECharacteristic.NORDIC_RADIO_CHARACTERISTICS_UUID;

        CommandName = nameof(CommandRADIOV1DFUSTART);
        CommandBytes = InitializeCommandBytes(1, false);
        CommandBytes[0] = CommandByte;
        CommandTimeOut = 60;

        ArgumentBytes = InitializeCommandBytes(4, false);
        // ConstrainedCopy moves exactly four bytes, the length of ArgumentBytes, so the converted
        // integer must supply at least four bytes or the call throws.
        Array.ConstrainedCopy(UtilityMethods.ConvertIntegerToBytes(imageSize).Reverse().ToArray(), 0, ArgumentBytes, 0, ArgumentBytes.Length); // LittleEndian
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
