/*
 * Builds the LAUNCH request from a deployment value, an interval and a delay. Each value is first
 * widened to int, converted to bytes and then partly copied into the command. No subcommand byte
 * is written, so the data starts right after the command byte at index 3.
 */
using System;
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// LAUNCH command
    /// </summary>
    public class CommandLAUNCH : BleCommand
    {
        /// <summary>
        /// Constructor of the launch command.
        /// </summary>
        /// <param name="logger">logger</param>
        /// <param name="dtfp">deployment</param>
        /// <param name="intvl">interval</param>
        /// <param name="delay">delay</param>
        public CommandLAUNCH(ILogger logger, short dtfp, ushort intvl, int delay)
            : base(logger, SystemClusterIds.LAUNCH_SYSTEM, DeviceCommandBytes.LAUNCH)
        {
            CommandName = "CommandLAUNCH";

            byte[] deployment = ((int)dtfp).ConvertIntegerToBytes();
            byte[] interval = ((int)intvl).ConvertIntegerToBytes();
            byte[] delayBytes = delay.ConvertIntegerToBytes();
            int numberOfDataBytes = 8;
            CommandBytes = InitializeCommandBytes(numberOfDataBytes);
            CommandBytes[3] = CommandByte;
            // Deployment fills indexes 4-5 and interval fills 6-7, each from bytes 2 and 3 of its
            // converted array. Delay fills 8-10 from bytes 1 to 3, so only three of its four bytes
            // are sent.
            Array.ConstrainedCopy(deployment, 2, CommandBytes, 4, 2);
            Array.ConstrainedCopy(interval, 2, CommandBytes, 6, 2);
            Array.ConstrainedCopy(delayBytes, 1, CommandBytes, 8, 3);
        }

        public static string ParameterInfo()
        {
            return $"dtfp: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int16)}]\nintvl: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt16)}]\ndelay: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int32)}]";
        }
    }
}
