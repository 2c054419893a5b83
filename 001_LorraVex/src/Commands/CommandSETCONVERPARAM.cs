/*
 * Sets one conversion coefficient for one channel. Byte 4 holds the channel number in its high
 * nibble, byte 6 holds the coefficient's index, and bytes 7-10 hold the coefficient as a 32-bit
 * float. The choice is logged at debug level.
 */
using LorraVex.Common;
using LorraVex.Utilities;
using System;
using System.Linq;

namespace LorraVex.Commands
{
    public class CommandSETCONVERPARAM : BleCommand
    {
        public CommandSETCONVERPARAM(Logs.ILogger logger, int channelNumber, double coefficient, int coefficientNumber) :
                      base(logger, 0x0D, 0x00)
        {
            CommandName = "CommandSETCONVERPARAM";

            CommandBytes = InitializeCommandBytes(8, true);
            CommandBytes[3] = CommandByte;
            // Byte 4, in the position other commands use for the sub-command, carries the channel
            // shifted left four bits: channel 2 becomes 0x20. Convert.ToByte throws
            // OverflowException if the result falls outside 0-255, so only channels 0-15 are
            // accepted. coefficientNumber must likewise be 0-255.
            CommandBytes[4] = Convert.ToByte(channelNumber << 4);
            CommandBytes[5] = (byte)0x00;
            CommandBytes[6] = Convert.ToByte(coefficientNumber);
            
            // The coefficient is narrowed from double to float, and the four bytes of that float
            // are written in ConvertFloatToBytes order.
            Array.ConstrainedCopy(UtilityMethods.ConvertFloatToBytes((float)coefficient).Take(4).ToArray(),
                0, CommandBytes, 7, 4);
            _logger.Debug($"{CommandName}: channel = {channelNumber}, Conversion parameter = {coefficientNumber}|{coefficient}");
            
        }
        /// <summary>
        /// Returns the parameter info
        /// </summary>
        /// <returns></returns>
        public static string ParameterInfo()
        {
            return $"channelNumber : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32)}]\n" +
                $"coefficient: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float64)}]\n" +
                $"coefficientNumber : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32)}]";
        }
    }
}
