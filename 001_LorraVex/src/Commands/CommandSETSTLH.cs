/*
 * Builds the attribute command that sets an enabled flag, placing the caller's byte at offset 5
 * after the command and sub-command bytes and zeroing the bytes after it.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETSTLH : BleCommand
    {
        public CommandSETSTLH(Logs.ILogger logger, byte enabled) :
            base(logger, 3, BtleCommandTypes.AttributeSubCommandByte.SET_STLH)
        {
            CommandName = "CommandSETSTLH";

            _logger.Debug($"{CommandName}: Enabled state = {enabled}");

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = enabled;

            // Clears offsets 6 through 7 + _overheadLength, so the bytes after the flag hold zero
            // and no leftover values.
            for (int i = 6; i < 8 + _overheadLength; i++)
            {
                CommandBytes[i] = 0;
            }
        }

        public static string ParameterInfo()
        {
            return $"enabled: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Byte)}]";
        }
    }
}
