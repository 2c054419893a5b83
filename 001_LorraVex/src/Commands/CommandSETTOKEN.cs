/*
 * Builds a gateway command with the SET_TOKEN sub-command and a constant byte of 0x01 at offset 5.
 * When the reply's status is OK, it reads a gateway response code from the reply.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETTOKEN : GatewayDeviceCommand
    {

        public CommandSETTOKEN(Logs.ILogger logger) :
            base(logger, BtleCommandTypes.CommandType.COMMAND, BtleCommandTypes.GatewayCommandByte.SET_TOKEN)
        {
            CommandName = "CommandSETTOKEN";

            CommandBytes = InitializeCommandBytes(4);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // This constant is the only argument byte, and nothing from the caller goes into the
            // frame.
            CommandBytes[5] = 0x01;
        }

        /// <summary>
        /// Returns true only when the status is OK and bytes 2 to 5 of the response produce a code;
        /// an exception while reading them is logged and gives false, and a non-OK status leaves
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
                    _logger.Debug($"CommandSETTOKEN.ProcessCommandResults: Error while setting username. {e.ToString()} {e.StackTrace}");
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
