/*
 * Removes the outer margin of the native control behind a tabbed page by setting it to a zero
 * Thickness after the base setup.
 */
using Microsoft.Maui.Controls.Compatibility.Platform.UWP;
using Microsoft.Maui.Controls.Platform;

namespace NordeTor.UI.UWP.Renderer
{
    public class XamTabbedPageRenderer : TabbedPageRenderer
    {
        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);

            if (base.Control != null)
            {
                base.Control.Margin = new Microsoft.UI.Xaml.Thickness(0);
            }
        }
    }


}
