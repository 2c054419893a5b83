using LorraVex.Common;
using LorraVex.Utilities;
using System;

namespace LorraVex.Commands
{
    /// <summary>
    /// Sends a single altitude compensation value, tagged with type 0x00 and key 'S'.
    /// </summary>
    public class CommandSETALTITUDE : BleCommand
    {
        public CommandSETALTITUDE(Logs.ILogger logger, int compensation) :
                     base(logger, 0x0C, 0x00)
        {
            CommandName = "CommandSETALTITUDE";

            //High byte goes last
            byte[] thresholdVal = UtilityMethods.ConvertIntegerToBytes(compensation);

            CommandBytes = InitializeCommandBytes(8, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            // type
            CommandBytes[5] = 0x00;
            // unique key
            CommandBytes[6] = 0x53; // 'S'
            // Value
            CommandBytes[7] = thresholdVal[2];
            CommandBytes[8] = thresholdVal[3];
            // Bytes 9 and 10 are always sent as zero.
            CommandBytes[9] = 0;
            CommandBytes[10] = 0;
        }

        // data size needed is default
        #region BleCommand implementations

        //**** Response Buffer ***********************************************************************
        //  byte    - Data size in the next byte
        //	  byte 0
        //     	bit 0	- Altitude # 1 Compensation ON/OFF
        //    	bit 1	- Altitude # 2 Compensation ON/OFF
        //    	bit 2	- If altitude # 1 compensation used
        //    	bit 3	- If altitude # 2 compensation used
        //      bit 4   - Pressure 1 Ref Alt based compensation On/Off
        //      bit 5   - Pressure 2 Ref Alt based compensation On/Off
        //	  byte 2
        //    	Reservered
        #endregion

        public static string ParameterInfo()
        {
            return "compensation: [" + UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32) + "]";
        }
    }
}
