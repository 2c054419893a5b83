/*
 * Builds the attribute command that sets the sample interval, writing the 16-bit value with its
 * high byte first at offsets 5 and 6, after the command and sub-command bytes.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETSAMP : BleCommand
    {
        public CommandSETSAMP(Logs.ILogger logger, Int16 sampleInterval) :
            base(logger, 5, BtleCommandTypes.AttributeSubCommandByte.SET_SAMP)
        {
            CommandName = "CommandSETSAMP";

            _logger.Debug($"{CommandName}: Sample interval = {sampleInterval}");

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // An interval of 600 (0x0258) is sent as 0x02 then 0x58; a negative value goes out in
            // two's complement, so -1 becomes 0xFF 0xFF.
            CommandBytes[5] = (byte)((sampleInterval >> 8) & 0xFF);
            CommandBytes[6] = (byte)(sampleInterval & 0xFF);
        }

        public static string ParameterInfo()
        {
            return $"sampleInterval: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int16)}]";
        }
    }
}
