/*
 * Builds a gateway command whose bytes carry only the command and subcommand values. These sit at
 * offsets 3 and 4 of a buffer initialized with the flag true, and ParameterInfo describes its
 * parameter as Int32.
 */
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Devices.Properties;

namespace LorraVex.Commands;

public class CommandRESETGATEWAYFACTORYDEFAULTS : GatewayDeviceCommand
{
    public CommandRESETGATEWAYFACTORYDEFAULTS(ILogger logger, int configId)
        : base(logger, 128, 153)
    {        
        CommandName = nameof(CommandRESETGATEWAYFACTORYDEFAULTS);
        CommandBytes = InitializeCommandBytes(2, true);
        CommandBytes[3] = CommandByte;
        CommandBytes[4] = SubCommandByte;
    }
    public static string ParameterInfo() => $"configId:[{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int32)}]";
}
