/*
 * Carries a single IsViewMode flag, set once by the constructor and read-only afterwards.
 */
namespace NordeTor.BL.Messages
{
    public class ConfigurationViewModeChangedMessage : NordeTorMessage
    {
        public bool IsViewMode { get; private set; }

        public ConfigurationViewModeChangedMessage(bool isViewMode)
        {
            IsViewMode = isViewMode;
        }
    }
}
