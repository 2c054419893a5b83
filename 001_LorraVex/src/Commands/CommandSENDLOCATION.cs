/*
 * Sends a latitude and longitude to a gateway and reads back the gateway response code. The
 * constructor writes both floats after the command and sub-command bytes. ProcessCommandResults
 * decodes the reply only when the transport status is OK and stores the result in
 * GatewayResponseCode.
 */
using LorraVex.Common;
using LorraVex.Utilities;
using System;
using System.Linq;
using System.Text;

namespace LorraVex.Commands
{
    public class CommandSENDLOCATION : GatewayDeviceCommand
    {
        public CommandSENDLOCATION(Logs.ILogger logger, float latitude, float longitude) :
                      base(logger, 0x80, 0x1B)
        {
            CommandName = "CommandSENDLOCATION";

            CommandBytes = InitializeCommandBytes(13, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            // Latitude
            byte[] tempBytes = BitConverter.GetBytes(latitude);
            // Longitude
            byte[] tempBytes1 = BitConverter.GetBytes(longitude);

            // BitConverter.GetBytes writes each float in host byte order with no swapping.
            // Latitude fills bytes 5-8 and longitude fills bytes 9-12.
            Array.ConstrainedCopy(tempBytes, 0, CommandBytes, 5, tempBytes.Length);
            Array.ConstrainedCopy(tempBytes1, 0, CommandBytes, 9, tempBytes1.Length);
        }

        #region BleCommand implementations

        //**** Response Buffer ***********************************************************************
        // byte         - Gateway Response
        //              Command specific error codes
        //                  0x03 - Failure
        //                  200 - OK(success)
        //                  406 - Not Acceptable(location not set)
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            CommandResponse response = (CommandResponse)commandResponse;
            if (response.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                try
                {
                    // Reply bytes 2-5 go to GetGatewayResponseCode. If the reply is shorter, Take
                    // returns fewer bytes instead of throwing.
                    var data = response.ResponseData.Skip(2).Take(4).ToArray();

                    GatewayResponseCode = UtilityMethods.GetGatewayResponseCode(data);
                }
                catch (Exception ex)
                {
                    // Any failure while decoding is logged at debug level and reported as false,
                    // and GatewayResponseCode is left unassigned by this call.
                    _logger.Debug($"CommandSENDLOCATION.ProcessCommandResults: Error while sending location. {ex.ToString()} {ex.StackTrace}");
                    return false;
                }

                // True means only that a code was decoded. A gateway failure or 406 code still
                // returns true, so callers read GatewayResponseCode to see the outcome.
                return true;
            }
            return false;
        }

        public static string ParameterInfo()
        {
            return $"latitude : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float32)}]\n" +
                $"longitude : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Float32)}]";
        }

        #endregion
    }
}
