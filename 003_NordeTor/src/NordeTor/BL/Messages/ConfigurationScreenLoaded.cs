/*
 * An empty NordeTorMessage that signals the configuration screen has loaded.
 */
using NordeTor.BL.Messages;

namespace NordeTor.BL.Messages
{
    public class ConfigurationScreenLoaded : NordeTorMessage
    {
    }
}
