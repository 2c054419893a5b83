/*
 * Builds USB command 4/1, which reads from a 16-bit address and expects a 64-byte reply. On an OK
 * status, the reply is logged as hex and not kept.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands
{
    public class CommandEEREAD : UsbCommand
    {
        public CommandEEREAD(ILogger logger, int iDtfp) : base(logger, 4, 1) {
            this.CommandName = "CommandEEREAD";
            this._dataSizeNeeded = 64;
            this.IsReponseExpected = true;
            this.CommandBytes = InitializeCommandBytes(8);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = this.SubCommandByte;
            // The address goes high byte first, and only its low 16 bits are sent: 0x1234 gives
            // 0x12 followed by 0x34.
            CommandBytes[2] = (byte)((iDtfp >> 8) & 0xff);
            CommandBytes[3] = (byte)(iDtfp & 0xff);
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                this._logger.Verbose($"EEREAD.ProcessCommandResults: Data { UtilityMethods.ByteArrayToHexString((commandResponse as CommandResponse).ResponseData)}");
                return true;
            }
            return false;
        }
        
    }
}
