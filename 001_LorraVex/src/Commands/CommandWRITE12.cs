/*
 * Builds BLE command 5/29 with the same layout as CommandWRITE: the address goes to offsets 5 and
 * 6 and the payload follows from offset 7.
 */
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

using System;

namespace LorraVex.Commands
{
    public class CommandWRITE12 : BleCommand
    {
        public CommandWRITE12(ILogger logger, Int16 address, byte[] payload) : base(logger, 5, 29) {
            this.CommandName = "CommandWRITE12";
            byte[] byAddress = UtilityMethods.ConvertIntegerToBytes(address);
            this.CommandBytes = InitializeCommandBytes(4 + payload.Length);
            CommandBytes[3] = this.CommandByte;
            CommandBytes[4] = this.SubCommandByte;
            // The address is widened to an int before conversion, and only the bytes at offsets 2
            // and 3 of the converted array are sent.
            Array.ConstrainedCopy(byAddress, 2, CommandBytes, 5, 2);
            Array.ConstrainedCopy(payload, 0, CommandBytes, 7, payload.Length);
        }
        public static string ParameterInfo()
        {
            return $"address : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int16)}]\npayload : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.ByteStream)}]";
        }
    }
}
