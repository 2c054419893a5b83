/*
 * Lets the user pick one date-time through separate date and time pickers. The selected, minimum
 * and maximum values are kept both as whole DateTime bindable properties and as observable
 * date/time pairs that the pickers bind to. Changes to the whole values reach the pairs through
 * UpdateBackstoreValues and the selected-value callback. Picker edits come back when the XAML
 * event handlers call Validate, which joins the selected pair, clamps it to the bounds and writes
 * SelectedDateTime.
 */
using LorraVex.Common;
using NordeTor.UI.Models;
using System;

using Microsoft.Maui.Controls;
using Syncfusion.Maui.Picker;

namespace NordeTor.UI.Controls.Components;

public partial class OnsetDateTimePicker : ContentView
{
    /// <summary>
    /// The DateTime.Now default is read once, when the property is registered, so it is not
    /// refreshed for each new instance.
    /// </summary>
    public static readonly BindableProperty MinimumDateTimeProperty = BindableProperty.Create(
        nameof(MinimumDateTime),
        typeof(DateTime),
        typeof(OnsetDateTimePicker),
        DateTime.Now,
        BindingMode.TwoWay
    );

    /// <summary>
    /// DateTime.MaxValue works as "no upper bound": Validate skips the maximum clamp while this
    /// value is set.
    /// </summary>
    public static readonly BindableProperty MaximumDateTimeProperty = BindableProperty.Create(
        nameof(MaximumDateTime),
        typeof(DateTime),
        typeof(OnsetDateTimePicker),
        DateTime.MaxValue,
        BindingMode.TwoWay
    );

    /// <summary>
    /// Every change, from bindings or from the setter, runs the callback that splits the value into
    /// the selected date/time pair.
    /// </summary>
    public static readonly BindableProperty SelectedDateTimeProperty = BindableProperty.Create(
        nameof(SelectedDateTime),
        typeof(DateTime),
        typeof(OnsetDateTimePicker),
        DateTime.Now,
        BindingMode.TwoWay,
        propertyChanged: SelectedDateTimePropertyChanged
    );

    public static readonly BindableProperty MinimumTimeProperty = BindableProperty.Create(
        nameof(MinimumTime),
        typeof(TimeSpan),
        typeof(TimeSpanPicker),
        new TimeSpan(0, 0, 1),
        BindingMode.TwoWay);

    public DateTime MinimumDateTime
    {
        get => (DateTime)GetValue(MinimumDateTimeProperty);
        set
        {
            SetValue(MinimumDateTimeProperty, value);
            UpdateBackstoreValues();
        }
    }

    /// <summary>
    /// These are plain properties, so UpdateBackstoreValues raises their change notifications
    /// itself.
    /// </summary>
    public DateTime PickerMinimumDate { get; set; }
    public DateTime PickerMaximumDate { get; set; }

    public DateTime MaximumDateTime
    {
        get => (DateTime)GetValue(MaximumDateTimeProperty);
        set
        {
            SetValue(MaximumDateTimeProperty, value);
            UpdateBackstoreValues();
        }
    }

