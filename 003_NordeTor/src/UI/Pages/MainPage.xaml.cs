using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using System;

namespace NordeTor.UI.Pages;

public partial class MainPage : TabbedPage, IBackButtonNavigationAwarePage
{
	public MainPage()
	{
		InitializeComponent();
		// The tab page hides the navigation bar so only the tabs show, and listens for badge
		// change messages from the app messenger.
		NavigationPage.SetHasNavigationBar(this, false);
		GalraLio.AppMessenger.Subscribe<BadgeValueChangeMessage>(UpdateBadgeVisible);         
	}
		
	protected override void OnAppearing()
    {
		base.OnAppearing();
		
	}

	private void HandleThemeChanged()
	{
		// The cast throws if the PrimaryBGColor resource is missing or isn't a Color.
		var newBarBackground = (Color)Microsoft.Maui.Controls.Application.Current.Resources["PrimaryBGColor"];
		BarBackground = newBarBackground;
	}

	protected override bool OnBackButtonPressed()
	{
		// Returning true while a popup is shown consumes the back press, so the page stays put;
		// otherwise the default back handling runs.
		return BaseViewModel.DialogService.IsPopupDisplayed || base.OnBackButtonPressed();
	}
	public bool ShouldNaivgateBack()
	{
		return BaseViewModel.DialogService.IsPopupDisplayed;
	}

	private void UpdateBadgeVisible(BadgeValueChangeMessage value)
	{
		_ = Preferences.IsNewReleaseAvailable;
	}

	protected override void OnHandlerChanged()
	{
		base.OnHandlerChanged();
		_ = Preferences.IsNewReleaseAvailable;
	}    
}
