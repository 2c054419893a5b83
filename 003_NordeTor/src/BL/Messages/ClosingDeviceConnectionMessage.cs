/*
 * Announces a closing device connection with two flags, IsClosingDueToInActivity and IsGateway,
 * each false unless passed and fixed after construction.
 */
namespace NordeTor.BL.Messages
{
    public class ClosingDeviceConnectionMessage : NordeTorMessage
    {
        public bool IsClosingDueToInActivity { get; private set; }

        public bool IsGateway { get; private set; }

        public ClosingDeviceConnectionMessage(bool isClosingDueToInActivity = false, bool isGateway = false)
        {
            IsClosingDueToInActivity = isClosingDueToInActivity;
            IsGateway = isGateway;
        }
    }
}
