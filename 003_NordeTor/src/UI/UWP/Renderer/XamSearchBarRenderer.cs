/*
 * Subclasses the search bar renderer. Beyond the base setup, it only reads the native control and
 * returns early when there is none.
 */
using Microsoft.Maui.Controls.Compatibility.Platform.UWP;
using Microsoft.Maui.Controls.Platform.UWP;

namespace NordeTor.UI.UWP.Renderer
{
    public class XamSearchBarRenderer:SearchBarRenderer
    {
        protected override void OnElementChanged(Microsoft.Maui.Controls.Platform.ElementChangedEventArgs<Microsoft.Maui.Controls.SearchBar> e)
        {
            base.OnElementChanged(e);
            var control = base.Control;
            if (control == null)
            {
                return;
            }
        }
    }
}
