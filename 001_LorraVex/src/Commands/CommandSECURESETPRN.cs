/*
 * Builds a three-byte secure-radio request with opcode 0x02 followed by a two-byte value taken
 * from prnSize, sent with a 100-second timeout.
 */
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Utilities;
using System;
using System.Linq;


namespace LorraVex.Commands
{
    public class CommandSECURESETPRN : BleCommand
    {
        public CommandSECURESETPRN(ILogger logger, int prnSize) : base(logger, 0x02, 0x00)
        {
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_SECURE_RADIO_CHARACTERISTICS_UUID;
            CommandName = "CommandSECURESETPRN";
            CommandTimeOut = 100.0f; // 100 Seconds

            // Not 4028
            CommandBytes = InitializeCommandBytes(3, false);

            CommandBytes[0] = CommandByte;

            // After the four helper bytes are reversed, only the first two are copied into bytes
            // 1-2. So only the two bytes that ConvertIntegerToBytes placed last reach the device,
            // and the rest of prnSize is dropped.
            System.Array.ConstrainedCopy(UtilityMethods.ConvertIntegerToBytes(prnSize).Reverse().ToArray(),
                0, CommandBytes, 1, 2);
        }
        public static string ParameterInfo()
        {
            return "prnSize : [" + UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int32) + "]";
        }
    }
}
