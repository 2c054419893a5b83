/*
 * Code-behind for a calibration popup that hands an injected calibration process to a view model
 * resolved from the shared container. Setting the binding context in OnAppearing raises
 * OnBindingContextChanged, so vm.Init runs with the stored process before vm.OnAppearing.
 * Container height follows device idiom and orientation on every size change.
 */
namespace NordeTor.UI.Popups.MBUSCalibration;

using System.Diagnostics.CodeAnalysis;
using LightInject;
using Microsoft.Maui.Devices;
using NordeTor.UI.ViewModels.MBUSCalibration;
using LorraVex.Devices.Calibration.DO;
using LorraVex.Utilities;

public partial class DOConcentrationCalibrationPopup
{
    private readonly IDOConcentrationCalibrationProcess _calibration;
    /// <summary>
    /// Resolved when the popup is constructed, before the constructor body runs.
    /// </summary>
    private readonly DOConcentrationCalibrationPopupViewModel vm = NordeTor.UI.Utilities.Bootstrapper.Container.GetInstance<DOConcentrationCalibrationPopupViewModel>();

    public DOConcentrationCalibrationPopup(IDOConcentrationCalibrationProcess calibrationProcess)
    {
        this.InitializeComponent();
        this._calibration = calibrationProcess;
        this.SizeChanged += this.DOConcentrationCalibrationPopup_SizeChanged;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        this.BindingContext = this.vm;
        this.vm.OnAppearing();
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the hardware back press, so it cannot dismiss the popup.
        return true;
    }

    protected override void OnDisappearing()
    {
        this.SizeChanged -= this.DOConcentrationCalibrationPopup_SizeChanged;
        base.OnDisappearing();
        this.vm.OnDisAppearing();
    }

    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<UpgradeOnly>")]
    private void DOConcentrationCalibrationPopup_SizeChanged(object sender, EventArgs e)
    {
        // Desktop and tablet always get 500; a phone gets 500 only in portrait, and in landscape
        // -1 clears the request so layout sizes the container.
        if (DeviceInfo.Idiom.IsEqualsToAny(DeviceIdiom.Desktop, DeviceIdiom.Tablet))
        {
            this.container.HeightRequest = 500;
        }
        else if (DeviceDisplay.Current.MainDisplayInfo.Orientation == DisplayOrientation.Portrait)
        {
            this.container.HeightRequest = 500;
        }
        else
        {
            this.container.HeightRequest = -1;
        }
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // A null or other binding context skips Init.
        if (this.BindingContext is not DOConcentrationCalibrationPopupViewModel vm)
        {
            return;
        }

        vm.Init(this._calibration);
    }

    private void Entry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Text set while neither entry has focus, such as by a binding, does not trigger
        // validation.
        if (this.currentRef.IsFocused || this.salinty.IsFocused)
        {
            (this.BindingContext as DOConcentrationCalibrationPopupViewModel)?.IsValid();
        }
    }
}
