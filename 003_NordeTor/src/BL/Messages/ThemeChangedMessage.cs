/*
 * Carries the new Theme, set once by the constructor; it is a distinct type from LoadThemeMessage.
 */
namespace NordeTor.BL.Messages
{
    public class ThemeChangedMessage : NordeTorMessage
    {
        public Theme NewTheme { get; private set; }

        public ThemeChangedMessage(Theme newTheme)
        {
            NewTheme = newTheme;
        }
    }
}
