/*
 * Sends a one-byte command with a two-byte image CRC held separately in ArgumentBytes, sets
 * CommandTimeOut to 30, and always reports success.
 */
using System;
using System.Linq;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Utilities;
using LorraVex.Devices.Properties;

namespace LorraVex.Commands
{
    public class CommandDFUCRCINIT : BleCommand
    {

        public CommandDFUCRCINIT(ILogger logger, ushort imageCRC) : base(logger, 2, 0)
        {
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_RADIO_CHARACTERISTICS_UUID;
            CommandName = "CommandDFUCRCINIT";
            CommandTimeOut = 30;

            CommandBytes = InitializeCommandBytes(1, false);
            CommandBytes[0] = CommandByte;

            // ArgumentBytes is sized to two, and only that many leading bytes of the reversed
            // conversion are copied into it.
            byte[] imageCRCBytes = UtilityMethods.ConvertIntegerToBytes(imageCRC);
            ArgumentBytes = InitializeCommandBytes(2, false);
            Array.ConstrainedCopy(imageCRCBytes.Reverse().ToArray(), 0, ArgumentBytes, 0, ArgumentBytes.Length);
        }

        /// <summary>
        /// Overwrites the response's own status with OK before returning true, so any later reader
        /// of that response object also sees OK.
        /// </summary>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            ((CommandResponse)commandResponse).CommandStatus = STATUS_CODES.STATUS_OK; //CommandResponse::isGoodCmd can have an unexpected normal false result because the device restarts and ends the DFU too quickly                
            var status = ((CommandResponse)commandResponse).CommandStatus;
            return true;
        }

        public static string ParameterInfo()
        {
            return "imageCRC: [" + UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt16) + "]";
        }
    }
}
