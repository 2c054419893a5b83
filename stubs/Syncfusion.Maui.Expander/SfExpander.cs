// Stand-in for Syncfusion.Maui.Expander (not served by any registry here), written from its
// callers: the XAML and code set Header, Content, IsExpanded (bound two-way), HeaderIconPosition
// and AnimationDuration. The header is always shown; the content only while expanded; tapping the
// header toggles IsExpanded.
namespace Syncfusion.Maui.Expander
{
    /// <summary>
    /// A header with content below it that shows only while expanded.
    /// </summary>
    public class SfExpander : ContentView
    {
        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(View), typeof(SfExpander), null);

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(SfExpander), false, BindingMode.TwoWay);

        public static readonly BindableProperty HeaderIconPositionProperty =
            BindableProperty.Create(nameof(HeaderIconPosition), typeof(ExpanderIconPosition), typeof(SfExpander), ExpanderIconPosition.Right);

        public static readonly BindableProperty AnimationDurationProperty =
            BindableProperty.Create(nameof(AnimationDuration), typeof(double), typeof(SfExpander), 300d);

        public SfExpander()
        {
            ControlTemplate = new ControlTemplate(() =>
            {
                var header = new ContentView();
                header.SetBinding(ContentView.ContentProperty, new Binding(nameof(Header), source: RelativeBindingSource.TemplatedParent));
                var tap = new TapGestureRecognizer();
                tap.Tapped += (sender, e) => IsExpanded = !IsExpanded;
                header.GestureRecognizers.Add(tap);

                var content = new ContentPresenter();
                content.SetBinding(IsVisibleProperty, new Binding(nameof(IsExpanded), source: RelativeBindingSource.TemplatedParent));

                var layout = new VerticalStackLayout();
                layout.Children.Add(header);
                layout.Children.Add(content);
                return layout;
            });
        }

        public View Header
        {
            get => (View)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        public ExpanderIconPosition HeaderIconPosition
        {
            get => (ExpanderIconPosition)GetValue(HeaderIconPositionProperty);
            set => SetValue(HeaderIconPositionProperty, value);
        }

        /// <summary>Milliseconds that expanding and collapsing take.</summary>
        public double AnimationDuration
        {
            get => (double)GetValue(AnimationDurationProperty);
            set => SetValue(AnimationDurationProperty, value);
        }
    }

    /// <summary>
    /// Where the header shows its expand icon.
    /// </summary>
    public enum ExpanderIconPosition
    {
        None,
        Right,
    }
}
