/*
 * A numeric stepper control for .NET MAUI. It shows a double in an entry with increment and
 * decrement buttons, and the bounds, step and display format are bindable properties. A value can
 * change in three ways: a button tap, typed text passed to StoppedTypingCommand, or a binding.
 * Each one sets StepperValue, and OnPropertyChanged catches that change to clamp the value to the
 * minimum and maximum and redraw the entry on the main thread. Button taps and typed edits also
 * raise StepperValueChanged with the old and new values, but binding-driven changes do not.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Microsoft.Maui.Controls.Shapes;
using NordeTor.BL.Helpers;

namespace NordeTor.UI.Controls.Components;

public partial class OnsetStepper
{

    /// <summary>
    /// Step size added or subtracted by the buttons. The buttons convert it to decimal, so values
    /// such as 0.1 step without binary drift.
    /// </summary>
    public static readonly BindableProperty IncrementByProperty = BindableProperty.Create(
        nameof(IncrementBy), typeof(double), typeof(OnsetStepper), 1.0);

    /// <summary>
    /// Two-way, so clamped and stepped values flow back to the bound source.
    /// </summary>
    public static readonly BindableProperty StepperValueProperty = BindableProperty.Create(
        nameof(StepperValue), typeof(double), typeof(OnsetStepper), 1.0,
        BindingMode.TwoWay);

    /// <summary>
    /// The default of double.MaxValue leaves the value effectively unbounded above.
    /// </summary>
    public static readonly BindableProperty MaximumStepperValueProperty = BindableProperty.Create(
        nameof(MaximumStepperValue), typeof(double), typeof(OnsetStepper), double.MaxValue);

    public static readonly BindableProperty MinimumStepperValueProperty = BindableProperty.Create(
        nameof(MinimumStepperValue), typeof(double), typeof(OnsetStepper), 0.0);

    public static readonly BindableProperty DefaultStepperValueProperty = BindableProperty.Create(
        nameof(DefaultStepperValue), typeof(double), typeof(OnsetStepper), 1.0);

    public static readonly BindableProperty LabelFormatProperty = BindableProperty.Create(
        nameof(LabelFormat), typeof(string), typeof(OnsetStepper));

    public delegate void StepperValueHandler(object sender, StepperControlEventArgs e);

    public event StepperValueHandler? StepperValueChanged;

    public delegate void StepperEntryFocusedHandler(object sender, EventArgs e);

    public event StepperEntryFocusedHandler? StepperEntryFocused;

    /// <summary>
    /// Value captured at the start of a typed edit. It is compared with the parsed text and sent as
    /// the event's old value. Only OnUserStoppedTyping writes it.
    /// </summary>
    private double _oldValue;

    public double IncrementBy
    {
        get
        {
            try
            {
                return (double)GetValue(IncrementByProperty);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"OnsetStepper Properties get_{nameof(IncrementBy)} threw an exception. {ex.StackTrace}");
                return 1;
            }
        }
        set
        {
            try
            {
                SetValue(IncrementByProperty, value);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"OnsetStepper Properties set_{nameof(IncrementBy)} threw an exception. {ex.StackTrace}");
            }
        }

    }

    public double StepperValue

    {
        get
        {
            try
            {
                return (double)GetValue(StepperValueProperty);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"OnsetStepper Properties get_{nameof(StepperValue)} threw an exception. {ex.StackTrace}");
                // Falls back to DefaultStepperValue rather than the registered default of 1.0. The
                // two differ only when DefaultStepperValue has been changed.
                return DefaultStepperValue;
            }
        }
        set
        {
            try
            {
                SetValue(StepperValueProperty, value);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"OnsetStepper Properties set_{nameof(StepperValue)} threw an exception. {ex.StackTrace}");
            }
        }
    }

    public double MaximumStepperValue
    {
        get
        {
            try
            {
                return (double)GetValue(MaximumStepperValueProperty);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"OnsetStepper Properties get_{nameof(MaximumStepperValue)} threw an exception. {ex.StackTrace}");
                return double.MaxValue;
            }
        }
        set
        {
            try
            {
                SetValue(MaximumStepperValueProperty, value);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"OnsetStepper Properties set_{nameof(MaximumStepperValue)} threw an exception. {ex.StackTrace}");
            }
        }
    }

    public double MinimumStepperValue
    {
        get
        {
            try
            {
                return (double)GetValue(MinimumStepperValueProperty);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"OnsetStepper Properties get_{nameof(MinimumStepperValue)} threw an exception. {ex.StackTrace}");
                return 0;
            }
        }
        set
        {
            try
            {
                SetValue(MinimumStepperValueProperty, value);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"OnsetStepper Properties set_{nameof(MinimumStepperValue)} threw an exception. {ex.StackTrace}");
            }
        }
    }

    public double DefaultStepperValue
    {
        get
        {
            try
            {
                return (double)GetValue(DefaultStepperValueProperty);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"OnsetStepper Properties get_{nameof(DefaultStepperValue)} threw an exception. {ex.StackTrace}");
                return 1;
            }
        }
        set
        {
            try
            {
                SetValue(DefaultStepperValueProperty, value);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"OnsetStepper Properties set_{nameof(DefaultStepperValue)} threw an exception. {ex.StackTrace}");
            }
        }
    }

    public string? LabelFormat
    {
        get
        {
            // Has no try/catch, unlike the other accessors. When this is null, double.ToString
            // uses general ("G") formatting.
            return (string)GetValue(LabelFormatProperty);
        }
        set
        {
            SetValue(LabelFormatProperty, value);
        }
    }

    /// <summary>
    /// Plain auto-property without change notification. Anything that reads it sees only the
    /// instance assigned in the constructor.
    /// </summary>
    public ICommand StoppedTypingCommand { get; private set; }

    public OnsetStepper()
    {
        // Assigned before InitializeComponent, so anything reading it while the XAML loads gets
        // the command instead of null.
        StoppedTypingCommand = new Command<string>(OnUserStoppedTyping);
        InitializeComponent();

        // Thinner border stroke on iOS than on other platforms.
        container.StrokeThickness = DeviceInfo.Current.Platform == DevicePlatform.iOS ? 1 : 2;

        entry.Text = StepperValue.ToString(LabelFormat, CultureInfo.CurrentCulture);
        entry.Focused += OnEntryFocused;
    }

    private void OnUserStoppedTyping(string txtChanged)
    {
        // Parsing and formatting both use the current culture, so "1,5" means 1.5 only where the
        // comma is the decimal separator.
        _oldValue = StepperValue;

        // The return value is ignored. Unparseable text such as "abc" leaves txtChangedDbl at 0,
        // which is then clamped like any other value (with the default minimum of 0 it becomes 0).
        double.TryParse(txtChanged, out var txtChangedDbl);

        // Text that already equals the current value ends here: no set, no reformatting and no
        // event.
        if (_oldValue == txtChangedDbl && !string.IsNullOrEmpty(txtChanged))
        {
            return;
        }

        if (string.IsNullOrEmpty(txtChanged))
        {
            // Empty text restores the previous value. The entry is then rewritten with it, and the
            // event still fires, with old and new values equal.
            txtChangedDbl = _oldValue;
        }

        // Keep the StepperValue within the min and max values
        if (txtChangedDbl < MinimumStepperValue)
        {
            StepperValue = MinimumStepperValue;
        }
        else if (txtChangedDbl > MaximumStepperValue)
        {
            StepperValue = MaximumStepperValue;
        }
        else
        {
            StepperValue = txtChangedDbl;
        }

        // Rewrites the entry with the clamped, formatted value. For example, with a maximum of 10,
        // typing "25" sets StepperValue to 10 and the entry shows "10".
        MainThread.BeginInvokeOnMainThread(() =>
        {
            entry.Text = StepperValue.ToString(LabelFormat, CultureInfo.CurrentCulture);
        });

        // Raised after StepperValue is set, so handlers reading the property see the new value.
        StepperValueChanged?.Invoke(this, new StepperControlEventArgs(_oldValue, StepperValue));
    }

    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        if (propertyName == nameof(StepperValue))
        {
            // Runs for every source of change, including bindings. Assigning the clamped value
            // re-enters this method with an in-range value. If the minimum exceeds the maximum,
            // the value ends at the maximum: with min 5 and max 3, a value of 1 becomes 5 and then
            // 3.
            if (StepperValue < MinimumStepperValue)
            {
                StepperValue = MinimumStepperValue;
            }

            if (StepperValue > MaximumStepperValue)
            {
                StepperValue = MaximumStepperValue;
            }

            // Queued so the entry is only touched on the UI thread. StepperValue is read when the
            // action runs, so the entry shows the latest value even if several updates queue up.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                entry.Text = StepperValue.ToString(LabelFormat, CultureInfo.CurrentCulture);
            });
        }

        base.OnPropertyChanged(propertyName);
    }

    private void OnEntryFocused(object? sender, FocusEventArgs e)
    {
        // Forwards the original sender rather than this control.
        StepperEntryFocused?.Invoke(sender!, new EventArgs());
    }

    private void OnIncrementButtonTapped(object? sender, EventArgs e)
    {
        // If we are already at the max don't increment it
        if (StepperValue < MaximumStepperValue && StepperValue + IncrementBy <= MaximumStepperValue)
        {
            var old = StepperValue;
            // Decimal arithmetic avoids double rounding: 0.1 + 0.2 gives 0.3 here instead of
            // 0.30000000000000004.
            var ds = (decimal)StepperValue;
            ds += (decimal)IncrementBy;
            StepperValue = (double)ds;
            StepperValueChanged?.Invoke(this, new StepperControlEventArgs(old, StepperValue));
        }
    }

    private void OnDecrementButtonTapped(object? sender, EventArgs e)
    {
        // If we are already at the minimum don't decrement it
        if (StepperValue > MinimumStepperValue && StepperValue - IncrementBy >= MinimumStepperValue)
        {
            var old = StepperValue;
            var ds = (decimal)StepperValue;
            ds -= (decimal)IncrementBy;
            StepperValue = (double)ds;
            StepperValueChanged?.Invoke(this, new StepperControlEventArgs(old, StepperValue));
        }
    }

    private void OnContainerSizeChanged(object? sender, EventArgs e)
    {
        // A corner radius of half the height gives pill-shaped ends. It is recomputed on each
        // resize so the ends stay round.
        container.StrokeShape = new RoundRectangle()
        {
            CornerRadius = container.Height / 2
        };
    }
}
