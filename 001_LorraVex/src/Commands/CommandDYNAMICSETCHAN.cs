using LorraVex.Logs;
using LorraVex.Devices.Properties;
using static LorraVex.Utilities.UtilityMethods;

namespace LorraVex.Commands
{
    /// <summary>
    /// Packs one byte per channel (0x01 means enabled) into little-endian bit masks, one bit per
    /// channel.
    /// </summary>
    public class CommandDYNAMICSETCHAN : BleCommand
    {
        public CommandDYNAMICSETCHAN(ILogger logger, byte[] channels) : base(logger, 0x90, 0x16)
        {
            CommandName = "CommandDYNAMICSETCHAN";
            List<byte> channelEnablesList = new List<byte>();

            // Loop through the channel enable bits in groups of 32
            for (int i = 0; i < channels.Length; i += 32)
            {
                // Extract the subarray
                byte[] subset = new byte[32];
                // The last group is zero-padded, so its missing channels are disabled.
                Array.Copy(channels, i, subset, 0, Math.Min(32, channels.Length - i));

                // Convert the subset to int based on the channel bits in the channels array
                uint subsetToUInt = 0;
                for (int j = 0; j < subset.Length; j++)
                {
                    if (subset[j] == 0x01)
                    {
                        // Bit j is the channel at offset i + j; the 32-bit shift covers j from 0
                        // to 31.
                        subsetToUInt |= (uint)(1 << j);
                    }
                }
                byte[] channelEnablesArray = BitConverter.GetBytes(subsetToUInt);
                channelEnablesList.AddRange(channelEnablesArray);
            }

            // Take only the required number of values in the list based on the number of channels (Eg: 16 channels require two int32)
            channelEnablesList = channelEnablesList.Take((channels.Count() % 8 == 0 ? channels.Count() / 8 : (channels.Count() / 8) + 1)).ToList();

            CommandBytes = InitializeCommandBytes(channelEnablesList.Count + 0x03, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // The length byte comes first, followed by the mask bytes.
            CommandBytes[5] = (byte)(channelEnablesList.Count);
            Array.Copy(channelEnablesList.ToArray(), 0, CommandBytes, 6, channelEnablesList.Count);
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                if (commandResponse.ResponseData[0x03] == 0x01)
                {
                    commandResponse.CommandStatus = Common.STATUS_CODES.STATUS_COMMAND_FAILED;
                    return false;
                }
            }

            // Non-OK statuses still return true; only an explicit failure flag returns false.
            return true;
        }

        public static string ParameterInfo() => "channels: [" + PropertyValueType.ByteStream.GetParameterTypeInfo() + "]";
    }
}
