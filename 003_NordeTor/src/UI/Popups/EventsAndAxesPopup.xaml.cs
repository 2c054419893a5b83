/*
 * A popup lets the user show or hide chart channels and events, bound to the Chart view model it
 * is given. Tapping a row passes that chart's data source to the shared viewer view model, flips
 * the item's visibility and publishes a GraphUpdatedMessage. On OK, the popup closes, logs the
 * visible channel titles and may ask phone users to rotate.
 */
using NordeTor.BL.Helpers;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.HoboFileViewer;
using System.Linq;
using LorraVex;
using LorraVex.HOBO;
using DialogService = NordeTor.UI.Services.DialogService;

namespace NordeTor.UI.Popups;

public partial class EventsAndAxesPopup : BasePopupPage
{
    ViewModels.HoboFileViewer.Chart _bindVM;

    /// <summary>
    /// Resolved from the container on every access rather than stored.
    /// </summary>
    HOBOFileViewerViewModel HOBOFileViewerViewModel => Utilities.Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>();

    public EventsAndAxesPopup(ViewModels.HoboFileViewer.Chart viewModel)
    {
        InitializeComponent();
        _bindVM = viewModel;
        BindingContext = viewModel;
    }

    private async void OKClicked(object sender, EventArgs e)
    {
        await HideCurrentDialog();
        if (_bindVM.ChartDataSource != null)
        {
            // Visible channels titled "Temp" and "RH" give "Temp, RH"; a null channel source gives
            // an empty string.
            var result = string.Join(", ", _bindVM.ChannelDataSource?.Where(x => x?.Visible == true)?.Select(x => x.Title) ?? Enumerable.Empty<string>());
            BaseViewModel.RecordMixpanelEvent("HC_Data_File_Selected_Channels", "Live Data", BaseViewModel.GetDeviceAnalyticsProperties(GalraLio.Session.ConnectedDevice?.Device ?? _bindVM.ParsedFile.Device, ("channels", result)));
            // Five or more visible series, not four, trigger the rotate toast.
            if (_bindVM.ChartDataSource.Count(s => s.Visible) > 4)
            {
                if (DeviceDisplay.Current.MainDisplayInfo.Orientation == DisplayOrientation.Portrait && DeviceInfo.Idiom == DeviceIdiom.Phone)
                {
                    BaseViewModel.DialogService.ShowToast(AppResources.RotateMessage ?? "", NordeTor.UI.Enums.ToastType.Info, DialogService.ToastDuration.Medium, "", DialogService.IconType.FontAwesome, DialogService.ToastPosition.Bottom);
                }
            }
        }
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // Height is only set if ItemsSource is already assigned when the binding context changes.
        CalculateListViewHeight();
    }

    protected override void OnDisappearing()
    {
        channelList.ItemsSource = null;
        base.OnDisappearing();
    }

    void CalculateListViewHeight()
    {
        if (channelList.ItemsSource != null)
        {
            // Each row is 35 plus one 35 extra: 3 channels give 140, and 9 give 350, capped at
            // 300.
            channelList.HeightRequest = Math.Min(300, _bindVM.ChannelDataSource.Count() * 35 + 35);
        }
    }

    void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        var channel = (EventAndChannelInformation)e.Parameter;
        // The source is assigned before toggling so the shared view model changes this chart's
        // items.
        HOBOFileViewerViewModel.AssignChartDataSource(_bindVM.ChartDataSource);
        HOBOFileViewerViewModel.EventAndChannelVisibilityChanged(channel, !channel.Visible);
        NorsaFen.Current.Publish(new GraphUpdatedMessage());
    }
}
