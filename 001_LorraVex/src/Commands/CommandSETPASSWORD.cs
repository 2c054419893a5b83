/*
 * Sends gateway command 128, sub-command 19, with a single payload byte of 1 and no password
 * bytes. On an OK reply it decodes the gateway response code from reply bytes 2 to 5.
 */
using System;
using System.Linq;

using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class CommandSETPASSWORD : GatewayDeviceCommand
    {
        public CommandSETPASSWORD(ILogger logger) : base(logger, 128, 19)
        {
            CommandName = "CommandSETPASSWORD";
            CommandBytes = InitializeCommandBytes(4);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = 1;
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if(commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                try
                {
                        // If decoding throws, the error is logged and the result is false, and a
                        // non-OK status gives false without decoding.
                        GatewayResponseCode = UtilityMethods.GetGatewayResponseCode(commandResponse.ResponseData.Skip(2).Take(4).ToArray());
                }
                catch (Exception exc)
                {
                    _logger.Debug("CommandSETPASSWORD.ProcessCommandResults: Error while setting password. " + exc.ToString()+" "+exc.StackTrace);
                    return false;
                }

                return true;
            }
            return false;
        }
    }
}
