/*
 * Sends a single command byte to the radio characteristic UUID with IsReponseExpected cleared.
 * ProcessCommandResults reports success for any status.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandDFUIMGRCV : BleCommand
    {
        public CommandDFUIMGRCV(ILogger logger) : base(logger, 3, 0)
        {
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_RADIO_CHARACTERISTICS_UUID;

            IsReponseExpected = false;
            CommandName = "CommandDFUIMGRCV";

            // A data length of 1 with false leaves room only for the command byte at index 0.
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
