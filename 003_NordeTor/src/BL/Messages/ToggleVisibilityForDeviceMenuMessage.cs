/*
 * Carries one IsVisible flag for the device menu, fixed at construction.
 */
namespace NordeTor.BL.Messages
{
    public class ToggleVisibilityForDeviceMenuMessage : NordeTorMessage
    {
        public bool IsVisible { get; private set; }

        public ToggleVisibilityForDeviceMenuMessage(bool isVisible)
        {
            IsVisible = isVisible;
        }
    }
}
