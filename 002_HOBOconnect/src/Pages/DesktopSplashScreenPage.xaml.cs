using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using Microsoft.Maui.Storage;

namespace HOBOconnect.Pages
{
	/// <summary>
	/// A special short lived page used to make the transition from native UWP splash to .NET MAUI app a seamless transition 
	/// </summary>
    public partial class DesktopSplashScreenPage : ContentPage
	{

		/// <summary>
		/// These are the pages handed to the navigation service to build the main navigation.
		/// </summary>
		private IEnumerable<INavigationPage> _navigationPages;
		
		
		public DesktopSplashScreenPage(IEnumerable<INavigationPage> navigationPages)
		{
			_navigationPages = navigationPages;
			InitializeComponent();
		}

		/// <summary>
		/// Once the splash page is finished presenting, replace the main page with our application launcher page
		/// </summary>
		protected override async void OnAppearing()
		{
			base.OnAppearing();

			// The container must already be initialised by the bootstrapper before this page
			// appears.
			var navigationService = Bootstrapper.Container.GetInstance<INavigationService>();

			// Without a current Application there is no main page to replace, so the splash page
			// stays.
			if (Application.Current != null)
			{
				// Simulate some "app start up procedure" by waiting 2 seconds on the splash screen
				var navigationPage = navigationService.InitializeNavigation(_navigationPages);
				// Navigation is built before the delay, so the two-second wait covers page
				// construction.
				await Task.Delay(TimeSpan.FromSeconds(2));

				// Set the main page to our application launcher page
				Application.Current.MainPage = navigationPage.GetMainPage();

				
				// Publish the Main Page Launched Message
				NordeTor.BL.Helpers.GalraLio.AppMessenger.Publish<NordeTor.BL.Messages.DesktopMainPageLaunchedMessage>(null);
			}
		}
	}
}
