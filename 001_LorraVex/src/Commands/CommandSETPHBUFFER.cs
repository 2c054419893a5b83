/*
 * Builds BLE command 5, sub-command 38, which reports one pH calibration buffer reading. The
 * payload is a buffer type byte followed by millivolts, temperature in °C and buffer pH as three
 * four-byte floats. One constructor takes the readings from the calibration point itself. The
 * other uses the point only for its type and takes the three readings as separate values. Both
 * write the same layout, and a reply counts as success only when its status is OK.
 */
using LorraVex.Common;
using LorraVex.Devices.Calibration.pH;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETPHBUFFER : BleCommand
    {
        public CommandSETPHBUFFER(ICalibrationPoint point, ILogger logger) : base(logger, 5, 38) 
        {
            CommandName = "CommandSETPHBUFFER";
            // pH4, pH7 and pH10 map to 0, 1 and 2. Any other type keeps the default 0, which is
            // the same byte as pH4.
            byte type = 0;
            switch (point.Type){
                case pHSolution.pH4:
                    type = 0x00;
                    break;
                case pHSolution.pH7:
                    type = 0x01;
                    break;
                case pHSolution.pH10:
                    type = 0x02;
                    break;
            } 

            // The doubles are narrowed to float before conversion, so extra precision is lost. For
            // example, 177.123456789 mV is sent as roughly 177.12346.
            var voltageBytes = UtilityMethods.ConvertFloatToBytes((float)point.Reading.Mv);
            var tempBytes = UtilityMethods.ConvertFloatToBytes((float)point.Reading.TempC);
            var phBytes = UtilityMethods.ConvertFloatToBytes((float)point.Reading.BufferPH);

            CommandBytes = InitializeCommandBytes(15);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = (byte)type;
            // The three floats fill 6–9, 10–13 and 14–17 in this order, after the type byte at 5.
            Array.ConstrainedCopy(voltageBytes, 0, CommandBytes, 6, 4);
            Array.ConstrainedCopy(tempBytes, 0, CommandBytes, 10, 4);
            Array.ConstrainedCopy(phBytes, 0, CommandBytes, 14, 4);
        }

        public CommandSETPHBUFFER(ILogger logger, ICalibrationPoint calibrationPointType, double MvReading, double TempCReading, double BufferPHReading) : base(logger, 5, 38) 
        {
            CommandName = "CommandSETPHBUFFER";
            byte type = 0;
            // Only the Type of calibrationPointType is read here. Its own reading is not used, and
            // the three arguments take its place.
            switch (calibrationPointType.Type){
                case pHSolution.pH4:
                    type = 0x00;
                    break;
                case pHSolution.pH7:
                    type = 0x01;
                    break;
                case pHSolution.pH10:
                    type = 0x02;
                    break;
            } 

            var voltageBytes = UtilityMethods.ConvertFloatToBytes((float)MvReading);
            var tempBytes = UtilityMethods.ConvertFloatToBytes((float)TempCReading);
            var phBytes = UtilityMethods.ConvertFloatToBytes((float)BufferPHReading);

            CommandBytes = InitializeCommandBytes(15);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = (byte)type;
            Array.ConstrainedCopy(voltageBytes, 0, CommandBytes, 6, 4);
            Array.ConstrainedCopy(tempBytes, 0, CommandBytes, 10, 4);
            Array.ConstrainedCopy(phBytes, 0, CommandBytes, 14, 4);
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            // The reply bytes are not inspected, so only the transport status decides success.
            return commandResponse.CommandStatus == STATUS_CODES.STATUS_OK;
        }

        public static string ParameterInfo()
        {
            return $"calibrationPointType : ['POINT_TYPE_7/0', 'POINT_TYPE_4/1', 'POINT_TYPE_10/2']\n" +
                $"MvReading : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Float64)}]\n" +
                $"TempCReading : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Float64)}]" +
                $"\nBufferPHReading : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.Float64)}]";

        }
    }
}
