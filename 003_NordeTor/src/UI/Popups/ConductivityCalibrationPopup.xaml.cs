/*
 * A MAUI page that hosts a conductivity calibration and hands an injected calibration process to a
 * view model taken from the container. Appearing sets the view model as binding context, which
 * passes the process to its Init, and subscribes to its calibration-start event. That event
 * scrolls to the progress bar. Disappearing unsubscribes.
 */
using LightInject;
using Microsoft.Maui.Controls.Shapes;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.ViewModels.ConnectedServices;
using NordeTor.UI.Utilities;
using LorraVex.Devices.Calibration.Conductivity;
using LorraVex.Utilities;
using System;
using System.Threading.Tasks;
using NordeTor.UI.Controls.Components;

namespace NordeTor.UI.Popups;

public partial class ConductivityCalibrationPopup : ContentPage
{
    /// <summary>
    /// Resolved from the container once per page instance rather than passed to the constructor.
    /// </summary>
    private readonly ConductivityCalibrationPopupViewModel vm = Bootstrapper.Container.GetInstance<ConductivityCalibrationPopupViewModel>();

    private readonly IConductivityCalibrationProcess _calibration;

    public ConductivityCalibrationPopup(IConductivityCalibrationProcess calibration)
    {
        InitializeComponent();
        _calibration = calibration;
        SizeChanged += ConductivityCalibrationPopup_SizeChanged;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Assigning a different BindingContext raises OnBindingContextChanged, which calls Init
        // with the process before vm.OnAppearing runs.
        BindingContext = vm;
        vm.StartedCalibration += Vm_StartedCalibration;
        vm.OnAppearing();
    }

    private void Vm_StartedCalibration(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(async () =>
        {
            // ConfigureAwait(true) keeps the continuation on the dispatcher so the scroll call
            // runs on the UI thread.
            await Task.Delay(500).ConfigureAwait(true);
            await calibStepScroll.ScrollToAsync(indeterminateProgressbar, ScrollToPosition.MakeVisible, true);
        });
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Pairs with the subscription in OnAppearing, so repeated appearances do not stack
        // duplicate handlers.
        vm.StartedCalibration -= Vm_StartedCalibration;
        vm.OnDisAppearing();
    }

    private void ConductivityCalibrationPopup_SizeChanged(object sender, EventArgs e)
    {
        if (DeviceInfo.Idiom.IsEqualsToAny(DeviceIdiom.Desktop, DeviceIdiom.Tablet))
        {
            container.HeightRequest = 500;
        }
        else if (DeviceDisplay.Current.MainDisplayInfo.Orientation == DisplayOrientation.Portrait)
        {
            container.HeightRequest = 500;
        }
        else
        {
            // A value of -1 clears the request, letting landscape phones size the container to its
            // content.
            container.HeightRequest = -1;
        }
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        (BindingContext as ConductivityCalibrationPopupViewModel)?.Init(_calibration);
    }

    private void Entry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Validation runs only while one of these entries has focus, so text set by bindings while
        // unfocused is not checked here.
        if (conduEntry.IsFocused || currentTemp.IsFocused)
            (BindingContext as ConductivityCalibrationPopupViewModel)?.IsValid();
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the hardware back press, so the page cannot be dismissed that
        // way.
        return true;
    }

    private void condSolutionIndexChanged(object sender, EventArgs e)
    {
        (BindingContext as ConductivityCalibrationPopupViewModel)?.ReferenceSolutionIndexChanged();
    }
}
