/*
 * Reports a changed configuration key, which defaults to an empty string, with an optional
 * configuration object in a public writable field that is null unless passed.
 */
namespace NordeTor.BL.Messages
{
    public class DeviceConfigurationValuesUpdatedMessage : NordeTorMessage
    {
        public object UpdatedConfiguration;

        public string KeyChanged { get; private set; } = "";

        public DeviceConfigurationValuesUpdatedMessage()
        {
            KeyChanged = "";
        }

        public DeviceConfigurationValuesUpdatedMessage(string keyChanged, object updatedConfiguration = null)
        {
            KeyChanged = keyChanged;
            UpdatedConfiguration = updatedConfiguration;
        }
    }
}
