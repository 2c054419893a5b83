/*
 * Builds the argument-free USB command 5/1, with the command and subcommand at offsets 0 and 1;
 * its response handling is passed straight to the UsbCommand base.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands
{
    public class CommandCUSTEVT : UsbCommand
    {
        public CommandCUSTEVT(ILogger logger) : base(logger, 5, 1)
        {
            this.CommandName = "CommandCUSTEVT";
            this.CommandBytes = InitializeCommandBytes(8);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = this.SubCommandByte;
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            return base.ProcessCommandResults(commandResponse);
        }
    }
}
