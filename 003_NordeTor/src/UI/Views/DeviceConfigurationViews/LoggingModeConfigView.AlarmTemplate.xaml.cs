/*
 * Builds, in code, the alarm configuration layout for the logging mode view. The layout is a
 * padded stack holding a sensor name label, a configuration message label and an alarm stepper,
 * all bound by property name to whatever binding context the layout inherits. The constructor only
 * loads the XAML part of the view.
 */
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.MarkupExtensions;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.ListView;

namespace NordeTor.UI.Views.DeviceConfigurationViews;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LoggingModeConfigView : ContentView
{
    public LoggingModeConfigView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Each call returns a new layout. The binding paths are plain strings, so the context must
    /// expose these property names for the bindings to take effect.
    /// </summary>
    private object LoadAlarmConfigurationTemplate()
    {
        var layout = new StackLayout { Padding = new Thickness(5) };
        layout.SetBinding(VisualElement.IsVisibleProperty, "IsAlarmConfigurationVisible");
        // -1 leaves the height unset, so the stack sizes to its children.
        layout.HeightRequest = -1;

        var sensorNameLabel = new Label();
        sensorNameLabel.SetBinding(Label.TextProperty, "SensorName");
        sensorNameLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        layout.Children.Add(sensorNameLabel);

        // The view's own resources are checked first, with the application's resources as the
        // fallback. Whatever is found must be an IValueConverter, or the cast on the next binding
        // throws.
        var inverter = Resources.TryGetValue("Inverter", out var resource)
            ? resource
            : Application.Current?.Resources["Inverter"];

        var configMessageLabel = new Label();
        // The message's visibility comes from IsEnabled passed through this converter, while the
        // stepper binds IsEnabled directly. That makes one flag control both elements.
        configMessageLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEnabled", converter: (IValueConverter)inverter));
        configMessageLabel.SetBinding(Label.TextProperty, "ConfigMessage");
        configMessageLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        layout.Children.Add(configMessageLabel);

        var alarmStepper = new OnsetAlarmStepper { Margin = new Thickness(0) };
        alarmStepper.SetBinding(OnsetAlarmStepper.HighValueProperty, "HighAlarmValue");
        alarmStepper.SetBinding(OnsetAlarmStepper.IsHighEditableProperty, "IsHighAlarmEditable");
        alarmStepper.SetBinding(OnsetAlarmStepper.IsHighEnabledProperty, "IsHighAlarmEnabled");
        alarmStepper.SetBinding(OnsetAlarmStepper.IsLowEditableProperty, "IsLowAlarmEditable");
        alarmStepper.SetBinding(OnsetAlarmStepper.IsLowEnabledProperty, "IsLowAlarmEnabled");
        alarmStepper.SetBinding(VisualElement.IsVisibleProperty, "IsEnabled");
        alarmStepper.SetBinding(OnsetAlarmStepper.LowValueProperty, "LowAlarmValue");
        alarmStepper.SetBinding(OnsetAlarmStepper.MaxProperty, "Max");
        alarmStepper.SetBinding(OnsetAlarmStepper.MinProperty, "Min");
        alarmStepper.SetBinding(OnsetAlarmStepper.StepByProperty, "StepBy");
        // The two update properties are bound to commands on the context, so the stepper's changes
        // reach it through those commands.
        alarmStepper.SetBinding(OnsetAlarmStepper.ValueUpdatedProperty, "AlarmValueUpdatedCommand");
        alarmStepper.SetBinding(OnsetAlarmStepper.LoggingOptionUpdatedProperty, "AlarmLoggingOptionUpdatedCommand");
        layout.Children.Add(alarmStepper);

        return layout;
    }
}
