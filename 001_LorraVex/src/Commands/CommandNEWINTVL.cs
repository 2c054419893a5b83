/*
 * Builds the NEWINTVL request, which carries a one-byte interval number, a sample count and a
 * logging interval. It uses the literal command and subcommand codes 5 and 4.
 */
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// NEWINTVL command
    /// </summary>
    public class CommandNEWINTVL : BleCommand
    {
        /// <summary>
        /// Constructor New Interval Command and submits it to a Peripheral Device.
        /// </summary>
        public CommandNEWINTVL(ILogger logger, byte interval, ushort sampleCount, ushort loggingInterval)
        : base(logger, 5, 4)
        {
            CommandName = "CommandNEWINTVL";
            int numberOfDataBytes = 8;
            CommandBytes = InitializeCommandBytes(numberOfDataBytes);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = interval;  // only one byte
            // Both ushort values are written high byte first. For example, a sample count of 1000
            // (0x03E8) becomes 0x03 at index 6 and 0xE8 at index 7.
            CommandBytes[6] = (byte)((sampleCount >> 8) & 0xff);
            CommandBytes[7] = (byte)(sampleCount & 0xff);
            CommandBytes[8] = (byte)((loggingInterval >> 8) & 0xff);
            CommandBytes[9] = (byte)(loggingInterval & 0xff);
        }

        public static string ParameterInfo()
        {
            return $"interval: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Byte)}]\n " +
                $"sampleCount: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt16)}] loggingInterval: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt16)}]";
        }
    }
}
