/*
 * Builds a single-byte command holding only CommandByte and marks it as expecting no reply.
 */
using LorraVex.Logs;

namespace LorraVex.Commands;

public class CommandPDFURESETDEVICE : BleCommand
{
    public CommandPDFURESETDEVICE(ILogger logger)
        : base(logger, 8, 0)
    {
        IsReponseExpected = false;
        CommandName = nameof(CommandPDFURESETDEVICE);
        CommandBytes = InitializeCommandBytes(1, false);
        CommandBytes[0] = CommandByte;
    }
}
