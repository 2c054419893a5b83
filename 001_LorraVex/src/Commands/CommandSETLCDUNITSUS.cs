using System;

using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class CommandSETLCDUNITSUS : BleCommand
    {

        public CommandSETLCDUNITSUS(ILogger logger, int channelNumber, string units)
           : base(logger, 5, 38)
        {
            CommandName = "CommandSETLCDUNITSUS";

            // Padding and truncation fix the field at three characters, so "F" is sent as "F  ".
            while (units.Length < 3) // if units name is shorter than three characters, pad it out
            {
                units += " ";
            }

            units = units.Substring(0, 3); // any extra units or characters after the third character are removed

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // A channel number outside 0 to 255 makes byte.Parse throw.
            CommandBytes[5] = byte.Parse(channelNumber.ToString());

            CommandBytes[6] = 0; // null character 
            CommandBytes[7] = 0;

            // Unit characters go to indexes 8 to 10, following the two zero bytes.
            int index = 8;
            foreach (var thisChar in units)
            {
                if (thisChar < 128) // valid ASCII
                {
                    CommandBytes[index] = Convert.ToByte(thisChar);
                }
                else if (thisChar == '°') // corrected unicode for degree symbol
                {
                    // The degree sign is sent as 0xF8 instead of its Unicode value.
                    CommandBytes[index] = 0xf8;
                }
                else // not valid ASCII
                {
                    // Any other non-ASCII character becomes a space so the field stays three
                    // bytes.
                    CommandBytes[index] = 0x20; // space symbol
                }
                index++;
            }

            _logger.Debug($"{CommandName}: channel = {channelNumber}, US units = {units}");
        }

        public static string ParameterInfo()
        {
            return $"channelNumber : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32)}]\n" +
                $"units : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.String)}]";
        }
    }
}
