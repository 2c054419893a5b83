using LorraVex.Common;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;
using System.Linq;


namespace LorraVex.Commands
{
    /// <summary>
    /// Sends one bit-size byte per sensor channel, starting at index 5.
    /// </summary>
    public class CommandSETBITS : BleCommand
    {
        // Bit sizes for the 8 Channels 0-Auto, 130-HOBO Pendant MX, 120-Anything Else(2byte)
        private readonly byte[] _sensorBitSizes;

        public CommandSETBITS(ILogger logger, byte[] sensorBitSizes) :
                      base(logger, 0x05, 0x0A)
        {
            CommandName = "CommandSETBITS";
            _sensorBitSizes = sensorBitSizes;

            // The frame is sized for every entry, and every entry is copied.
            CommandBytes = InitializeCommandBytes(2 + _sensorBitSizes.Length, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            Array.ConstrainedCopy(_sensorBitSizes, 0, CommandBytes, 5, _sensorBitSizes.Length);
        }

        public static string ParameterInfo()
        {
            return "sensorBitSizes: [" + UtilityMethods.GetParameterTypeInfo(PropertyValueType.ByteStream) + "]";
        }
    }
}
