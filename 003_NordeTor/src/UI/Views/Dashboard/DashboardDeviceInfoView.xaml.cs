/*
 * Shows a device's sensors, filling the list only after a short delay each time the binding
 * context changes, and shows a loader until then. OnBindingContextChanged arms a one-shot timer
 * and, if channels are already selected, fills the list at once. The timer callback then hides the
 * loader and binds the sensors on the main thread. Tapping a channel flips its selection and
 * reports it to the shared SensorSelectorViewModel.
 */
using System.Threading;
using System.Windows.Input;
using LightInject;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.BL.Models;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Dashboard;

namespace NordeTor.UI.Views.Dashboard;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DashboardDeviceInfoView : AnimatedBorder
{
    /// <summary>
    /// Delay in milliseconds before the sensor list is filled.
    /// </summary>
    private const int LAZY_LOAD_TIME = 400;
    private System.Threading.Timer? sensorLoader;

    public DashboardDeviceInfoView()
    {
        // With only a callback given, the timer stays idle until OnBindingContextChanged arms it.
        sensorLoader = new(UpdateSensorList);

        InitializeComponent();
        OnChannelTappedCommand = new Command<SelectableData<WidgetChannel>>(ChannelTapped);
    }

    public ICommand OnChannelTappedCommand { get; set; }

    void ChannelTapped(SelectableData<WidgetChannel> channelData)
    {
        var sensorSelector = Bootstrapper.Container.GetInstance<SensorSelectorViewModel>();

        // The flip comes first, so the branch below acts on the new state.
        channelData.IsSelected = !channelData.IsSelected;
        if (channelData.IsSelected)
        {
            sensorSelector.OnSensorSelected(channelData);
        }
        else
        {
            sensorSelector.OnChannelDeselected(channelData.Data);
        }
    }

    void UpdateSensorList(object? state)
    {
        // Runs on a timer thread, so it exits without touching the UI when there is no context.
        if (BindingContext is null)
        {
            return;
        }
        MainThread.BeginInvokeOnMainThread(() =>
        {
            // Turn off loader and stop timer
            loading.IsVisible = false;
            // Disarms the timer until the next context change re-arms it.
            sensorLoader?.Change(Timeout.Infinite, Timeout.Infinite);
            BindableLayout.SetItemsSource(flex, (BindingContext as DeviceSensorsInfo)?.Sensors);
        });
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Lazy Load the collection of Sensors
        sensorLoader?.Change(LAZY_LOAD_TIME, 0);

        // If Channels HAVE been selected... this is for our cached memory
        if (BindingContext is DeviceSensorsInfo info && info.IsChannelSelected)
        {
            BindableLayout.SetItemsSource(flex, (BindingContext as DeviceSensorsInfo)?.Sensors);
            loading.IsVisible = false;
        }
        // If Channels HAVE NOT been selected
        else
        {
            // Clears any items left from the previous context while the delayed load is pending.
            BindableLayout.SetItemsSource(flex, null);
            loading.IsVisible = true;
        }
    }
}
