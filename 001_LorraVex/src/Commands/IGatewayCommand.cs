/*
 * A BLE command that also exposes the gateway's response code.
 */
namespace LorraVex.Commands
{
    using LorraVex.Devices.Configuration.Gateway;

    public interface IGatewayCommand : IBleCommand, IDeviceCommand
    {
        GATEWAY_RESPONSE_CODE GatewayResponseCode { get; }
    }
}
