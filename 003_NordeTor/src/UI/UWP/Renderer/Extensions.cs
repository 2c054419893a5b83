/*
 * Releases the platform renderers of a visual element and its visual-tree descendants, disposing
 * each renderer found and clearing its association with its element.
 */
using Microsoft.Maui.Controls.Compatibility.Platform.UWP;
using Microsoft.Maui.Controls.Platform.UWP;
using Microsoft.Maui.Platform;

namespace NordeTor.UI.UWP.Renderer
{
    public static class Extensions
    {
        internal static void Cleanup(this VisualElement self)
        {
            if (self == null)
                throw new ArgumentNullException("self");
            // The element's own renderer is looked up before the descendants are processed but is
            // disposed only after all of them.
            IVisualElementRenderer renderer = Platform.GetRenderer(self);
            foreach (var child in ((IVisualTreeElement)self).GetVisualTreeDescendants())
            {
                if (child is VisualElement element)
                {
                    IVisualElementRenderer renderer2 = Platform.GetRenderer(element);
                    if (renderer2 != null)
                    {
                        renderer2.Dispose();
                        Platform.SetRenderer(element, (IVisualElementRenderer)null);
                    }
                }
            }

            if (renderer != null)
            {
                renderer.Dispose();
                Platform.SetRenderer(self, (IVisualElementRenderer)null);
            }
        }
    }
}