    /// <summary>
    /// Writes the time-of-day first and then the date; both parts come from the same new value.
    /// </summary>
    private static void SelectedDateTimePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        OnsetDateTimePicker self = (OnsetDateTimePicker)bindable;
        self.SelectedBackstoreDateTime.TimeSpan = ((DateTime)newValue).TimeOfDay;
        self.SelectedBackstoreDateTime.DateTime = ((DateTime)newValue).Date;
    }

    public DateTime SelectedDateTime
    {
        get => (DateTime)GetValue(SelectedDateTimeProperty);
        set
        {
            SetValue(SelectedDateTimeProperty, value);
            UpdateBackstoreValues();
        }
    }

    public TimeSpan MinimumTime
    {
        get => (TimeSpan)GetValue(MinimumTimeProperty);
        set => SetValue(MinimumTimeProperty, value);
    }

    /// <summary>
    /// Widens the picker range to whole calendar years: a minimum in any month of one year gives
    /// that year's 1 January, and a maximum in a later year gives its 31 December. The bounds
    /// themselves are still enforced exactly by Validate.
    /// </summary>
    private void UpdateBackstoreValues()
    {
        PickerMinimumDate = new DateTime(MinimumDateTime.Year, 1, 1);
        PickerMaximumDate = new DateTime(MaximumDateTime.Year, 12, 31);

        MinimumBackstoreDateTime.DateTime = MinimumDateTime.Date;
        MinimumBackstoreDateTime.TimeSpan = MinimumDateTime.TimeOfDay;
        MaximumBackstoreDateTime.DateTime = MaximumDateTime.Date;
        MaximumBackstoreDateTime.TimeSpan = MaximumDateTime.TimeOfDay;

        // Each selected part is written only when it differs, so an unchanged part raises no
        // change notification from this step.
        if (SelectedBackstoreDateTime.DateTime != SelectedDateTime.Date)
        {
            SelectedBackstoreDateTime.DateTime = SelectedDateTime.Date;
        }
        if (SelectedBackstoreDateTime.TimeSpan != SelectedDateTime.TimeOfDay)
        {
            SelectedBackstoreDateTime.TimeSpan = SelectedDateTime.TimeOfDay;
        }

        OnPropertyChanged(nameof(PickerMinimumDate));
        OnPropertyChanged(nameof(PickerMaximumDate));
    }

    public DateTime_Structure SelectedBackstoreDateTime { get; set; }
    public DateTime_Structure MinimumBackstoreDateTime { get; set; }
    public DateTime_Structure MaximumBackstoreDateTime { get; set; }

    /// <summary>
    /// Holds a date and a time as two observable halves, so each picker can bind to its own half.
    /// </summary>
    public class DateTime_Structure : ObservableObject
    {
        private DateTime _dateTime;
        public DateTime DateTime
        {
            get => _dateTime;
            set => SetProperty(ref _dateTime, value);
        }

        private TimeSpan _timeSpan;
        public TimeSpan TimeSpan
        {
            get => _timeSpan;
            set => SetProperty(ref _timeSpan, value);
        }

        internal DateTime_Structure()
        {
        }
    }

    public OnsetDateTimePicker()
    {
        // The pairs must exist before UpdateBackstoreValues dereferences them and before
        // InitializeComponent wires the XAML bindings to them.
        this.SelectedBackstoreDateTime = new DateTime_Structure();
        this.MinimumBackstoreDateTime = new DateTime_Structure();
        this.MaximumBackstoreDateTime = new DateTime_Structure();
        this.UpdateBackstoreValues();

        this.InitializeComponent();
    }

    /// <summary>
    /// Any milliseconds are dropped, because only hours, minutes and seconds are carried over from
    /// the time half.
    /// </summary>
    private void Validate()
    {
        // Combine as a single value, which is what we actually need for validation
        DateTime comparisonDateTime = new DateTime(
            this.SelectedBackstoreDateTime.DateTime.Year,
            this.SelectedBackstoreDateTime.DateTime.Month,
            this.SelectedBackstoreDateTime.DateTime.Day,
            this.SelectedBackstoreDateTime.TimeSpan.Hours,
            this.SelectedBackstoreDateTime.TimeSpan.Minutes,
            this.SelectedBackstoreDateTime.TimeSpan.Seconds
        );

        // Example: picking 09:15 on the minimum's day while the minimum is 10:00 replaces the
        // choice with the minimum itself. Setting SelectedDateTime then pushes the clamped value
        // back into the pickers.
        if (comparisonDateTime < this.MinimumDateTime)
        {
            this.SelectedDateTime = this.MinimumDateTime;
        }
        else if ((comparisonDateTime > this.MaximumDateTime) && (this.MaximumDateTime != DateTime.MaxValue))
        {
            this.SelectedDateTime = this.MaximumDateTime;
        }
        else
        {
            this.SelectedDateTime = comparisonDateTime;
        }
    }

    private void TimePicker_TimeChanged(object sender, TimeSpan e)
    {
        this.Validate();
    }

    private void LabelDatePicker_Tapped(object sender, TappedEventArgs e)
    {
        // Opens the date picker's popup when its label is tapped; the date is then handled in
        // DatePicker_DateSelected.
        this.datePicker.IsOpen = true;
    }

    private void DatePicker_DateSelected(object sender, EventArgs e)
    {
        this.Validate();
    }
}
