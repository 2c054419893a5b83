using System;

using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// Command sent to the logger to retrieve the STATUS64.  This command was
    /// created when the original 32K of ROM fill up and we needed to create
    /// another command.  The previous command had the SF_BITS and start time,
    /// but we needed to also retrieve the DFP (Data File Pointer), INTERVAL, DELAY,
    /// WRAPCOUNT, BLOCKCOUNT, and BLOCKSIZE.
    /// </summary>
    public class CommandSTATUS64 : BleCommand
    {
        public byte SFBits { get; private set; }
        public uint DataFilePointer { get; private set; }
        public UInt16 Interval { get; private set; }
        public uint Delay { get; private set; }
        public byte WrapCount { get; private set; }
        public uint BlockCount { get; private set; }
        public uint BlockSize { get; private set; }
        public byte AlarmChirp { get; private set; }
        public byte IsUsbPowered { get; private set; }
        public CommandSTATUS64(ILogger logger) : base(logger, (byte)4, (byte)5)
        {
            this.CommandName = "CommandSTATUS64";
            // The response must hold 64 bytes; the fields below read offsets 2 through 22 of it.
            this._dataSizeNeeded = 64;
            this.CommandBytes =  InitializeCommandBytes(8);
            this.CommandBytes[3] = this.CommandByte;                 // Override when not talking to the message processor
            this.CommandBytes[4] = this.SubCommandByte;                 // Override when not talking to the message processor
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                // Offsets 0 and 1 are skipped, so fields start at offset 2. Each field follows the
                // previous one with no gaps: 1+4+2+3+1+4+4+1 bytes ends at offset 21.
                this.SFBits = (byte)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 2, 1);
                this.DataFilePointer = (uint)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 3, 4);
                this.Interval = (UInt16)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 7, 2);
                // Delay is packed into 3 bytes, so its largest value is 0xFFFFFF (16777215).
                this.Delay = (uint)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 9, 3);
                this.WrapCount = (byte)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 12, 1);
                this.BlockCount = (uint)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 13, 4);
                this.BlockSize = (uint)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 17, 4);
                this.AlarmChirp = (byte)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 21, 1);
                // The USB power byte is read only when the response reaches offset 22. A shorter
                // response leaves IsUsbPowered at its previous value, which is 0 on a new
                // instance.
                if (((CommandResponse)commandResponse).ResponseData.Length > 22)
                {
                    this.IsUsbPowered = (byte)UtilityMethods.ExtractInteger(((CommandResponse)commandResponse).ResponseData, 22, 1);
                }
                return true;
            }
            // On a status other than OK, no property is updated.
            return false;
        }
    }
}
