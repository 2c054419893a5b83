/*
 * Forwards each time chosen in this view's picker to its bound logging-interval view model.
 */
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels;

namespace NordeTor.UI.Views.DeviceConfigurationViews;

public partial class SingleIntervalConfigView : ContentView
{
    public SingleIntervalConfigView(Dictionary<string, object> config)
    {
        InitializeComponent();
    }

    /// <summary>
    /// BindingContext must be a LoggingIntervalConfigViewCellViewModel when the time changes, or
    /// the cast throws.
    /// </summary>
    private void TimePicker_TimeChanged(object sender, TimeSpan span)
    {
        ((LoggingIntervalConfigViewCellViewModel)BindingContext).TimeUpdated(span);
    }
}
