// Stand-in for Syncfusion.Maui.Buttons (not served by any registry here), written from its callers:
// the radio buttons and check boxes of the XAML and code set Text, FontSize, TextColor,
// CheckedColor, UncheckedColor and IsChecked, and listen to StateChanged. Drawn with MAUI's
// CheckBox and Label.
namespace Syncfusion.Maui.Buttons
{
    /// <summary>
    /// A button with a checked state and a text beside its mark; tapping it checks it.
    /// </summary>
    public class ToggleButton : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(ToggleButton), string.Empty, propertyChanged: OnAppearanceChanged);

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(ToggleButton), 14d, propertyChanged: OnAppearanceChanged);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ToggleButton), null, propertyChanged: OnAppearanceChanged);

        public static readonly BindableProperty CheckedColorProperty =
            BindableProperty.Create(nameof(CheckedColor), typeof(Color), typeof(ToggleButton), null, propertyChanged: OnAppearanceChanged);

        public static readonly BindableProperty UncheckedColorProperty =
            BindableProperty.Create(nameof(UncheckedColor), typeof(Color), typeof(ToggleButton), null, propertyChanged: OnAppearanceChanged);

        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool?), typeof(ToggleButton), false, BindingMode.TwoWay, propertyChanged: OnIsCheckedChanged);

        private readonly CheckBox _mark = new CheckBox { InputTransparent = true };
        private readonly Label _label = new Label { VerticalOptions = LayoutOptions.Center };

        public ToggleButton()
        {
            var layout = new HorizontalStackLayout();
            layout.Children.Add(_mark);
            layout.Children.Add(_label);
            Content = layout;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => OnTapped();
            GestureRecognizers.Add(tap);
        }

        /// <summary>Raised when IsChecked changes.</summary>
        public event EventHandler<StateChangedEventArgs> StateChanged;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public Color CheckedColor
        {
            get => (Color)GetValue(CheckedColorProperty);
            set => SetValue(CheckedColorProperty, value);
        }

        public Color UncheckedColor
        {
            get => (Color)GetValue(UncheckedColorProperty);
            set => SetValue(UncheckedColorProperty, value);
        }

        /// <summary>True when checked, false when not, null when undetermined.</summary>
        public bool? IsChecked
        {
            get => (bool?)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        /// <summary>
        /// A tap toggles the state.
        /// </summary>
        protected virtual void OnTapped()
        {
            IsChecked = IsChecked != true;
        }

        /// <summary>
        /// Called after IsChecked changed, before StateChanged is raised.
        /// </summary>
        protected virtual void OnStateChanged(bool? isChecked)
        {
        }

        private static void OnIsCheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (ToggleButton)bindable;
            button.UpdateAppearance();
            button.OnStateChanged((bool?)newValue);
            button.StateChanged?.Invoke(button, new StateChangedEventArgs((bool?)newValue));
        }

        private static void OnAppearanceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ToggleButton)bindable).UpdateAppearance();
        }

        private void UpdateAppearance()
        {
            _label.Text = Text;
            _label.FontSize = FontSize;
            _label.TextColor = TextColor;
            _mark.IsChecked = IsChecked == true;
            _mark.Color = IsChecked == true ? CheckedColor : UncheckedColor;
        }
    }

    /// <summary>
    /// The new checked state of a toggle button.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(bool? isChecked)
        {
            IsChecked = isChecked;
        }

        public bool? IsChecked { get; }
    }

    /// <summary>
    /// A check box.
    /// </summary>
    public class SfCheckBox : ToggleButton
    {
    }
}
