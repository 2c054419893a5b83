/*
 * Sends a command and subcommand byte pair to the radio characteristic UUID. Unlike the commands
 * here that clear IsReponseExpected, it leaves that flag at its inherited value, and it returns
 * true for any status.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandDFUINITPKTCOMPLETE : BleCommand
    {

        public CommandDFUINITPKTCOMPLETE(ILogger logger) : base(logger, 2, 1)
        {
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_RADIO_CHARACTERISTICS_UUID;
            CommandName = "CommandDFUINITPKTCOMPLETE";

            CommandBytes = InitializeCommandBytes(2, false);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = SubCommandByte;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            var status = ((CommandResponse)commandResponse).CommandStatus;
            return true;
        }
    }
}
