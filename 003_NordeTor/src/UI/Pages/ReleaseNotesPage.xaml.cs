using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels;
using LorraVex.Abstractions.Utilities;

namespace NordeTor.UI.Pages;

/// <summary>
/// The page that lists the release notes.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ReleaseNotesPage : ContentPage, IBackButtonNavigationAwarePage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ReleaseNotesPage"/> class.
    /// </summary>
    public ReleaseNotesPage()
    {
        InitializeComponent();

        if (Microsoft.Maui.Devices.DeviceInfo.Current.Platform == Microsoft.Maui.Devices.DevicePlatform.WinUI)
        {
            //UWP has its native title bar with the page title
            //and back/close buttons, so we set the internal page's Title to blank
            Title = string.Empty;

            //Disable Navbar Frame when using UWP;
            NavigationPage.SetHasNavigationBar(this, false);

            // Wraps the existing content in a new stack so the title label sits above it. The
            // content is read before Content is replaced, so it is moved rather than lost.
            var configPageStackLayout = new StackLayout();
            configPageStackLayout.Style = (Style)MauiUtilities.GetResource("EndToEndStackLayoutStyle");
            // The title label comes from this page's Resources, which exist only after
            // InitializeComponent, so this must stay below that call.
            configPageStackLayout.Children.Add((View)Resources["UWPTitle"]);
            configPageStackLayout.Children.Add(Content);

            //Set the container as the Content of the page
            Content = configPageStackLayout;
        }
    }

    /// <summary>
    /// Handles the page size allocation.
    /// </summary>
    /// <param name="width">Width.</param>
    /// <param name="height">Height.</param>
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
    }

    /// <summary>
    /// What to do when the physical back button is pressed
    /// </summary>
    /// <returns><c>true</c>, if a popup is displayed or the base handled the press, <c>false</c> otherwise.</returns>
    protected override bool OnBackButtonPressed()
    {
        // While a popup is showing, the press is consumed so the page stays put and the popup is
        // left to handle it.
        if (BaseViewModel.DialogService.IsPopupDisplayed)
        {
            return true;
        }

        return base.OnBackButtonPressed();
    }
    /// <summary>
    /// Returns true exactly when a popup is displayed, matching the condition that blocks the back
    /// button above.
    /// </summary>
    public bool ShouldNaivgateBack()
    {
        return BaseViewModel.DialogService.IsPopupDisplayed;
    }
}
