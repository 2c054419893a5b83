/*
 * A reusable control for a low and high alarm threshold pair, built from bindable properties and
 * the event handlers below. Both value getters fold any stored value outside Min..Max back to a
 * bound. The check-changed handlers park a value at its bound when its flag turns off, restore a
 * remembered value when it turns back on, and report both flags through LoggingOptionUpdated. The
 * stepper handlers accept a new value only while low stays strictly below high, and report the
 * pair through ValueUpdated.
 */
using System.Windows.Input;
using NordeTor.BL.Helpers;

namespace NordeTor.UI.Controls.Components;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OnsetAlarmStepper
{
    #region Bindable Properties

    /// <summary>
    /// Executed with a Tuple&lt;double, double&gt; of (LowValue, HighValue) after each accepted
    /// stepper change. May be left unset, since every call uses the null-conditional operator.
    /// </summary>
    public static readonly BindableProperty ValueUpdatedProperty = BindableProperty.Create(nameof(ValueUpdated), typeof(ICommand), typeof(OnsetAlarmStepper), default(ICommand), BindingMode.OneWay);
    public ICommand ValueUpdated
    {
        get => (ICommand)GetValue(ValueUpdatedProperty);
        set => SetValue(ValueUpdatedProperty, value);
    }

    /// <summary>
    /// Executed with a Tuple&lt;bool, bool&gt; of (IsLowEnabled, IsHighEnabled) after either
    /// check-changed handler runs, whichever branch it took.
    /// </summary>
    public static readonly BindableProperty LoggingOptionUpdatedProperty = BindableProperty.Create(nameof(LoggingOptionUpdated), typeof(ICommand), typeof(OnsetAlarmStepper), default(ICommand), BindingMode.OneWay);
    public ICommand LoggingOptionUpdated
    {
        get => (ICommand)GetValue(LoggingOptionUpdatedProperty);
        set => SetValue(LoggingOptionUpdatedProperty, value);
    }

