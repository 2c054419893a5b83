/*
 * Builds a command with the command, the subcommand and a one-byte restart option at offsets 3 to
 * 5. The other bytes keep their InitializeCommandBytes values. The USB parser in CommandResponse
 * matches USBCommands.CommandRESTARTBTN, which is a different type.
 */
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands;

public class CommandRESTARTBTN : BleCommand
{
    public CommandRESTARTBTN(ILogger logger, byte restartOption)
        : base(logger, 3, 10)
    {
        CommandName = nameof(CommandRESTARTBTN);
        CommandBytes = InitializeCommandBytes(8, true);
        CommandBytes[3] = CommandByte;
        CommandBytes[4] = SubCommandByte;
        CommandBytes[5] = restartOption;
    }

    public static string ParameterInfo()
    {
        return $"restartOption: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Byte)}]";
    }
}
