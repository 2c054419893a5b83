/*
 * Page for entering a calibration constant, serial number and date: the view model comes from the
 * container once per page, is bound and notified on every appearance, and validation runs on
 * typing in either entry.
 */
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.MX2300Calibration;
using LightInject;

namespace NordeTor.UI.Popups.MX2300Calibration;

public partial class VelravikCalibrationConstantPopup : ContentPage
{
    readonly VelravikCalibrationConstantPopupViewModel vm = Bootstrapper.Container.GetInstance<VelravikCalibrationConstantPopupViewModel>();
    public VelravikCalibrationConstantPopup()
    {
        InitializeComponent();
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        BindingContext = vm;
        vm.OnAppearing();
    }
    private void ConstantEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Only user typing validates; text set while the entry is unfocused, such as from the
        // binding, is skipped.
        if (velravikConstant.IsFocused)
        {
            vm.ValidateCommand.Execute(null);
        }
    }
    private void SNEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (serialNumberEntry.IsFocused)
        {
            vm.ValidateCommand.Execute(null);
        }
    }
    private void LabelDatePicker_Tapped(object? sender, Microsoft.Maui.Controls.TappedEventArgs e)
    {
        datePicker.IsOpen = true;
    }
}
