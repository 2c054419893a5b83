/*
 * Sends a block of firmware data to the secure radio characteristic as argument bytes rather than
 * as a command frame. The constructor and SetDataBytes load a block and decide whether a reply is
 * awaited, based on whether the block belongs to the bin file and whether it is the last one.
 * Every block is flagged as needing a delay.
 */
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Utilities;
using System;

namespace LorraVex.Commands
{
    public class CommandSECUREWRITE : BleCommand
    {
        public bool IsBinFile { get; private set; }
        public bool IsLastWrite { get; private set; }

        public CommandSECUREWRITE(ILogger logger, byte[] data, bool isBinFile, bool isLastWrite) : base(logger, 0x00, 0x00)
        {
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_SECURE_RADIO_CHARACTERISTICS_UUID;
            IsBinFile = isBinFile;
            IsLastWrite = isLastWrite;
            CommandName = "CommandSECUREWRITE";
            CommandTimeOut = 60.0f; // 60 Seconds

            // 4028
            CommandBytes = null;
          
            // Not 4028
            ArgumentBytes = data;

            // At construction a reply is expected only for a block that is neither bin data nor
            // the last write. A bin block or a last block is sent without waiting.
            if (!isBinFile && !isLastWrite)
            {
                IsReponseExpected = true;
            }
            else
            {
                IsReponseExpected = false;
            }

            ArgumentsNeedsDelay = true;
        }

        /// <summary>
        /// Reuses the command for a further block by copying the first argumentSize bytes of data,
        /// so data must hold at least that many. Here the reply rule is reversed: a response is
        /// awaited only for the last bin block, and argument packets get no response.
        /// </summary>
        public void SetDataBytes(int argumentSize, byte[] data, bool isBinFile, bool isLastWrite)
        {
            IsBinFile = isBinFile;
            IsLastWrite = isLastWrite;
            // Not 4028
            ArgumentBytes = InitializeCommandBytes(argumentSize, false);

            System.Array.Copy(data, ArgumentBytes, argumentSize);

            if (isBinFile & isLastWrite)
            {
                IsReponseExpected = true;
            }
            else
            {
                IsReponseExpected = false;
            }
            IsArguementPacketResponseExpected = false;
            ArgumentsNeedsDelay = true;

        }

        public static string ParameterInfo()
        {
            return
                $"data : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.ByteStream)}]\n" +
                $"isBinFile: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Boolean)}]\n" +
                $"isLastWrite: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Boolean)}]"
                ;
        }
    }
}
