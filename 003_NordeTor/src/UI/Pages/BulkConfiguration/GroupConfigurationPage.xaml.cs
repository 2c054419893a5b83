/*
 * Shows the setup screen for one configuration group. The group passed to the constructor is
 * handed to the view model whenever the binding context changes. Tapping a summary row opens an
 * edit popup for that row's device, using the same group. Back presses are swallowed while a
 * dialog popup is open.
 */
using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.BulkConfiguration;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.Pages.BulkConfiguration;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class GroupConfigurationPage : ContentPage, IBackButtonNavigationAwarePage
{
    private readonly ConfigurationGroup _group;

    public GroupConfigurationPage(ConfigurationGroup group)
	{
		InitializeComponent();
        this._group = group;
    }
    
    /// <summary>
    /// Returning true while a popup is shown consumes the back press, so the page behind the popup
    /// stays open.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        return BaseViewModel.DialogService.IsPopupDisplayed || base.OnBackButtonPressed();
    }

    public bool ShouldNaivgateBack()
    {
        return BaseViewModel.DialogService.IsPopupDisplayed;
    }

    private GroupConfigurationSetupViewModel ViewModel => this.BindingContext as GroupConfigurationSetupViewModel;

    /// <summary>
    /// Each time a new binding context arrives, it is given the stored group, so a replacement view
    /// model still sees it.
    /// </summary>
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Preloading the Group into the ViewModel to allow it to leverage his data
        this.ViewModel.Group = this._group;
    }

    private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    { }

    private void SummaryItemTapped(object sender, ItemTappedEventArgs e)
    {
        Configuration selectedItem = e.Item as Configuration;

        LorraVex.Devices.Device selectedDevice = selectedItem.Device as LorraVex.Devices.Device;


        // The edit popup gets the tapped device's name and model number plus this page's group,
        // under the names that it reads.
        BaseViewModel.NavigationService.NavigateToAsync<EditConfigurationViewModel>(new {
            SelectedDevice = new DeviceSummary()
            {
                DeviceName = selectedDevice.Properties.DeviceName.Value,
                ModelNumber = selectedDevice.Properties.ModelNumber.Value
            },
            CurrentConfigurationGroup = this._group
        }, DisplayType.Popup);
    }
}
