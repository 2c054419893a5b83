/*
 * Builds a single-byte secure-radio execute request: opcode 0x04 with no arguments and no header,
 * sent on the Nordic secure radio characteristic with a 60-second timeout. It adds no response
 * parsing of its own.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Utilities;


namespace LorraVex.Commands
{
    public class CommandSECUREEXECUTE: BleCommand
    {
        public CommandSECUREEXECUTE(ILogger logger) : base(logger, 0x04, 0x00)
        {
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_SECURE_RADIO_CHARACTERISTICS_UUID;
            CommandName = "CommandSECUREEXECUTE";
            CommandTimeOut = 60.0f; // 60 Seconds

            // NOT 4028
            CommandBytes = InitializeCommandBytes(1, false);

            CommandBytes[0] = CommandByte;
        }

    }
}
