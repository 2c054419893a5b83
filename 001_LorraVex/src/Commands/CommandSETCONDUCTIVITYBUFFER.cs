/*
 * Writes one conductivity calibration point to the device: a point-type byte followed by three
 * 32-bit floats for the calibrated value, the temperature in Celsius and the solution
 * conductivity. One constructor takes these values from a calibration point object. The other
 * takes the point type and the three values directly. Both build the same 15-byte frame starting
 * at byte 3, and a reply counts as success only when its transport status is OK.
 */
using LorraVex.Common;
using LorraVex.Utilities;
using System;

namespace LorraVex.Commands
{
    public class CommandSETCONDUCTIVITYBUFFER : BleCommand
    {
        public CommandSETCONDUCTIVITYBUFFER(Devices.Calibration.Conductivity.ICalibrationPoint point, Logs.ILogger logger) :
                       base(logger, 0x05, 0x26)
        {
            CommandName = "CommandSETCONDUCTIVITYBUFFER";
            // The switch maps POINT_TYPE_0 through POINT_TYPE_4 to 0x00-0x04. A type not listed
            // leaves the byte at 0, the same byte POINT_TYPE_0 produces.
            byte type = 0;
            switch (point.Type)
            {
                case Devices.Calibration.Conductivity.CalibrationPointType.POINT_TYPE_0:
                    type = 0x00;
                    break;
                case Devices.Calibration.Conductivity.CalibrationPointType.POINT_TYPE_1:
                    type = 0x01;
                    break;
                case Devices.Calibration.Conductivity.CalibrationPointType.POINT_TYPE_2:
                    type = 0x02;
                    break;
                case Devices.Calibration.Conductivity.CalibrationPointType.POINT_TYPE_3:
                    type = 0x03;
                    break;
                case Devices.Calibration.Conductivity.CalibrationPointType.POINT_TYPE_4:
                    type = 0x04;
                    break;
            }

            // Each double reading is narrowed to float before it becomes four bytes, so only
            // single precision, about seven significant digits, reaches the device.
            byte[] calFactor = UtilityMethods.ConvertFloatToBytes((float)point.Reading.ScCalibratedVal);
            byte[] pointTempValue = UtilityMethods.ConvertFloatToBytes((float)point.Reading.TempC);
            byte[] pointConductivityValue = UtilityMethods.ConvertFloatToBytes((float)point.Reading.SConductivitySolution);
            
            
            


            // After the command and sub-command bytes, the type goes at byte 5. The calibrated
            // value fills bytes 6-9, the temperature 10-13 and the solution conductivity 14-17,
            // each in the byte order ConvertFloatToBytes returns. That is 15 bytes from byte 3
            // through byte 17.
            CommandBytes = InitializeCommandBytes(15, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = type;
            //ConductivityFactoryCal
            Array.ConstrainedCopy(calFactor, 0, CommandBytes, 6, 4);
            //TempC
            Array.ConstrainedCopy(pointTempValue, 0, CommandBytes, 10, 4);
            //ConductivitySolution
            Array.ConstrainedCopy(pointConductivityValue, 0, CommandBytes, 14, 4);
            

        }

        /// <summary>
        /// Builds the same frame from explicit values. ParameterInfo describes these parameters,
        /// with the point type given as a number 0-4.
        /// </summary>
        public CommandSETCONDUCTIVITYBUFFER(Logs.ILogger logger, Devices.Calibration.Conductivity.CalibrationPointType calibrationPointType, double ConductivityFactoryCal, double TempC, double ConductivitySolution) :
                       base(logger, 0x05, 0x26)
        {
            CommandName = "CommandSETCONDUCTIVITYBUFFER";
            byte type = 0;
            // As in the other constructor, an unlisted point type falls through to 0x00.
            switch (calibrationPointType)
            {
                case Devices.Calibration.Conductivity.CalibrationPointType.POINT_TYPE_0:
                    type = 0x00;
                    break;
                case Devices.Calibration.Conductivity.CalibrationPointType.POINT_TYPE_1:
                    type = 0x01;
                    break;
                case Devices.Calibration.Conductivity.CalibrationPointType.POINT_TYPE_2:
                    type = 0x02;
                    break;
                case Devices.Calibration.Conductivity.CalibrationPointType.POINT_TYPE_3:
                    type = 0x03;
                    break;
                case Devices.Calibration.Conductivity.CalibrationPointType.POINT_TYPE_4:
                    type = 0x04;
                    break;
            }

            // Each double is narrowed to float before conversion, with the same loss of precision
            // as in the other constructor.
            byte[] calFactor = UtilityMethods.ConvertFloatToBytes((float)ConductivityFactoryCal);
            byte[] pointTempValue = UtilityMethods.ConvertFloatToBytes((float)TempC);
            byte[] pointConductivityValue = UtilityMethods.ConvertFloatToBytes((float)ConductivitySolution);



            CommandBytes = InitializeCommandBytes(15, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = type;
            //ConductivityFactoryCal
            Array.ConstrainedCopy(calFactor, 0, CommandBytes, 6, 4);
            //TempC
            Array.ConstrainedCopy(pointTempValue, 0, CommandBytes, 10, 4);
            //ConductivitySolution
            Array.ConstrainedCopy(pointConductivityValue, 0, CommandBytes, 14, 4);


        }
        #region BleCommand implementation

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            // The response body is not inspected; success is only a STATUS_OK transport status.
            return ((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK;
        }

        public static string ParameterInfo()
        {
            // Point types are listed with the numbers 0-4, the same values the switch writes into
            // byte 5.
            return$"calibrationPointType:[POINT_TYPE_0/0 , POINT_TYPE_1/1, POINT_TYPE_2/2 POINT_TYPE_3/3 POINT_TYPE_4/4] " +
                $"\nConductivityFactoryCal : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float64)}]" +
                $"\nTempC : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float64)}]" +
                $"\nConductivitySolution : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float64)}]";
        }
        #endregion
    }

}
