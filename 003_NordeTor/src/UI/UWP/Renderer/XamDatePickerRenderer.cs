/*
 * Sets the native date picker's requested theme from the app's theme preference when the element
 * is attached. It uses Dark when the preference is Theme.Dark and Light for any other value.
 */
using Microsoft.Maui.Controls.Compatibility.Platform.UWP;
using Microsoft.Maui.Controls.Platform.UWP;
using NordeTor.BL.Messages;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.UWP.Renderer
{
    public class XamDatePickerRenderer : DatePickerRenderer
    {
        protected override void OnElementChanged(Microsoft.Maui.Controls.Platform.ElementChangedEventArgs<Microsoft.Maui.Controls.DatePicker> e)
        {
            base.OnElementChanged(e);
            if (base.Control == null || base.Element == null)
            {
                return;
            }
            Control.RequestedTheme = Preferences.CurrentTheme == Theme.Dark ? Microsoft.UI.Xaml.ElementTheme.Dark : Microsoft.UI.Xaml.ElementTheme.Light;

        }
    }


}
