/*
 * Builds a bootload request that reserves eight data bytes and sets _dataSizeNeeded to 11. Its
 * only option is the marker written to byte 5.
 */
using System;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// Command BOOTLOAD 
    /// </summary>
    public class CommandBOOTLOAD : BleCommand
    {
        public CommandBOOTLOAD(ILogger logger, bool isBootRadio) : base(logger, 1, 8)
        {
            CommandName = "CommandBOOTLOAD";
            _dataSizeNeeded = 11;
            CommandBytes = InitializeCommandBytes(8, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            // When isBootRadio is false, byte 5 is never written and keeps the value
            // InitializeCommandBytes gave it.
            if (isBootRadio)
            {
                CommandBytes[5] = 0x55;
            }
        }

        public static string ParameterInfo()
        {
            return "isBootRadio: [" + UtilityMethods.GetParameterTypeInfo(PropertyValueType.Boolean) + "]";
        }
    }
}
