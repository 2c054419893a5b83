/*
 * Builds a two-byte secure-radio select request holding opcode 0x06 and an object-type byte. The
 * type byte is 0x01 when the type is DAT and 0x02 for any other value. The frame has no header and
 * uses a 60-second timeout.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Utilities;


namespace LorraVex.Commands
{
    public class CommandSECURESELECT: BleCommand
    {
        public CommandSECURESELECT(ILogger logger, SECURE_DFU_SELECT_TYPE type) : base(logger, 0x06, (type == SECURE_DFU_SELECT_TYPE.DAT) ? (byte)0x01 : (byte)0x02)
        {
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_SECURE_RADIO_CHARACTERISTICS_UUID;
            CommandName = "CommandSECURESELECT";
            CommandTimeOut = 60.0f; // 60 Seconds

            // 4028
            CommandBytes = InitializeCommandBytes(2, false);

            CommandBytes[0] = CommandByte;
            CommandBytes[1] = SubCommandByte;
        }

        public static string ParameterInfo()
        {
            return "type=[ BIN/0, DAT/1]"
                ;
        }

    }
}
