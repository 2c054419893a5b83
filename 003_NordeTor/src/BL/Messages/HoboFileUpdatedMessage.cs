/*
 * A data-less message whose type alone serves as the notification.
 */
namespace NordeTor.BL.Messages
{
    public class HoboFileUpdatedMessage : NordeTorMessage
    {
        public HoboFileUpdatedMessage()
        {
        }
    }
}
