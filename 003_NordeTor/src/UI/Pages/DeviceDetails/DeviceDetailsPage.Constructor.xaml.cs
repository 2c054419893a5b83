/*
 * Builds the device details page from its compiled XAML and starts its main content hidden and
 * non-interactive.
 */
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls.Xaml;
using Mopups.Services;
using NordeTor.UI.Models;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels.DeviceDetails;
using LorraVex.Constants;
using Sentry;
using Syncfusion.Maui.Popup;

namespace NordeTor.UI.Pages.DeviceDetails;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DeviceDetailsPage : ContentPage, IBackButtonNavigationAwarePage
{
	public DeviceDetailsPage()
	{
		// Must run first, because it assigns MainContentStackLayout.
		InitializeComponent();

		//setup "hack" (prevent layout update issues)
		this.MainContentStackLayout.Opacity = 0;
		// Zero opacity alone still lets the layout receive input, so it is disabled too.
		this.MainContentStackLayout.IsEnabled = false;
	}
}
