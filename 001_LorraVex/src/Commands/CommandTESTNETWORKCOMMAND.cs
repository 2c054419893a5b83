/*
 * Builds the argument-free gateway command 0x80/0x07 and checks its response status. The response
 * handler reads no response data and returns false for both OK and non-OK statuses, so callers get
 * nothing back beyond the status itself.
 */
using LorraVex.Common;
using LorraVex.Devices.Configuration.Gateway;
using LorraVex.Logs;

using System;

namespace LorraVex.Commands
{
    public class CommandTESTNETWORKCOMMAND : GatewayDeviceCommand
    {

        /// <summary>
        /// Internal, so it is visible only within this assembly.
        /// </summary>
        internal WifiConnectionState WIFIConnectionState;
        public CommandTESTNETWORKCOMMAND(ILogger logger) : base(logger, (byte)0x80, (byte)0x07)
        {
            CommandName = "CommandTESTNETWORKCOMMAND";
            CommandBytes = InitializeCommandBytes(2);
            CommandBytes[3] = this.CommandByte;
            CommandBytes[4] = this.SubCommandByte;


        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                try
                {
                    return false;
                }
                catch (Exception ex)
                {
                    _logger.Debug($"CommandTESTNETWORKCOMMAND.ProcessCommandResults: Error while setting the SSID {ex} {ex.StackTrace}");
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
