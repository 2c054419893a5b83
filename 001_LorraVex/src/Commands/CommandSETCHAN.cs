/*
 * Turns a per-channel on/off array into a 16-bit channel mask and sends it, high byte first, in
 * bytes 5-6. The mask is logged in hex next to the input array.
 */
using LorraVex.Common;
using LorraVex.Utilities;
using System;

namespace LorraVex.Commands
{
    public class CommandSETCHAN : BleCommand
    {
        public CommandSETCHAN(Logs.ILogger logger, byte[] channels) :
                      base(logger, 0x03, 0x01)
        {
            CommandName = "CommandSETCHAN";

            CommandBytes = InitializeCommandBytes(8, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            UInt16 channelMask = 0;
            // Bit i is set only when channels[i] is exactly 1; any other value leaves that channel
            // off. For channels {1, 0, 1} the mask is 0x0005, which is sent as 00 05.
            for (int i = 0; i < channels.Length; i++)
            {
                if (channels[i] == 1)
                {
                    // Set 0-7 bits of Bytes[5,6] to true
                    channelMask |= (UInt16)(1 << i);
                }
            }

            CommandBytes[5] = (byte)((channelMask >> 8) & 0xFF);
            CommandBytes[6] = (byte)(channelMask & 0xFF);

            _logger.Debug($"{CommandName}: Channel mask = {channelMask.ToString("X")} for Chans<{UtilityMethods.ByteArrayToHexString(channels)}>");
        }

        public static string ParameterInfo()
        {
            return "channels: [" + UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.ByteStream) + "]";
        }

    }
}
