/*
 * Lets the user pick a duration as days, hours, minutes and seconds, with each unit shown both in
 * a Syncfusion SfComboBox and in a FlyoutPicker. UpdateTime rebuilds the integer lists for each
 * unit from MaximumTime and IsDaysVisible, and UpdateView pushes the current Time into the
 * selections of both kinds of control. Both queue their UI work on the Dispatcher and raise the
 * shared initialising flag, so the selection handlers ignore the changes that code makes. A user
 * selection goes to ValidateTime, which rebuilds a TimeSpan from the combo indexes, clamps it at
 * MaximumTime, flags values below MinimumTime, enables or disables units and raises TimeChanged.
 */
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using LorraVex;
using System.Collections.ObjectModel;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Inputs;

namespace NordeTor.UI.Controls.Components;

public partial class TimeSpanPicker : ContentView
{
    #region Individual Properties

    /// <summary>
    /// Set together with errLbl.IsVisible wherever this class changes the label's visibility, so a
    /// two-way binding can read the error state.
    /// </summary>
    public bool IsErrorVisible
    {
        get => (bool)GetValue(IsErrorVisibleProperty);
        set => SetValue(IsErrorVisibleProperty, value);
    }
    public static readonly BindableProperty IsErrorVisibleProperty =
        BindableProperty.Create("", typeof(bool), typeof(TimeSpanPicker), false,
            defaultBindingMode: BindingMode.TwoWay);

