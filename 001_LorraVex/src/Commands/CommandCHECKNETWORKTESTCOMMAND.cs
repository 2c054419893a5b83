/*
 * Asks a gateway for a connection test result. On an OK status, it stores the single reply byte at
 * offset 4 as a ConnectionTestResult.
 */
using LorraVex.Devices.Configuration.Gateway;
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Devices.Properties;
using System.Linq;
using System;

namespace LorraVex.Commands
{
    public class CommandCHECKNETWORKTESTCOMMAND : GatewayDeviceCommand
    {
        /// <summary>
        /// Holds the last decoded result. It starts at the enum's zero value and is unchanged when
        /// the status fails or decoding throws.
        /// </summary>
        internal ConnectionTestResult ConnectionTestResult;
        public CommandCHECKNETWORKTESTCOMMAND(ILogger logger) : base(logger, 128, 32)
        {
            CommandName = "CommandCHECKNETWORKTESTCOMMAND";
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
                // The enum cast does not validate, so a byte with no matching member is stored as
                // its raw number. A reply shorter than five bytes passes an empty array to
                // ConvertBytesToUInt8.
                ConnectionTestResult = (ConnectionTestResult)UtilityMethods.ConvertBytesToUInt8(((CommandResponse)commandResponse).ResponseData.Skip(4).Take(1).ToArray(), 0);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Debug("CommandTESTNETWORKCOMMAND.ProcessCommandResults: Error while setting the SSID " + ex.ToString() + " " + ex.StackTrace);
                return false;
            }            
        }
    }
}
