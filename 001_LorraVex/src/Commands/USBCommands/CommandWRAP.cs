/*
 * Builds an eight-byte USB command whose byte 2 carries the enabled value. The reply is 64 bytes
 * for USB Phoenix and 8 otherwise, and ProcessCommandResults only defers to the base class.
 */
using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands
{
    public class CommandWRAP : UsbCommand
    {
        public CommandWRAP(ILogger logger, byte enabled, bool isUSBPhoenix = false) : base(logger, 0x03, 0x07)
        {
            CommandName = nameof(CommandWRAP);

            CommandBytes = InitializeCommandBytes(8);

            _dataSizeNeeded = isUSBPhoenix ? 64 : 8;
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = SubCommandByte;
            CommandBytes[2] = enabled;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            return base.ProcessCommandResults(commandResponse);
        }
    }
}
