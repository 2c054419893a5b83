/*
 * Page that takes its view model from the container, fills it from a device-and-flags tuple,
 * clears and focuses the coupon entry on each appearance, and publishes a message when it closes
 * unless it came from bulk configuration.
 */
namespace NordeTor.UI.Popups;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System;
using System.CodeDom.Compiler;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL;
using NordeTor.BL.Messages;
using NordeTor.UI.ViewModels;
using Mopups.Pages;
using NordeTor.UI.Utilities;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ActivateDataPlanPopup : ContentPage
{
    private readonly ActivateDataPlanViewModel vm
        = Bootstrapper.Container.GetInstance<ActivateDataPlanViewModel>();

    public ActivateDataPlanPopup(Tuple<LorraVex.Devices.IDevice, bool, bool> parameter)
    {
        InitializeComponent();

        BindingContext = vm;
        vm.SelectedDevice = parameter.Item1;
        vm.IsFromBulkConfig = parameter.Item2;
        vm.ShouldShowNewPlanPurchaseView = parameter.Item3;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Runs on every appearance, so a code typed during an earlier showing does not carry over.
        vm.CouponCode = string.Empty;
        couponCodeEntry.Focus();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        if (!vm.IsFromBulkConfig)
        {
            // Sent with a null payload.
            GalraLio.AppMessenger.Publish<DataPlanPopupOpenedMessage>(null);
        }
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the hardware back press, so the back button cannot close the
        // page.
        return true;
    }
}
