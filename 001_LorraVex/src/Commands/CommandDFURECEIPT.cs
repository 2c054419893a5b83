/*
 * Sends a command byte followed by a two-byte interval to the radio characteristic UUID, with
 * IsReponseExpected cleared. ProcessCommandResults returns true for any status.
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
    public class CommandDFURECEIPT : BleCommand
    {

        public CommandDFURECEIPT(ILogger logger, ushort interval) : base(logger, 8, 0)
        {
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_RADIO_CHARACTERISTICS_UUID;
            IsReponseExpected = false;
            CommandName = "CommandDFURECEIPT";

            //The number of firmware image bytes to receive before sending an ACK to the device
            byte[] intervalBytes = UtilityMethods.ConvertIntegerToBytes(interval);

            CommandBytes = InitializeCommandBytes(3, false);
            CommandBytes[0] = CommandByte;
            // Indices 1 and 2 take the first two bytes of the reversed conversion. Unlike the CRC
            // commands, the value travels inside CommandBytes and no ArgumentBytes is set.
            Array.ConstrainedCopy(intervalBytes.Reverse().ToArray(), 0, CommandBytes, 1, 2);
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            var status = ((CommandResponse)commandResponse).CommandStatus;
            return true;
        }

        public static string ParameterInfo()
        {
            return "interval: [" + UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt16) + "]";
        }
    }
}
