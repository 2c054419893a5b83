/*
 * Builds the command that turns manual calibration on or off. It is the same frame as the
 * automatic-calibration command, except that offset 8 holds 0xCC instead of 0xC8. The reply is
 * handled by the base class.
 */
using LorraVex.Logs;
using LorraVex.Devices.Properties;
using static LorraVex.Utilities.UtilityMethods;

namespace LorraVex.Commands
{
    public class CommandENABLEMANUALCAL : BleCommand
    {
        public CommandENABLEMANUALCAL(ILogger logger, bool enable) : base(logger, 0x0C, 0x00)
        {
            CommandName = "CommandENABLEMANUALCAL";
            CommandBytes = InitializeCommandBytes(0x08, true);
            CommandBytes[0x03] = CommandByte;
            CommandBytes[0x04] = SubCommandByte;
            CommandBytes[0x05] = 0x00;
            CommandBytes[0x06] = 0x50;
            CommandBytes[0x07] = 0x00;
            CommandBytes[0x08] = 0xCC;
            CommandBytes[0x09] = 0x00;
            // The enable flag goes in the final byte, 1 or 0. Everything before it is fixed.
            CommandBytes[0x0A] = (byte)(enable ? 0x01 : 0x00);
        }

        public static string ParameterInfo() => "enable: [" + PropertyValueType.Boolean.GetParameterTypeInfo() + "]";
    }
}
