/*
 * Popup page for a calibration process: the container-supplied view model is initialized with the
 * process on each appearance, becomes the binding context, and revalidates on every entry text
 * change.
 */
using NordeTor.UI.ViewModels.LoggerCalibration;
using NordeTor.UI.Utilities;
using LorraVex.Devices.Calibration.DO;
using LightInject;

namespace NordeTor.UI.Popups;

public partial class U26DoCalibrationPopup : BasePopupPage
{
    readonly U26DoCalibrationProcess calibrationProcess;
    readonly U26DoCCalibrationPopupViewModel vm = Bootstrapper.Container.GetInstance<U26DoCCalibrationPopupViewModel>();
    public U26DoCalibrationPopup(U26DoCalibrationProcess process)
    {
        InitializeComponent();
        calibrationProcess = process;
    }

	protected override void OnAppearing()
	{
		base.OnAppearing();
		vm.OnAppearing();
		vm.Init(calibrationProcess);
        // Assigned after Init, so bindings first read the view model with the process already
        // loaded.
        BindingContext = vm;
    }

	protected override void OnDisappearing()
	{
		base.OnDisappearing();
		vm.OnDisAppearing();
	}

	/// <summary>
	/// Reads the view model through BindingContext, which OnAppearing sets.
	/// </summary>
	private void Entry_TextChanged(object sender, TextChangedEventArgs e)
	{
        ((U26DoCCalibrationPopupViewModel)BindingContext).Validate();
	}
}
