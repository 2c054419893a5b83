/*
 * Shows a loading animation until the bound live-data view model reports its data loaded, then
 * swaps in a chart; both views come from the page's XAML resources. On WinUI the page hides the
 * navigation bar and wraps its content in a stack layout under a custom title row, so later swaps
 * replace that layout's last child rather than Content. The chart's zoom is reset whenever either
 * the container-resolved file-viewer view model or the bound view model raises ReCenterGraph.
 */
using LightInject;
using NordeTor.UI.Controls.Chart;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.ViewModels.HoboFileViewer;
using NordeTor.UI.Utilities;
using LorraVex.Abstractions.Utilities;
using Microsoft.Maui.Controls.Xaml;


namespace NordeTor.UI.Pages.DeviceDetails;

using DeviceInfo = Microsoft.Maui.Devices.DeviceInfo;
using DevicePlatform = Microsoft.Maui.Devices.DevicePlatform;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LiveDataPage : ContentPage, IBackButtonNavigationAwarePage
{
    SensorDataViewer graph;
    OnsetPulseLoader loader;

    /// <summary>
    /// Resolved from the container on each access; the constructor is its only user here.
    /// </summary>
    HOBOFileViewerViewModel HOBOFileViewerViewModel
    {
        get
        {
            return Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>();
        }
    }

    public LiveDataPage()
    {
        InitializeComponent();

        BackgroundColor = (Color)Application.Current.Resources["BackgroundNew"];

        loader = (OnsetPulseLoader)Resources["Loader"];
        graph = (SensorDataViewer)Resources["GraphView"];

        // The loader is the starting view until IsDataLoaded changes.
        Content = loader;

        if(DeviceInfo.Current.Platform == DevicePlatform.WinUI)
        {
            Title = string.Empty;
            ToolbarItems.Clear();

            NavigationPage.SetHasNavigationBar(this,false);
            var mainGrid = new StackLayout()
            {
                Style = (Style)LorraVex.Abstractions.Utilities.MauiUtilities.GetResource("EndToEndStackLayoutStyle")
            };

            mainGrid.Children.Add((View)Resources["UWPTitle"]);
            // Content is still the loader here, so it becomes the last child, which the property
            // handler later replaces.
            mainGrid.Children.Add(Content);

            Content = mainGrid;
        }

        HOBOFileViewerViewModel.ReCenterGraph += () => graph.ResetZoom();
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the press handled, so the page stays while a popup is displayed;
        // otherwise the base behavior decides.
        return NordeTor.UI.ViewModels.BaseViewModel.DialogService.IsPopupDisplayed || base.OnBackButtonPressed();
    }

    public bool ShouldNaivgateBack()
    {
        return NordeTor.UI.ViewModels.BaseViewModel.DialogService.IsPopupDisplayed;
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        (BindingContext as LiveDataViewModel).PropertyChanged += LiveDataPage_PropertyChanged;

        (BindingContext as LiveDataViewModel).ReCenterGraph += () => graph.ResetZoom();
    }

    private void LiveDataPage_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        var viewModel = BindingContext as LiveDataViewModel;

        if (e.PropertyName == "IsDataLoaded")
        {
            // The view swap is marshalled to the main thread because the property change may be
            // raised from another thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
                {
                    // Only the last child is swapped, leaving the title row first.
                    var view = ((Content as StackLayout).Children.Last()) as View;
                    (Content as StackLayout).Children.Remove(view);

                    view = viewModel.IsDataLoaded ? graph : loader;
                    (Content as StackLayout).Children.Add(view);
                    return;
                }

                Content = viewModel.IsDataLoaded ? graph : loader;
            });
        }
    }
}
