using LightInject;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics.Converters;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.ViewModels;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using LorraVex.Abstractions.Utilities;
using Syncfusion.Maui.ListView;
namespace NordeTor.UI.Pages.DeviceDetails;

/// <summary>
/// Device details page.
/// </summary>
public partial class DeviceDetailsPage : ContentPage, IBackButtonNavigationAwarePage
{
    /// <summary>
    /// Gets the DeviceDetailsViewModel.
    /// </summary>
    private DeviceDetailsViewModel DeviceDetailsViewModel => Bootstrapper.Container.GetInstance<DeviceDetailsViewModel>();

    /// <summary>
    /// Gets the ActionItemStyle.
    /// </summary>
    public Style ActionItemStyle { get; private set; }

    /// <summary>
    /// Initializes constructor.
    /// </summary>
    public DeviceDetailsPage()
    {
        // Remove back button text in IOS
        Microsoft.Maui.Controls.NavigationPage.SetBackButtonTitle(this, string.Empty);
        this.InitializeComponent();
        // ActionItemStyle is set only in the parameterless constructor; the other constructor
        // leaves it null.
        ActionItemStyle = GetActionItemStyle();
        SetupNavigationTitleView();
    }

    /// <summary>
    /// Initializes constructor.
    /// </summary>
    /// <param name="deviceInfo">Device information.</param>
    public DeviceDetailsPage(NordeTor.BL.Interfaces.IDeviceInfo deviceInfo)
    {
        // Remove back button text in IOS
        Microsoft.Maui.Controls.NavigationPage.SetBackButtonTitle(this, string.Empty);
        this.InitializeComponent();
        SetupNavigationTitleView();

        // Set Current Connected Device
        DeviceDetailsViewModel.ConnectedDevice = deviceInfo.Device;

        // SetupDetailScreen receives the same deviceInfo whose Device was just assigned as
        // ConnectedDevice, so ConnectedDevice is already set when setup runs.
        DeviceDetailsViewModel.SetupDetailScreen(deviceInfo);
        // BindingContext is assigned only after the view model is filled, so bindings first
        // resolve against populated data. The view model comes from the container on every access,
        // not from a field.
        BindingContext = DeviceDetailsViewModel;
    }

    #region - Private Methods -

    /// <summary>
    /// Setup navigation title view.
    /// </summary>
    void SetupNavigationTitleView()
    {
        Microsoft.Maui.Controls.View navigationTilteView = null;

        if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
        {
            // On Windows the built-in navigation bar is hidden and the title view is placed at the
            // top of the page content instead.
            NavigationPage.SetHasNavigationBar(this, false);
            navigationTilteView = (Microsoft.Maui.Controls.View)Resources["UWPTitleView"];
            navigationTilteView.BackgroundColor = (Color)Application.Current.Resources["PrimaryBGColor"];
            navigationTilteView.VerticalOptions = LayoutOptions.Start;
            navigationTilteView.HeightRequest = 60;
            // On Windows the title view is merged into the content only when the root is a
            // ScrollView; otherwise the navigation bar stays hidden and no title view is shown.
            if (Content is not ScrollView scrollView)
            {
                return;
            }

            StackLayout layout = new();
            layout.Style = (Style)MauiUtilities.GetResource("EndToEndStackLayoutStyle");
            layout.Children.Add(navigationTilteView);
            layout.Children.Add(scrollView);
            // The title view sits above the scroll view, so it stays fixed while the details
            // scroll.
            Content = layout;
        }
        else
        {
            // On other platforms the title view is handed to the navigation bar.
            navigationTilteView = (Microsoft.Maui.Controls.View)Resources["TitleView"];
            NavigationPage.SetTitleView(this, navigationTilteView);
        }
    }

