/*
 * Sends a single command byte to the radio characteristic UUID with CommandTimeOut set to 30. It
 * keeps the inherited response expectation and returns true for any status.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.BLE;


namespace LorraVex.Commands
{
    public class CommandDFUVALIDATE : BleCommand
    {
        public CommandDFUVALIDATE(ILogger logger) : base(logger, 4, 0)
        {
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_RADIO_CHARACTERISTICS_UUID;
            CommandName = "CommandDFUVALIDATE";
            CommandTimeOut = 30;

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
