/*
 * Builds the BLE command that switches stealth advertising. The 8-byte body holds command 0x03,
 * sub-command 0x16 and the enabled byte, and the rest of the body stays zero.
 */
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands;
public class CommandADVSTEALTH : BleCommand
{
    public CommandADVSTEALTH(ILogger logger, byte enabled) : base(logger, 0x03, 0x16)
    {
        this.CommandName = "CommandADVSTEALTH";
        _logger.Debug($"{CommandName}: Enabled state = {enabled}");
        this.CommandBytes = InitializeCommandBytes(8, true);
        this.CommandBytes[3] = CommandByte;
        this.CommandBytes[4] = SubCommandByte;
        this.CommandBytes[5] = enabled;
    }

    public static string ParameterInfo() => "enabled: [" + PropertyValueType.Byte.GetParameterTypeInfo() + "]";
}
