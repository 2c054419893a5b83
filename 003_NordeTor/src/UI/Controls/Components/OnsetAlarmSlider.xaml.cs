/*
 * Edits a pair of low and high alarm thresholds within the range Min to Max, through text entries
 * and per-side checkboxes. Entry handlers parse the typed text, fall back to the previous value
 * when it is unparsable or out of range, and keep low at or below high. Checkbox handlers save a
 * side's value and pin it to Min or Max when that side is switched off, then restore the saved
 * value when it is switched back on. The threshold setters execute ValueUpdated with the current
 * (low, high) pair after every assignment.
 */
using System.Windows.Input;
using Syncfusion.Maui.Inputs;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using System;
namespace NordeTor.UI.Controls.Components;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OnsetAlarmSlider : ContentView
{

   // Code to store values when alarm controls are disabled
    double _oldLowValue;
    /// <summary>
    /// Zero means nothing has been saved, so a saved threshold of exactly 0 is never restored by
    /// the checkbox handlers.
    /// </summary>
    double _oldHighValue;

    public ICommand ValueUpdated
    {
        get { return (ICommand)GetValue(ValueUpdatedProperty); }
        set { SetValue(ValueUpdatedProperty, value); }
    }

    public bool IsLowEnabled
    {
        get { return (bool)GetValue(IsLowEnabledProperty); }
        set { SetValue(IsLowEnabledProperty, value); }
    }

    public bool IsLowEditable
    {
        get { return (bool)GetValue(IsLowEditableProperty); }
        set { SetValue(IsLowEditableProperty, value); }
    }

    public bool IsHighEnabled
    {
        get { return (bool)GetValue(IsHighEnabledProperty); }
        set { SetValue(IsHighEnabledProperty, value); }
    }

    public bool IsHighEditable
    {
        get { return (bool)GetValue(IsHighEditableProperty); }
        set { SetValue(IsHighEditableProperty, value); }
    }

    public double Min
    {
        get { return (double)GetValue(MinProperty); }
        set { SetValue(MinProperty, value); OnPropertyChanged(); }
    }

    public double Max
    {
        get { return (double)GetValue(MaxProperty); }
        set { SetValue(MaxProperty, value); OnPropertyChanged(); }
    }

    public string MinDesc
    {
        get { return (string)GetValue(MinDescProperty); }
        set { SetValue(MinDescProperty, value); OnPropertyChanged(); }
    }

    public string MaxDesc
    {
        get { return (string)GetValue(MaxDescProperty); }
        set { SetValue(MaxDescProperty, value); OnPropertyChanged(); }
    }

    public string SecondaryMinDesc
    {
        get { return (string)GetValue(SecondaryMinDescProperty); }
        set { SetValue(SecondaryMinDescProperty, value); OnPropertyChanged(); }
    }

    public string SecondaryMaxDesc
    {
        get { return (string)GetValue(SecondaryMaxDescProperty); }
        set { SetValue(SecondaryMaxDescProperty, value); OnPropertyChanged(); }
    }

    /// <summary>
    /// Reports the new low value paired with HighValue read through its getter, so an out-of-range
    /// stored high is reported as Max.
    /// </summary>
    private static void LowAlarmValueChanged(BindableObject bindable, object oldValue, object newValue)
    {
        (bindable as OnsetAlarmSlider).ValueUpdated?.Execute(new Tuple<double, double>((double)newValue, (bindable as OnsetAlarmSlider).HighValue));
    }

    private static void HighAlarmValueChanged(BindableObject bindable, object oldValue, object newValue)
    {
        (bindable as OnsetAlarmSlider).ValueUpdated?.Execute(new Tuple<double, double>((bindable as OnsetAlarmSlider).LowValue, (double)newValue));
    }

    public double LowValue
    {
        get
        {
            // Stored values outside Min..Max read back as Min, for example Min 0, Max 100 and
            // stored 150 give 0; NaN fails both comparisons and is returned unchanged.
            var value = (double)GetValue(LowValueProperty);
            if (value < Min || value > Max) return Min;
            return value;
        }
        set
        {
            // When the low side is neither enabled nor editable, the incoming value is dropped and
            // the current value is written back, and PropertyChanged is raised so bound views
            // return to it.
            if (IsLowEnabled || IsLowEditable)
            {
                SetValue(LowValueProperty, value);
            }
            else
            {
                SetValue(LowValueProperty, LowValue);
                OnPropertyChanged();
            }
            // Runs even when the assignment was refused, so listeners always get the pair as the
            // getters see it.
            ValueUpdated?.Execute(new Tuple<double, double>(LowValue, HighValue));
        }
    }

