using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using NordeTor.BL.Helpers;
using NordeTor.UI.EventArguments;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.HoboFileViewer;


using EventAndChannelInformation = NordeTor.UI.Models.Chart.EventAndChannelInformation;

namespace NordeTor.UI.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HOBOFileViewerPage : ContentPage, IBackButtonNavigationAwarePage
{
#if !IOS || !MACCATALYST
    private int direction;
    private double lastY;
#endif
    private HOBOFileViewerViewModel HOBOFileViewerViewModel => BindingContext as HOBOFileViewerViewModel;
    private bool isMobileSummeryShown = true;

    public HOBOFileViewerPage()
    {
        try
        {
            ApplicationLogger._LogInfo(this, "HOBOFileViewerPage Constructor", ".ctor");

            InitializeComponent();
            interactionBlockerView.IsVisible = false;
#if ANDROID || IOS || MACCATALYST
            MessagingCenter.Subscribe<Microsoft.Maui.Controls.Application, bool>(this, Messages.IsModalPageClosed, (_, value) => HOBOFileViewerViewModel?.IsModalPageOpened = value);
#endif
            if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
            {
                NavigationPage.SetHasNavigationBar(this, false);
                ToolbarItems.Clear();
                Title = string.Empty;
            }
            else if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            {
                ToolbarItems.Clear();
            }

            mobileSummery.IsVisible = false;
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this, ex.Message);
        }
    }

    private void Init()
    {
        HOBOFileViewerViewModel.PropertyChanged += HOBOFileViewerViewModelPropertyChanged;
        HOBOFileViewerViewModel.SaveImageTo += HOBOFileViewerViewModel_SaveImageTo;
        HOBOFileViewerViewModel.ReCenterGraph += () => ResetHandler(null, null);
        HOBOFileViewerViewModel.UpdateTimeZoneOfTheGraph += (args) => UpdateGraph(args);
        HOBOFileViewerViewModel.IsHoboFileOpened = false;

        ApplicationLogger._LogInfo(this, "HOBOFileViewerPage Constructed", nameof(Init));

        return;
    }

    private void HOBOFileViewerViewModel_SaveImageTo(object sender, string exportPath)
    {
        // A page the user has gone back from (no longer in the navigation) leaves the image to
        // the viewer page open now, which shares the view model.
        if (Parent == null)
        {
            HOBOFileViewerViewModel.SaveImageTo -= HOBOFileViewerViewModel_SaveImageTo;
            return;
        }

        HOBODataChart.SaveAsImage(exportPath);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        Bootstrapper.Container
                     .GetInstance<IPlatformService>().KeepScreenOn = false;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        Bootstrapper.Container
                     .GetInstance<IPlatformService>().KeepScreenOn = false;

        if (DeviceInfo.Platform == DevicePlatform.iOS || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            if (!HOBOFileViewerViewModel.IsModalPageOpened)
            {
                HOBODataChart.Dispose();
            }
    }

    protected override bool OnBackButtonPressed()
    {
        if (BaseViewModel.DialogService.IsPopupDisplayed)
            return true;

        HOBOFileViewerViewModel.SaveImageTo -= HOBOFileViewerViewModel_SaveImageTo;

        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            HOBODataChart.Dispose();
            
        }

        return base.OnBackButtonPressed();
    }

    public bool ShouldNaivgateBack()
    {
        return BaseViewModel.DialogService.IsPopupDisplayed;
    }

    private void ResetHandler(object sender, EventArgs e)
    {
        HOBODataChart.ResetZoom();
    }

    private void UpdateGraph(TimeZoneChangedEventArgs args)
    {
        HOBODataChart.UpdateTimeZone(args);
    }

    private void MoreOptionsClicked(object sender, EventArgs e)
    {
        if (!HOBOFileViewerViewModel.IsHoboFileOpened)
        {
            return;
        }

        mobileSummery.IsVisible = DeviceInfo.Current.Platform != DevicePlatform.WinUI;

        if (isMobileSummeryShown)
        {
            HideView(mobileSummery);
        }
        else
        {
            ShowView(mobileSummery);
        }
    }

    private void ShowView(Layout view)
    {
        if (DeviceInfo.Current.Idiom == DeviceIdiom.Desktop)
        {
            void UpdateHeight(double input) { mobileSummery.HeightRequest = input; }
            var start = 0; var end = 60;
            mobileSummery.Animate("show", UpdateHeight, start, end, rate: 30, length: 250, easing: Easing.CubicOut);
        }
        else
        {
            var translationY = 0 - view.Y;
            if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            {
                translationY = (50 - view.Y) * -1;
            }

            view.TranslateTo(0, translationY, 250);
        }

        isMobileSummeryShown = true;
        interactionBlockerView.IsVisible = true;
    }

    private void HideView(Layout view)
    {
        if (DeviceInfo.Current.Idiom == DeviceIdiom.Desktop)
        {
            void UpdateHeight(double input) { mobileSummery.HeightRequest = input; }
            var start = 60; var end = 0;

            mobileSummery.Animate("hide", UpdateHeight, start, end, rate: 30, length: 250, easing: Easing.CubicOut, finished: (t, finished) => mobileSummery.IsVisible = true);
        }
        else
        {
            var translationY = -view.Height - 15 - view.Y;
            if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            {
                translationY = (-50 - view.Height - view.Y) * -1;
            }

            view.TranslateTo(0, translationY, 250);
        }

        isMobileSummeryShown = false;
        interactionBlockerView.IsVisible = false;
    }

    private void Handle_Tapped(object sender, System.EventArgs e)
    {
        HideView(mobileSummery);
    }

    private void Handle_PanUpdated(object sender, PanUpdatedEventArgs e)
    {
        switch (e.StatusType)
        {
            case GestureStatus.Started:
                {
                    lastY = e.TotalY;
                    break;
                }

            case GestureStatus.Running:
                {
                    double translationY;

                    if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                    {
                        translationY = Math.Max(-(mobileSummery.Height + 50), -(mobileSummery.Height + 50) + e.TotalY);
                        direction = e.TotalY > lastY ? -1 : 1;
                    }
                    else
                    {
                        translationY = Math.Min(-mobileSummery.Height, e.TotalY) + mobileSummery.Height;
                        direction = e.TotalY < lastY ? -1 : 1;
                    }

                    lastY = e.TotalY;
                    mobileSummery.TranslationY = translationY;
                    break;
                }

            case GestureStatus.Completed:
                {
                    if (direction < 0)
                    {
                        HideView(mobileSummery);
                    }
                    else if (direction > 0)
                    {
                        ShowView(mobileSummery);
                    }

                    direction = 0;
                    break;
                }
        }
    }

    private void ChannelListItemSelected(object sender, EventArgs e)
    {
        if ((e as TappedEventArgs).Parameter is not EventAndChannelInformation eventAndChannelInformation)
            return;

        (BindingContext as HOBOFileViewerViewModel).EventAndChannelVisibilityChanged(eventAndChannelInformation, !eventAndChannelInformation.Visible);
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        if (width == -1 && height == -1)
        {
            return;
        }

        if (DeviceInfo.Current.Platform != DevicePlatform.WinUI)
        {
            HideView(mobileSummery);
        }
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        Init();
    }

    private void HOBOFileViewerViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName.Equals(nameof(HOBOFileViewerViewModel.IsHoboFileOpened)))
        {
            if (HOBOFileViewerViewModel.IsHoboFileOpened && ChartContainer.Content == null)
            {
                MainThread.BeginInvokeOnMainThread(() => ChartContainer.Content = Resources["SensorDataViewTemplate"] as StackLayout);
            }
        }
    }
}
