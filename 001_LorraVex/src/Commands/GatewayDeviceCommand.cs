using LorraVex.Common;
using LorraVex.Devices.Configuration.Gateway;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// Provides the base functionality for all gateway device commands.
    /// </summary>
    public class GatewayDeviceCommand : BleCommand, IGatewayCommand
    {
        /// <summary>
        /// Set by subclasses from a gateway reply. It keeps its default value until then.
        /// </summary>
        public GATEWAY_RESPONSE_CODE GatewayResponseCode { get; protected set; }

        public GatewayDeviceCommand(ILogger logger, byte commandByte, byte subCommandByte) : base(logger, commandByte, subCommandByte)
        {
        }
    }
}
