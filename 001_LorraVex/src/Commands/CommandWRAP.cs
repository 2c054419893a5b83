/*
 * Builds BLE command 3/7, which carries a single enabled byte at offset 5 after the command and
 * subcommand bytes at offsets 3 and 4; ParameterInfo describes that byte argument.
 */
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

using System;

namespace LorraVex.Commands
{
    public class CommandWRAP : BleCommand
    {
        public CommandWRAP(ILogger logger, byte enabled) : base(logger, (byte)3, (byte)7)
        {
            this.CommandName = "CommandWRAP";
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
