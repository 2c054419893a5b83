/*
 * Builds an eight-byte USB command with only the command and subcommand bytes set and flags that a
 * reply is expected. The reply is sized at 64 bytes for USB Phoenix and 8 otherwise.
 */
using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands
{
    public class CommandSTOPLGR : UsbCommand
    {
        public CommandSTOPLGR(ILogger logger,
            bool isUSBPhoenix = false) : base(logger, 0x01, 0x00)
        {
            CommandName = nameof(CommandSTOPLGR);
            _dataSizeNeeded = isUSBPhoenix ? 64 : 8;

            CommandBytes = InitializeCommandBytes(8);
            IsReponseExpected = true;
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = SubCommandByte;
        }
    }
}
