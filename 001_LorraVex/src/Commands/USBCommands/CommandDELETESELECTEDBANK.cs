/*
 * Builds USB command 1/10 with the bank selection byte at offset 2, offset 3 left as initialised,
 * and the fixed bytes 0x55, 0xAA, 0x12 and 0x43 at offsets 4 to 7.
 */
using LorraVex.Logs;
using LorraVex.Utilities;


namespace LorraVex.Commands.USBCommands
{
    public class CommandDELETESELECTEDBANK : UsbCommand
    {
        public CommandDELETESELECTEDBANK(ILogger logger, byte bankSelectionByte) : base(logger, 1, 10)
        {
            this.CommandName = "CommandDELETESELECTEDBANK";
            this.CommandBytes = InitializeCommandBytes(8);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = this.SubCommandByte;
            CommandBytes[2] = bankSelectionByte;
            CommandBytes[4] = 0x55;
            CommandBytes[5] = 0xaa;
            CommandBytes[6] = 0x12;
            CommandBytes[7] = 0x43;
        }
    }
}
