/*
 * Requests gateway status and leaves the reply's contents to the caller. The only processing is
 * trimming the response data to its reported length. A 5.0 timeout applies.
 */
using LorraVex.Logs;
using System.Linq;

namespace LorraVex.Commands
{
    public class CommandGATEWAYSTATUS : GatewayDeviceCommand
    {
        public CommandGATEWAYSTATUS(ILogger logger) : base(logger, 0x80, 0x19)
        {
            CommandName = "CommandGATEWAYSTATUS";
            CommandTimeOut = 5.0f;
            _dataSizeNeeded = 60;
            CommandBytes = InitializeCommandBytes(0x02, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                // Trimming rewrites ResponseData on the response object itself, so the caller
                // reads exactly ResponseLength bytes.
                commandResponse.ResponseData = commandResponse.ResponseData.Take(commandResponse.ResponseLength).ToArray();

                return true;
            }

            return false;
        }
    }
}
