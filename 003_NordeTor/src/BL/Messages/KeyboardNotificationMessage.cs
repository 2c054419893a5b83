/*
 * Carries whether the keyboard is open, set once through the constructor.
 */
namespace NordeTor.BL.Messages
{
    public class KeyboardNotificationMessage : NordeTorMessage
    {
        public bool IsKeyboardOpen { get; private set; }

        public KeyboardNotificationMessage(bool isKeyboardOpen)
        {
            IsKeyboardOpen = isKeyboardOpen;
        }
    }
}
