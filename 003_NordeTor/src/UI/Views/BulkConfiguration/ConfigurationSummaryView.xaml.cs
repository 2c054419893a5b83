/*
 * Summary view that exposes a remove-configuration command and a view-mode flag as bindable
 * properties, so a parent page can bind both.
 */
using NordeTor.UI.Controls.Components;
using System.Windows.Input;

namespace NordeTor.UI.Views.BulkConfiguration;

public partial class ConfigurationSummaryView : AnimatedBorder
{
    public ConfigurationSummaryView()
    {
        InitializeComponent();
    }


    public ICommand RemoveConfigurationCommand
    {
        get => (ICommand)GetValue(RemoveConfigurationCommandProperty);
        set => SetValue(RemoveConfigurationCommandProperty, value);
    }

    public bool IsViewMode
    {
        get => (bool)GetValue(IsViewModeProperty);
        set => SetValue(IsViewModeProperty, value);
    }

    /// <summary>
    /// Defaults to null, so no remove action exists until one is bound; bindings default to
    /// two-way.
    /// </summary>
    public static readonly BindableProperty RemoveConfigurationCommandProperty =
        BindableProperty.Create(nameof(RemoveConfigurationCommand), typeof(ICommand), typeof(ConfigurationSummaryView), null, BindingMode.TwoWay);

    /// <summary>
    /// Defaults to false; two-way by default, so a value set inside the view flows back to the
    /// bound source.
    /// </summary>
    public static readonly BindableProperty IsViewModeProperty =
        BindableProperty.Create(nameof(IsViewMode), typeof(bool), typeof(ConfigurationSummaryView), false, BindingMode.TwoWay);
}
