/*
 * Builds the command that turns automatic calibration on or off. It differs from the
 * manual-calibration command only in the byte at offset 8. There is no reply override, so the base
 * class decides the result.
 */
using LorraVex.Logs;
using LorraVex.Devices.Properties;
using static LorraVex.Utilities.UtilityMethods;

namespace LorraVex.Commands
{
    public class CommandENABLEAUTOCAL : BleCommand
    {
        public CommandENABLEAUTOCAL(ILogger logger, bool enable) : base(logger, 0x0C, 0x00)
        {
            CommandName = "CommandENABLEAUTOCAL";
            CommandBytes = InitializeCommandBytes(0x08, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // The fixed bytes at 5–9 match the manual variant except at offset 8.
            CommandBytes[5] = 0x00;
            CommandBytes[6] = 0x50;
            CommandBytes[7] = 0x00;
            CommandBytes[8] = 0xC8;
            CommandBytes[9] = 0x00;
            // The last byte carries the switch: 1 enables, 0 disables.
            CommandBytes[10] = (byte)(enable ? 0x01 : 0x00);
        }

        public static string ParameterInfo() => "EnableAutoCal: [" + PropertyValueType.Boolean.GetParameterTypeInfo() + "]";
    }
}
