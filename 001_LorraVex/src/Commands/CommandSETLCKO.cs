/*
 * Builds BLE command 5, sub-command 11, which sends a channel mask and a lockout time as two
 * 16-bit values.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETLCKO : BleCommand
    {
        public CommandSETLCKO(ILogger logger, ushort channelMask, ushort lockoutTime) : base(logger, 5, 11)
        {
            CommandName = "CommandSETLCKO";

            _logger.Debug($"{CommandName}: Channel mask = {channelMask}, Lockout time = {lockoutTime}");
            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // Both values are written high byte first by shifting. A mask of 0x0105 becomes 0x01,
            // 0x05 at 5–6, and a lockout time of 300 (0x012C) becomes 0x01, 0x2C at 7–8.
            CommandBytes[5] = (byte)((channelMask >> 8) & 0xFF);
            CommandBytes[6] = (byte)(channelMask & 0xFF);

            CommandBytes[7] = (byte)((lockoutTime >> 8) & 0xFF);
            CommandBytes[8] = (byte)(lockoutTime & 0xFF);
        }

        public static string ParameterInfo()
        {
            return $"channelMask: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.UInt16)}]\n" +
                $"Lockout time: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.UInt16)}]";
        }
    }
}
