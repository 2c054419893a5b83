/*
 * Sends gateway command 128, sub-command 21, whose payload is a single flag byte. A successful
 * reply is turned into GatewayResponseCode.
 */
using System;
using System.Linq;

using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class CommandSETGATEWAYNAME : GatewayDeviceCommand
    {
        /// <summary>
        /// Command to set the device broadcast name.
        /// </summary>
        /// <param name="logger">Logger instance.</param>
        public CommandSETGATEWAYNAME(ILogger logger) : base(logger,128,21)
        {
            CommandName = "CommandSETGATEWAYNAME";
            CommandBytes = InitializeCommandBytes(3);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // The only payload byte is the constant 1, and no name text is placed in this command.
            CommandBytes[5] = 1;
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if(commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                try
                {
                        // Only reply bytes 2 to 5 are decoded. An exception while decoding is
                        // logged and returns false, as does any non-OK status.
                        GatewayResponseCode = UtilityMethods.GetGatewayResponseCode(commandResponse.ResponseData.Skip(2).Take(4).ToArray());
                }
                catch (Exception exc)
                {
                    _logger.Debug("CommandSETGATEWAYNAME.ProcessCommandResults: Error while setting the SSID "+exc.ToString()+" "+exc.StackTrace);
                    return false;
                }

                return true;
            }
            return false;
        }
    }
}
