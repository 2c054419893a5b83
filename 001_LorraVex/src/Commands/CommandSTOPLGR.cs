/*
 * Builds BLE command 1/0 with no arguments, placing only the command and subcommand bytes at
 * offsets 3 and 4.
 */
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class CommandSTOPLGR : BleCommand
    {
        public CommandSTOPLGR(ILogger logger) : base(logger, 1, 0)
        {
            this.CommandName = "CommandSTOPLGR";
            CommandBytes = InitializeCommandBytes(8);
            CommandBytes[3] = this.CommandByte;
            CommandBytes[4] = this.SubCommandByte;
        }
    }
}
