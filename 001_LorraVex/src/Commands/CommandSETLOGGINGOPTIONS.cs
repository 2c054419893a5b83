/*
 * Builds BLE command 5, sub-command 22, which sends a channel mask, four option flags split out of
 * one mask, and an inhibit option.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETLOGGINGOPTIONS : BleCommand
    {
        public CommandSETLOGGINGOPTIONS(ILogger logger, byte channelMask, byte optionsMask, byte inhibitOption) : base(logger, 5, 22)
        {
            CommandName = "CommandSETLOGGINGOPTIONS";

            _logger.Debug($"{CommandName}: Channel mask = {channelMask}, Options mask= {optionsMask}, Inhibit option = {inhibitOption}");
            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = channelMask;

            CommandBytes[6] = (byte)(optionsMask & 0x08); // uses bitwise logical AND to extract only bit 3
            // The bits stay in place rather than being shifted down. An optionsMask of 0x0B sends
            // 0x08, 0x00, 0x02, 0x01 in bytes 6 to 9, and bits above bit 3 are dropped.
            CommandBytes[7] = (byte)(optionsMask & 0x04);
            CommandBytes[8] = (byte)(optionsMask & 0x02);
            CommandBytes[9] = (byte)(optionsMask & 0x01);

            CommandBytes[10] = inhibitOption;
        }
        
        public static string ParameterInfo()
        {
            return $"channelMask: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Byte)}]\n" +
                $"optionsMask: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Byte)}]\n" +
                $"inhibitOption: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Byte)}]";
        }
    }
}
