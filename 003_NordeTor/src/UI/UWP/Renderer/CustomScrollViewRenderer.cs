/*
 * Maps the EnableScroll property of an OnsetScrollView onto the native scroll modes: both axes
 * become Disabled when it is false and Auto when it is true. The mapping is applied once when the
 * element is attached and again whenever that property changes afterwards.
 */
using Microsoft.Maui.Controls.Compatibility.Platform.UWP;
using Microsoft.Maui.Controls.Platform.UWP;
using NordeTor.UI.Controls.Components;

namespace NordeTor.UI.UWP.Renderer
{
    public class CustomScrollViewRenderer : ScrollViewRenderer
    {
        protected override void OnElementChanged(Microsoft.Maui.Controls.Platform.ElementChangedEventArgs<ScrollView> e)
        {
            base.OnElementChanged(e);
            // The base call may leave either the native control or the element unset, for example
            // while detaching, and then there is nothing to wire up.
            if (base.Control == null || base.Element == null)
            {
                return;
            }
            OnsetScrollView customScrollView = base.Element as OnsetScrollView;
            // Listens for later property changes so that toggling EnableScroll at runtime takes
            // effect on the native control.
            base.Element.PropertyChanged += delegate (object sender, System.ComponentModel.PropertyChangedEventArgs args)
            {
                // Compares against the bindable property's registered name, so changes to any
                // other property are ignored.
                if (args.PropertyName.Equals(OnsetScrollView.EnableScrollProperty.PropertyName))
                {
                    if (!customScrollView.EnableScroll)
                    {
                        base.Control.HorizontalScrollMode = Microsoft.UI.Xaml.Controls.ScrollMode.Disabled;
                        base.Control.VerticalScrollMode = Microsoft.UI.Xaml.Controls.ScrollMode.Disabled;
                    }
                    else
                    {
                        base.Control.HorizontalScrollMode = Microsoft.UI.Xaml.Controls.ScrollMode.Auto;
                        base.Control.VerticalScrollMode = Microsoft.UI.Xaml.Controls.ScrollMode.Auto;
                    }
                }
            };
            
            //Disable scrolling if EnableScroll property is set to false
            if (!customScrollView.EnableScroll)
            {
                base.Control.HorizontalScrollMode = Microsoft.UI.Xaml.Controls.ScrollMode.Disabled;
                base.Control.VerticalScrollMode = Microsoft.UI.Xaml.Controls.ScrollMode.Disabled;
            }
            else
            {
                base.Control.HorizontalScrollMode = Microsoft.UI.Xaml.Controls.ScrollMode.Auto;
                base.Control.VerticalScrollMode = Microsoft.UI.Xaml.Controls.ScrollMode.Auto;
            }

        }
    }


}
