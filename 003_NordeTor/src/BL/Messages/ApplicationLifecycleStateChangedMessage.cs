namespace NordeTor.BL.Messages
{
    /// <summary>
    /// Not derived from NordeTorMessage, unlike most messages here.
    /// </summary>
    public class ApplicationLifecycleStateChangedMessage
    {
        public AppLifecycleState State { get; }

        public ApplicationLifecycleStateChangedMessage(AppLifecycleState state)
        {
            State = state;
        }
    }
}
