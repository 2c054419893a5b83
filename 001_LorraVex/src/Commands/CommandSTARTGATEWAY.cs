/*
 * Builds the gateway command with the STARTGATEWAY sub-command, carrying no argument bytes after
 * offsets 3 and 4. When the reply's status is OK, it reads a gateway response code from the reply.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSTARTGATEWAY : GatewayDeviceCommand
    {
        public CommandSTARTGATEWAY(Logs.ILogger logger) :
            base(logger, BtleCommandTypes.CommandType.COMMAND, BtleCommandTypes.GatewayCommandByte.STARTGATEWAY)
        {
            CommandName = "CommandSTARTGATEWAY";

            CommandBytes = InitializeCommandBytes(2);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }

        /// <summary>
        /// Returns true only when the status is OK and bytes 2 to 5 of ResponseData produce a code;
        /// an exception there is logged and gives false, and a non-OK status leaves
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
                    _logger.Debug($"CommandSTARTGATEWAY.ProcessCommandResults: Error while setting the SSID {e.ToString()} {e.StackTrace}");
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
