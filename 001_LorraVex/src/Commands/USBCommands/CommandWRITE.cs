/*
 * Builds an eight-byte USB write command that holds the DTFP value in bytes 2 and 3, high byte
 * first, followed by up to four data bytes copied from byData into bytes 4 onward.
 */
using LorraVex.Logs;

namespace LorraVex.Commands.USBCommands
{
    public class CommandWRITE : UsbCommand
    {
        public CommandWRITE(ILogger logger, int iDtfp, byte[] byData, int iFirstByte, int iCount, bool isUSBPhoenix = false) : base(logger, 0x05, 0x00)
        {
            var index = iFirstByte;

            CommandName = nameof(CommandWRITE);

            _dataSizeNeeded = isUSBPhoenix ? 64 : 8;

            CommandBytes = InitializeCommandBytes(8);
            IsReponseExpected = true;
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = SubCommandByte;
            CommandBytes[2] = (byte)((iDtfp >> 8) & 0xFF);    // DTFP high byte
            CommandBytes[3] = (byte)(iDtfp & 0xFF);           // DTFP low byte
            // iCount must be at most 4, because only bytes 4 to 7 remain. For example, iFirstByte
            // 10 with iCount 3 copies byData[10..12] into bytes 4 to 6.
            for (var iLoop = 0; iLoop < iCount; iLoop++)
            {
                CommandBytes[4 + iLoop] = byData[index++];
            }
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            return base.ProcessCommandResults(commandResponse);
        }
    }
}
