using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.DeviceDetails;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using System.Threading.Tasks;

namespace NordeTor.UI.Pages.DeviceDetails;

using Syncfusion.Maui.Inputs;
using CommunityToolkit.Maui.Core;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Controls.Views.Devices;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ConfigurationPage : ContentPage, IBackButtonNavigationAwarePage
{
	/// <summary>
	/// This is the view model for the Configuration Page.
	/// </summary>
	private ConfigurationViewModel configurationViewModel;

	/// <summary>
	/// true when the screen is opened in view mode
	/// </summary>
	private readonly bool _isViewMode;

	public ConfigurationPage(bool isViewMode)
	{

		InitializeComponent();
		_isViewMode = isViewMode;
		configurationViewModel = this.BindingContext as ConfigurationViewModel;
		// Desktop platforms show no toolbar items; the title view carries the plan warnings there
		// instead.
		if (DeviceInfo.Current.Platform == DevicePlatform.WinUI || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
		{
			ToolbarItems.Clear();
		}
	}
	protected override void OnAppearing()
	{
		base.OnAppearing();

		(this.BindingContext as ConfigurationViewModel).IsModalOpened = false;
		// Reappearing after the data-plan popup keeps the current state; the flag is cleared so
		// the next real appearance reloads the configuration content.
		if ((this.BindingContext as ConfigurationViewModel).IsDataPlanPopupOpened)
		{
			(this.BindingContext as ConfigurationViewModel).IsDataPlanPopupOpened = false;
			return;
		}

		(this.BindingContext as ConfigurationViewModel).IsViewMode = _isViewMode;
		//When navigate to sensor details screen and come back to this screen
		//loader is still showing , so need to load config content
		if (DeviceInfo.Current.Platform == DevicePlatform.Android)
		{
			// On Android, we need to explicitly dispatch longer-running Task loads to the UI thread
			// to maintain responsiveness. On other platforms, we can use Task.Run to avoid blocking the UI thread.
			this.Dispatcher.Dispatch(configView.LoadConfigurationScreenContent);
		}
		else
		{
			// On other platforms, we can use Task.Run to avoid blocking the UI thread.
			Task.Run(configView.LoadConfigurationScreenContent);
		}
	}

	protected override void OnDisappearing()
	{
		base.OnDisappearing();

		// When the data-plan popup closes, the page reappears with this flag still set; returning
		// here skips CancelCommand and ClearResources so the edits in progress survive the popup.
		if ((this.BindingContext as ConfigurationViewModel).IsDataPlanPopupOpened)
		{
			(this.BindingContext as ConfigurationViewModel).IsDataPlanPopupOpened = false;
			return;
		}
		(this.BindingContext as ConfigurationViewModel).CancelCommand.Execute(null);
		configView.ClearResources();
	}

	protected override bool OnBackButtonPressed()
	{
		// Called when user presses hardware (Android) back button, or keyboard Escape key.
		// WinUI and iOS do not have hardware back buttons.
		return BaseViewModel.DialogService.IsPopupDisplayed || base.OnBackButtonPressed();
	}

	public bool ShouldNaivgateBack()
	{
		return BaseViewModel.DialogService.IsPopupDisplayed;
	}

	/// <summary>
	/// IsViewMode is reapplied here because a new binding context would not carry the mode passed
	/// to the constructor.
	/// </summary>
	protected override void OnBindingContextChanged()
	{
		base.OnBindingContextChanged();
		(this.BindingContext as ConfigurationViewModel).IsViewMode = _isViewMode;
	}
}
