/*
 * Gives the device it was built with to each CommandUtilityPageViewModel bound as its context, and
 * ignores the back button while a dialog popup is shown. On WinUI it also places a heading above
 * its content.
 */
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using LorraVex.Abstractions.Utilities;
using LorraVex.Devices;

namespace NordeTor.UI.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CommandUtilityPage : ContentPage, Services.NavigationService.IBackButtonNavigationAwarePage
{
    private readonly IDevice _device;

    public CommandUtilityPage(IDevice device)
    {
        InitializeComponent();
        _device = device;

        if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
        {
            // On Windows, don't render the NavigtionPage bar - we use a page heading instead
            Title = string.Empty;
            StackLayout mainLayout = new();
            mainLayout.Style = (Microsoft.Maui.Controls.Style)LorraVex.Abstractions.Utilities.MauiUtilities.GetResource("EndToEndStackLayoutStyle");
            // The heading goes in first so that it sits above the page's existing content.
            mainLayout.Children.Add(Resources["UWPTitle"] as View);
            // Content is read here before it is replaced, so the original layout moves inside the
            // new wrapper.
            mainLayout.Children.Add(Content);
            Content = mainLayout;
        }
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the press as handled, so the page stays open while a popup is
        // displayed.
        return BaseViewModel.DialogService.IsPopupDisplayed || base.OnBackButtonPressed();
    }

    public bool ShouldNaivgateBack()
    {
        return BaseViewModel.DialogService.IsPopupDisplayed ? true : false;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext is CommandUtilityPageViewModel viewModel)
        {
            // This runs on every binding context change, so any view model bound after
            // construction still gets the device.
            viewModel.Device = _device;
        }
    }
}
