/*
 * Sends BLE command 144, sub-command 33, carrying an epoch time as an unsigned 32-bit value, and
 * checks the result byte of the reply.
 */
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETLOCALTIME : BleCommand
    {
        public CommandSETLOCALTIME(ILogger logger, UInt32 epochTime) : base(logger, 144, 33)
        {
            CommandName = "CommandSETLOCALTIME";

            CommandBytes = InitializeCommandBytes(10);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            var bytes = UtilityMethods.ConvertUnsignedIntegerToBytes(epochTime);
            // Every byte that ConvertUnsignedIntegerToBytes returns is copied, starting at index
            // 5.
            System.Array.Copy(bytes, 0, CommandBytes, 5, bytes.Length);
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            // A reply that arrived OK but has 1 in byte 3 is downgraded to STATUS_COMMAND_FAILED.
            // The cast requires the response to be a CommandResponse and throws
            // InvalidCastException otherwise.
            if(commandResponse.CommandStatus == STATUS_CODES.STATUS_OK && 
            commandResponse.ResponseData[3] == 1) {
                ((CommandResponse)commandResponse).CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                return false;
            }
            return true;
        }

        public static string ParameterInfo()
        {
            return "epochTime " + "[" + UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt32) + "]";
        }

    }
}
