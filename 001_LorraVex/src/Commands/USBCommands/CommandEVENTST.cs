/*
 * Builds the argument-free USB command 2/3. On an OK status, it reads two 16-bit words from the
 * reply, least significant byte first.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;


namespace LorraVex.Commands.USBCommands
{
    public class CommandEVENTST : UsbCommand
    {
        public short StatBits { get; private set; }
        public short FireBits { get; private set; }

        public CommandEVENTST(ILogger logger) : base(logger, 2, 3)
        {
            this.CommandName = "CommandEVENTST";
            this.CommandBytes = InitializeCommandBytes(8);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = this.SubCommandByte;
            
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                // StatBits comes from bytes 0 and 1 and FireBits from bytes 4 and 5; bytes 2 and 3
                // are skipped. Example: the bytes 0x34, 0x12 give 0x1234.
                this.StatBits = (Int16)UtilityMethods.ExtractIntegerLittleEndian(((CommandResponse)commandResponse).ResponseData, 0, 2);
                this.FireBits = (Int16)UtilityMethods.ExtractIntegerLittleEndian(((CommandResponse)commandResponse).ResponseData, 4, 2);
                return true;
            }
            return false;
        }
    }
}
