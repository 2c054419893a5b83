/*
 * Names the changed setting; InternetFailurePolicy acts only when it is exactly "WifiOnly",
 * compared case-sensitively.
 */
namespace NordeTor.BL.Messages
{
    public class ApplicationSettingsChangedMessage : NordeTorMessage
    {
        public string ChangedProperty { get; private set; }

        public ApplicationSettingsChangedMessage(string changedProperty)
        {
            ChangedProperty = changedProperty;
        }
    }
}
