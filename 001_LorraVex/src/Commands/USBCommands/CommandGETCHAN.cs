/*
 * Builds the argument-free USB command 2/4, sets a 64-byte expected reply size, and hands response
 * handling to the UsbCommand base unchanged.
 */
using LorraVex.Logs;
using LorraVex.Utilities;


namespace LorraVex.Commands.USBCommands
{
    public class CommandGETCHAN : UsbCommand
    {

        public CommandGETCHAN(ILogger logger) : base(logger, 2, 4)
        {
            this.CommandName = "CommandGETCHAN";
            this.CommandBytes = InitializeCommandBytes(8);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = this.SubCommandByte;
            this._dataSizeNeeded = 64;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            return base.ProcessCommandResults(commandResponse);
        }
    }
}
