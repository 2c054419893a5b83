/*
 * Sends one numbered chunk of data in a framed request. The packet number, the data length and the
 * data itself follow the command and sub-command bytes. The reply is judged only by its transport
 * status.
 */
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Platform.BLE;
using LorraVex.Utilities;
using System;

namespace LorraVex.Commands
{
    public class CommandSETBUFFER : BleCommand
    {
        public CommandSETBUFFER(ILogger logger, Int16 packetNumber, byte[] data) :
                      base(logger, 0x90, 0x10)
        {
            CommandName = "CommandSETBUFFER";

            // The length passed is 6 plus the data length: command, sub-command, two packet-number
            // bytes, two length bytes, then the data.
            CommandBytes = InitializeCommandBytes(6 + data.Length, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            // The packet number sits in bytes 5-6, the length in bytes 7-8 and the data from byte
            // 9 on. The length is cast to Int16, so it equals data.Length only up to 32767 bytes.
            Array.Copy(UtilityMethods.ConvertShortToBytes(packetNumber), 0, CommandBytes, 5, 2);
            Array.Copy(UtilityMethods.ConvertShortToBytes((Int16)data.Length), 0, CommandBytes, 7, 2);
            Array.Copy(data, 0, CommandBytes, 9, data.Length);
        }

        #region BleCommand implementations

        //**** Response Buffer ***********************************************************************
        // byte 0       - Status code
        //              0x00 - OK(success)
        //              0x01 - Invalid data
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            CommandResponse response = (CommandResponse)commandResponse;

            // Success depends only on CommandStatus being STATUS_OK. The response body, including
            // its own status byte, is not read here.
            return response.CommandStatus == STATUS_CODES.STATUS_OK;
        }

        public static string ParameterInfo()
        {
            return $"packetNumber : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int16)}]\n" +
                $"data : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.ByteStream)}]"
                ;
        }

        #endregion
    }
}
