/*
 * Builds BLE command 5, sub-command 36, which stores a pH calibration on the device as a scaled
 * slope, a scaled and negated offset, and a date. The two constructors write the same layout, one
 * from a CalibrationObject and one from separate values. A reply counts as success only when its
 * status is OK.
 */
using System;
using LorraVex.Common;
using LorraVex.Devices.Calibration.pH;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETPHCAL : BleCommand
    {
        public CommandSETPHCAL(CalibrationObject calibration, ILogger logger) : base(logger, 5, 36) 
        {
            CommandName = "CommandSETPHCAL";
            // The slope is multiplied by 10000 and truncated, so 0.98 becomes 9800. Slope × 10000
            // has to stay within 0 to 65535 to fit the UInt16.
            var slope = UtilityMethods.ConvertUShortToBytes((UInt16)(calibration.Slope * 10000));
            // The offset is multiplied by -1000, so 0.012 becomes -12 and -0.025 becomes 25.
            // Offset × -1000 has to stay within the Int16 range of -32768 to 32767.
            var offset = UtilityMethods.ConvertShortToBytes((Int16)(calibration.Offset * -1000)); // keep the sign bit....do not use ushort
            // The date goes through secondsSinceIOSReference and is written as four bytes.
            var date =  UtilityMethods.ConvertIntegerToBytes(UtilityMethods.secondsSinceIOSReference(calibration.Date));

            CommandBytes = InitializeCommandBytes(10);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // The slope occupies 5–6, the offset 7–8 and the date 9–12.
            Array.ConstrainedCopy(slope, 0, CommandBytes, 5, 2);
            Array.ConstrainedCopy(offset, 0, CommandBytes, 7, 2);
            Array.ConstrainedCopy(date, 0, CommandBytes, 9, 4);
        }
        /// <summary>
        /// Uses the same scaling and layout as the other constructor, with the three values passed
        /// in directly.
        /// </summary>
        public CommandSETPHCAL(ILogger logger, double slope, double offset, DateTime date) : base(logger, 5, 36) {
            CommandName = "CommandSETPHCAL";
            var slopeBytes = UtilityMethods.ConvertUShortToBytes((UInt16)(slope * 10000));
            var offsetBytes = UtilityMethods.ConvertShortToBytes((Int16)(offset * -1000)); // keep the sign bit....do not use ushort
            var dateBytes =  UtilityMethods.ConvertIntegerToBytes(UtilityMethods.secondsSinceIOSReference(date));

            CommandBytes = InitializeCommandBytes(10);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            Array.ConstrainedCopy(slopeBytes, 0, CommandBytes, 5, 2);
            Array.ConstrainedCopy(offsetBytes, 0, CommandBytes, 7, 2);
            Array.ConstrainedCopy(dateBytes, 0, CommandBytes, 9, 4);
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            return commandResponse.CommandStatus == STATUS_CODES.STATUS_OK;
        }

        public static string ParameterInfo()
        {
            return $"slope : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Float64)}]\n" +
                $"offset : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Float64)}]\n" +
                $"date : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.DateTime)}]";

        }
    }
}
