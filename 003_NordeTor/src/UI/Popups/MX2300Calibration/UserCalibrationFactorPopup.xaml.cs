/*
 * A page that takes its view model from the container, binds it each time the page appears,
 * validates the calibration factor while the user types, and on Android hides the dialog when the
 * page disappears.
 */
using System.Diagnostics.CodeAnalysis;
using LightInject;
using Microsoft.Maui.Devices;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.MX2300Calibration;

namespace NordeTor.UI.Popups.MX2300Calibration;

public partial class UserCalibrationFactorPopup : ContentPage
{

    private readonly UserCalibrationFactorViewModel vm = Bootstrapper.Container.GetInstance<UserCalibrationFactorViewModel>();

    public UserCalibrationFactorPopup()
    {
        InitializeComponent();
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

        if (DeviceInfo.Current.Platform == DevicePlatform.Android)
        {
            BaseViewModel.NavigationService.HideDialog();
        }
    }

    void Entry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Validation runs only while the field has focus, so text set from code while unfocused is
        // not validated.
        if (calibFactor.IsFocused)
            vm.ValidateCommand.Execute(null);
    }
}
