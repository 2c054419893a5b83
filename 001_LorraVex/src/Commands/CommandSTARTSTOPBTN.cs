/*
 * Builds the attribute command with the SET_STARTSTOPBTN sub-command; apart from the command and
 * sub-command bytes at offsets 3 and 4, it writes no values into the frame.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSTARTSTOPBTN : BleCommand
    {

        public CommandSTARTSTOPBTN(Logs.ILogger logger) :
           base(logger, 1, BtleCommandTypes.AttributeSubCommandByte.SET_STARTSTOPBTN)
        {
            CommandName = "CommandSTARTSTOPBTN";

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }
    }
}
