/*
 * Builds BLE command 5, which sets a floating-point alarm limit for one channel. The caller picks
 * the low or high limit through the sub-command byte, which is written in place of the 255 given
 * to the base.
 */
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETREALLIMIT : BleCommand
    {
        public CommandSETREALLIMIT(ILogger logger, byte subCommandByte, byte channelNumber, float limitValue) : base(logger, 5, 255)
        {
            // Only 0x1A is named as the low limit, and every other value is named as the high
            // limit.
            if (subCommandByte == 0x1A){
                CommandName = "SETREALLOWLIMIT";
            }
            else {
                CommandName = "SETREALHIGHLIMIT";
            }

            _logger.Debug($"{CommandName}: Sensor # {channelNumber}, Alarm limit float value = {limitValue}");
            // BitConverter returns the float's bytes in host order, and reversing them puts the
            // high byte first on a little-endian host. For example, 1.5f (0x3FC00000) goes out as
            // 3F, C0, 00, 00 in bytes 6 to 9.
            var limitValueBytes =  BitConverter.GetBytes(limitValue).Reverse().ToArray();

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = subCommandByte;
            CommandBytes[5] = (byte)channelNumber;
            Array.ConstrainedCopy(limitValueBytes, 0, CommandBytes, 6, 4);
        }

        public static string ParameterInfo()
        {
            return $"subCommandByte: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Byte)}]\n" +
                $"channelNumber: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Byte)}]\n" +
                $"limitValue: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float32)}]";
        }
    }
}
