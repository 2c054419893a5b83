/*
 * Builds a fixed request frame with command 0x90 and sub-command 0x01, carrying the constant
 * argument bytes 0x00 0x01 0x30. Success simply mirrors the reply status, and the status itself is
 * never changed.
 */
using LorraVex.Devices.Calibration.Conductivity;
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class CommandEXECUTEJSONCONFIGURATION : BleCommand
    {
        public CommandEXECUTEJSONCONFIGURATION(CalibrationObject calibration, ILogger logger) : base(logger, 0x90, 0x01)
        {
            CommandName = "CommandEXECUTEJSONCONFIGURATION";
            CommandBytes = InitializeCommandBytes(0x0A, true);
            CommandBytes[0x03] = CommandByte;
            CommandBytes[0x04] = SubCommandByte;
            CommandBytes[0x05] = 0x00;
            CommandBytes[0x06] = 0x01;
            CommandBytes[0x07] = 0x30;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            // Only an OK status counts as success. Nothing in the reply is parsed.
            return commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK;
        }
    }
}
