namespace NordeTor.BL.Messages
{
    /// <summary>
    /// Not derived from NordeTorMessage, so handlers typed on that base type will not receive it.
    /// </summary>
    public class ApplicationIdleMessage
    {
        public ApplicationIdleMessage()
        {
        }
    }
}
