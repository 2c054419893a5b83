/*
 * Builds BLE command 0x90/0x04, which sends a flash write length, and reports success only on an
 * OK status.
 */
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

using System;

namespace LorraVex.Commands
{
    public class CommandWRITETOFLASH : BleCommand
    {
        public CommandWRITETOFLASH(ILogger logger, short packetNumber, short length) : base(logger, 0x90, 0x04) {
            this.CommandName = "CommandWRITETOFLASH";
            // Packet 0 adds one leading byte, so the argument length is 6 for packet 0 and 5 for
            // any other packet. The packet number itself is never sent.
            int iLength = 2 + (packetNumber == 0 ? 1 : 0) + 1 + 2;
            CommandBytes = InitializeCommandBytes(iLength);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            int position = 5;
            if (packetNumber == 0) {
                CommandBytes[position++] = 0; // for ROM memory
            }
            CommandBytes[position++] = 3;
            // For packet 0, the length lands at offsets 7 and 8, after the bytes 0 and 3. For
            // other packets, it lands at offsets 6 and 7, after the byte 3.
            Array.Copy(UtilityMethods.ConvertShortToBytes(length), 0, CommandBytes, position, 2);
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            return ((CommandResponse)commandResponse).CommandStatus==STATUS_CODES.STATUS_OK ? true : false;
        }
        public static string ParameterInfo()
        {
            return $"packetNumber : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int16)}]\nlength : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int16)}]";
        }

    }
}
