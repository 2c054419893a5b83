/*
 * Sends gateway command 128, sub-command 44, with one constant payload byte. On an OK reply it
 * stores the response code decoded from reply bytes 2 to 5.
 */
using System;
using System.Linq;

using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class CommandSETORGANIZATIONID : GatewayDeviceCommand
    {
        public CommandSETORGANIZATIONID(ILogger logger) : base(logger, (byte)128, (byte)44)
        {
            CommandName = "CommandSETORGANIZATIONID";
            CommandBytes = InitializeCommandBytes(4);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // The payload is only the value 1, and the command carries no id bytes.
            CommandBytes[5] = 1;
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if(commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                try
                {
                        // A decoding exception is logged and returns false, and a non-OK status
                        // returns false without decoding.
                        GatewayResponseCode = UtilityMethods.GetGatewayResponseCode(commandResponse.ResponseData.Skip(2).Take(4).ToArray());
                }
                catch (Exception exc)
                {
                    _logger.Debug("CommandSETORGANIZATIONID.ProcessCommandResults: Error while setting username. "+exc.ToString()+" "+exc.StackTrace);
                    return false;
                }

                return true;
            }
            return false;
        }
    }
}
