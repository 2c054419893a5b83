/*
 * Keeps the native entry's requested theme in step with the app's theme preference. It sets the
 * theme when the element is attached and again on each ThemeChangedMessage from the app messenger,
 * and it unsubscribes when the renderer is disposed.
 */
using Microsoft.Maui.Controls.Compatibility.Platform.UWP;
using Microsoft.Maui.Controls.Platform.UWP;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.UWP.Renderer
{
    public class XamEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(Microsoft.Maui.Controls.Platform.ElementChangedEventArgs<Microsoft.Maui.Controls.Entry> e)
        {
            base.OnElementChanged(e);
            if (base.Control == null || base.Element == null)
            {
                return;
            }

            GalraLio.AppMessenger.Subscribe<ThemeChangedMessage>(HandleThemeChange);
            SetThemeToControl();
        }

        private void SetThemeToControl()
        {
            // Uses Dark only when the preference is Theme.Dark; any other value gives Light.
            Control.RequestedTheme = Preferences.CurrentTheme == Theme.Dark ? Microsoft.UI.Xaml.ElementTheme.Dark : Microsoft.UI.Xaml.ElementTheme.Light;
        }

        private void HandleThemeChange(ThemeChangedMessage obj)
        {
            // A message can arrive after the element or the native control is gone, and then the
            // update is skipped.
            if (Element == null || base.Control == null)
            {
                return;
            }

            SetThemeToControl();
        }

        protected override void Dispose(bool disposing)
        {
            GalraLio.AppMessenger.Unsubscribe<ThemeChangedMessage>(HandleThemeChange);
            base.Dispose(disposing);
        }
    }


}
