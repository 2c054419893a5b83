/*
 * Carries a Theme; it has the same shape as ThemeChangedMessage but is a distinct type.
 */
namespace NordeTor.BL.Messages
{
    public class LoadThemeMessage : NordeTorMessage
    {
        public Theme NewTheme { get; private set; }

        public LoadThemeMessage(Theme newTheme)
        {
            NewTheme = newTheme;
        }
    }
}
