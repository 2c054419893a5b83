/*
 * Builds the attribute command that sets a stop time given as a number of seconds, writing the
 * 32-bit value into offsets 5 to 8 after the command and sub-command bytes.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETSTOP : BleCommand
    {
        public CommandSETSTOP(Logs.ILogger logger, UInt32 stopTime) :
            base(logger, 5, BtleCommandTypes.AttributeSubCommandByte.SET_STOP)
        {
            CommandName = "CommandSETSTOP";

            _logger.Debug($"{CommandName}: Stop Time number of seconds = {stopTime}");

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // The most significant byte comes first, so 3600 seconds (0x00000E10) is sent as 0x00,
            // 0x00, 0x0E, 0x10.
            CommandBytes[5] = (byte)((stopTime >> 24) & 0xFF);
            CommandBytes[6] = (byte)((stopTime >> 16) & 0xFF);
            CommandBytes[7] = (byte)((stopTime >> 8) & 0xFF);
            CommandBytes[8] = (byte)(stopTime & 0xFF);
        }

        public static string ParameterInfo()
        {
            return $"stopTime: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.UInt32)}]";
        }
    }
}
