// Stand-in for Syncfusion.Maui.Gauges (not served by any registry here), written from its callers:
// WiperSettingsConfigView's XAML builds a radial gauge with one axis, ranges, shape and content
// pointers, and its code moves pointers and ranges in and out of the axis, sets pointer values and
// listens to ValueChanged. The gauge holds this model and shows the content pointers' views; it
// draws no dial.
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Syncfusion.Maui.Gauges
{
    /// <summary>
    /// A radial gauge: a set of axes.
    /// </summary>
    [ContentProperty(nameof(Axes))]
    public class SfRadialGauge : ContentView
    {
        public SfRadialGauge()
        {
            Axes.CollectionChanged += (sender, e) => GaugeElement.Adopt(this, e);
        }

        public ObservableCollection<RadialAxis> Axes { get; } = new ObservableCollection<RadialAxis>();

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var axis in Axes)
            {
                SetInheritedBindingContext(axis, BindingContext);
            }
        }
    }

    /// <summary>
    /// Base of the gauge parts: they take the binding context of the part that holds them.
    /// </summary>
    public abstract class GaugeElement : Element
    {
        internal static void Adopt(Element owner, NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in e.NewItems?.OfType<Element>() ?? Enumerable.Empty<Element>())
            {
                item.Parent = owner;
                SetInheritedBindingContext(item, owner.BindingContext);
            }
        }
    }

    /// <summary>
    /// A circular scale from Minimum to Maximum, swept from StartAngle to EndAngle.
    /// </summary>
    public class RadialAxis : GaugeElement
    {
        public static readonly BindableProperty MinimumProperty =
            BindableProperty.Create(nameof(Minimum), typeof(double), typeof(RadialAxis), 0d);

        public static readonly BindableProperty MaximumProperty =
            BindableProperty.Create(nameof(Maximum), typeof(double), typeof(RadialAxis), 100d);

        public static readonly BindableProperty IntervalProperty =
            BindableProperty.Create(nameof(Interval), typeof(double), typeof(RadialAxis), double.NaN);

        public static readonly BindableProperty StartAngleProperty =
            BindableProperty.Create(nameof(StartAngle), typeof(double), typeof(RadialAxis), 130d);

        public static readonly BindableProperty EndAngleProperty =
            BindableProperty.Create(nameof(EndAngle), typeof(double), typeof(RadialAxis), 45d);

        public static readonly BindableProperty LabelPositionProperty =
            BindableProperty.Create(nameof(LabelPosition), typeof(GaugeLabelsPosition), typeof(RadialAxis), GaugeLabelsPosition.Inside);

        public static readonly BindableProperty ShowLastLabelProperty =
            BindableProperty.Create(nameof(ShowLastLabel), typeof(bool), typeof(RadialAxis), false);

        public static readonly BindableProperty AxisLabelStyleProperty =
            BindableProperty.Create(nameof(AxisLabelStyle), typeof(GaugeLabelStyle), typeof(RadialAxis), null);

        public RadialAxis()
        {
            Ranges.CollectionChanged += (sender, e) => Adopt(this, e);
            Pointers.CollectionChanged += (sender, e) => Adopt(this, e);
        }

        public double Minimum
        {
            get => (double)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public double Maximum
        {
            get => (double)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        public double Interval
        {
            get => (double)GetValue(IntervalProperty);
            set => SetValue(IntervalProperty, value);
        }

        public double StartAngle
        {
            get => (double)GetValue(StartAngleProperty);
            set => SetValue(StartAngleProperty, value);
        }

        public double EndAngle
        {
            get => (double)GetValue(EndAngleProperty);
            set => SetValue(EndAngleProperty, value);
        }

        public GaugeLabelsPosition LabelPosition
        {
            get => (GaugeLabelsPosition)GetValue(LabelPositionProperty);
            set => SetValue(LabelPositionProperty, value);
        }

        public bool ShowLastLabel
        {
            get => (bool)GetValue(ShowLastLabelProperty);
            set => SetValue(ShowLastLabelProperty, value);
        }

        public GaugeLabelStyle AxisLabelStyle
        {
            get => (GaugeLabelStyle)GetValue(AxisLabelStyleProperty);
            set => SetValue(AxisLabelStyleProperty, value);
        }

        public ObservableCollection<RadialRange> Ranges { get; } = new ObservableCollection<RadialRange>();

        public ObservableCollection<RadialPointer> Pointers { get; } = new ObservableCollection<RadialPointer>();

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var item in Ranges.Cast<Element>().Concat(Pointers))
            {
                SetInheritedBindingContext(item, BindingContext);
            }
        }
    }

    /// <summary>
    /// A band of the axis from StartValue to EndValue.
    /// </summary>
    public class RadialRange : GaugeElement
    {
        public static readonly BindableProperty StartValueProperty =
            BindableProperty.Create(nameof(StartValue), typeof(double), typeof(RadialRange), 0d);

        public static readonly BindableProperty EndValueProperty =
            BindableProperty.Create(nameof(EndValue), typeof(double), typeof(RadialRange), 0d);

        public static readonly BindableProperty FillProperty =
            BindableProperty.Create(nameof(Fill), typeof(Brush), typeof(RadialRange), null);

        public double StartValue
        {
            get => (double)GetValue(StartValueProperty);
            set => SetValue(StartValueProperty, value);
        }

        public double EndValue
        {
            get => (double)GetValue(EndValueProperty);
            set => SetValue(EndValueProperty, value);
        }

        public Brush Fill
        {
            get => (Brush)GetValue(FillProperty);
            set => SetValue(FillProperty, value);
        }
    }

    /// <summary>
    /// A pointer at a value of the axis; an interactive pointer is dragged in steps of
    /// StepFrequency, and ValueChanged tells of every new value.
    /// </summary>
    public abstract class RadialPointer : GaugeElement
    {
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(double), typeof(RadialPointer), 0d, BindingMode.TwoWay, propertyChanged: OnValueChanged);

        /// <summary>
        /// Stored only, since nothing here lets the pointer be dragged, while in Syncfusion an
        /// interactive pointer follows the user's touch.
        /// </summary>
        public static readonly BindableProperty IsInteractiveProperty =
            BindableProperty.Create(nameof(IsInteractive), typeof(bool), typeof(RadialPointer), false);

        /// <summary>
        /// Stored only, since Value is never rounded to steps here, while Syncfusion moves a
        /// dragged pointer in steps of this size.
        /// </summary>
        public static readonly BindableProperty StepFrequencyProperty =
            BindableProperty.Create(nameof(StepFrequency), typeof(double), typeof(RadialPointer), 0d);

        /// <summary>
        /// Stored only, as is AnimationDuration, so a new Value takes effect at once here, while
        /// Syncfusion animates the pointer over AnimationDuration milliseconds when this is true.
        /// </summary>
        public static readonly BindableProperty EnableAnimationProperty =
            BindableProperty.Create(nameof(EnableAnimation), typeof(bool), typeof(RadialPointer), false);

        public static readonly BindableProperty AnimationDurationProperty =
            BindableProperty.Create(nameof(AnimationDuration), typeof(double), typeof(RadialPointer), 1000d);

        public static readonly BindableProperty OffsetProperty =
            BindableProperty.Create(nameof(Offset), typeof(double), typeof(RadialPointer), 0d);

        /// <summary>Raised when Value changes.</summary>
        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public bool IsInteractive
        {
            get => (bool)GetValue(IsInteractiveProperty);
            set => SetValue(IsInteractiveProperty, value);
        }

        public double StepFrequency
        {
            get => (double)GetValue(StepFrequencyProperty);
            set => SetValue(StepFrequencyProperty, value);
        }

        public bool EnableAnimation
        {
            get => (bool)GetValue(EnableAnimationProperty);
            set => SetValue(EnableAnimationProperty, value);
        }

        public double AnimationDuration
        {
            get => (double)GetValue(AnimationDurationProperty);
            set => SetValue(AnimationDurationProperty, value);
        }

        /// <summary>Distance of the pointer from the axis line.</summary>
        public double Offset
        {
            get => (double)GetValue(OffsetProperty);
            set => SetValue(OffsetProperty, value);
        }

        private static void OnValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var pointer = (RadialPointer)bindable;
            pointer.ValueChanged?.Invoke(pointer, new ValueChangedEventArgs((double)newValue));
        }
    }

    /// <summary>
    /// A pointer drawn as a shape.
    /// </summary>
    public class ShapePointer : RadialPointer
    {
        public static readonly BindableProperty ShapeTypeProperty =
            BindableProperty.Create(nameof(ShapeType), typeof(ShapeType), typeof(ShapePointer), ShapeType.InvertedTriangle);

        public static readonly BindableProperty ShapeHeightProperty =
            BindableProperty.Create(nameof(ShapeHeight), typeof(double), typeof(ShapePointer), 16d);

        public static readonly BindableProperty ShapeWidthProperty =
            BindableProperty.Create(nameof(ShapeWidth), typeof(double), typeof(ShapePointer), 16d);

        public static readonly BindableProperty FillProperty =
            BindableProperty.Create(nameof(Fill), typeof(Brush), typeof(ShapePointer), null);

        public static readonly BindableProperty StrokeProperty =
            BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(ShapePointer), null);

        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(ShapePointer), 0d);

        public ShapeType ShapeType
        {
            get => (ShapeType)GetValue(ShapeTypeProperty);
            set => SetValue(ShapeTypeProperty, value);
        }

        public double ShapeHeight
        {
            get => (double)GetValue(ShapeHeightProperty);
            set => SetValue(ShapeHeightProperty, value);
        }

        public double ShapeWidth
        {
            get => (double)GetValue(ShapeWidthProperty);
            set => SetValue(ShapeWidthProperty, value);
        }

        public Brush Fill
        {
            get => (Brush)GetValue(FillProperty);
            set => SetValue(FillProperty, value);
        }

        public Color Stroke
        {
            get => (Color)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        public double BorderWidth
        {
            get => (double)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }
    }

    /// <summary>
    /// A pointer shown as a view.
    /// </summary>
    [ContentProperty(nameof(Content))]
    public class ContentPointer : RadialPointer
    {
        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPointer), null, propertyChanged: OnContentChanged);

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (Content != null)
            {
                SetInheritedBindingContext(Content, BindingContext);
            }
        }

        private static void OnContentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is View view)
            {
                view.Parent = (Element)bindable;
                SetInheritedBindingContext(view, bindable.BindingContext);
            }
        }
    }

    /// <summary>
    /// The text style of the axis labels.
    /// </summary>
    public class GaugeLabelStyle : BindableObject
    {
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(GaugeLabelStyle), null);

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }
    }

    /// <summary>
    /// The new value of a pointer.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(double value)
        {
            Value = value;
        }

        public double Value { get; }
    }

    /// <summary>
    /// Where the axis labels stand.
    /// </summary>
    public enum GaugeLabelsPosition
    {
        Inside,
        Outside,
    }

    /// <summary>
    /// Shapes of a shape pointer.
    /// </summary>
    public enum ShapeType
    {
        /// <summary>
        /// Only three shapes exist in this stub, while Syncfusion's ShapeType also has others, such
        /// as Circle and Rectangle.
        /// </summary>
        InvertedTriangle,
        Triangle,
        Diamond,
    }
}
