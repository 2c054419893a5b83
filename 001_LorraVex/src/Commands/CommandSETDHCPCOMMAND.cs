/*
 * Builds gateway command 128, sub-command 1, which turns DHCP on or off with one flag byte. On an
 * OK reply it decodes the gateway's response code from the reply.
 */
using System;
using System.Linq;

using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class CommandSETDHCPCOMMAND : GatewayDeviceCommand
    {
        public CommandSETDHCPCOMMAND(ILogger logger, bool dhcpEnabled) : base(logger,128,1)
        {
            CommandName = "CommandSETDHCPCOMMAND";
            // Sets the expected data size to 15 four-byte words, which is 60 bytes.
            _dataSizeNeeded = sizeof(UInt32)*15;

            CommandBytes = InitializeCommandBytes(3);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // True is sent as 1 and false as 0, so the flag byte can hold no other value.
            CommandBytes[5] = dhcpEnabled ? (byte)1 : (byte)0;
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if(commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                try
                {
                        // The code comes from reply bytes 2 to 5. A decoding exception is logged
                        // and reported as false, and a non-OK status gives false without decoding.
                        GatewayResponseCode = UtilityMethods.GetGatewayResponseCode(commandResponse.ResponseData.Skip(2).Take(4).ToArray());
                }
                catch (Exception exc)
                {
                    _logger.Debug("CommandSETDHCPCOMMAND.ProcessCommandResults: Error while setting DHCP. "+exc.ToString()+" "+exc.StackTrace);
                    return false;
                }

                return true;
            }
            return false;
        }
        public static string ParameterInfo()
        {
            return "dhcpEnabled : [" + UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Boolean) + "]";
        }
    }
}
