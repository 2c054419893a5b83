/*
 * Builds a gateway command with the SET_USERNAME sub-command and a constant byte of 0x01 at offset
 * 5. On an OK reply, it reads a gateway response code from the reply.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETUSERNAME : GatewayDeviceCommand
    {

        public CommandSETUSERNAME(Logs.ILogger logger) :
            base(logger, BtleCommandTypes.CommandType.COMMAND, BtleCommandTypes.GatewayCommandByte.SET_USERNAME)
        {
            CommandName = "CommandSETUSERNAME";

            CommandBytes = InitializeCommandBytes(4);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // This constant is the only argument byte, and no value from the caller is written
            // into the frame.
            CommandBytes[5] = 0x01;
        }

        /// <summary>
        /// Returns true only when the status is OK and bytes 2 to 5 of ResponseData produce a
        /// response code; an exception there is logged and gives false, and a non-OK status leaves
        /// GatewayResponseCode unchanged.
        /// </summary>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                try
                {
                    this.GatewayResponseCode = UtilityMethods.GetGatewayResponseCode(commandResponse.ResponseData.Skip(2).Take(4).ToArray());
                }
                catch (Exception e)
                {
                    _logger.Debug($"CommandSETUSERNAME.ProcessCommandResults: Error while setting username. {e.ToString()} {e.StackTrace}");
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
