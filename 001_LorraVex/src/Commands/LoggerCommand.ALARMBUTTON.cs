/*
 * Builds the BLE command that sets the alarm button's maintain option. The 8-byte body holds
 * command 0x03, sub-command 0x0f and the option byte, the rest stays zero, and the option is
 * logged in readable form.
 */
using System;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;
namespace LorraVex.Commands;
public class CommandALARMBUTTON : BleCommand
{
    public CommandALARMBUTTON(ILogger logger, byte maintainOption) : base(logger, 0x03, 0x0f)
    {
        this.CommandName = "CommandALARMBUTTON";
        this.CommandBytes = InitializeCommandBytes(8, true);
        this.CommandBytes[3] = CommandByte;
        this.CommandBytes[4] = SubCommandByte;
        this.CommandBytes[5] = maintainOption;
        _logger.Debug($"{CommandName}: Maintain option = {UtilityMethods.GetMaintainOptionString(maintainOption)}");
    }

    public static string ParameterInfo() => "maintainOption: [" + PropertyValueType.Byte.GetParameterTypeInfo() + "]";
}
