/*
 * Builds a sensor bootload request addressed by a 32-bit serial number, and treats only an OK
 * status as success.
 */
using System;
using System.Linq;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandBOOTLOADSENSOR : BleCommand
    {
        public CommandBOOTLOADSENSOR(ILogger logger, uint serialNumber) : base(logger, 144, 5)
        {
            CommandName = "CommandBOOTLOADSENSOR";
            int SN_COMMANDDATALENGTH = 6;
            CommandBytes = InitializeCommandBytes(SN_COMMANDDATALENGTH, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            // BitConverter follows host byte order. On a little-endian host the reverse puts the
            // most significant byte first, so 0x12345678 lands at indices 5 to 8 as 12 34 56 78.
            byte[] payload = BitConverter.GetBytes(serialNumber).Reverse().ToArray();

            Array.Copy(payload, 0, CommandBytes, 5, 4);//Command Payload            
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            return ((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK;
        }

        public static string ParameterInfo()
        {
            return "serialNumber : [" + UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt16) + "]";
        }
    }
}
