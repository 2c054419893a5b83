/*
 * Code-behind for a sensor configuration view bound to a DynamicSensorConfig view model. It passes
 * entry focus loss and text changes on to the view model. When the view model raises
 * HandleUpdateUI, it re-lays out the sensorType expander. When that expander opens, it asks the
 * container-resolved UIUtilities to close other expanders and scroll to it.
 */
namespace NordeTor.UI.Views.SensorConfiguration;

using System.ComponentModel;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DynamicSensorConfigView : ContentView
{
    readonly NordeTor.UI.Utilities.DynamicUI.UIUtilities _uiUtilities;

    public DynamicSensorConfigView()
    {
        InitializeComponent();
        _uiUtilities = NordeTor.UI.Utilities.Bootstrapper.Container.GetInstance<NordeTor.UI.Utilities.DynamicUI.UIUtilities>();
    }

    public DynamicSensorConfig? ViewModel => BindingContext as DynamicSensorConfig;

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        if (ViewModel != null)
        {
            // The handler is attached only when the new context is a DynamicSensorConfig; any
            // other context leaves ViewModel null.
            ViewModel.HandleUpdateUI += new EventHandler(ViewModel_HandleUpdateUI);
        }
    }

    /// <summary>
    /// Layout is queued on the main thread, where UI elements must be touched.
    /// </summary>
    private void ViewModel_HandleUpdateUI(object sender, EventArgs e) => MainThread.BeginInvokeOnMainThread(() =>
                                                                              {
                                                                                  sensorType.ForceLayout();
                                                                              });

    private void Entry_Unfocused(object sender, FocusEventArgs e) => ViewModel.SaveTapped();

    private void ScaledValueEntryUncofused(object sender, FocusEventArgs e)
    {
        // A blank or whitespace-only entry is refilled with its placeholder before the view model
        // recalculates.
        if (string.IsNullOrWhiteSpace(((Entry)sender).Text))
        {
            ((Entry)sender).Text = ((Entry)sender).Placeholder;
        }

        ViewModel.ScaledValueUpdated();
    }

    void sensorType_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Acts only when the expander opens, ignoring closes and other property changes.
        if (e.PropertyName == Expander.IsExpandedProperty.PropertyName && sensorType.IsExpanded)
        {
            _uiUtilities.CloseExpanderControls(sensorType);
            _uiUtilities.ScrollToExpander(sensorType);
        }
    }

    // A cleared binding context also resets the texts, with no view model to update.
    private void ScalingChanged(object sender, TextChangedEventArgs e) => ViewModel?.ScaledValueUpdated();
}
