/*
 * Asks a gateway for its Wi-Fi connection state. On an OK status, it decodes the reply byte at
 * offset 4 into WIFIConnectionState.
 */
using LorraVex.Devices.Configuration.Gateway;
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Devices.Properties;
using System.Linq;
using System;

namespace LorraVex.Commands
{
    public class CommandCHECKWIFICONNECTION : GatewayDeviceCommand
    {
        /// <summary>
        /// Holds the most recently decoded state. It starts at the enum's zero value and is left
        /// unchanged by a failed status or a decoding exception.
        /// </summary>
        internal WifiConnectionState WIFIConnectionState;
        public CommandCHECKWIFICONNECTION(ILogger logger) : base(logger, 128, 31)
        {
            CommandName = "CommandCHECKWIFICONNECTION";
            CommandBytes = InitializeCommandBytes(2, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (((CommandResponse)commandResponse).CommandStatus != Common.STATUS_CODES.STATUS_OK)
            {
                return false;
            }

            try
            {
                // Skip(4).Take(1) isolates one byte, and the unchecked enum cast stores it even if
                // no member matches. Any exception is logged and turned into false.
                WIFIConnectionState =  (WifiConnectionState)UtilityMethods.ConvertBytesToUInt8(((CommandResponse)commandResponse).ResponseData.Skip(4).Take(1).ToArray(), 0);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Debug("CommandAPPLYWIFINETWORKCONFIG.ProcessCommandResults: Error while setting the SSID " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }
        }

    }
}
