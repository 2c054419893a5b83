/*
 * Builds BLE command 5, which sets a raw integer alarm limit for one channel. The caller picks the
 * low or high limit through the sub-command byte.
 */
using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETRAWLIMIT : BleCommand
    {
        /// <summary>
        /// The base receives 255 as the sub-command, but the constructor writes the caller's
        /// subCommandByte into index 4 in place of SubCommandByte.
        /// </summary>
        public CommandSETRAWLIMIT(ILogger logger, byte subCommandByte, byte channelNumber, int limitValue) : base(logger, 5, 255)
        {
            // Only 0x17 is named as the low limit, and every other value is named as the high
            // limit.
            if (subCommandByte == 0x17){
                CommandName = "SETRAWLOWLIMIT";
            }
            else {
                CommandName = "SETRAWHIGHLIMIT";
            }

            _logger.Debug($"{CommandName}: Sensor # {channelNumber}, Alarm limit raw value = {limitValue}");
            var limitValueBytes = UtilityMethods.ConvertIntegerToBytes(limitValue);

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = subCommandByte;
            CommandBytes[5] = (byte)channelNumber;
            // The four bytes from ConvertIntegerToBytes fill 6–9, after the channel byte at 5.
            Array.ConstrainedCopy(limitValueBytes, 0, CommandBytes, 6, 4);
        }

        public static string ParameterInfo()
        {
            return $"subCommandByte: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Byte)}]\n" +
                $"channelNumber: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Byte)}]\n" +
                $"limitValue: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32)}]";
        }
    }
}
