/*
 * Declares the bindable properties of a control that holds a low and a high value, each with its
 * own enabled and editable flags, plus a range, description labels and a command. The enabled
 * flags and both values bind TwoWay, so changes made inside the control flow back to the bound
 * source. All other properties only flow in. Every change to either value goes through a static
 * callback.
 */
using System.Windows.Input;

namespace NordeTor.UI.Controls.Components;
public partial class OnsetAlarmSlider : ContentView
{
    #region BindableProperties
    /// <summary>
    /// Typed as ICommand and bound OneWay, so the control reads the command from the source but
    /// never replaces it.
    /// </summary>
    public static readonly BindableProperty ValueUpdatedProperty
        = BindableProperty.Create(nameof(ValueUpdated), typeof(ICommand), typeof(OnsetAlarmSlider), default, BindingMode.OneWay);

    /// <summary>
    /// Defaults to true, so the low end starts enabled when nothing is bound.
    /// </summary>
    public static readonly BindableProperty IsLowEnabledProperty
        = BindableProperty.Create(nameof(IsLowEnabled), typeof(bool), typeof(OnsetAlarmSlider), true, BindingMode.TwoWay);

    /// <summary>
    /// Bound OneWay: the source decides whether the low value may be edited, and the control cannot
    /// change that setting.
    /// </summary>
    public static readonly BindableProperty IsLowEditableProperty
        = BindableProperty.Create(nameof(IsLowEditable), typeof(bool), typeof(OnsetAlarmSlider), true, BindingMode.OneWay);

    public static readonly BindableProperty IsHighEnabledProperty
        = BindableProperty.Create(nameof(IsHighEnabled), typeof(bool), typeof(OnsetAlarmSlider), true, BindingMode.TwoWay);

    public static readonly BindableProperty IsHighEditableProperty
        = BindableProperty.Create(nameof(IsHighEditable), typeof(bool), typeof(OnsetAlarmSlider), true, BindingMode.OneWay);

    /// <summary>
    /// Defaults to negative infinity, and Max to positive infinity, so the range has no bounds
    /// until a binding sets finite limits.
    /// </summary>
    public static readonly BindableProperty MinProperty
        = BindableProperty.Create(nameof(Min), typeof(double), typeof(OnsetAlarmSlider), double.NegativeInfinity, BindingMode.OneWay);

    public static readonly BindableProperty MaxProperty
        = BindableProperty.Create(nameof(Max), typeof(double), typeof(OnsetAlarmSlider), double.PositiveInfinity, BindingMode.OneWay);

    public static readonly BindableProperty MinDescProperty
        = BindableProperty.Create(nameof(MinDesc), typeof(string), typeof(OnsetAlarmSlider), "", BindingMode.OneWay);

    public static readonly BindableProperty MaxDescProperty
        = BindableProperty.Create(nameof(MaxDesc), typeof(string), typeof(OnsetAlarmSlider), "", BindingMode.OneWay);

    public static readonly BindableProperty SecondaryMinDescProperty
        = BindableProperty.Create(nameof(SecondaryMinDesc), typeof(string), typeof(OnsetAlarmSlider), "", BindingMode.OneWay);

    public static readonly BindableProperty SecondaryMaxDescProperty
        = BindableProperty.Create(nameof(SecondaryMaxDesc), typeof(string), typeof(OnsetAlarmSlider), "", BindingMode.OneWay);

    /// <summary>
    /// Each change calls LowAlarmValueChanged, whether the new value came from the binding or from
    /// the control.
    /// </summary>
    public static readonly BindableProperty LowValueProperty
        = BindableProperty.Create(nameof(LowValue), typeof(double), typeof(OnsetAlarmSlider), double.NegativeInfinity, BindingMode.TwoWay, propertyChanged: LowAlarmValueChanged);

    /// <summary>
    /// Mirrors the low value: changes call HighAlarmValueChanged, and the default is positive
    /// infinity.
    /// </summary>
    public static readonly BindableProperty HighValueProperty
        = BindableProperty.Create(nameof(HighValue), typeof(double), typeof(OnsetAlarmSlider), double.PositiveInfinity, BindingMode.TwoWay, propertyChanged: HighAlarmValueChanged);

    #endregion
}
