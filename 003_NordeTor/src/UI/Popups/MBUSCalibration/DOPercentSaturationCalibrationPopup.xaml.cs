/*
 * Code-behind for a popup that runs a DO percent saturation calibration. The constructor keeps the
 * calibration process. On appearing, assigning the view model as binding context triggers
 * OnBindingContextChanged, which passes that process to the view model's Init before the view
 * model's own OnAppearing runs. Container height follows device idiom and orientation, and typing
 * in the pressure entry revalidates the view model.
 */
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.ViewModels.MBUSCalibration;
using LorraVex.Abstractions.Devices.Calibration.DO;
using LorraVex.Utilities;

namespace NordeTor.UI.Popups.MBUSCalibration;

public partial class DOPercentSaturationCalibrationPopup
{
    private readonly DOPercentSaturationCalibrationPopupViewModel vm = Utilities.Bootstrapper.Container.GetInstance<DOPercentSaturationCalibrationPopupViewModel>();
    private readonly IDOPercentSaturationCalibrationProcess _calibration;

    /// <summary>
    /// Initializes a new instance of the <see cref="DOPercentSaturationCalibrationPopup"/> class.
    /// </summary>
    /// <param name="calibrationProcess">Calbration process.</param>
    public DOPercentSaturationCalibrationPopup(IDOPercentSaturationCalibrationProcess calibrationProcess)
    {
        InitializeComponent();
        _calibration = calibrationProcess;
        container.SizeChanged += DOPctCalibrationPopup_SizeChanged;
    }

    /// <inheritdoc/>
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Assigning the binding context first runs OnBindingContextChanged, so Init gets the
        // calibration process before the view model's OnAppearing call.
        BindingContext = vm;
        vm.OnAppearing();
    }

    /// <inheritdoc/>
    protected override void OnDisappearing()
    {
        container.SizeChanged -= DOPctCalibrationPopup_SizeChanged;
        base.OnDisappearing();
        vm.OnDisAppearing();
    }

    /// <inheritdoc/>
    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the hardware back button, so it cannot dismiss the popup.
        return true;
    }

    private void DOPctCalibrationPopup_SizeChanged(object sender, EventArgs e)
    {
        if (UtilityMethods.IsEqualsToAny(DeviceInfo.Idiom, DeviceIdiom.Desktop, DeviceIdiom.Tablet))
        {
            container.HeightRequest = 500;
        }
        else if (DeviceDisplay.Current.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
        {
            container.HeightRequest = 500;
        }
        else
        {
            // -1 clears the height request, letting the layout size the container from its content
            // in portrait on phones.
            container.HeightRequest = -1;
        }
    }

    /// <inheritdoc/>
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext is not DOPercentSaturationCalibrationPopupViewModel viewModel)
        {
            return;
        }

        viewModel.Init(_calibration);
    }

    private void Entry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // The focus check means text set while the entry is unfocused, such as through binding,
        // does not trigger validation.
        if (pressureEntry.IsFocused)
        {
            var viewModel = BindingContext as DOPercentSaturationCalibrationPopupViewModel;
            viewModel.IsValid();
        }
    }
}
