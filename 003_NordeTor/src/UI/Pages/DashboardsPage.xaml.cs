/*
 * Shows the dashboard screen, binding a layout of widget views to the Widgets of the page's
 * DashboardViewModel each time the page appears and passing widget taps and the add button on to
 * that view model. On disappearing it unbinds the layout and disposes each WidgetDataViewer.
 * Desktop platforms lose the toolbar and navigation bar, while phones recolor the first toolbar
 * icon. Back presses are held while a dialog popup is shown.
 */
using System.Windows.Input;
using NordeTor.UI.Controls.Dashboard;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Dashboard;

namespace NordeTor.UI.Pages;

public partial class DashboardsPage : ContentPage, IBackButtonNavigationAwarePage
{
    /// <summary>
    /// Makes WidgetTapped ignore further taps while OnWidgetSelected is still awaited; it is reset
    /// only after that await completes.
    /// </summary>
    private bool _isExecuting;

    public DashboardsPage()
    {
        InitializeComponent();
        WidgetTappedCommand = new Command(WidgetTapped);
        _isExecuting = false;

        // On WinUI and Mac Catalyst the toolbar items are cleared, so SetupTabBarIconColor finds
        // no icon there.
        if (
            DeviceInfo.Current.Platform == DevicePlatform.WinUI
            || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst
            )
        {
            ToolbarItems.Clear();
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }

    private async void WidgetTapped(object obj)
    {
        var widget = obj as WidgetViewModel;

        if (_isExecuting)
        {
            return;
        }

        _isExecuting = true;
        await DashboardViewModel.OnWidgetSelected(widget);
        _isExecuting = false;
    }

    public ICommand WidgetTappedCommand { get; private set; }

    /// <summary>
    /// Read on each access, so it follows any later change of BindingContext.
    /// </summary>
    private DashboardViewModel DashboardViewModel => BindingContext as DashboardViewModel;

    private async void AddDashboardClicked(object sender, EventArgs e)
    {
        DashboardViewModel.CreateWidgetCommand.Execute(null);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        SetupTabBarIconColor();

        // Set here rather than in the constructor because OnDisappearing clears the items source,
        // so each reappearance must bind again.
        WidgetsContainerList.SetBinding(
              BindableLayout.ItemsSourceProperty,
              new Binding
              {
                  Source = DashboardViewModel,
                  Path = "Widgets"
              });
    }

    private void SetupTabBarIconColor()
    {
        var toolIcon = ToolbarItems.FirstOrDefault();
        if (DeviceInfo.Platform == DevicePlatform.iOS || DeviceInfo.Platform == DevicePlatform.Android)
        {
            //update toolbaricon text color based on it's theme setting
            if (toolIcon?.IconImageSource is FontImageSource icon)
            {
                // Builds a new source that copies glyph, font family and size, taking only the
                // color from the PrimaryColor application resource.
                toolIcon.IconImageSource = new FontImageSource
                {
                    Glyph = icon.Glyph,
                    FontFamily = icon.FontFamily,
                    Size = icon.Size,
                    Color = (Color)Application.Current.Resources["PrimaryColor"]
                };
            }
        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        var widgetViews = WidgetsContainerList.Children.ToList();
        // unbind all views against pages before disposing
        BindableLayout.SetItemsSource(WidgetsContainerList, null);
        // Clearing ItemsSource first detaches each view from its widget view model, so Dispose
        // runs on views that no longer react to binding updates; the loop still sees the views
        // because they are copied before the children are removed.
        foreach (var item in widgetViews)
        {
            if (item is WidgetDataViewer widgetView)
            {
                (item as WidgetDataViewer).Dispose();
            }
        }

    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the press as handled, so an open popup keeps the page from being
        // popped; otherwise the base behavior decides.
        return BaseViewModel.DialogService.IsPopupDisplayed || base.OnBackButtonPressed();
    }

    public bool ShouldNaivgateBack()
    {
        return BaseViewModel.DialogService.IsPopupDisplayed;
    }


}
