/*
 * Builds BLE command 5/0, which writes a payload at a 16-bit address. The two address bytes from
 * ConvertShortToBytes go to offsets 5 and 6, and the payload follows from offset 7.
 */
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

using System;

namespace LorraVex.Commands
{
    public class CommandWRITE : BleCommand
    {
        public CommandWRITE(ILogger logger, Int16 address, byte[] payload) : base(logger, 5, 0) {
            this.CommandName = "CommandWRITE";
            byte[] byAddress = UtilityMethods.ConvertShortToBytes(address);
            this.CommandBytes = InitializeCommandBytes(4 + payload.Length);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            Array.ConstrainedCopy(byAddress, 0, CommandBytes, 5, 2);
            // ConstrainedCopy throws if the payload does not fit past offset 7, and then leaves
            // CommandBytes unchanged.
            Array.ConstrainedCopy(payload, 0, CommandBytes, 7, payload.Length);
        }
        public static string ParameterInfo()
        {
            return $"address : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int16)}]\npayload : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.ByteStream)}]";
        }
    }
}
