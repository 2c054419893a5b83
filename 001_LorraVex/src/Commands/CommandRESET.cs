/*
 * Builds a reset command with its command and subcommand bytes at offsets 3 and 4 of a buffer
 * created with the flag true.
 */
using LorraVex.Logs;

namespace LorraVex.Commands;

public class CommandRESET : BleCommand
{
    public CommandRESET(ILogger logger)
        : base(logger, 1, 7)
    {
        CommandName = nameof(CommandRESET);

        CommandBytes = InitializeCommandBytes(2, true);                
        CommandBytes[3] = CommandByte;
        CommandBytes[4] = SubCommandByte;
    }
}
