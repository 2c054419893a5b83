/*
 * Gives each native button this renderer creates the HCButtonStyle resource from the app's
 * resources, once the base setup has produced a control.
 */
using Microsoft.Maui.Controls.Compatibility.Platform.UWP;
using Microsoft.Maui.Controls.Platform.UWP;
using LorraVex.Abstractions.Utilities;

namespace NordeTor.UI.UWP.Renderer
{
    public class XamButtonRenderer : ButtonRenderer
    {       
        protected override void OnElementChanged(Microsoft.Maui.Controls.Platform.ElementChangedEventArgs<Microsoft.Maui.Controls.Button> e)
        {
            base.OnElementChanged(e);
            if (base.Control != null)
            {
                Control.Style = (Microsoft.UI.Xaml.Style)MauiUtilities.GetResource("HCButtonStyle");
            }
        }
    }


}
