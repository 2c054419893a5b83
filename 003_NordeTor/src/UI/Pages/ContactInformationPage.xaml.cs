/*
 * Page code-behind that loads its XAML layout, then on WinUI blanks the title and hides the
 * navigation bar.
 */
using NordeTor.UI.MarkupExtensions;

namespace NordeTor.UI.Pages;

public partial class ContactInformationPage : ContentPage
{
	public ContactInformationPage()
	{
		InitializeComponent();

		// Modify UI behavior based on platform
		if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
		{
			// Set after InitializeComponent so it overrides any title the XAML assigned.
			Title = string.Empty;

			NavigationPage.SetHasNavigationBar(this, false);
		}
	}
}
