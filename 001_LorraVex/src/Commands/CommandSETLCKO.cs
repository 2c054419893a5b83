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
            // The frame always carries zero for the mask, whatever channelMask was passed.
            ushort mask = 0x0000; //Not used for the channel mask.
            CommandBytes[5] = (byte)((mask >> 8) & 0xFF);
            CommandBytes[6] = (byte)(mask & 0xFF);

            // The lockout time sent is always zero, regardless of the lockoutTime argument.
            ushort lockoutValue = 0x0000; //Also not used for the lockout time
            // Both values are written high byte first.
            CommandBytes[7] = (byte)((lockoutValue >> 8) & 0xFF);
            CommandBytes[8] = (byte)(lockoutValue & 0xFF);
        }

        public static string ParameterInfo()
        {
            return $"channelMask: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.UInt16)}]\n" +
                $"Lockout time: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.UInt16)}]";
        }
    }
}
