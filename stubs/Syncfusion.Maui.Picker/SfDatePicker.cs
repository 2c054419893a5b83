// Stand-in for Syncfusion.Maui.Picker (not served by any registry here), written from its callers:
// the XAML of three date pickers binds SelectedDate, MinimumDate and MaximumDate, sets Mode,
// ColumnDividerColor and the column header, footer, selection and selected-text styles, and listens
// to OkButtonClicked; the code opens the picker with IsOpen. The date is picked with MAUI's
// DatePicker; picking a date is the OK.
namespace Syncfusion.Maui.Picker
{
    /// <summary>
    /// A date picker whose chosen date is SelectedDate.
    /// </summary>
    public class SfDatePicker : ContentView
    {
        public static readonly BindableProperty SelectedDateProperty =
            BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(SfDatePicker), DateTime.Today, BindingMode.TwoWay, propertyChanged: OnDatesChanged);

        public static readonly BindableProperty MinimumDateProperty =
            BindableProperty.Create(nameof(MinimumDate), typeof(DateTime), typeof(SfDatePicker), new DateTime(1900, 1, 1), propertyChanged: OnDatesChanged);

        public static readonly BindableProperty MaximumDateProperty =
            BindableProperty.Create(nameof(MaximumDate), typeof(DateTime), typeof(SfDatePicker), new DateTime(2100, 12, 31), propertyChanged: OnDatesChanged);

        /// <summary>
        /// Mode and ColumnDividerColor are only stored here, and MAUI's platform date picker is
        /// always shown, whereas Syncfusion's picker draws day, month and year columns and shows
        /// them in a popup when Mode is Dialog.
        /// </summary>
        public static readonly BindableProperty ModeProperty =
            BindableProperty.Create(nameof(Mode), typeof(PickerMode), typeof(SfDatePicker), PickerMode.Default);

