/*
 * Sends a two-byte gateway probe and reads no reply bytes. The outcome is only whether the status
 * was OK.
 */
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class CommandCHECKWIFIIPADDRESS : GatewayDeviceCommand
    {
        internal bool IsIPAddressAssigned;
        public CommandCHECKWIFIIPADDRESS(ILogger logger) : base(logger, 128, 30)
        {
            CommandName = "CommandCHECKWIFIIPADDRESS";
            CommandBytes = InitializeCommandBytes(2, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus != Common.STATUS_CODES.STATUS_OK)
            {
                // Each assignment both sets IsIPAddressAssigned and yields its value, so the field
                // always equals the returned result.
                return IsIPAddressAssigned = false;
            }
            return IsIPAddressAssigned = true;
        }

    }
}
