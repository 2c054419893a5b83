using LorraVex.Devices.Properties;
using LorraVex.Logs;
using System.Linq;
using static LorraVex.Utilities.UtilityMethods;

namespace LorraVex.Commands
{
    /// <summary>
    /// Asks the gateway which network type it uses. It reads one byte of the reply as a
    /// GatewayNetworkType value. The reply array is trimmed to its reported length first.
    /// </summary>
    public class CommandGATEWAYNETWORKTYPE : GatewayDeviceCommand
    {
        public GatewayNetworkType NetworkType { get; private set; }

        public CommandGATEWAYNETWORKTYPE(ILogger logger) : base(logger, 0x80, 0x1C)
        {
            CommandName = "CommandGATEWAYNETWORKTYPE";
            _dataSizeNeeded = 60;
            CommandBytes = InitializeCommandBytes(0x02, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                // Replaces ResponseData with the trimmed array, so later readers of the response
                // see only ResponseLength bytes.
                commandResponse.ResponseData = commandResponse.ResponseData.Take(commandResponse.ResponseLength).ToArray();
                int inputMode = (int)ExtractInteger(commandResponse.ResponseData, 0x04, 0x01);
                // The enum cast does not validate the value. A byte with no defined member is
                // stored as its bare number.
                NetworkType = (GatewayNetworkType)inputMode;

                return true;
            }

            // On failure, NetworkType keeps its previous value.
            return false;
        }
    }
}
