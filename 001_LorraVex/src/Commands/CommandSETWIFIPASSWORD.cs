/*
 * Builds a gateway command with the SET_WIFIPASSWORD sub-command and a constant byte of 0x01 at
 * offset 5. When the reply's status is OK, it reads a gateway response code from the reply.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

#nullable disable
namespace LorraVex.Commands
{
    public class CommandSETWIFIPASSWORD : GatewayDeviceCommand
    {
        public CommandSETWIFIPASSWORD(Logs.ILogger logger) :
            base(logger, BtleCommandTypes.CommandType.COMMAND, BtleCommandTypes.GatewayCommandByte.SET_WIFIPASSWORD)
        {
            CommandName = "CommandSETWIFIPASSWORD";

            CommandBytes = InitializeCommandBytes(3);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // This constant is the only argument byte, and no password text is placed in the frame
            // by this class.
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
                    _logger.Debug($"CommandSETWIFIPASSWORD.ProcessCommandResults: Error while setting the Wi-Fi Password {e.ToString()} {e.StackTrace}");
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
