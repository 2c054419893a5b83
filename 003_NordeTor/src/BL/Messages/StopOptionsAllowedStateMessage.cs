/*
 * Carries one AreStopOptionsAllowed flag, set by the constructor and not changeable by receivers.
 */
namespace NordeTor.BL.Messages
{
    public class StopOptionsAllowedStateMessage : NordeTorMessage
    {
        public bool AreStopOptionsAllowed { get; private set; }

        public StopOptionsAllowedStateMessage(bool areStopOptionsAllowed)
        {
            AreStopOptionsAllowed = areStopOptionsAllowed;
        }
    }
}
