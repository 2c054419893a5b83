/*
 * Builds a clear alarm request with eight data bytes. Byte 5 is the fixed value 0xFF, and the
 * bytes after it keep their initial values.
 */
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Devices.Properties;

namespace LorraVex.Commands
{
    public class CommandCLEARALARM : BleCommand
    {
        public CommandCLEARALARM(ILogger logger, byte[] argumentBytes) : base(logger, 3, 35)
        {
            CommandName = "CommandCLEARALARM";
            CommandBytes = InitializeCommandBytes(8, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = 0xFF;
        }

        public static string ParameterInfo()
        {
            return "argumentBytes : [" + UtilityMethods.GetParameterTypeInfo(PropertyValueType.ByteStream) + "]";
        }
    }
}
