using System.Windows.Input;
using LightInject;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using NordeTor.BL.Helpers;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Dashboard;

namespace NordeTor.UI.Pages.Dashboard.SensorSelector;

/// <summary>
/// Sensor selector view that discovers Logger and PSC devices and displays
/// available sensors for selection.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SensorSelectorView : ContentView
{
    #region Private Properties ====================================================

    // viewmodel instance
    private SensorSelectorViewModel ViewModel => Bootstrapper.Container.GetInstance<SensorSelectorViewModel>();

    #endregion Private Properties ================================================

    // constructor
    public SensorSelectorView()
    {
        InitializeComponent();
        // The viewmodel is fetched from the container on every access. The binding context and the
        // handlers only share one instance if the container registers it that way.
        BindingContext = ViewModel;
    }

    // public properties
    #region NextCommand (from Base.cs) ============================================

    public ICommand NextCommand
    {
        // NextCommand is backed by NextCommandProperty, so the parent can bind the command that
        // moves on.
        get => (ICommand)GetValue(NextCommandProperty);
        set => SetValue(NextCommandProperty, value);
    }
    #endregion NextCommand (from Base.cs) =========================================

    #region Loader to resize the pulse loader ==================================================
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // On Mac Catalyst the loader keeps its default size.
        if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            return;
        // Layout can report negative sizes before a real size is known, so nothing is resized
        // then.
        if (width < 0 || height < 0)
            return;
        if (IsPortrait(width, height))
        {
            // Portrait makes the circle square at half the height, e.g. a height of 800 gives 400
            // by 400.
            pulseLoader.LoadingCircleHeightRequest = height / 2;
            pulseLoader.LoadingCircleWidthRequest = height / 2;
            return;
        }
        // Landscape sizes the circle from half the width minus the bottom buttons' height, e.g.
        // width 1000 with buttons 100 high gives 400. If the buttons are taller than half the
        // width, the value goes negative.
        var newHeight = width / 2 - BottomButtonsContainer.Height;
        pulseLoader.LoadingCircleHeightRequest = newHeight;
        pulseLoader.LoadingCircleWidthRequest = newHeight;
        pulseLoader.VerticalOptions = LayoutOptions.CenterAndExpand;
    }

    /// <summary>
    /// A square size counts as landscape, because only a strictly greater height is portrait.
    /// </summary>
    bool IsPortrait(double width, double height)
    {
        return height > width;
    }
    #endregion Loader to resize the pulse loader ==============================================

    #region events ================================================================

    /// <summary>
    /// Handles text changed.
    /// </summary>
    /// <param name="sender">Event source object.</param>
    /// <param name="e">Text changed event arguments.</param>
    private void SearchBarTextChanged(object sender, TextChangedEventArgs e)
    {
        ViewModel.SearchTextChanged(e.NewTextValue);
    }

    /// <summary>
    /// Event handler for order by entry focused.
    /// </summary>
    /// <param name="sender">Event source object.</param>
    /// <param name="e">Event arguments.</param>
    void OrderByEntryFocused(object sender, FocusEventArgs e)
    {
        // Focusing the order-by entry runs the same command as focusing the order-by text.
        ViewModel.OrderByTappedCommand.Execute(null);
    }

    /// <summary>
    /// Event handler for order By text focused.
    /// </summary>
    /// <param name="sender">Event source object.</param>
    /// <param name="e">Event arguments.</param>
    void OrderbyTextFocused(object sender, EventArgs e)
    {
        ViewModel.OrderByTappedCommand.Execute(null);
    }

    /// <summary>
    /// Event handler for filter entry focused.
    /// </summary>
    /// <param name="sender">Event source object.</param>
    /// <param name="e">Event arguments.</param>
    void FiltersEntryFocused(object sender, EventArgs e)
    {
        ViewModel.OnFilterTappedCommand.Execute(null);
    }

    /// <summary>
    /// Search bar focused event handler.
    /// </summary>
    /// <param name="sender">Event source object.</param>
    /// <param name="e">Focus event arguments.</param>
    void SearchBar_Focused(object sender, FocusEventArgs e)
    {

    }

    /// <summary>
    /// Search bar unfocused event handler.
    /// </summary>
    /// <param name="sender">Event source object.</param>
    /// <param name="e">Focus event arguments.</param>
    void SearchBar_Unfocused(object sender, FocusEventArgs e)
    {

    }
    
    /// <summary>
    /// Next button clicked event handler.
    /// </summary>
    /// <param name="sender">Event source object.</param>
    /// <param name="e">Event arguments.</param>
    private async void NextClicked(object sender, EventArgs e)
    {
        ApplicationLogger._LogInfo(this, "Next Clicked", nameof(NextClicked));
        // Discovery stops before the channels load, and it stays stopped even when the check below
        // returns early.
        ViewModel.StopLoggerDiscovery();
        ViewModel.LoadEditChanneles();
        // Both checks are needed: a null source and an empty one each keep the user on this
        // screen, with discovery already stopped and nothing else signalled.
        if (ViewModel.EditChannelsViewModel.ChartDataSource == null || ViewModel.EditChannelsViewModel.ChartDataSource.Count == 0)
            return;
        ApplicationLogger._LogInfo(this, "IsSensorSelectorView = false", nameof(NextClicked));
        NextCommand.Execute(null);
    }

    #endregion events

}
