/*
 * Builds gateway command 128 carrying an IP address, in one of two layouts chosen by whether a
 * version string is given. Without a version it uses sub-command 2 and sends the address as
 * length-prefixed UTF-8 text. With any version, even an empty one, it uses sub-command 34 and
 * sends the dotted parts as raw bytes. ProcessCommandResults then decodes the gateway's response
 * code from reply bytes 2 to 5.
 */
using System;
using System.Linq;
using LorraVex.Utilities;
using LorraVex.Logs;
using System.Text;

namespace LorraVex.Commands
{
    public class CommandSETIPADDRESS : GatewayDeviceCommand
    {
        /// <summary>
        /// The sub-command is fixed in the base call, so it has to stay in step with the payload
        /// branch chosen below.
        /// </summary>
        public CommandSETIPADDRESS(ILogger logger, string ipAddress, string? version) : base(logger, 128, version == null ? (byte)2 : (byte)34)
        {  
            CommandName = "CommandSETIPADDRESS";
            if (version == null)
            {
                GenerateLeagacyCommandPayload(ipAddress);
            }
            else
            {
                GenerateNewCommandPayload(ipAddress);
            }

        }
        private void GenerateNewCommandPayload(string ipAddress)
        {
            CommandBytes = InitializeCommandBytes(6);
            var convertedBytes = ipAddress.Split(".").ToList().Select(o =>Convert.ToByte(o)).ToArray();
            var numBytesBytes = UtilityMethods.ConvertShortToBytes((Int16)convertedBytes.Count());
            

            

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            
            // The address bytes follow the sub-command directly from index 5, with no length field
            // in this layout.
            Array.ConstrainedCopy(convertedBytes, 0, CommandBytes, 5, convertedBytes.Count());
        }
        private void GenerateLeagacyCommandPayload(string ipAddress)
        {
            var optionPresetsStorageString = ipAddress;
            CommandBytes = InitializeCommandBytes(4 + ipAddress.Length);

            var stringBytes = System.Text.Encoding.UTF8.GetBytes(optionPresetsStorageString);

            var numBytesBytes = UtilityMethods.ConvertShortToBytes((Int16)stringBytes.Length);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = numBytesBytes[0];
            CommandBytes[6] = numBytesBytes[1];

            Array.ConstrainedCopy(stringBytes, 0, CommandBytes, 7, stringBytes.Length);
        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if(commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                try
                {
                    GatewayResponseCode = UtilityMethods.GetGatewayResponseCode(commandResponse.ResponseData.Skip(2).Take(4).ToArray());
                }
                catch (Exception exc)
                {
                    _logger.Debug("CommandSETIPADDRESS.ProcessCommandResults: Error while setting the IP address "+exc.ToString()+" "+exc.StackTrace);
                    return false;
                }

                return true;
            }
            return false;
        }
        public static string ParameterInfo()
        {
            return $"ipAddress : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.String)}]\n" +
                $"version : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.String)}]";
        }
    }
}
