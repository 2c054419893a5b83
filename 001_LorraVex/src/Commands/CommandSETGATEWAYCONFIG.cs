/*
 * Builds gateway command 128, sub-command 22, which selects a configuration by its 32-bit id. The
 * class has no reply handling of its own, so that is inherited from GatewayDeviceCommand.
 */
using LorraVex.Logs;
using LorraVex.Utilities;
using System;

namespace LorraVex.Commands
{
    public class CommandSETGATEWAYCONFIG : GatewayDeviceCommand
    {
        public CommandSETGATEWAYCONFIG(ILogger logger, int configId) : base(logger, 128, 22)
        {
            CommandName = "CommandSETGATEWAYCONFIG";

            CommandBytes = InitializeCommandBytes(6);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            // The four bytes from GetBytesForValue fill indices 5 to 8 in the order it returns
            // them.
            var configIdBytes = UtilityMethods.GetBytesForValue(configId);
            CommandBytes[5] = configIdBytes[0];
            CommandBytes[6] = configIdBytes[1];
            CommandBytes[7] = configIdBytes[2];
            CommandBytes[8] = configIdBytes[3];

        }

        public static string ParameterInfo()
        {
            return "configId:[" + UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32) + "]";
        }
       
    }
}
