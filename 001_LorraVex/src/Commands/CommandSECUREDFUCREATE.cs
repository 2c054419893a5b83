/*
 * Builds the six-byte secure-radio create request: opcode 0x01, an object-type byte, then the
 * image size as four bytes. The type byte is 0x01 for DAT and 0x02 for any other type value, and
 * the frame carries no header.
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
    public class CommandSECUREDFUCREATE: BleCommand
    {
        public CommandSECUREDFUCREATE(ILogger logger, int imageSize, SECURE_DFU_CREATE_TYPE type): base(logger, 0x01, (type == SECURE_DFU_CREATE_TYPE.DAT) ? (byte)0x01 : (byte)0x02)
        {
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_SECURE_RADIO_CHARACTERISTICS_UUID;
            CommandName = "CommandSECUREDFUCREATE";
            CommandTimeOut = 60.0f; // 60 Seconds


            // 4028
            CommandBytes = InitializeCommandBytes(6, false);

            CommandBytes[0] = CommandByte;
            CommandBytes[1] = SubCommandByte;

            // Image Size
            byte[] tempBytes = UtilityMethods.ConvertIntegerToBytes(imageSize);

            // The four bytes from ConvertIntegerToBytes are reversed before they are copied into
            // bytes 2-5, so the wire order is the opposite of the order that helper returns. The
            // six-byte frame leaves room for exactly four size bytes.
            System.Array.ConstrainedCopy(tempBytes.Reverse().ToArray(), /*srcStart*/0, CommandBytes, /* DestStart */2, tempBytes.Length);
        }

        public static string ParameterInfo()
        {
            return "imageSize: [" + UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int32) + "]\n" +
                "type=[ BIN/0, DAT/1]"
                ;
        }

    }
}
