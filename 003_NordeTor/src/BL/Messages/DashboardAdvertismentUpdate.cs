/*
 * Carries one ShouldSendAdvertisment flag, set by the constructor; the private setter keeps it
 * fixed afterwards.
 */
namespace NordeTor.BL.Messages
{
    public class DashboardAdvertismentUpdate : NordeTorMessage
    {
        public DashboardAdvertismentUpdate(bool shouldSendAdvertisment)
        {
            ShouldSendAdvertisment = shouldSendAdvertisment;
        }

        public bool ShouldSendAdvertisment { get; private set; }
    }
}
