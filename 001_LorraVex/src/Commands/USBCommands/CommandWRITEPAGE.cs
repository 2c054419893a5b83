/*
 * Builds an eight-byte USB command that selects a starting page. Byte 2 is fixed at 0, and bytes 4
 * to 7 carry the same four-byte trailer as the bank-delete command.
 */
using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands
{
    public class CommandWRITEPAGE : UsbCommand
    {
        public CommandWRITEPAGE(ILogger logger, byte byPage) : base(logger, 0x03, 0x11)
        {
            CommandName = nameof(CommandWRITEPAGE);

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[0] = CommandByte;                        // Byte 0 is BCMD
            CommandBytes[1] = SubCommandByte;                     // Byte 1 is BSCMD
            CommandBytes[2] = 0;                                  // Byte 2 for 16 bit address = 0, 8 bit = anything else
            CommandBytes[3] = byPage;                             // Starting page
            // The trailer bytes are fixed and do not depend on the page.
            CommandBytes[4] = 0x55;
            CommandBytes[5] = 0xAA;
            CommandBytes[6] = 0x12;
            CommandBytes[7] = 0x43;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            return base.ProcessCommandResults(commandResponse);
        }
    }
}
