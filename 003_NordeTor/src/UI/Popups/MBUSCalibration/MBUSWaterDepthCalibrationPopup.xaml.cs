/*
 * Runs a water-depth calibration page. The page resolves its view model from the container when it
 * is built, binds it on each appearance and initialises it with the calibration process passed to
 * the constructor. Taps, a button click and focus on the density entry all switch the view model
 * to manual water density. Edits in the two entries trigger validation, and the back button is
 * swallowed.
 */
using LightInject;
using NordeTor.UI.ViewModels.MBUSCalibration;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Popups.MBUSCalibration;

using LorraVex.Devices.Calibration;

public partial class MBUSWaterDepthCalibrationPopup : ContentPage
{
    private readonly ICalibrationProcess _calibrationProcess;
    /// <summary>
    /// Resolved once per page instance, so repeated appearances reuse the same view model.
    /// </summary>
    private readonly MBUSWaterDepthCalibrationPopupViewModel vm = Bootstrapper.Container.GetInstance<MBUSWaterDepthCalibrationPopupViewModel>();

    public MBUSWaterDepthCalibrationPopup(ICalibrationProcess calibrationProcess)
    {
        InitializeComponent();

        _calibrationProcess = calibrationProcess;

    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        BindingContext = vm;
        vm.OnAppearing();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        vm.OnDisAppearing();
    }


    protected override void OnBindingContextChanged()
	{
		base.OnBindingContextChanged();

        // Fires when OnAppearing assigns the context, after the constructor stored the calibration
        // process; a null context returns early.
        var viewModel = (MBUSWaterDepthCalibrationPopupViewModel)BindingContext;
		if (viewModel == null)
		{
			return;
		}

		viewModel.Init(_calibrationProcess);
	}

	private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
	{
		UpdateManualEntry();
	}

	private void ManualEntryButton_Clicked(object sender, EventArgs e)
	{
		UpdateManualEntry();
	}

	private void WaterDensityEntry_Focused(object sender, FocusEventArgs e)
    {
        UpdateManualEntry();
    }
	private void Entry_TextChanged(object sender, TextChangedEventArgs e)
	{
		// Validates only while one of the two entries has focus, so text changes made without
		// focus skip validation.
		if (refWaterLevel.IsFocused || waterDensity.IsFocused)
		{
			var viewModel = (MBUSWaterDepthCalibrationPopupViewModel)BindingContext;
			if (viewModel == null)
			{
				return;
			}

			viewModel.Validate();
		}
	}

	private void UpdateManualEntry()
	{
		var viewModel = (MBUSWaterDepthCalibrationPopupViewModel)BindingContext;
		// Only ever turns manual density on; nothing here turns it back off.
		if(!viewModel.IsManualWaterDensity)
        {
			viewModel.IsManualWaterDensity = !viewModel.IsManualWaterDensity;
		}
	}

	protected override bool OnBackButtonPressed()
	{
		// Always return true to disable back button
		return true;
	}
}
