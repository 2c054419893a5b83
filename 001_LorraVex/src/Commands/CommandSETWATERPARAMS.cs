/*
 * Builds the attribute command that sets water level, density and a time offset, and treats any OK
 * reply as success. Each value goes out as a one-byte marker of 1 followed by its four converted
 * bytes. The three five-byte blocks sit back to back from offset 5.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETWATERPARAMS : BleCommand
    {
        public CommandSETWATERPARAMS(Logs.ILogger logger, float waterLevel, float density, int timeOffset) :
            base(logger, 5, BtleCommandTypes.AttributeSubCommandByte.SET_WATERPARAMS)
        {
            CommandName = "CommandSETWATERPARAMS";

            CommandBytes = InitializeCommandBytes(17);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            byte[] waterLevelByte = UtilityMethods.ConvertFloatToBytes(waterLevel);
            byte[] densityByte = UtilityMethods.ConvertFloatToBytes(density);
            byte[] timeOffsetByte = UtilityMethods.ConvertIntegerToBytes(timeOffset);

            // The layout is a marker at 5 and level at 6 to 9, a marker at 10 and density at 11 to
            // 14, then a marker at 15 and time offset at 16 to 19.
            CommandBytes[5] = 1;
            // Exactly four bytes are taken from each conversion, in the byte order UtilityMethods
            // returns.
            Array.ConstrainedCopy(waterLevelByte, 0, CommandBytes, 6, 4);

            CommandBytes[10] = 1;
            Array.ConstrainedCopy(densityByte, 0, CommandBytes, 11, 4);

            CommandBytes[15] = 1;
            Array.ConstrainedCopy(timeOffsetByte, 0, CommandBytes, 16, 4);
        }

        /// <summary>
        /// No gateway response code is read here; the result depends on CommandStatus alone.
        /// </summary>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                return true;
            }
            return false;
        }

        public static string ParameterInfo()
        {
            return $"waterLevel : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float32)}]\n" +
                      $"density : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float32)}]" +
                      $"\ntimeOffset : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32)}]";
        }
    }
}
