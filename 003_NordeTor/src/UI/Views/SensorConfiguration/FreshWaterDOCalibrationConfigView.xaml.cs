/*
 * Code-behind for a view bound to a FreshWaterDOCalibrationConfig, which re-lays out the
 * dOCalibrationInfo expander on the main thread whenever the view model raises HandleUpdateUI.
 * When that expander opens, it hands the expander to the shared UIUtilities to close expanders and
 * then scroll to it.
 */
using System.ComponentModel;
using LightInject;
using CommunityToolkit.Maui.Views;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.ViewModels.ConfigViewModels;

namespace NordeTor.UI.Views.SensorConfiguration;

public partial class FreshWaterDOCalibrationConfigView : ContentView
{
    private readonly UIUtilities _uiUtilities;

    /// <summary>
    /// Null when the binding context is not a FreshWaterDOCalibrationConfig;
    /// OnBindingContextChanged checks it before use.
    /// </summary>
    public FreshWaterDOCalibrationConfig ViewModel => BindingContext as FreshWaterDOCalibrationConfig;

    public FreshWaterDOCalibrationConfigView()
    {
        InitializeComponent();
        // Resolved from the container once per view and kept for the expander handler.
        _uiUtilities = Bootstrapper.Container.GetInstance<UIUtilities>();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // Other context types get no update subscription.
        if (ViewModel is { } viewModel)
            viewModel.HandleUpdateUI += ViewModel_HandleUpdateUI;
    }

    private void ViewModel_HandleUpdateUI(object sender, EventArgs e)
    {
        // Posting ForceLayout keeps layout on the UI thread whichever thread raised the event.
        MainThread.BeginInvokeOnMainThread(dOCalibrationInfo.ForceLayout);
    }

    private void DOCalibrationInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Only a change to expanded counts; collapsing and other properties are ignored.
        if (e.PropertyName == Expander.IsExpandedProperty.PropertyName && dOCalibrationInfo!.IsExpanded)
        {
            _uiUtilities.CloseExpanderControls(dOCalibrationInfo);
            _uiUtilities.ScrollToExpander(dOCalibrationInfo);
        }
    }
}
