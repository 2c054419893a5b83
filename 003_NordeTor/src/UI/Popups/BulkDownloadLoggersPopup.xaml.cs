/*
 * Popup that resolves its view model from the dependency container, binds to it, and forwards page
 * appearance to it; the back button cancels the bulk download instead of navigating.
 */
using NordeTor.UI.ViewModels.BulkDownload;
using NordeTor.BL.Interfaces;
using LightInject;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Popups;

public partial class BulkDownloadLoggersPopup : BasePopupPage
{
    private List<IDeviceInfo> _devicesList;
    /// <summary>
    /// Field initializers run before the constructor body, so the view model exists when
    /// BindingContext is set.
    /// </summary>
    readonly BulkDownloadLoggersViewModel viewModel = Bootstrapper.Container.GetInstance<BulkDownloadLoggersViewModel>();
    
    public BulkDownloadLoggersPopup()
    {
		InitializeComponent();
        BindingContext = viewModel;
	}

    protected override bool OnBackButtonPressed()
    {
        viewModel.CancelBulkDownloadProcess();
        // Returning true marks the back press as handled, so default back navigation does not run.
        return true;
    }
    
    protected override void OnAppearing()
    {
        base.OnAppearing();
        viewModel.OnAppearing();
    }
}
