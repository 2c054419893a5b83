/*
 * Subclasses the list view renderer. After the base setup and a check that both the native control
 * and the element exist, it reads the element's SeparatorVisibility into a local.
 */
using Microsoft.Maui.Controls.Compatibility.Platform.UWP;
using Microsoft.Maui.Controls.Platform.UWP;

namespace NordeTor.UI.UWP.Renderer
{
    public class XamListViewRenderer : ListViewRenderer
    {
        protected override void OnElementChanged(Microsoft.Maui.Controls.Platform.ElementChangedEventArgs<Microsoft.Maui.Controls.ListView>? e)
        {
            base.OnElementChanged(e);
            if (base.Control == null || base.Element == null)
            {
                return;
            }
            var xx = base.Element.SeparatorVisibility;
        }
    }
}
