/*
 * Animated border view that takes a configuration group and a summary command from its bindings,
 * through two one-way bindable properties, for its markup to show and invoke.
 */
using System.Windows.Input;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models.BulkConfiguration;

namespace NordeTor.UI.Views.BulkConfiguration;

public partial class SelectConfigurationGroupView : AnimatedBorder
{
    public SelectConfigurationGroupView()
    {
        // Builds the elements declared in the paired XAML markup.
        InitializeComponent();
    }
    
    /// <summary>
    /// Null by default, so the view shows no group until a binding supplies one; OneWay carries
    /// changes only from source to view.
    /// </summary>
    public static readonly BindableProperty ConfigurationGroupProperty = BindableProperty.Create(
        nameof(ConfigurationGroup), typeof(ConfigurationGroup), typeof(SelectConfigurationGroupView),
        defaultValue: null, BindingMode.OneWay);

    public ConfigurationGroup? ConfigurationGroup
    {
        get => (ConfigurationGroup?) GetValue(ConfigurationGroupProperty);
        set => SetValue(ConfigurationGroupProperty, value);
    }
    
    /// <summary>
    /// Also null until bound, so nothing runs if it is invoked before then.
    /// </summary>
    public static readonly BindableProperty ShowGroupSummaryCommandProperty = BindableProperty.Create(
        nameof(ShowGroupSummaryCommand), typeof(ICommand), typeof(SelectConfigurationGroupView),
        defaultValue: null, BindingMode.OneWay);

    public ICommand? ShowGroupSummaryCommand
    {
        get => (ICommand?) GetValue(ShowGroupSummaryCommandProperty);
        set => SetValue(ShowGroupSummaryCommandProperty, value);
    }
}