    public double HighValue
    {
        get
        {
            var value = (double)GetValue(HighValueProperty);
            // An out-of-range stored high reads back as Max rather than Min.
            if (value < Min || value > Max) return Max;
            return value;
        }
        set
        {
            if (IsHighEnabled || IsHighEditable)
            {
                SetValue(HighValueProperty, value);
            }
            else
            {
                SetValue(HighValueProperty, HighValue);
                OnPropertyChanged();
            }
            ValueUpdated?.Execute(new Tuple<double, double>(LowValue, HighValue));

        }
    }

    public bool IsSyncFusionSupported { get; set; }

    /// <summary>
    /// The unit of the alarm thresholds; set to OFF when a side is switched off for an empty field.
    /// </summary>
    public AlarmUnits Unit { get; set; }

    public OnsetAlarmSlider()
    {
        // True on every platform except Mac Catalyst.
        IsSyncFusionSupported = DeviceInfo.Current.Platform != DevicePlatform.MacCatalyst;

        InitializeComponent();
    }

    private void AlarmLowEntry_Completed(object sender, EventArgs e)
    {
        // Pressing return goes through the same validation as leaving the field; the null event
        // arguments are not read.
        AlarmLowEntry_Unfocused(this, null);
    }

    private void AlarmHighEntry_Completed(object sender, EventArgs e)
    {
        AlarmHighEntry_Unfocused(this, null);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
    }

    private void AlarmLowEntry_Unfocused(object sender, FocusEventArgs e)
    {
        var oldValue = LowValue;
        bool validFloat = float.TryParse(AlarmLowEntry.Text, out var floatValue);

        // The raw parse result is assigned before validation, so ValueUpdated runs twice; when
        // parsing fails that first value is 0.
        LowValue = floatValue;
        if (validFloat)
        {
            // With Min 0, Max 100 and high 60, typing 75 is in range but above high, so low
            // becomes 60; typing 150 restores the previous low.
            if (floatValue < Min || floatValue > Max)
                LowValue = oldValue;
            else if (!double.IsNaN(HighValue) && floatValue > HighValue)
                LowValue = HighValue;
            else
                LowValue = floatValue;
        }
        else LowValue = oldValue;
    }

    private void AlarmHighEntry_Unfocused(object sender, FocusEventArgs e)
    {

        var oldValue = HighValue;
        bool validFloat = float.TryParse(AlarmHighEntry.Text, out var floatValue);

        // Mirrors the low entry: with low 40, typing 30 raises high to 40, and unparsable text
        // restores the previous high.
        HighValue = floatValue;

        if (validFloat)
        {
            if (floatValue < Min || floatValue > Max)
                HighValue = oldValue;
            else if (!double.IsNaN(LowValue) && floatValue < LowValue) HighValue = LowValue;
            else HighValue = floatValue;
        }
        else HighValue = oldValue;
    }

    #region Code to store values when alarm controls are disabled
private void lowcheckbox_StateChanged(object sender, Syncfusion.Maui.Buttons.StateChangedEventArgs e)
    {
        if (IsLowEnabled == false)
        {
            // When low already equals Min, the earlier saved value is kept rather than replaced by
            // Min.
            if (!Min.Equals(LowValue))
                _oldLowValue = LowValue;

            // The setter accepts Min here only if IsLowEditable is true; otherwise it writes the
            // current value back.
            LowValue = Min;
        }
        else
        {
            if (!_oldLowValue.Equals(0))
                LowValue = _oldLowValue;
        }
    }

    private void highcheckbox_StateChanged(object sender, Syncfusion.Maui.Buttons.StateChangedEventArgs e)
    {
        if (IsHighEnabled == false)
        {

            // When high already equals Max, the earlier saved value is kept rather than replaced
            // by Max.
            if (!Max.Equals(HighValue))
                _oldHighValue = HighValue;

            HighValue = Max;
        }
        else
        {
            if (!_oldHighValue.Equals(0))
                HighValue = _oldHighValue;
        }
    }

    #endregion
}
