/*
 * Shows the CO2 altitude settings and passes user edits to the CO2AltitudeConfig view model held
 * in BindingContext. Toggling the switch, picking an option or leaving the entry saves through the
 * view model, and leaving the entry also reports a sensor change. Expanding co2Field closes other
 * expanders and scrolls to it.
 */
using CommunityToolkit.Maui.Views;
using LightInject;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.EventArguments;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.ViewModels.ConfigViewModels;

namespace NordeTor.UI.Views.SensorConfiguration;

public partial class CO2AltituteConfigView : ContentView
{
    private readonly UIUtilities _uiUtilities;

    public CO2AltitudeConfig? ViewModel
    {
        get
        {
            return BindingContext as CO2AltitudeConfig;
        }
    }

    public CO2AltituteConfigView()
    {
        InitializeComponent();
        // Expander helpers come from the shared LightInject container, since this constructor
        // takes no arguments.
        _uiUtilities = Bootstrapper.Container.GetInstance<UIUtilities>();
    }
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        if (ViewModel != null)
            ViewModel.HandleUpdateUI += ViewModel_HandleUpdateUI;
    }

    private void ViewModel_HandleUpdateUI(object sender, EventArgs e)
    {
        // The relayout of co2Field is queued onto the main thread, whichever thread the view model
        // raised the event on.
        MainThread.BeginInvokeOnMainThread(() => 
        {
            co2Field.ForceLayout();
        });
    }

    void Switch_Toggled(System.Object sender, ToggledEventArgs e)
    {
        // A cleared binding context also resets the switch, with no view model to save to.
        ViewModel?.SaveTapped();
    }

    void Entry_Unfocused(System.Object sender, FocusEventArgs e)
    {
        ViewModel.SaveTapped();
        ViewModel.InvokeSensorChange();
    }

    void Options_ItemTapped(System.Object sender, OptionSelectEventArgs e)
    {
        ViewModel.SaveTapped();
    }

    private void co2Field_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only expanding co2Field acts here, so collapsing it or changes to other properties are
        // ignored.
        if (e.PropertyName == Expander.IsExpandedProperty.PropertyName && co2Field.IsExpanded)
        {
            _uiUtilities.CloseExpanderControls(co2Field);
            _uiUtilities.ScrollToExpander(co2Field);
        }
    }
}
