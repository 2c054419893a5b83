/*
 * Builds an argument-free erase-header request. The reply is handled by the base class.
 */
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class CommandERASEHEADER : BleCommand
    {
        public CommandERASEHEADER(ILogger logger) : base(logger, 0x01, 0x0C)
        {
            CommandName = "CommandERASEHEADER";
            CommandBytes = InitializeCommandBytes(0x03, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }
    }
}
