/*
 * Builds an eight-byte USB command with the command and subcommand in bytes 0 and 1, bytes 2 and 3
 * left zero, and a fixed four-byte trailer in bytes 4 to 7.
 */
using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands
{
    public class CommandSHUTTLEDELETEBANKS : UsbCommand
    {

        public CommandSHUTTLEDELETEBANKS(ILogger logger) : base(logger, 0x01, 0x0B)
        {
            CommandName = nameof(CommandSHUTTLEDELETEBANKS);

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[0] = CommandByte;
            CommandBytes[1] = SubCommandByte;
            CommandBytes[4] = 0x55;
            CommandBytes[5] = 0xAA;
            CommandBytes[6] = 0x12;
            CommandBytes[7] = 0x43;
        }
    }
}
