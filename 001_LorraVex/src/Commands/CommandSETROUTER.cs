/*
 * Builds the byte frame for a gateway command that sets the router address, and reads the
 * gateway's reply to it. The constructor picks the sub-command byte and the payload layout from
 * whether a version string is passed. With a version, the dotted address is sent as one raw byte
 * per part. Without one, the address text is sent as UTF-8 after a two-byte length.
 * ProcessCommandResults reads a gateway response code from the reply when its status is OK.
 */
using System.Text;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

#nullable disable
namespace LorraVex.Commands
{
    public class CommandSETROUTER : GatewayDeviceCommand
    {
        /// <summary>
        /// Any non-null version, whatever its text, selects sub-command 36 and the new layout; null
        /// selects 4 and the legacy layout.
        /// </summary>
        public CommandSETROUTER(Logs.ILogger logger, string router, string version) :
            base(logger, BtleCommandTypes.CommandType.COMMAND, (byte)(version != null ? 36 : 4))
        {
            CommandName = "CommandSETROUTER";
            if (version != null)
            {
                GenerateNewCommandPayload(router);
            }
            else
            {
                GenerateLeagacyCommandPayload(router);
            }
        }

        private void GenerateNewCommandPayload(string router)
        {

            CommandBytes = InitializeCommandBytes(6);
            byte[] routerBytes = router.Split('.').ToList().Select(o => Convert.ToByte(o)).ToArray();
            UtilityMethods.ConvertShortToBytes((short)routerBytes.Count());

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            // The address bytes start at offset 5, right after the command byte at 3 and the
            // sub-command byte at 4.
            Array.ConstrainedCopy(routerBytes, 0, CommandBytes, 5, routerBytes.Count());
        }

        private void GenerateLeagacyCommandPayload(string router)
        {
            CommandBytes = InitializeCommandBytes(4 + router.Length);

            byte[] routerName = Encoding.UTF8.GetBytes(router);
            // The length prefix is the UTF-8 byte count, written to offsets 5 and 6 in the byte
            // order ConvertShortToBytes returns.
            byte[] commandLength = UtilityMethods.ConvertShortToBytes((Int16)routerName.Length);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = commandLength[0];
            CommandBytes[6] = commandLength[1];

            // The text starts at offset 7, after the two length bytes.
            Array.ConstrainedCopy(routerName, 0, CommandBytes, 7, routerName.Length);
        }

        /// <summary>
        /// Returns true only when the status is OK and a response code could be read; a non-OK
        /// status leaves GatewayResponseCode unchanged.
        /// </summary>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (commandResponse.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                try
                {
                    // The code is taken from the four bytes at offsets 2 to 5 of ResponseData; any
                    // exception here is logged and reported as false.
                    this.GatewayResponseCode = UtilityMethods.GetGatewayResponseCode(commandResponse.ResponseData.Skip(2).Take(4).ToArray());
                }
                catch (Exception e)
                {
                    _logger.Debug($"CommandSETROUTER.ProcessCommandResults: Error while setting the Router {e.ToString()} {e.StackTrace}");
                    return false;
                }
                return true;
            }
            return false;
        }

        public static string ParameterInfo()
        {
            return $"router : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.String)}]\n" +
                      $"version : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.String)}]";
        }
    }
}
