/*
 * Builds BLE command 0x90/0x25, which asks for a test wipe with two park positions and two flags,
 * and reads a status code back. Each position is sent high byte first, so 0x0123 becomes 0x01
 * followed by 0x23.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;

namespace LorraVex.Commands
{
    public class CommandTESTWIPE : BleCommand
    {
        /// <summary>
        /// Stays STATUS_ERROR until a response is processed.
        /// </summary>
        public USeriesCommandStatusCode CommandStatus { get; private set; } = USeriesCommandStatusCode.STATUS_ERROR;

        public CommandTESTWIPE(ILogger logger, ushort parkPos1, ushort parkPos2, bool isFullWipe, bool isSinglePass) : base(logger, (byte)0x90, (byte)0x25)
        {
            CommandName = "CommandTESTWIPE";
            CommandBytes = InitializeCommandBytes(8);

            // A full wipe sends parkPos1 in both position slots, and the log line below shows that
            // replaced value.
            if (isFullWipe)
            {
                parkPos2 = parkPos1;
            }
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = (byte)((parkPos1 >> 8) & 0xff);
            CommandBytes[6] = (byte)(parkPos1 & 0xff);
            CommandBytes[7] = (byte)((parkPos2 >> 8) & 0xff);
            CommandBytes[8] = (byte)(parkPos2 & 0xff);
            CommandBytes[9] = (byte)(isFullWipe ? 0x01 : 0x00);
            CommandBytes[10] = (byte)(isSinglePass ? 0x01 : 0x00);

            _logger.Debug($"Test Wipe : => Park Pos 1 {parkPos1}, Park Pos 2 {parkPos2}, is Full Wipe {isFullWipe}, is Single Wipe {isSinglePass}");

        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            CommandResponse cr = (CommandResponse)commandResponse;
            // Byte 3 of the response holds the status; the method returns true whatever that
            // status is.
            this.CommandStatus = (USeriesCommandStatusCode)cr.ResponseData[3];
            return true;
        }
    }
}
