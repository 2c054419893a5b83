/*
 * Shows the desktop menu page without a navigation bar, with its XAML bound to the navigation
 * service taken from the container.
 */
using LightInject;
using Microsoft.Maui.Controls;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;

namespace HOBOconnect.Pages.MasterDetail;

public partial class DesktopMainPageMaster : ContentPage
{
    public DesktopMainPageMaster()
    {
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
        // XAML bindings declared in InitializeComponent resolve against this service once it is
        // assigned here.
        BindingContext = Bootstrapper.Container.GetInstance<INavigationService>();
    }
}
