/*
 * Builds a device-enumeration request with one argument byte, the device type, which defaults to
 * 0. The reply is left to the base class.
 */
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using static LorraVex.Utilities.UtilityMethods;

namespace LorraVex.Commands
{
    public class CommandENUMERATEDEVICE : BleCommand
    {
        public CommandENUMERATEDEVICE(ILogger logger, byte deviceType = 0) : base(logger, 0x90, 0x09)
        {
            CommandName = "CommandENUMERATEDEVICE";
            CommandBytes = InitializeCommandBytes(0x03, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // The device type follows the command and sub-command bytes directly, at offset 5.
            CommandBytes[5] = deviceType;
        }

        public static string ParameterInfo() => "deviceType : [" + PropertyValueType.Byte.GetParameterTypeInfo() + "]";
    }
}
