/*
 * Sends a single-byte command to the radio characteristic UUID with IsReponseExpected cleared.
 * ProcessCommandResults reports success for any status.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandDFUACTIVATE : BleCommand
    {
        public CommandDFUACTIVATE(ILogger logger) : base(logger, 5, 0)
        {
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_RADIO_CHARACTERISTICS_UUID;

            IsReponseExpected = false;
            CommandName = "CommandDFUACTIVATE";

            // With false, the command byte goes at index 0, not at index 3 as in the commands
            // built with true.
            CommandBytes = InitializeCommandBytes(1, false);
            CommandBytes[0] = CommandByte;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            var status = ((CommandResponse)commandResponse).CommandStatus;
            return true;
        }
    }
}
