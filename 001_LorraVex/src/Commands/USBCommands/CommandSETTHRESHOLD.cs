/*
 * Builds an eight-byte USB command carrying a sensor byte, a source byte and a 16-bit count. The
 * reply size is set to 64 for USB Phoenix and 8 otherwise.
 */
using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands
{
    public class CommandSETTHRESHOLD : UsbCommand
    {
        public CommandSETTHRESHOLD(ILogger logger, byte bySensor, byte bySource, short shCounts, bool isUSBPhoenix = false) : base(logger, 0x05, 0x0D)
        {
            CommandName = nameof(CommandSETTHRESHOLD);

            _dataSizeNeeded = isUSBPhoenix ? 64 : 8;

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[0] = CommandByte;
            CommandBytes[1] = SubCommandByte;
            CommandBytes[2] = bySensor;
            CommandBytes[3] = bySource;
            // The count is split high byte first, so 300 (0x012C) gives 0x01 and 0x2C.
            CommandBytes[4] = (byte)((shCounts >> 8) & 0x00FF);
            CommandBytes[5] = (byte)(shCounts & 0x00FF);
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            return base.ProcessCommandResults(commandResponse);
        }
    }
}
