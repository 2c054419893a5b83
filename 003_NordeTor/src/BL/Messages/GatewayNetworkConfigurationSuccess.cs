/*
 * A data-less message; receiving its type is the whole notification.
 */
namespace NordeTor.BL.Messages
{
    public class GatewayNetworkConfigurationSuccess : NordeTorMessage
    {
        public GatewayNetworkConfigurationSuccess()
        {
        }
    }
}
