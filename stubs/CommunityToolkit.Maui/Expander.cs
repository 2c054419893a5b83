// Stand-in for CommunityToolkit.Maui (not served by any registry here), written from its callers:
// thirteen XAML files use the toolkit's Expander (Header, Content, IsExpanded bound two-way) and two
// controls derive from it. The header is always shown; the content only while expanded; tapping the
// header toggles IsExpanded.
namespace CommunityToolkit.Maui.Views
{
    /// <summary>
    /// A header with content below it that shows only while expanded.
    /// </summary>
    public class Expander : ContentView
    {
        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(View), typeof(Expander), null);

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay);

        public Expander()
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
    }
}
