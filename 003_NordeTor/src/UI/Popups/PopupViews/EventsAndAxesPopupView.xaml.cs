using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.HoboFileViewer;

namespace NordeTor.UI.Popups.PopupViews;

public partial class EventsAndAxesPopupView : ContentView
{
    public EventsAndAxesPopupView()
    {
        InitializeComponent();
    }

    public bool IsSyncFusionSupported { get; set; } = true;

    /// <summary>
    /// User clicked the ok button. Close the popup.
    /// </summary>
    /// <param name="sender"> the button</param>
    private void OKClicked(object sender, EventArgs e)
    {
        // The popup is closed through the navigation service resolved from the container.
        var navigationService = Bootstrapper.Container.GetInstance<INavigationService>();
        navigationService.NavigateBack();
    }

    /// <summary>
    /// When the binding context changes adjust the height to fit the number of channels available
    /// </summary>

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // The item count is only known once the view model is bound, so the height is recalculated
        // here.
        CalculateListViewHeight();
    }

    /// <summary>
    /// The user checked a checkbox, add or remove
    /// </summary>
    private void CheckboxCheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        var button = sender as CheckBox;
        var channel = button?.BindingContext as EventAndChannelInformation;

        // Stop early when the cell has no channel bound to it.
        if (channel == null) { return; }
        //filter for carry overs
        if (channel.Visible.Equals(button!.IsChecked)) { return; }

        var isVisible = e.Value;

        ((HOBOFileViewerViewModel)BindingContext).EventAndChannelVisibilityChanged(channel, isVisible);
    }


    private void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        var channel = e.Item as EventAndChannelInformation;

        // A tap toggles visibility; the checkbox is input-transparent, so the row tap is the only
        // way the user changes it.
        var isVisible = !channel!.Visible;

        ((HOBOFileViewerViewModel)BindingContext).EventAndChannelVisibilityChanged(channel, isVisible);
    }

    /// <summary>
    /// Resize the list view to fit the requirement
    /// </summary>

    public void CalculateListViewHeight()
    {
        // Each channel needs about 35 units of height, capped at 200; for example 4 channels give
        // 140 and 10 channels give 200.
        if (channelList.ItemsSource != null)
            channelList.HeightRequest = Math.Min(200, (BindingContext as HOBOFileViewerViewModel)!.HOBODataViewModel.ChannelDataSource.Count() * 35);
    }

}
