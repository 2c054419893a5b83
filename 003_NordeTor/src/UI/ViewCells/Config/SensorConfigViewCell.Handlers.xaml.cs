/*
 * Sensor configuration cell event handlers that filter property-change notifications down to
 * visibility changes and enabled-state changes, and pass only those on to OnExpanderAware with the
 * original sender and arguments. A text-change handler picks a string helper for the sensor name
 * depending on whether the new text is empty.
 */
using System.ComponentModel;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Layouts;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Utilities.DynamicUI;

namespace NordeTor.UI.ViewCells.Config;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SensorConfigViewCell : BaseConfigViewCell, IExpanderAware
{
    public SensorConfigViewCell()
	{
        InitializeComponent();
    }

    private void alarmConfiguration_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Any other property change on the sender is ignored, so OnExpanderAware hears only of
        // visibility changes from this source.
        if (e.PropertyName == nameof(Expander.IsVisible))
        {
            OnExpanderAware(sender, e);
        }
    }

    private void channelName_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only enabled-state changes are forwarded, unlike the handler above, which reacts only to
        // visibility.
        if (e.PropertyName == nameof(Expander.IsEnabled))
        {
            OnExpanderAware(sender, e);
        }
    }

    private void sensorNameEntry_TextChanged(object? sender, TextChangedEventArgs e)
    {
        if (e.NewTextValue.Length == 0)
        {
            e.NewTextValue.EmptyStringAsWhiteSpace();
        }
        else
        {
            e.NewTextValue.RemoveLeadingAndTrailingWhiteSpace();
        }
    }
}
