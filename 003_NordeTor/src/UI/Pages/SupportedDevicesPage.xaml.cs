/*
 * Shows the supported-devices list as a grid whose column count follows the page width, recomputed
 * on appearing, on Width changes and on each size allocation, while the back button is swallowed
 * whenever the dialog service reports an open popup.
 */
using NordeTor.UI.Resources;
using System.Runtime.CompilerServices;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels;
using Syncfusion.Maui.ListView;

namespace NordeTor.UI.Pages;

public partial class SupportedDevicesPage : ContentPage, IBackButtonNavigationAwarePage
{
    public string PageTitle { get; set; }

    public SupportedDevicesPage()
    {
        PageTitle = AppResources.LabelSupportedDevices + " " + AppResources.MessageTapToViewDetails;
        InitializeComponent();
    }

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        // Width is -1 until the page is laid out, so the span is only recomputed once a real width
        // and a grid layout exist.
        if (propertyName.Equals("Width") && listView != null && listView.ItemsLayout != null && Width != -1 && listView.ItemsLayout is GridLayout)
        {
            UpdateListViewSpan();
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        if (Width != -1)
        {
            UpdateListViewSpan();
        }
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the press as handled, so the page stays put while a popup shows.
        return BaseViewModel.DialogService.IsPopupDisplayed ? true : base.OnBackButtonPressed();
    }

    public bool ShouldNaivgateBack()
    {
        return BaseViewModel.DialogService.IsPopupDisplayed ? true : false;
    }

    private void UpdateListViewSpan()
    {
        listView.WidthRequest = Bounds.Width;
        // One column per 320 units: width 700 gives 2 columns, while width 300 gives 0 and falls
        // back to 4.
        if (Bounds.Width != -1 && (int)(Width / 320) >= 1)
        {
            (listView.ItemsLayout as GridLayout).SpanCount = (int)(Width / 320);
        }
        else
        {
            (listView.ItemsLayout as GridLayout).SpanCount = 4;
        }
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        UpdateListViewSpan();
    }
}
