/*
 * Subclasses the picker renderer and adds no behaviour of its own. After the base setup, the check
 * for a missing control or element only returns.
 */
using Microsoft.Maui.Controls.Compatibility.Platform.UWP;
using Microsoft.Maui.Controls.Platform.UWP;

namespace NordeTor.UI.UWP.Renderer
{
    public class XamPickerRenderer : PickerRenderer
    {
        protected override void OnElementChanged(Microsoft.Maui.Controls.Platform.ElementChangedEventArgs<Microsoft.Maui.Controls.Picker> e)
        {
            base.OnElementChanged(e);
            if (Control == null || base.Element == null)
            {
                return;
            }
        }
    }


}
