/*
 * Builds BLE command 3/9. It carries one byte, the enabled flag, at offset 5, after the command
 * and subcommand bytes at offsets 3 and 4; ParameterInfo describes that single byte argument.
 */
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

using System;

namespace LorraVex.Commands
{
    public class CommandSTOPBTN : BleCommand
    {
        public CommandSTOPBTN(ILogger logger, byte enabled) : base(logger, (byte)3, (byte)9)
        {
            this.CommandName = "CommandSTOPBTN";
            this.CommandBytes = InitializeCommandBytes(8);
            this.CommandBytes[3] = this.CommandByte;
            this.CommandBytes[4] = this.SubCommandByte;
            this.CommandBytes[5] = enabled;
        }
        public static string ParameterInfo()
        {
            return "enabled : [" + UtilityMethods.GetParameterTypeInfo(PropertyValueType.Byte) + ']';
        }
    }
}
