/*
 * Carries the Guid Id given at construction, which others can only read afterwards.
 */
namespace NordeTor.BL.Messages
{
    using System;

    public class GatewayNetworkSettingConfigurationStarted : NordeTorMessage
    {
        public Guid Id { get; private set; }

        public GatewayNetworkSettingConfigurationStarted(Guid id)
        {
            Id = id;
        }
    }
}
