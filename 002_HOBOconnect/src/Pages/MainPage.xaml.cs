/*
 * A tabbed page with no navigation bar that swallows hardware back presses while the shared dialog
 * service shows a popup.
 */
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels;

namespace HOBOconnect.Pages;

public partial class MainPage : TabbedPage, IBackButtonNavigationAwarePage
{
  public MainPage()
  {
    InitializeComponent();

    // Remove Nav Bar
    NavigationPage.SetHasNavigationBar(this, false);
    NavigationPage.SetBackButtonTitle(this, string.Empty);
  }
  protected override bool OnBackButtonPressed()
  {
    // Returning true marks the press handled, so the page stays while the popup is open.
    if (BaseViewModel.DialogService.IsPopupDisplayed)
    {
      return true;
    }
    return base.OnBackButtonPressed();
  }

  /// <summary>
  /// True only while a popup is displayed, the same condition that blocks the hardware back press.
  /// </summary>
  public bool ShouldNaivgateBack()
  {
    return BaseViewModel.DialogService.IsPopupDisplayed;
  }
}
