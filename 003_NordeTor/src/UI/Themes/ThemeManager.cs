/*
 * Switches the app theme by copying a theme dictionary's entries into the application resources
 * and then publishing a LoadThemeMessage. LoadTheme applies Preferences.CurrentTheme, while
 * ChangeTheme does not write the preference itself.
 */
using Microsoft.Maui.Controls;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Themes
{
    public class ThemeManager
    {
        static void UpdateThemeResources(ResourceDictionary newResourceDictionary)
        {
            foreach (string key in newResourceDictionary.Keys)
            {

                // Adds or overwrites each key, and keys absent from the new dictionary keep their
                // old values.
                Application.Current.Resources[key] = newResourceDictionary[key];
            }
        }
        public static void ChangeTheme(Theme theme)
        {
            if (theme == Theme.Dark)
            {

                UpdateThemeResources(new DarkTheme());
            }
            else
            {
                // Any value other than Dark falls back to the light theme.
                UpdateThemeResources(new LightTheme());
            }

            GalraLio.AppMessenger.Publish(new LoadThemeMessage(theme));
        }

        public static void LoadTheme()
        {
            ChangeTheme(GetCurrentTheme());
        }

        public static Theme GetCurrentTheme()
        {
            return Preferences.CurrentTheme;
        }
    }
}
