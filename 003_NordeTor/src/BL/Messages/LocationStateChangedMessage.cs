namespace NordeTor.BL.Messages
{
    /// <summary>
    /// Not derived from NordeTorMessage, unlike most messages here.
    /// </summary>
    public class LocationStateChangedMessage
    {
        public LocationStateChangedMessage(bool isEnabled)
        {
            IsLocationEnalbed = isEnabled;
        }

        public bool IsLocationEnalbed { get; private set; }
    }
}
