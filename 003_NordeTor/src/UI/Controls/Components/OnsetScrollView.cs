/*
 * ScrollView that adds a bindable EnableScroll flag, defaulting to true and bound one way. The
 * class only stores the value and does not act on it, so any effect depends on code that reads the
 * property.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using SkiaSharp;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;
using static SkiaSharp.Views.Maui.Controls.SKCanvasView;

namespace NordeTor.UI.Controls.Components
{
    public class OnsetScrollView : ScrollView
    {
        public static readonly BindableProperty EnableScrollProperty =
            BindableProperty.Create(
            propertyName: nameof(EnableScroll),
            returnType: typeof(bool),
            declaringType: typeof(OnsetScrollView),
            defaultValue: true,
            defaultBindingMode: BindingMode.OneWay);

        public bool EnableScroll
        {
            get => (bool)GetValue(EnableScrollProperty);
            set => SetValue(EnableScrollProperty, value);
        }

        public OnsetScrollView()
        { }
    }
}