    //Command Parameter
    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object),
            typeof(TimeSpanPicker), null, defaultBindingMode: BindingMode.OneWay);

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    // Minimum Time
    public static readonly BindableProperty MinimumTimeProperty = BindableProperty.Create(
        nameof(MinimumTime),
        typeof(TimeSpan),
        typeof(TimeSpanPicker),
        defaultValue: new TimeSpan(0, 0, 1),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: MinimumTimePropertyChanged);

    /// <summary>
    /// Lower bound, one second by default; a Time below it is kept but flagged with the error label
    /// rather than raised.
    /// </summary>
    public TimeSpan MinimumTime
    {
        get => (TimeSpan)GetValue(MinimumTimeProperty);
        set => SetValue(MinimumTimeProperty, value);
    }
    /// <summary>
    /// Triggered when the MaximumTime property is changed, to rebuild the item sources
    /// and refresh the selected values
    /// </summary>
    /// <param name="bindable"></param>
    /// <param name="oldValue"></param>
    /// <param name="newValue"></param>
    private static void MaximumTimePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((TimeSpanPicker)bindable).UpdateTime();
        ((TimeSpanPicker)bindable).UpdateView();
    }

    /// <summary>
    /// Runs through the Dispatcher, so the check reads Time after the current property change
    /// settles. For example, with MinimumTime 00:00:10 and Time 00:00:05 the label is shown and
    /// formatted with 00:00:10. The label is made visible whatever ShouldShowError is; that flag
    /// only decides whether its text is refreshed here.
    /// </summary>
    private static void MinimumTimePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var picker = bindable as TimeSpanPicker;
        picker.Dispatcher.Dispatch(() =>
        {
            if (picker.Time < picker.MinimumTime)
            {
                picker.errLbl.IsVisible = picker.IsErrorVisible = true;
                if (picker.ShouldShowError)
                    picker.errLbl.Text = string.Format(AppResources.ErrorMinimumTimeMessage, picker.MinimumTime);
            }
            else
                picker.errLbl.IsVisible = picker.IsErrorVisible = false;
        });
    }

    //Maximum Time
    public static readonly BindableProperty MaximumTimeProperty = BindableProperty.Create(
        nameof(MaximumTime),
        typeof(TimeSpan),
        typeof(TimeSpanPicker),
        defaultValue: new TimeSpan(23, 59, 59),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: MaximumTimePropertyChanged);

    /// <summary>
    /// Upper bound, 23:59:59 by default; it sizes the lists built in UpdateTime and is the value
    /// ValidateTime clamps to.
    /// </summary>
    public TimeSpan MaximumTime
    {
        get => (TimeSpan)GetValue(MaximumTimeProperty);
        set => SetValue(MaximumTimeProperty, value);
    }

    //Should Show Error
    public static readonly BindableProperty ShouldShowErrorProperty = BindableProperty.Create(
        nameof(ShouldShowError),
        typeof(bool),
        typeof(TimeSpanPicker),
        defaultValue: true,
        defaultBindingMode: BindingMode.OneWay
    );

    /// <summary>
    /// Read only by ValidateTime and MinimumTimePropertyChanged, where it gates the error message
    /// text.
    /// </summary>
    public bool ShouldShowError
    {
        get => (bool)GetValue(ShouldShowErrorProperty);
        set => SetValue(ShouldShowErrorProperty, value);
    }

    // Days Visible
    public static readonly BindableProperty IsDaysVisibleProperty = BindableProperty.Create(
    nameof(IsDaysVisible),
    typeof(bool),
    typeof(TimeSpanPicker),
    defaultValue: true,
    defaultBindingMode: BindingMode.TwoWay
);

    /// <summary>
    /// When true, days and hours are picked separately with hours 0 to 23; when false, hours hold
    /// the total hours. It has no change callback, so changing it later does not rebuild the lists.
    /// </summary>
    public bool IsDaysVisible
    {
        get => (bool)GetValue(IsDaysVisibleProperty);
        set => SetValue(IsDaysVisibleProperty, value);
    }

    //Seconds Visible
    public static readonly BindableProperty IsSecondsVisibleProperty = BindableProperty.Create(
    nameof(IsSecondsVisible),
    typeof(bool),
    typeof(TimeSpanPicker),
    defaultValue: true,
    defaultBindingMode: BindingMode.TwoWay
);

    public bool IsSecondsVisible
    {
        get => (bool)GetValue(IsSecondsVisibleProperty);
        set => SetValue(IsSecondsVisibleProperty, value);
    }

    //Hour Visible is Activated
    public static readonly BindableProperty IsHourVisibleProperty = BindableProperty.Create(
    nameof(IsHourVisible),
    typeof(bool),
    typeof(TimeSpanPicker),
    defaultValue: true,
    defaultBindingMode: BindingMode.TwoWay
);

    public bool IsHourVisible
    {
        get => (bool)GetValue(IsHourVisibleProperty);
        set => SetValue(IsHourVisibleProperty, value);
    }

    /// <summary>
    /// Two-way and one second by default; its callback re-syncs every control, so assigning Time
    /// from ValidateTime also updates the displayed selections.
    /// </summary>
    public static readonly BindableProperty TimeProperty = BindableProperty.Create(
        nameof(Time),
        typeof(TimeSpan),
        typeof(TimeSpanPicker),
        defaultValue: new TimeSpan(00, 0, 1),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: TimePropertyChanged);

    /// <summary>
    /// Only clears the error when Time is at or above MinimumTime; showing the error is left to
    /// ValidateTime and MinimumTimePropertyChanged.
    /// </summary>
    private static void TimePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if ((bindable as TimeSpanPicker).Time >= (bindable as TimeSpanPicker).MinimumTime)
            (bindable as TimeSpanPicker).errLbl.IsVisible = (bindable as TimeSpanPicker).IsErrorVisible = false;
        (bindable as TimeSpanPicker).UpdateView();
    }

    public TimeSpan Time
    {
        get => (TimeSpan)GetValue(TimeProperty);
        set => SetValue(TimeProperty, value);
    }

    /// <summary>
    /// Raised only from the selection handlers after ValidateTime, with Time as stored after
    /// clamping; setting Time from code does not raise it.
    /// </summary>
    public event EventHandler<TimeSpan> TimeChanged;

    #endregion

    #region Properties
    /// <summary>
    /// Created in the constructor before InitializeComponent; UpdateTime swaps in new lists and
    /// then raises PropertyChanged for this property's name.
    /// </summary>
    public TimePickerSource TimePickerValue
    {
        get; set;
    }

    #endregion

    /// <summary>
    /// Raised synchronously before queued UI work and cleared in that work's finally block, so
    /// selection changes in between are treated as programmatic.
    /// </summary>
    private bool initialising;

    #region Constructors

    /// <summary>
    /// Dispatched actions run in queue order, so the lists assigned by UpdateTime are in place
    /// before UpdateView selects items in them.
    /// </summary>
    public TimeSpanPicker()
    {
        TimePickerValue = new TimePickerSource();
        InitializeComponent();
        UpdateTime();
        UpdateView();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Lists are built on the calling thread and only assigned on the Dispatcher. With the default
    /// 23:59:59 and days visible this gives days {0}, hours 0 to 23, minutes 0 to 60 and seconds 0
    /// to 60.
    /// </summary>
    internal void UpdateTime()
    {
        initialising = true;
        ObservableCollection<int> days = new ObservableCollection<int>();
        ObservableCollection<int> hours = new ObservableCollection<int>();
        ObservableCollection<int> mins = new ObservableCollection<int>();
        ObservableCollection<int> secs = new ObservableCollection<int>();
        // Under one hour the minute list stops at the maximum: 00:45:00 gives 0 to 45, while
        // 00:00:30 has TotalMinutes 0.5 and yields only 0.
        for (int i = 0; i <= (MaximumTime.TotalHours < 1 && MaximumTime.TotalMinutes > 0 ? MaximumTime.TotalMinutes : 60); i++)
            mins.Add(i);
        for (int i = 0; i <= 60; i++)
            secs.Add(i);
        // With days hidden, hours run to the total: MaximumTime 2.00:00:00 gives 0 to 48.
        for (int i = 0; i <= (IsDaysVisible == false ? MaximumTime.TotalHours : 23); i++)
            hours.Add(i);
        for (int i = 0; i <= MaximumTime.Days; i++)
            days.Add(i);
        Dispatcher.Dispatch(() =>
        {
            try
            {
                TimePickerValue.DaysSource = days;
                TimePickerValue.HoursSource = hours;
                TimePickerValue.MinsSource = mins;
                TimePickerValue.SecsSource = secs;
                OnPropertyChanged(nameof(TimePickerValue));
            }
            finally
            {
                initialising = false;
            }
        });
    }

    /// <summary>
    /// Each unit is set twice, on the combo by value and on the flyout picker by index; the two
    /// agree because every list starts at 0 and steps by one.
    /// </summary>
    public void UpdateView()
    {
        initialising = true;
        NorsaFen.Current.Logger.Debug($"[TimePicker] UpdateView called - Time: {Time}");
        Dispatcher.Dispatch(() =>
        {
            try
            {
                if (IsDaysVisible)
                {
                    SetSelectedItemSafely(Days, Time.Days);
                    SetSelectedItemSafely(Hrs, Time.Hours);
                    SetPickerIndex(DaysPicker, Time.Days);
                    SetPickerIndex(HrsPicker, Time.Hours);
                }
                else
                {
                    // Days folded into hours, so 1 day 3 hours selects 27.
                    SetSelectedItemSafely(Hrs, Time.Days * 24 + Time.Hours);
                    SetPickerIndex(HrsPicker, Time.Days * 24 + Time.Hours);
                }

                SetSelectedItemSafely(Mins, Time.Minutes);
                SetSelectedItemSafely(Secs, Time.Seconds);
                SetPickerIndex(MinsPicker, Time.Minutes);
                SetPickerIndex(SecsPicker, Time.Seconds);
            }
            finally
            {
                initialising = false;
            }
        });
    }
    #endregion


    #region Event Handlers
    /// <summary>
    /// An index equal to Time.Days means the selection came from Time itself, so only a real user
    /// change is validated and reported.
    /// </summary>
    private void Days_OnSelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
    {
        if (Days.SelectedIndex != Time.Days && !initialising)
        {
            Days.Unfocus();
            ValidateTime();
            TimeChanged?.Invoke(this, Time);
        }
    }

    private void Hrs_OnSelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
    {
        var logger = NorsaFen.Current.Logger;
        logger.Debug($"[TimePicker] Hrs_OnSelectionChanged - SelectedIndex: {Hrs.SelectedIndex}, Time.Hours: {Time.Hours}, initialising: {initialising}");
        if (Hrs.SelectedIndex != Time.Hours && !initialising)
        {
            // Index 24 exists only when days are hidden and the hour list runs past 23; choosing
            // it zeroes minutes and seconds under initialising, so their handlers stay silent.
            if (Hrs.SelectedIndex == 24)
            {
                initialising = true;
                SetSelectedItemSafely(Mins, 0);
                SetSelectedItemSafely(Secs, 0);
                initialising = false;
            }
            Hrs.Unfocus();
            ValidateTime();
            TimeChanged?.Invoke(this, Time);
        }
    }

    private void Mins_OnSelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
    {
        var logger = NorsaFen.Current.Logger;
        logger.Debug($"[TimePicker] Mins_OnSelectionChanged - SelectedIndex: {Mins.SelectedIndex}, Time.Minutes: {Time.Minutes}, initialising: {initialising}");
        if (Mins.SelectedIndex != Time.Minutes && !initialising)
        {
            // Reaching MaximumTime's minute zeroes seconds: with 00:45:00, picking 45 resets
            // seconds and ValidateTime then lands on the maximum exactly.
            if (Mins.SelectedIndex == MaximumTime.Minutes)
            {
                initialising = true;
                SetSelectedItemSafely(Secs, 0);
                initialising = false;
            }
            Mins.Unfocus();
            ValidateTime();
            TimeChanged?.Invoke(this, Time);
        }
    }

    private void Secs_OnSelectionChanged(object sender, Syncfusion.Maui.Inputs.SelectionChangedEventArgs e)
    {
        var logger = NorsaFen.Current.Logger;
        logger.Debug($"[TimePicker] Secs_OnSelectionChanged - SelectedIndex: {Secs.SelectedIndex}, Time.Seconds: {Time.Seconds}, initialising: {initialising}");
        if (Secs.SelectedIndex != Time.Seconds && !initialising)
        {
            Secs.Unfocus();
            ValidateTime();
            TimeChanged?.Invoke(this, Time);
        }
    }

    /// <summary>
    /// Rebuilds the duration from combo indexes, which equal the values. An index of -1 for no
    /// selection counts as 0, and the TimeSpan constructor normalises overflow, so hours 27 with
    /// days 0 becomes 1.03:00:00.
    /// </summary>
    private void ValidateTime()
    {
        var selectedDays = Math.Max(0, Days.SelectedIndex);
        var selectedHours = Math.Max(0, Hrs.SelectedIndex);
        var selectedMins = Math.Max(0, Mins.SelectedIndex);
        var selectedSecs = Math.Max(0, Secs.SelectedIndex);
        var selectedTime = new TimeSpan(selectedDays, selectedHours, selectedMins, selectedSecs);
        NorsaFen.Current.Logger.Debug($"ValidateTime Hit for -> {selectedTime}");
        // Cleared first so only the below-minimum branch can show the error.
        errLbl.IsVisible = IsErrorVisible = false;

        if (selectedTime < MinimumTime)
        {
            Time = selectedTime;
            if (ShouldShowError)
            {
                errLbl.IsVisible = IsErrorVisible = true;
                errLbl.Text = string.Format(AppResources.ErrorMinimumTimeMessage, MinimumTime);
            }
            if (IsDaysVisible)
                SetHrsEnabled(true);
            SetMinsEnabled(true);
            SetSecsEnabled(true);
        }
        else if (selectedTime >= MaximumTime)
        {
            // Clamping, e.g. MaximumTime 01:00:00 and a selection of 01:30:00 stores 01:00:00, and
            // through TimePropertyChanged the controls jump back to it.
            Time = MaximumTime;

            if (IsDaysVisible)
                SetHrsEnabled(false);

            // A maximum of whole minutes with zero hours, such as 00:45:00, leaves minutes enabled
            // so the user can step back down, while seconds stay locked at 0.
            if (MaximumTime.Hours == 0 && MaximumTime.Seconds == 0 && MaximumTime.Milliseconds == 0 && MaximumTime.Minutes > 0)
            {
                SetMinsEnabled(true);
                SetSecsEnabled(false);
            }
            else
            {
                SetMinsEnabled(false);
                SetSecsEnabled(false);
            }
        }
        else
        {
            Time = selectedTime;
            if (IsDaysVisible)
                SetHrsEnabled(true);
            SetMinsEnabled(true);
            SetSecsEnabled(true);
        }
    }


    /// <summary>
    /// Keeps a unit's combo and flyout picker in the same enabled state so neither can change a
    /// locked unit.
    /// </summary>
    private static void SetUnitEnabled(SfComboBox combo, FlyoutPicker picker, bool enabled)
    {
        combo.IsEnabled = enabled;
        picker.IsEnabled = enabled;
    }

    private void SetHrsEnabled(bool enabled)
    {
        SetUnitEnabled(Hrs, HrsPicker, enabled);
    }

    private void SetMinsEnabled(bool enabled)
    {
        SetUnitEnabled(Mins, MinsPicker, enabled);
    }

    private void SetSecsEnabled(bool enabled)
    {
        SetUnitEnabled(Secs, SecsPicker, enabled);
    }
    #endregion

    #region Dropdown Bugfix 
    private void OnComboboxOpened(object? sender, EventArgs e)
    {
        try
        {
            if (sender is not SfComboBox comboBox) return;

            // Store the current selected index, then reset to 0 and back
            // so the dropdown refreshes its selection highlight (Android workaround).
            var lastSelectedIndex = comboBox.SelectedIndex;
            NorsaFen.Current.Logger.Debug($"[TimePicker] Resetting dropdown index from {lastSelectedIndex} to 0 and back (Android workaround)");
            Dispatcher.Dispatch(() =>
            {
                // Checked inside the dispatched action because the list may have been replaced by
                // UpdateTime since the dropdown opened; initialising keeps the two index writes
                // from reaching ValidateTime.
                if (lastSelectedIndex >= 0 && lastSelectedIndex < (comboBox.ItemsSource as System.Collections.IList)?.Count)
                {
                    initialising = true;
                    comboBox.SelectedIndex = 0;
                    comboBox.SelectedIndex = lastSelectedIndex;
                    initialising = false;
                }
            });
        }
        catch(Exception ex)
        {
            NorsaFen.Current.Logger.Error($"[TimePicker] Failed to open combobox: {ex}");
        }
    }
    #endregion

    #region Utilities
    /// <summary>
    /// Matches by value, not index, and does nothing when ItemsSource is not an IList or the value
    /// is absent, e.g. hours 30 against a 0 to 23 list leaves the selection as it was.
    /// </summary>
    private void SetSelectedItemSafely(SfComboBox combo, int value)
    {
        if (combo?.ItemsSource is not System.Collections.IList items) return;

        foreach (var item in items)
        {
            if (item is int intItem)
            {
                if (intItem == value)
                {
                    combo.SelectedItem = item;
                    return;
                }
            }
        }
    }

    private void DaysPicker_SelectionChanged(object sender, EventArgs e) => ApplyPickerSelection(Days, DaysPicker);
    private void HrsPicker_SelectionChanged(object sender, EventArgs e) => ApplyPickerSelection(Hrs, HrsPicker);
    private void MinsPicker_SelectionChanged(object sender, EventArgs e) => ApplyPickerSelection(Mins, MinsPicker);
    private void SecsPicker_SelectionChanged(object sender, EventArgs e) => ApplyPickerSelection(Secs, SecsPicker);

    /// <summary>
    /// Copies the picker's index into the combo as a value, which works because values equal
    /// indexes; the combo's own handler then validates. Skipped while initialising so UpdateView's
    /// SetPickerIndex calls do not feed back.
    /// </summary>
    private void ApplyPickerSelection(SfComboBox combo, FlyoutPicker picker)
    {
        if (initialising || combo == null || picker == null) return;
        SetSelectedItemSafely(combo, picker.SelectedIndex);
    }

    /// <summary>
    /// Skips pickers whose items are not yet assigned, which can happen before UpdateTime's
    /// dispatched work runs.
    /// </summary>
    private void SetPickerIndex(FlyoutPicker picker, int value)
    {
        if (picker?.ItemsSource == null) return;
        picker.SelectedIndex = value;
    }
    #endregion
}
