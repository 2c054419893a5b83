/*
 * A data-less message; InternetFailurePolicy releases any connectivity wait when it arrives.
 */
namespace NordeTor.BL.Messages
{
    public class UserLoggedOutMessage : NordeTorMessage
    {
        public UserLoggedOutMessage()
        {
        }
    }
}
