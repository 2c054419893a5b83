/*
 * Builds USB command 1/3 with no arguments, placing the command and subcommand bytes at offsets 0
 * and 1.
 */
using LorraVex.Logs;


namespace LorraVex.Commands.USBCommands
{
    public class CommandCONNECT : UsbCommand
    {
        public CommandCONNECT(ILogger logger) : base(logger, 1, 3)
        {
            this.CommandName = "CommandCONNECT";
            this.CommandBytes = InitializeCommandBytes(8);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = this.SubCommandByte;
        }
    }
}
