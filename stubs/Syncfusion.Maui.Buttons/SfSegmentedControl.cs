// Stand-in for Syncfusion.Maui.Buttons (not served by any registry here), written from its callers:
// a segmented control in the XAML binds ItemsSource and SelectedIndex and sets the segment height,
// visible count, stroke, text style and selection indicator; SettingsPage listens to
// SelectionChanged and reads NewIndex. Segments are MAUI buttons.
using System.Collections;

namespace Syncfusion.Maui.Buttons
{
    /// <summary>
    /// A row of segments, one per item, of which one is selected.
    /// </summary>
    public class SfSegmentedControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfSegmentedControl), null, propertyChanged: OnSegmentsChanged);

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int?), typeof(SfSegmentedControl), null, BindingMode.TwoWay, propertyChanged: OnSelectedIndexChanged);

        public static readonly BindableProperty SegmentHeightProperty =
            BindableProperty.Create(nameof(SegmentHeight), typeof(double), typeof(SfSegmentedControl), 40d, propertyChanged: OnSegmentsChanged);

        /// <summary>
        /// Stored only, since nothing in this stub reads it, so every segment is shown, unlike
        /// Syncfusion, where it sets how many segments share the visible width.
        /// </summary>
        public static readonly BindableProperty VisibleSegmentsCountProperty =
            BindableProperty.Create(nameof(VisibleSegmentsCount), typeof(int), typeof(SfSegmentedControl), 0);

        /// <summary>
        /// Stored only, since BuildSegments never draws a border, while Syncfusion strokes the
        /// control with this brush.
        /// </summary>
        public static readonly BindableProperty StrokeProperty =
            BindableProperty.Create(nameof(Stroke), typeof(Brush), typeof(SfSegmentedControl), null);

        public static readonly BindableProperty TextStyleProperty =
            BindableProperty.Create(nameof(TextStyle), typeof(SegmentTextStyle), typeof(SfSegmentedControl), null, propertyChanged: OnSegmentsChanged);

        public static readonly BindableProperty SelectionIndicatorSettingsProperty =
            BindableProperty.Create(nameof(SelectionIndicatorSettings), typeof(SelectionIndicatorSettings), typeof(SfSegmentedControl), null, propertyChanged: OnSegmentsChanged);

        private readonly HorizontalStackLayout _segments = new HorizontalStackLayout();

        public SfSegmentedControl()
        {
            Content = _segments;
        }

        /// <summary>Raised when the selected segment changes.</summary>
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int? SelectedIndex
        {
            get => (int?)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public double SegmentHeight
        {
            get => (double)GetValue(SegmentHeightProperty);
            set => SetValue(SegmentHeightProperty, value);
        }

        public int VisibleSegmentsCount
        {
            get => (int)GetValue(VisibleSegmentsCountProperty);
            set => SetValue(VisibleSegmentsCountProperty, value);
        }

        public Brush Stroke
        {
            get => (Brush)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        public SegmentTextStyle TextStyle
        {
            get => (SegmentTextStyle)GetValue(TextStyleProperty);
            set => SetValue(TextStyleProperty, value);
        }

        public SelectionIndicatorSettings SelectionIndicatorSettings
        {
            get => (SelectionIndicatorSettings)GetValue(SelectionIndicatorSettingsProperty);
            set => SetValue(SelectionIndicatorSettingsProperty, value);
        }

        private static void OnSegmentsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SfSegmentedControl)bindable).BuildSegments();
        }

        private static void OnSelectedIndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SfSegmentedControl)bindable;
            control.BuildSegments();
            control.SelectionChanged?.Invoke(control, new SelectionChangedEventArgs((int?)oldValue, (int?)newValue));
        }

        private void BuildSegments()
        {
            _segments.Children.Clear();
            var index = 0;
            foreach (var item in ItemsSource ?? Array.Empty<object>())
            {
                var segmentIndex = index++;
                var segment = new Button
                {
                    Text = item?.ToString(),
                    HeightRequest = SegmentHeight,
                    TextColor = TextStyle?.TextColor,
                };
                if (segmentIndex == SelectedIndex && SelectionIndicatorSettings != null)
                {
                    segment.Background = SelectionIndicatorSettings.Background;
                }
                segment.Clicked += (sender, e) => SelectedIndex = segmentIndex;
                _segments.Children.Add(segment);
            }
        }
    }

    /// <summary>
    /// The text style of the segments.
    /// </summary>
    public class SegmentTextStyle : BindableObject
    {
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SegmentTextStyle), null);

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }
    }

    /// <summary>
    /// How the selected segment is marked.
    /// </summary>
    public class SelectionIndicatorSettings : BindableObject
    {
        public static readonly BindableProperty BackgroundProperty =
            BindableProperty.Create(nameof(Background), typeof(Brush), typeof(SelectionIndicatorSettings), null);

        public Brush Background
        {
            get => (Brush)GetValue(BackgroundProperty);
            set => SetValue(BackgroundProperty, value);
        }
    }

    /// <summary>
    /// The segment indexes selected before and now.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(int? oldIndex, int? newIndex)
        {
            OldIndex = oldIndex;
            NewIndex = newIndex;
        }

        public int? OldIndex { get; }

        public int? NewIndex { get; }
    }
}
