namespace HOBOconnect.Pages.MasterDetail;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DesktopMainPage : FlyoutPage
{
  /// <summary>
  /// The side menu is fixed at 70 wide and stays beside the detail.
  /// </summary>
  public DesktopMainPage()
  {
    InitializeComponent();

    // Remove any toolbar items
    ToolbarItems.Clear();

    // Remove Nav Bar
    NavigationPage.SetHasNavigationBar(this, false);
  }
}
