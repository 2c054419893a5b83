/*
 * Builds USB command 1/1 with no arguments, placing the command and subcommand bytes at offsets 0
 * and 1.
 */
using LorraVex.Logs;
using LorraVex.Utilities;


namespace LorraVex.Commands.USBCommands
{
	public class CommandCLRREAD  : UsbCommand
    {
		public CommandCLRREAD(ILogger logger) : base(logger, 1, 1)
        {
            this.CommandName = "CommandCLRREAD";
            this.CommandBytes = InitializeCommandBytes(8);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = this.SubCommandByte;
		}
	}
}
