/*
 * Shows one dashboard widget full screen for the view model passed to the constructor. The view
 * model waits in a field and becomes the binding context only when the page appears, which also
 * publishes an advertisement update and clears loading. Back presses are consumed while a popup is
 * displayed.
 */
using Microsoft.Maui.Devices;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using Syncfusion.Maui.ListView;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels.Dashboard;
using System.Diagnostics.CodeAnalysis;

namespace NordeTor.UI.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FullScreenWidgetPage : ContentPage, IBackButtonNavigationAwarePage
{
    private WidgetViewModel _viewModel;

    public FullScreenWidgetPage(WidgetViewModel widgetViewModel)
    {
        // The loading flag stays raised from construction until OnAppearing clears it.
        widgetViewModel.IsLoading = true;
        InitializeComponent();
        _viewModel = widgetViewModel;
        // Only on WinUI are the navigation bar, toolbar items and title removed.
        if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            ToolbarItems.Clear();

            Title = string.Empty;

        }
    }
    
    private WidgetViewModel ViewModel
    {
        get => BindingContext as WidgetViewModel;
        set => BindingContext = value;
    }

    protected override void OnAppearing()
    {
        // The stored view model is bound before the base call and the message, so both run with
        // the binding context in place.
        ViewModel = _viewModel;
        base.OnAppearing();
        GalraLio.AppMessenger.Publish(new DashboardAdvertismentUpdate(true));
        ViewModel.IsLoading = false;
        
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
    }

    protected override void OnHandlerChanging(HandlerChangingEventArgs args)
    {
        base.OnHandlerChanging(args);
        // The viewer is disposed only when the page loses its handler for good.
        if (args.NewHandler == null)
        {
            widgetViewer.Dispose();
        }
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the back press, so the page stays while a popup is open.
        if (ViewModels.BaseViewModel.DialogService.IsPopupDisplayed)
        {
            return true;
        }
        return base.OnBackButtonPressed();
    }

    /// <summary>
    /// Gives the same popup check as OnBackButtonPressed: true only while a popup is displayed.
    /// </summary>
    public bool ShouldNaivgateBack()
    {
        if (ViewModels.BaseViewModel.DialogService.IsPopupDisplayed)
            return true;
        return false;
    }
}
