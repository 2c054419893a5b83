/*
 * Builds a read request for a range given by a starting address and a byte count, and records the
 * count in _dataSizeNeeded.
 */
using System;
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Devices.Properties;

namespace LorraVex.Commands
{
    public class CommandDATAREAD : BleCommand
    {

        public CommandDATAREAD(ILogger logger, int startingAddress, int dataVolume) : base(logger, 10, 1)
        {
            CommandName = "CommandDATAREAD";
            _dataSizeNeeded = dataVolume;

            byte[] startingAddressBytes = UtilityMethods.ConvertIntegerToBytes(startingAddress);
            byte[] dataVolumeBytes = UtilityMethods.ConvertIntegerToBytes(dataVolume);

            // With four-byte integer conversions the data is 2 + 4 + 4 = 10 bytes, which matches
            // this length. The count is placed right after however many bytes the address
            // conversion returned.
            CommandBytes = InitializeCommandBytes(10, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            Array.ConstrainedCopy(startingAddressBytes, 0, CommandBytes, 5, startingAddressBytes.Length);//Starting Address
            Array.ConstrainedCopy(dataVolumeBytes, 0, CommandBytes, 5 + startingAddressBytes.Length, dataVolumeBytes.Length);//Bytes to read
        }


        public static string ParameterInfo()
        {
            return $"startingAddress: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int32)}]" +
                $"\ndataVolume: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Int32)}]";
        }
    }
}
