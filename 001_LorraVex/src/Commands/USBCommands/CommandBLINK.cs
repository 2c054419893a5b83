/*
 * Builds USB command 1/2 with no arguments; on USB, the command and subcommand bytes sit at
 * offsets 0 and 1.
 */
using LorraVex.Logs;
using LorraVex.Utilities;


namespace LorraVex.Commands.USBCommands
{
    public class CommandBLINK : UsbCommand
    {
        public CommandBLINK(ILogger logger) : base(logger, 1, 2) {
            this.CommandName = "CommandBLINK";
            this.CommandBytes = InitializeCommandBytes(8);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = this.SubCommandByte;
        }
    }
}