    /// <summary>
    /// On page appearing.
    /// </summary>
    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Avoid screen turn off while this page is visible.
        Bootstrapper.Container.GetInstance<IPlatformService>().KeepScreenOn = true;
    }

    /// <summary>
    /// Occurs when the page disappears.
    /// </summary>
    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        //Enable automatic screen turn off
        Bootstrapper.Container.GetInstance<IPlatformService>().KeepScreenOn = false;
    }

    /// <summary>
    /// Occurs when the page size changed.
    /// </summary>
    /// <param name="width">Page width.</param>
    /// <param name="height">Page height.</param>
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // The wide layout applies on tablets, on Windows, or whenever the page is wider than it is
        // tall, such as a phone in landscape.
        if (DeviceInfo.Idiom == DeviceIdiom.Tablet || DeviceInfo.Current.Platform == DevicePlatform.WinUI || width > height)
        {
            // This is true only on tablets, so tablets take this branch, while a phone in
            // landscape and Windows take the else branch.
            bool isTablet = DeviceInfo.Idiom == DeviceIdiom.Tablet;

            //Update grid's layout
            sensorBasicInfoGrid.RowDefinitions = [new RowDefinition(GridLength.Auto)];
            sensorBasicInfoGrid.ColumnDefinitions = [new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star)];
            sensorBasicInfoGrid.ColumnSpacing = 25;
            Grid.SetRow(basicInfoFlex, 0);
            Grid.SetColumn(basicInfoFlex, 1);
            // The menu takes 60% of the page width, for example 600 of a 1000-unit-wide page.
            menuListContainer.WidthRequest = width * 0.60;
            if (isTablet)
            {
                // The sensor list takes 50% of the width and shows four items per row; in the
                // narrow layout it shows three.
                sensorValueList.WidthRequest = width * 0.50;
                (sensorValueList.ItemsLayout as GridLayout).SpanCount = 4;
            }
            else
            {
                // The sensor flex is capped at 70% of the width, for example 700 of 1000.
                sensorValueFlex.MaximumWidthRequest = width * 0.70;
            }
            menuListContainer.HorizontalOptions = LayoutOptions.Center;
        }
        else
        {
            //Update grid's layout
            sensorBasicInfoGrid.RowDefinitions = [new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto)];
            sensorBasicInfoGrid.ColumnDefinitions = [new ColumnDefinition(GridLength.Star)];
            Grid.SetRow(basicInfoFlex, 1);
            // -1 clears the width request so the view sizes itself again after a switch back from
            // the wide layout.
            menuListContainer.WidthRequest = -1;
            sensorValueList.WidthRequest = -1;
            (sensorValueList.ItemsLayout as GridLayout).SpanCount = 3;
            basicInfoFlex.WidthRequest = -1;
            menuListContainer.HorizontalOptions = LayoutOptions.FillAndExpand;
        }
    }

    /// <summary>
    /// Gets the action item style.
    /// </summary>
    /// <returns>Refer to the action item style.</returns>
    Style GetActionItemStyle() =>
        DeviceInfo.Idiom == DeviceIdiom.Tablet || DeviceInfo.Current.Platform == DevicePlatform.WinUI ?
        (Style)MauiUtilities.GetResource("TabletActionItem") : (Style)MauiUtilities.GetResource("PhoneActionItem");

    /// <summary>
    /// Occurs when the page back button pressed.
    /// </summary>
    /// <returns>True exit the page.</returns>
    protected override bool OnBackButtonPressed()
    {
        // While a popup is showing, this returns true and the back press is consumed instead of
        // leaving the page.
        return BaseViewModel.DialogService.IsPopupDisplayed || base.OnBackButtonPressed();
    }

    /// <summary>
    /// Is navigate back.
    /// </summary>
    /// <returns>True if navigate back to parent page.</returns>
    public bool ShouldNaivgateBack()
    {
        // Returns true only while a popup is displayed.
        return BaseViewModel.DialogService.IsPopupDisplayed;
    }
    #endregion

    #region - Events -

    /// <summary>
    /// Occurs when item tapped.
    /// </summary>
    /// <param name="sender"><see cref="AnimatedBorder"/>.</param>
    /// <param name="e">Data passed by the event</param>
    private void MenuButtonTapped(object sender, EventArgs e)
    {
        if (sender is not AnimatedBorder roundedCornerView)
        {
            return;
        }

        if (roundedCornerView.BindingContext is not ConnectedDeviceMenu menuItem)
        {
            return;
        }

        // Taps on disabled menu items are ignored.
        if (menuItem.IsEnabled)
        {
            // The shrink-and-restore animation is fire-and-forget, and the command runs without
            // waiting for it to finish.
            _ = roundedCornerView.ScaleTo(0.8, 200, Easing.SinInOut).ContinueWith((arg) =>
            {
                _ = roundedCornerView.ScaleTo(1, 200, Easing.SinInOut);
            });
            DeviceDetailsViewModel.ItemTappedCommand.Execute(menuItem);
        }
    }
    #endregion
}
