/*
 * Builds gateway command 128, sub-command 17, which carries a 32-bit account id as four bytes
 * after the command header. Reply handling is inherited from GatewayDeviceCommand.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    public class CommandSETITCACCOUNT : GatewayDeviceCommand
    {
         /// <summary>
        /// Command to set the device's ITC id account.
        /// </summary>
        /// <param name="logger">Logger instance.</param>
        /// <param name="itcAccountId">The ITC id account.</param>
        public CommandSETITCACCOUNT(ILogger logger, int itcAccountId) : base(logger, 128, 17)
        {
            CommandName = "CommandSETITCACCOUNT";

            CommandBytes = InitializeCommandBytes(6);

            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            // The four bytes from GetBytesForValue fill indices 5 to 8 in the order returned.
            var acctIdBytes = UtilityMethods.GetBytesForValue(itcAccountId);
            CommandBytes[5] = acctIdBytes[0];
            CommandBytes[6] = acctIdBytes[1];
            CommandBytes[7] = acctIdBytes[2];
            CommandBytes[8] = acctIdBytes[3];

        }

        public static string ParameterInfo()
        {
            return "itcAccountId:[" + UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.Int32) + "]";
        }

    }
}
