// Stand-in for Syncfusion.Maui.Rotator (not served by any registry here), written from its callers:
// WaterParameterInfoWinuiPopup gives a rotator its ItemsSource in code and an ItemTemplate, swiping
// and a navigation strip mode in XAML. The items are shown by MAUI's CarouselView.
using System.Collections;

namespace Syncfusion.Maui.Rotator
{
    /// <summary>
    /// Shows its items one at a time.
    /// </summary>
    public class SfRotator : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfRotator), null, propertyChanged: OnCarouselChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfRotator), null, propertyChanged: OnCarouselChanged);

        public static readonly BindableProperty EnableSwipingProperty =
            BindableProperty.Create(nameof(EnableSwiping), typeof(bool), typeof(SfRotator), true, propertyChanged: OnCarouselChanged);

        public static readonly BindableProperty NavigationStripModeProperty =
            BindableProperty.Create(nameof(NavigationStripMode), typeof(NavigationStripMode), typeof(SfRotator), NavigationStripMode.Dots);

        private readonly CarouselView _carousel = new CarouselView();

        public SfRotator()
        {
            Content = _carousel;
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public bool EnableSwiping
        {
            get => (bool)GetValue(EnableSwipingProperty);
            set => SetValue(EnableSwipingProperty, value);
        }

        public NavigationStripMode NavigationStripMode
        {
            get => (NavigationStripMode)GetValue(NavigationStripModeProperty);
            set => SetValue(NavigationStripModeProperty, value);
        }

        private static void OnCarouselChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var rotator = (SfRotator)bindable;
            rotator._carousel.ItemsSource = rotator.ItemsSource;
            rotator._carousel.ItemTemplate = rotator.ItemTemplate;
            rotator._carousel.IsSwipeEnabled = rotator.EnableSwiping;
        }
    }

    /// <summary>
    /// How the strip that navigates between items is drawn.
    /// </summary>
    public enum NavigationStripMode
    {
        Dots,
        Thumbnail,
    }
}
