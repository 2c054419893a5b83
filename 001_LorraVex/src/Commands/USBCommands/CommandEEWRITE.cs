/*
 * Builds USB command 5/2, which writes bytes to a device address. It succeeds only when the status
 * is OK and the first byte of the reply is 0x05.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;
using System.Linq;

namespace LorraVex.Commands.USBCommands
{
    public class CommandEEWRITE : UsbCommand
    {
        public CommandEEWRITE(ILogger logger, int iDtfp, byte[] byData, int iFirstByte, int iCount) : base(logger, 5, 2) {
            int iDataBytePointer = iFirstByte;
            this.CommandName = "CommandEEWRITE";
            this.IsReponseExpected = true;
            this.CommandBytes = InitializeCommandBytes(8);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = this.SubCommandByte; //subCommandByte
            // Byte 2 is fixed at 0xC0, and byte 3 takes only the low byte of iDtfp.
            CommandBytes[2] = 0xC0;
            CommandBytes[3] = (byte)(iDtfp & 0xff);
            // Copies iCount bytes of byData, starting at iFirstByte, into offset 4 onward. With
            // iFirstByte 10 and iCount 3, byData[10] to byData[12] go to offsets 4 to 6.
            for (int i = 0; i < iCount; i++)
            {
                CommandBytes[4 + i] = byData[iDataBytePointer++];
            }
            
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                this._logger.Verbose($"CommandEEWRITE.ProcessCommandResults: Data { UtilityMethods.ByteArrayToHexString((commandResponse as CommandResponse).ResponseData)}");
                // An OK status with an empty reply, or with a first byte other than 0x05, is
                // turned into a failed status on the response.
                if (((CommandResponse)commandResponse).ResponseData.Any() && ((CommandResponse)commandResponse).ResponseData[0] == 0x05)
                {
                    return true;
                }
                ((CommandResponse)commandResponse).CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
                return false;
            }
            return false;
        }
    }
}
