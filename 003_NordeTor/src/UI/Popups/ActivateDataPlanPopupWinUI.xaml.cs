/*
 * Shows a data plan activation popup bound to a container-resolved view model, seeded from a tuple
 * of device and two flags, and on each appearance focuses the applicable coupon entry and clears
 * the coupon.
 */
using LightInject;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Mopups.Services;
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ActivateDataPlanPopupWinUI : BasePopupPage
{
    /// <summary>
    /// Field initializer resolves the view model before the constructor body runs.
    /// </summary>
    private readonly ActivateDataPlanViewModel vm = Utilities.Bootstrapper.Container.GetInstance<ActivateDataPlanViewModel>();

    public ActivateDataPlanPopupWinUI(Tuple<LorraVex.Devices.IDevice, bool, bool> parameter)
    {
        InitializeComponent();

        vm.SelectedDevice = parameter.Item1;
        BindingContext = vm;

        vm.IsFromBulkConfig = parameter.Item2;
        vm.ShouldShowNewPlanPurchaseView = parameter.Item3;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // The second entry gets focus only when it is visible.
        if (!vm.ShouldShowNewPlanPurchaseView) 
            couponCodeEntry.Focus();
        else if (couponCodeEntry1.IsVisible)
            couponCodeEntry1.Focus();

        // Clearing here drops any coupon left from an earlier appearance.
        vm.CouponCode = string.Empty;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
    }
}
