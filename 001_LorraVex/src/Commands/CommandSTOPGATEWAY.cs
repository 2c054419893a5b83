/*
 * Builds gateway command 0x80/0x1A, which carries no arguments: only the command and subcommand
 * bytes at offsets 3 and 4.
 */
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class CommandSTOPGATEWAY : GatewayDeviceCommand
    {
        public CommandSTOPGATEWAY(ILogger logger) : base(logger, (byte)0x80, (byte)0x1a)
        {
            this.CommandName = "CommandSTOPGATEWAY";
            CommandBytes = InitializeCommandBytes(2);
            CommandBytes[3] = this.CommandByte;
            CommandBytes[4] = this.SubCommandByte;
        }
    }
}
