/*
 * Builds the attribute command that turns water detection on or off, placing the caller's byte at
 * offset 5, after the command byte at 3 and the sub-command byte at 4.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETWATERDETECT : BleCommand
    {
        public CommandSETWATERDETECT(Logs.ILogger logger, byte enabled) :
            base(logger, 3, BtleCommandTypes.AttributeSubCommandByte.SET_WATERDETECT)
        {
            CommandName = "CommandSETWATERDETECT";

            _logger.Debug($"{CommandName}: Enabled state = {enabled}");

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // The byte is copied as given with no range check, so any value from 0 to 255 is sent.
            CommandBytes[5] = enabled;
        }

        public static string ParameterInfo()
        {
            return $"enabled : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Byte)}]";
        }
    }
}