    /// <summary>
    /// Two-way and true by default. If the read throws, the getter logs the stack trace and returns
    /// true, so the low side counts as enabled.
    /// </summary>
    public static readonly BindableProperty IsLowEnabledProperty = BindableProperty.Create(nameof(IsLowEnabled), typeof(bool), typeof(OnsetAlarmStepper), true, BindingMode.TwoWay);
    public bool IsLowEnabled
    {
        get
        {
            try
            {
                return (bool)GetValue(IsLowEnabledProperty);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, "OnsetAlarmStepper Properties get_IsLowEnabled threw an exception. " + ex.StackTrace);
                return true;
            }
        }
        set => SetValue(IsLowEnabledProperty, value);
    }

    /// <summary>
    /// The LowValue setter checks this together with IsLowEnabled: a new value is stored when
    /// either flag is true.
    /// </summary>
    public static readonly BindableProperty IsLowEditableProperty = BindableProperty.Create(nameof(IsLowEditable), typeof(bool), typeof(OnsetAlarmStepper), true, BindingMode.OneWay);
    public bool IsLowEditable
    {
        get
        {
            try
            {
                return (bool)GetValue(IsLowEditableProperty);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, "OnsetAlarmStepper Properties get_IsLowEditable threw an exception. " + ex.StackTrace);
                return true;
            }
        }
        set => SetValue(IsLowEditableProperty, value);
    }

    /// <summary>
    /// High-side counterpart of IsLowEnabled, with the same default of true and the same fallback
    /// on a failed read.
    /// </summary>
    public static readonly BindableProperty IsHighEnabledProperty = BindableProperty.Create(nameof(IsHighEnabled), typeof(bool), typeof(OnsetAlarmStepper), true, BindingMode.TwoWay);
    public bool IsHighEnabled
    {
        get
        {
            try
            {
                return (bool)GetValue(IsHighEnabledProperty);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, "OnsetAlarmStepper Properties get_IsHighEnabled threw an exception. " + ex.StackTrace);
                return true;
            }
        }
        set => SetValue(IsHighEnabledProperty, value);
    }

    /// <summary>
    /// The HighValue setter checks this together with IsHighEnabled, as IsLowEditable does for the
    /// low side.
    /// </summary>
    public static readonly BindableProperty IsHighEditableProperty = BindableProperty.Create(nameof(IsHighEditable), typeof(bool), typeof(OnsetAlarmStepper), true, BindingMode.OneWay);
    public bool IsHighEditable
    {
        get
        {
            try
            {
                return (bool)GetValue(IsHighEditableProperty);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, "OnsetAlarmStepper Properties get_IsHighEditable threw an exception. " + ex.StackTrace);
                return true;
            }
        }
        set => SetValue(IsHighEditableProperty, value);
    }

    public static readonly BindableProperty StepByProperty = BindableProperty.Create(nameof(StepBy), typeof(double), typeof(OnsetAlarmStepper), (double)1, BindingMode.OneWay);
    public double StepBy
    {
        get => (double)GetValue(StepByProperty);
        set => SetValue(StepByProperty, value);
    }

    /// <summary>
    /// Lower bound for both value getters, and the value LowValue is parked at when the low side is
    /// disabled. The extra OnPropertyChanged only fires when the property is set through this
    /// setter. A binding or a direct SetValue call skips it.
    /// </summary>
    public static readonly BindableProperty MinProperty = BindableProperty.Create(nameof(Min), typeof(double), typeof(OnsetAlarmStepper), double.NegativeInfinity, BindingMode.OneWay);
    public double Min
    {
        get => (double)GetValue(MinProperty);
        set
        {
            SetValue(MinProperty, value);
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Upper bound for both value getters, and the value HighValue is parked at when the high side
    /// is disabled.
    /// </summary>
    public static readonly BindableProperty MaxProperty = BindableProperty.Create(nameof(Max), typeof(double), typeof(OnsetAlarmStepper), double.PositiveInfinity, BindingMode.OneWay);
    public double Max
    {
        get => (double)GetValue(MaxProperty);
        set
        {
            SetValue(MaxProperty, value);
            OnPropertyChanged();
        }
    }

    public static readonly BindableProperty MinDescProperty = BindableProperty.Create(nameof(MinDesc), typeof(string), typeof(OnsetAlarmStepper), string.Empty, BindingMode.OneWay);
    public string MinDesc
    {
        get => (string)GetValue(MinDescProperty);
        set
        {
            SetValue(MinDescProperty, value);
            OnPropertyChanged();
        }
    }

    public static readonly BindableProperty MaxDescProperty = BindableProperty.Create(nameof(MaxDesc), typeof(string), typeof(OnsetAlarmStepper), string.Empty, BindingMode.OneWay);
    public string MaxDesc
    {
        get => (string)GetValue(MaxDescProperty);
        set
        {
            SetValue(MaxDescProperty, value);
            OnPropertyChanged();
        }
    }

    public static readonly BindableProperty SecondaryMinDescProperty = BindableProperty.Create(nameof(SecondaryMinDesc), typeof(string), typeof(OnsetAlarmStepper), string.Empty, BindingMode.OneWay);
    public string SecondaryMinDesc
    {
        get => (string)GetValue(SecondaryMinDescProperty);
        set
        {
            SetValue(SecondaryMinDescProperty, value);
            OnPropertyChanged();
        }
    }

    public static readonly BindableProperty SecondaryMaxDescProperty = BindableProperty.Create(nameof(SecondaryMaxDesc), typeof(string), typeof(OnsetAlarmStepper), string.Empty, BindingMode.OneWay);
    public string SecondaryMaxDesc
    {
        get => (string)GetValue(SecondaryMaxDescProperty);
        set
        {
            SetValue(SecondaryMaxDescProperty, value);
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// The default of negative infinity matches Min's default, so a control with no configuration
    /// reads LowValue as Min.
    /// </summary>
    public static readonly BindableProperty LowValueProperty = BindableProperty.Create(nameof(LowValue), typeof(double), typeof(OnsetAlarmStepper), double.NegativeInfinity, BindingMode.TwoWay);
    public double LowValue
    {
        get
        {
            try
            {
                double nominalValue = (double)GetValue(LowValueProperty);

                // Only the returned value is clamped, and the stored value is left unchanged.
                // Example: with Min 0 and Max 100, a stored 150 or -5 both read as 0. Out-of-range
                // values fall to Min, not to the nearer bound.
                if (nominalValue < Min || nominalValue > Max)
                {
                    return Min;
                }
                return nominalValue;
            }
            catch (Exception e)
            {
                ApplicationLogger._LogError(this, "OnsetAlarmStepper Properties get_LowValue threw an Exception. " + e.StackTrace);
                return Min;
            }
        }
        set
        {

            try
            {
                // When both flags are false, the current LowValue is written back instead of the
                // new value. Because that reading is clamped, a stored out-of-range value becomes
                // Min at this point.
                if (IsLowEnabled || IsLowEditable)
                {
                    SetValue(LowValueProperty, value);
                }
                else
                {
                    SetValue(LowValueProperty, LowValue);
                }
            }
            catch (Exception e)
            {
                ApplicationLogger._LogError(this, "OnsetAlarmStepper Properties set_LowValue threw an Exception. " + e.StackTrace);
            }
        }
    }

    public static readonly BindableProperty HighValueProperty = BindableProperty.Create(nameof(HighValue), typeof(double), typeof(OnsetAlarmStepper), double.PositiveInfinity, BindingMode.TwoWay);
    public double HighValue
    {
        get
        {
            try
            {
                double nominalValue = (double)GetValue(HighValueProperty);

                // Mirror of the low getter, but out-of-range values read as Max. Example: with Min
                // 0 and Max 100, a stored -5 reads as 100.
                if (nominalValue < Min || nominalValue > Max)
                {
                    return Max;
                }
                return nominalValue;
            }
            catch (Exception e)
            {
                ApplicationLogger._LogError(this, "OnsetAlarmStepper Properties get_HighValue threw an Exception. " + e.StackTrace);
                return Max;
            }
        }
        set
        {

            try
            {
                // Same rule as the LowValue setter: with both high flags false, the clamped
                // current reading is written back.
                if (IsHighEnabled || IsHighEditable)
                {
                    SetValue(HighValueProperty, value);
                }
                else
                {
                    SetValue(HighValueProperty, HighValue);
                }
            }
            catch (Exception e)
            {
                ApplicationLogger._LogError(this, "OnsetAlarmStepper Properties set_HighValue threw an Exception. " + e.StackTrace);
            }
        }
    }
    #endregion


    #region Fields
    /// <summary>
    /// The last low value seen before the low side was parked at Min. It starts at 0, and the
    /// handlers treat 0 as nothing remembered.
    /// </summary>
    double _oldLowValue;
    double _oldHighValue;
    #endregion


    #region Constructors

    public OnsetAlarmStepper()
    {
        InitializeComponent();
    }
    #endregion Constructors

    #region Events

    void lowcheckbox_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        // The assignments below go through the LowValue setter. With IsLowEnabled now false and
        // IsLowEditable also false, the setter writes back the current clamped reading rather than
        // Min.
        if (!IsLowEnabled)
        {
            // If LowValue already equals Min, the remembered value is kept. Toggling off twice
            // therefore does not overwrite it with Min.
            if (!Min.Equals(LowValue))
            {
                _oldLowValue = LowValue;
            }
            LowValue = Min;
        }
        else
        {
            // A remembered value of exactly 0 is not restored. Example: with Min -10, a low value
            // of 0 that is disabled and then re-enabled stays at -10.
            if (!_oldLowValue.Equals(0))
            {
                LowValue = _oldLowValue;
            }
        }
        LoggingOptionUpdated?.Execute(new Tuple<bool, bool>(IsLowEnabled, IsHighEnabled));
    }

    void highcheckbox_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        // Mirror of the low handler, using Max as the parked value and _oldHighValue as the
        // memory.
        if (!IsHighEnabled)
        {
            if (!Max.Equals(HighValue))
            {
                _oldHighValue = HighValue;
            }
            HighValue = Max;
        }
        else
        {
            if (!_oldHighValue.Equals(0))
            {
                HighValue = _oldHighValue;
            }
        }
        LoggingOptionUpdated?.Execute(new Tuple<bool, bool>(IsLowEnabled, IsHighEnabled));
    }

    void lowStepper_StepperValueChanged(object sender, StepperControlEventArgs e)
    {
        // The comparison is strict. Example: with HighValue 50, a new low value of 50 is rejected.
        // LowValue is set back to e.OldValue and ValueUpdated is not executed.
        if (e.NewValue < HighValue)
        {
            LowValue = e.NewValue;
            // The tuple is built from the getters, so it carries the clamped values, not the raw
            // ones.
            ValueUpdated?.Execute(new Tuple<double, double>(LowValue, HighValue));
        }
        else
        {
            LowValue = e.OldValue;
        }
    }

    void highStepper_StepperValueChanged(object sender, StepperControlEventArgs e)
    {
        // Mirror of the low stepper check. Example: with LowValue 20, a new high value of 20 or
        // less is rejected and replaced by e.OldValue.
        if (e.NewValue > LowValue)
        {
            HighValue = e.NewValue;
            ValueUpdated?.Execute(new Tuple<double, double>(LowValue, HighValue));
        }
        else
        {
            HighValue = e.OldValue;
        }
    }
    #endregion Events
}
