/*
 * Carries one IsEnable flag, set by the constructor and fixed afterwards.
 */
namespace NordeTor.BL.Messages
{
    public class KeepScreenOnMessage : NordeTorMessage
    {
        public bool IsEnable { get; private set; }

        public KeepScreenOnMessage(bool isEnable)
        {
            IsEnable = isEnable;
        }
    }
}
