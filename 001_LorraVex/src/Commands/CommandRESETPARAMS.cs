/*
 * Builds a command that names a channel in two bytes after the command and subcommand. The reply
 * counts as successful only when its status is STATUS_OK and response byte 3 is zero.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;

namespace LorraVex.Commands;

public class CommandRESETPARAMS : BleCommand
{
    public CommandRESETPARAMS(ILogger logger, short channelNumber)
        : base(logger, 144, 21)
    {
        CommandName = nameof(CommandRESETPARAMS);

        byte[] aBytes = channelNumber.ConvertShortToBytes();
        // -1 is set to 0xFF 0xFF explicitly, so its encoding does not depend on how
        // ConvertShortToBytes handles negatives.
        if (channelNumber == -1)
        {
            aBytes = [0xFF, 0xFF];
        }
        CommandBytes = InitializeCommandBytes(6, true);
        CommandBytes[3] = CommandByte;
        CommandBytes[4] = SubCommandByte;
        // The channel bytes go to offsets 5 and 6 in the order ConvertShortToBytes returns them,
        // without the reversal CommandPDFUVERIFYPROGRAM applies.
        Array.Copy(aBytes, 0, CommandBytes, 5, 2);
    }

    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        var theCommandResponse = (CommandResponse)commandResponse;
        return theCommandResponse.CommandStatus == STATUS_CODES.STATUS_OK
            && theCommandResponse.ResponseData[3] == 0;
    }

    public static string ParameterInfo()
    {
        return $"channelNumber: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt16)}]";
    }
}