        public static readonly BindableProperty IsOpenProperty =
            BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfDatePicker), false, BindingMode.TwoWay, propertyChanged: OnIsOpenChanged);

        public static readonly BindableProperty ColumnDividerColorProperty =
            BindableProperty.Create(nameof(ColumnDividerColor), typeof(Color), typeof(SfDatePicker), null);

        public static readonly BindableProperty ColumnHeaderViewProperty =
            BindableProperty.Create(nameof(ColumnHeaderView), typeof(DatePickerColumnHeaderView), typeof(SfDatePicker), null, propertyChanged: OnPartChanged);

        public static readonly BindableProperty FooterViewProperty =
            BindableProperty.Create(nameof(FooterView), typeof(PickerFooterView), typeof(SfDatePicker), null, propertyChanged: OnPartChanged);

        public static readonly BindableProperty SelectionViewProperty =
            BindableProperty.Create(nameof(SelectionView), typeof(PickerSelectionView), typeof(SfDatePicker), null, propertyChanged: OnPartChanged);

        public static readonly BindableProperty TextStyleProperty =
            BindableProperty.Create(nameof(TextStyle), typeof(PickerTextStyle), typeof(SfDatePicker), null, propertyChanged: OnPartChanged);

        public static readonly BindableProperty SelectedTextStyleProperty =
            BindableProperty.Create(nameof(SelectedTextStyle), typeof(PickerTextStyle), typeof(SfDatePicker), null, propertyChanged: OnPartChanged);

        private readonly DatePicker _picker = new DatePicker();
        private bool _updating;

        public SfDatePicker()
        {
            Content = _picker;
            // OkButtonClicked is raised as soon as the inner picker reports a new date, so there
            // is no OK button to press. Because MAUI raises DateSelected only when the date
            // changes, picking the date already shown raises nothing.
            _picker.DateSelected += (sender, e) =>
            {
                if (_updating)
                {
                    return;
                }
                SelectedDate = e.NewDate;
                IsOpen = false;
                OkButtonClicked?.Invoke(this, EventArgs.Empty);
            };
            UpdatePicker();
        }

        /// <summary>Raised when a date is accepted.</summary>
        public event EventHandler<EventArgs> OkButtonClicked;

        public DateTime? SelectedDate
        {
            get => (DateTime?)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }

        public DateTime MinimumDate
        {
            get => (DateTime)GetValue(MinimumDateProperty);
            set => SetValue(MinimumDateProperty, value);
        }

        public DateTime MaximumDate
        {
            get => (DateTime)GetValue(MaximumDateProperty);
            set => SetValue(MaximumDateProperty, value);
        }

        public PickerMode Mode
        {
            get => (PickerMode)GetValue(ModeProperty);
            set => SetValue(ModeProperty, value);
        }

        /// <summary>True while the picker is open for choosing.</summary>
        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public Color ColumnDividerColor
        {
            get => (Color)GetValue(ColumnDividerColorProperty);
            set => SetValue(ColumnDividerColorProperty, value);
        }

        public DatePickerColumnHeaderView ColumnHeaderView
        {
            get => (DatePickerColumnHeaderView)GetValue(ColumnHeaderViewProperty);
            set => SetValue(ColumnHeaderViewProperty, value);
        }

        public PickerFooterView FooterView
        {
            get => (PickerFooterView)GetValue(FooterViewProperty);
            set => SetValue(FooterViewProperty, value);
        }

        public PickerSelectionView SelectionView
        {
            get => (PickerSelectionView)GetValue(SelectionViewProperty);
            set => SetValue(SelectionViewProperty, value);
        }

        /// <summary>The text style of the dates that are not selected.</summary>
        public PickerTextStyle TextStyle
        {
            get => (PickerTextStyle)GetValue(TextStyleProperty);
            set => SetValue(TextStyleProperty, value);
        }

        public PickerTextStyle SelectedTextStyle
        {
            get => (PickerTextStyle)GetValue(SelectedTextStyleProperty);
            set => SetValue(SelectedTextStyleProperty, value);
        }

        private static void OnDatesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SfDatePicker)bindable).UpdatePicker();
        }

        private static void OnIsOpenChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Opening only focuses the inner picker, and setting IsOpen to false does nothing
            // here; IsOpen goes back to false only after a new date is picked.
            if ((bool)newValue)
            {
                ((SfDatePicker)bindable)._picker.Focus();
            }
        }

        /// <summary>
        /// The header, footer, selection and text-style parts are only parented here and never
        /// drawn, so their colors, sizes, fonts and OkButtonText have no effect in this stub.
        /// </summary>
        private static void OnPartChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The parts resolve their dynamic resources through the picker.
            if (newValue is Element part)
            {
                part.Parent = (Element)bindable;
            }
        }

        /// <summary>
        /// Puts the picker's own dates on the inner picker; that is no pick by the user.
        /// </summary>
        private void UpdatePicker()
        {
            _updating = true;
            try
            {
                _picker.MinimumDate = MinimumDate;
                _picker.MaximumDate = MaximumDate;
                if (SelectedDate.HasValue)
                {
                    _picker.Date = SelectedDate.Value;
                }
            }
            finally
            {
                _updating = false;
            }
        }
    }

    /// <summary>
    /// How the picker is shown.
    /// </summary>
    public enum PickerMode
    {
        Default,
        Dialog,
    }

    /// <summary>
    /// A part of the picker with its own background.
    /// </summary>
    public abstract class PickerPart : Element
    {
        public static readonly BindableProperty BackgroundProperty =
            BindableProperty.Create(nameof(Background), typeof(Brush), typeof(PickerPart), null);

        public Brush Background
        {
            get => (Brush)GetValue(BackgroundProperty);
            set => SetValue(BackgroundProperty, value);
        }
    }

    /// <summary>
    /// The header above the day, month and year columns.
    /// </summary>
    public class DatePickerColumnHeaderView : PickerPart
    {
        public static readonly BindableProperty TextStyleProperty =
            BindableProperty.Create(nameof(TextStyle), typeof(PickerTextStyle), typeof(DatePickerColumnHeaderView), null);

        public PickerTextStyle TextStyle
        {
            get => (PickerTextStyle)GetValue(TextStyleProperty);
            set => SetValue(TextStyleProperty, value);
        }
    }

    /// <summary>
    /// The footer with the OK button.
    /// </summary>
    public class PickerFooterView : PickerPart
    {
        public static readonly BindableProperty HeightProperty =
            BindableProperty.Create(nameof(Height), typeof(double), typeof(PickerFooterView), 0d);

        public static readonly BindableProperty OkButtonTextProperty =
            BindableProperty.Create(nameof(OkButtonText), typeof(string), typeof(PickerFooterView), "OK");

        public static readonly BindableProperty TextStyleProperty =
            BindableProperty.Create(nameof(TextStyle), typeof(PickerTextStyle), typeof(PickerFooterView), null);

        public double Height
        {
            get => (double)GetValue(HeightProperty);
            set => SetValue(HeightProperty, value);
        }

        public string OkButtonText
        {
            get => (string)GetValue(OkButtonTextProperty);
            set => SetValue(OkButtonTextProperty, value);
        }

        public PickerTextStyle TextStyle
        {
            get => (PickerTextStyle)GetValue(TextStyleProperty);
            set => SetValue(TextStyleProperty, value);
        }
    }

    /// <summary>
    /// The band that marks the selected row.
    /// </summary>
    public class PickerSelectionView : PickerPart
    {
    }

    /// <summary>
    /// A text style of the picker.
    /// </summary>
    public class PickerTextStyle : Element
    {
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(PickerTextStyle), null);

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(PickerTextStyle), 14d);

        public static readonly BindableProperty FontAttributesProperty =
            BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(PickerTextStyle), FontAttributes.None);

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public FontAttributes FontAttributes
        {
            get => (FontAttributes)GetValue(FontAttributesProperty);
            set => SetValue(FontAttributesProperty, value);
        }
    }
}
