/*
 * InternetFailurePolicy releases its connectivity wait on any such message without reading
 * Operation.
 */
namespace NordeTor.BL.Messages
{
    public class ReleaseManualResetEventThreadMessage : NordeTorMessage
    {
        public WaitingOperation Operation { get; }

        public ReleaseManualResetEventThreadMessage(WaitingOperation operation)
        {
            this.Operation = operation;
        }
    }
}
