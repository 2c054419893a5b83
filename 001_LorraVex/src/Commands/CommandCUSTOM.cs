/*
 * Wraps caller-supplied raw bytes as a command. The first two bytes also go to the base
 * constructor, and the whole array is copied in from index 3.
 */
using System;
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Devices.Properties;

namespace LorraVex.Commands
{
    public class CommandCUSTOM : BleCommand
    {
        /// <summary>
        /// Command the device.
        /// </summary>
        /// <param name="logger">Used for lgging</param>
        /// <param name="commandBytes">Bytes of the command</param>
        public CommandCUSTOM(ILogger logger, byte[] commandBytes) : base(logger, commandBytes[0], commandBytes[1])
        {
            CommandName = "CommandCUSTOM";
            CommandBytes = InitializeCommandBytes(commandBytes.Length, true);
            // A null array fails at the base call, and an array of fewer than two bytes throws
            // IndexOutOfRangeException there, before this copy runs.
            Array.Copy(commandBytes, 0, CommandBytes, 3, commandBytes.Length);
        }

        public static string ParameterInfo()
        {
            return "commandBytes:[" + UtilityMethods.GetParameterTypeInfo(PropertyValueType.ByteStream) + "]";
        }
    }
}
