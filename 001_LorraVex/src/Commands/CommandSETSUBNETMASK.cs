/*
 * Builds the byte frame for a gateway command that sets the subnet mask, and reads the gateway's
 * reply to it. As with the router command, a version string decides both the sub-command byte and
 * the payload layout. With a version, the mask goes out as one raw byte per dotted part. Without
 * one, it goes out as UTF-8 text after a two-byte length. ProcessCommandResults pulls a gateway
 * response code out of an OK reply.
 */
using System.Text;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

#nullable disable
namespace LorraVex.Commands
{
    public class CommandSETSUBNETMASK : GatewayDeviceCommand
    {
        /// <summary>
        /// Any non-null version selects sub-command 35 and raw octets; null selects 3 and the
        /// length-prefixed text layout.
        /// </summary>
        public CommandSETSUBNETMASK(Logs.ILogger logger, string subnetMask, string version) :
            base(logger, BtleCommandTypes.CommandType.COMMAND, (byte)(version != null ? 35 : 3))
        {
            CommandName = "CommandSETSUBNETMASK";
            if (version != null)
            {
                GenerateNewCommandPayload(subnetMask);
            }
            else
            {
                GenerateLeagacyCommandPayload(subnetMask);
            }
        }

        private void GenerateNewCommandPayload(string subnetMask)
        {

            CommandBytes = InitializeCommandBytes(6);
            byte[] subnetMaskBytes = subnetMask.Split('.').ToList().Select(o => Convert.ToByte(o)).ToArray();

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // The octets are copied from offset 5, after the command byte at 3 and the sub-command
            // byte at 4.
            Array.ConstrainedCopy(subnetMaskBytes, 0, CommandBytes, 5, subnetMaskBytes.Count());
        }

        private void GenerateLeagacyCommandPayload(string subnetMask)
        {
            CommandBytes = InitializeCommandBytes(4 + subnetMask.Length);

            byte[] subnetMaskName = Encoding.UTF8.GetBytes(subnetMask);
            // The two-byte prefix holds the UTF-8 byte count and goes to offsets 5 and 6 in the
            // order ConvertShortToBytes returns.
            byte[] commandLength = UtilityMethods.ConvertShortToBytes((Int16)subnetMaskName.Length);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = commandLength[0];
            CommandBytes[6] = commandLength[1];

            // The mask text follows from offset 7.
            Array.ConstrainedCopy(subnetMaskName, 0, CommandBytes, 7, subnetMaskName.Length);
        }

        /// <summary>
        /// Returns true only for an OK status whose response bytes produce a code; a non-OK status
        /// leaves GatewayResponseCode unchanged.
        /// </summary>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                try
                {
                    // Reads bytes 2 to 5 of ResponseData; any exception is logged at debug level
                    // and turned into false.
                    this.GatewayResponseCode = UtilityMethods.GetGatewayResponseCode(commandResponse.ResponseData.Skip(2).Take(4).ToArray());
                }
                catch (Exception e)
                {
                    _logger.Debug($"CommandSETSUBNETMASK.ProcessCommandResults: Error while setting the IP address {e.ToString()} {e.StackTrace}");
                    return false;
                }
                return true;
            }
            return false;
        }

        public static string ParameterInfo()
        {
            return $"subnetMask : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.String)}]\n" +
                      $"version : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.String)}]";
        }
    }
}
