/*
 * Sends a time-zone offset, as hours and minutes, to a gateway and reads back the gateway response
 * code. The frame carries two 16-bit offsets followed by a flag byte. The reply is decoded only
 * when the transport status is OK, and true means a code was read, not that the gateway accepted
 * it.
 */
using LorraVex.Common;
using LorraVex.Utilities;
using System;
using System.Linq;

namespace LorraVex.Commands
{
    public class CommandSENDTIMEZONE : GatewayDeviceCommand
    {
        public CommandSENDTIMEZONE(Logs.ILogger logger, short hourOffset, short minOffset) :
                      base(logger, 0x80, 0x1D)
        {
            CommandName = "CommandSENDTIMEZONE";

            CommandBytes = InitializeCommandBytes(7, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            // hour
            byte[] tempBytes = UtilityMethods.ConvertShortToBytes(hourOffset);
            // min
            byte[] tempBytes1 = UtilityMethods.ConvertShortToBytes(minOffset);

            // Hours go to bytes 5-6 and minutes to bytes 7-8, in whatever byte order
            // ConvertShortToBytes produces.
            Array.ConstrainedCopy(tempBytes, 0, CommandBytes, 5, tempBytes.Length);
            Array.ConstrainedCopy(tempBytes1, 0, CommandBytes, 7, tempBytes1.Length);

            // send clock update and log
            CommandBytes[9] = 1;
        }

        #region BleCommand implementations

        //**** Response Buffer ***********************************************************************
        // byte         - Gateway Response
        //              Command specific error codes
        //                  0x03 - Failure
        //                  200 - OK(success)
        //                  406 - Not Acceptable(gateway is not connected to the internet)
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            CommandResponse response = (CommandResponse)commandResponse;
            if (response.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                try
                {
                    // Reply bytes 2-5 are decoded into GatewayResponseCode. When the transport
                    // status is not OK, the method returns false without decoding anything.
                    var data = response.ResponseData.Skip(2).Take(4).ToArray();

                    GatewayResponseCode = UtilityMethods.GetGatewayResponseCode(data);
                }
                catch (Exception ex)
                {
                    // A decoding exception is logged at debug level and the method returns false.
                    _logger.Debug($"CommandSENDTIMEZONE.ProcessCommandResults: Error while sending timezone. {ex.ToString()} {ex.StackTrace}");
                    return false;
                }

                // A decoded 406 still returns true, so callers must check GatewayResponseCode.
                return true;
            }
            return false;
        }
        #endregion

        public static string ParameterInfo()
        {
            return $"hourOffset : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int16)}]\n" +
                $"minOffset : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int16)}]";
        }
    }
}
