/*
 * Carries one IsLandScapeMode flag, set by the constructor and read-only afterwards.
 */
namespace NordeTor.BL.Messages
{
    public class OrientationChangeMessage : NordeTorMessage
    {
        public bool IsLandScapeMode { get; private set; }

        public OrientationChangeMessage(bool isLandScapeMode)
        {
            IsLandScapeMode = isLandScapeMode;
        }
    }
}
