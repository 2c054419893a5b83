using System;

using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class CommandSETLCDUNITS : BleCommand
    {

        public CommandSETLCDUNITS(ILogger logger, int channelNumber, string units)
           : base(logger,5,15)
        {
            CommandName = "CommandSETLCDUNITS";

            // The display field is exactly three characters; "C" becomes "C  " and "mbar" becomes
            // "mba".
            while(units.Length < 3) // if units name is shorter than three characters, pad it out
            {
                units += " ";
            }

            units = units.Substring(0, 3); // any extra units or characters after the third character are removed

            CommandBytes = InitializeCommandBytes(8);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // The channel number must fit in 0 to 255, or byte.Parse throws.
            CommandBytes[5] = byte.Parse(channelNumber.ToString());

            CommandBytes[6] = 0; // null character 
            CommandBytes[7] = 0;

            // The three unit characters occupy indexes 8 to 10, after the two zero bytes.
            int index = 8;
            foreach (var thisChar in units)
            {
                if (thisChar < 128) // valid ASCII
                {
                    CommandBytes[index] = Convert.ToByte(thisChar);
                }
                else if (thisChar == '°') // corrected unicode for degree symbol
                {
                    // The degree sign is mapped to 0xF8, the code the display expects for it,
                    // rather than its Unicode value.
                    CommandBytes[index] = 0xf8;
                }
                else // not valid ASCII
                {
                    CommandBytes[index] = 0x20; // space symbol
                }
                index++;
            }
            
            _logger.Debug($"{CommandName}: channel = {channelNumber}, SI units = {units}");
        }

        public static string ParameterInfo()
        {
            return $"channelNumber : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32)}]\n" +
                $"units : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.String)}]";
        }
    }
}
