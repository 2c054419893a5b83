/*
 * Builds a reset command with the command, the subcommand and a caller-chosen reset type at
 * offsets 3, 4 and 5. The reset type is 0 when the caller omits it.
 */
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Devices.Properties;

namespace LorraVex.Commands;

public class CommandRESETATTACHEDDEVICE : BleCommand
{
    public CommandRESETATTACHEDDEVICE(ILogger logger, byte resetType = 0)
        : base(logger, 144, 10)
    {
        CommandName = nameof(CommandRESETATTACHEDDEVICE);
        CommandBytes = InitializeCommandBytes(3, true);   
        CommandBytes[3] = CommandByte;
        CommandBytes[4] = SubCommandByte;
        CommandBytes[5] = resetType;
    }

    public static string ParameterInfo() => $"resetType : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Byte)}]";
}
