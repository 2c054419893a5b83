/*
 * Sends a two-byte gateway command and reports success only when the status is OK and the reply's
 * response code decodes. In that case it stores the code in GatewayResponseCode.
 */
using System;
using System.Linq;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandAUTHCREDS : GatewayDeviceCommand
    {
        public CommandAUTHCREDS(ILogger logger) : base(logger, 128, 20)
        {
            CommandName = "CommandAUTHCREDS";
            CommandBytes = InitializeCommandBytes(2, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus != Common.STATUS_CODES.STATUS_OK)
            {
                return false;
            }

            try
            {
                // The code comes from reply bytes 2 to 5. If decoding throws, the exception text
                // and stack trace are logged at debug level and false is returned.
                GatewayResponseCode = UtilityMethods.GetGatewayResponseCode(((CommandResponse)commandResponse).ResponseData.Skip(2).Take(4).ToArray());
                return true;
            }
            catch (Exception ex)
            {
                _logger.Debug("CommandAUTHCREDS.ProcessCommandResults: Error while authenticating the HOBOLink account " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
        }
    }
}
