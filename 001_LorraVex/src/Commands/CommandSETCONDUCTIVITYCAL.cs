/*
 * Sends a conductivity calibration as fixed-point values plus a date. The factory factor is scaled
 * by 10000 into an unsigned 16-bit number, and the solution value is scaled by -1000 into a signed
 * 16-bit number. The date is sent as the 32-bit seconds count returned by
 * secondsSinceIOSReference. One constructor reads these from a calibration object and the other
 * takes raw values; both build the same frame.
 */
using LorraVex.Common;
using LorraVex.Utilities;
using System;

namespace LorraVex.Commands
{
    public class CommandSETCONDUCTIVITYCAL : BleCommand
    {
        public CommandSETCONDUCTIVITYCAL(Devices.Calibration.Conductivity.CalibrationObject calibration, Logs.ILogger logger) :
                   base(logger, 0x05, 0x24)
        {
       
            CommandName = "CommandSETCONDUCTIVITYCAL";

            // The casts truncate toward zero, and each value fits only while the product stays in
            // range. A factor of 1.25 becomes 12500 and must stay within 0-65535. The solution
            // value is negated, so 0.5 becomes -500, and it must stay within the Int16 range.
            byte[] tempConductivity = UtilityMethods.ConvertUShortToBytes((UInt16)(calibration.ConductivityFactoryCal * 10000));
            byte[] tempCondSol = UtilityMethods.ConvertShortToBytes((Int16)(calibration.ConductivitySolution * -1000));
            byte[] tempDate = UtilityMethods.ConvertIntegerToBytes(UtilityMethods.secondsSinceIOSReference(calibration.Date));
            

            CommandBytes = InitializeCommandBytes(10, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            // The factor goes to bytes 5-6, the solution value to bytes 7-8 and the date to bytes
            // 9-12, each in its helper's byte order. The length 10 counts bytes 3 through 12.
            Array.ConstrainedCopy(tempConductivity, 0, CommandBytes, 5, 2);
            Array.ConstrainedCopy(tempCondSol, 0, CommandBytes, 7, 2);
            Array.ConstrainedCopy(tempDate, 0, CommandBytes, 9, 4);

        }

        /// <summary>
        /// Builds the same frame from explicit values. ParameterInfo lists the two doubles but not
        /// the date.
        /// </summary>
        public CommandSETCONDUCTIVITYCAL(Logs.ILogger logger, double ConductivityFactoryCal, double ConductivitySolution, DateTime Date) :
                   base(logger, 0x05, 0x24)
        {

            CommandName = "CommandSETCONDUCTIVITYCAL";

            byte[] tempConductivity = UtilityMethods.ConvertUShortToBytes((UInt16)(ConductivityFactoryCal * 10000));
            byte[] tempCondSol = UtilityMethods.ConvertShortToBytes((Int16)(ConductivitySolution * -1000));
            byte[] tempDate = UtilityMethods.ConvertIntegerToBytes(UtilityMethods.secondsSinceIOSReference(Date));


            CommandBytes = InitializeCommandBytes(10, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            Array.ConstrainedCopy(tempConductivity, 0, CommandBytes, 5, 2);
            Array.ConstrainedCopy(tempCondSol, 0, CommandBytes, 7, 2);
            Array.ConstrainedCopy(tempDate, 0, CommandBytes, 9, 4);

        }
       

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            // Success depends only on a STATUS_OK transport status.
            return ((CommandResponse)commandResponse).CommandStatus == STATUS_CODES.STATUS_OK;
        }
        #region BleCommand implementation

        public static string ParameterInfo()
        {

            return $"ConductivityFactoryCal=[{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float64)}]" +
                $"\nConductivitySolution=[{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float64)}]";
        }
        #endregion
    }
}
