using LightInject;
using NordeTor.UI.ViewModels.BulkConfiguration;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Popups.BulkConfiguration;

/// <summary>
/// Bulk configure popup: the queued, configured and failed loggers of the bulk configure run,
/// which starts when the popup appears.
/// </summary>
public partial class BulkConfigureLoggersPopup : BasePopupPage
{
    /// <summary>
    /// Resolved once per popup instance and set as BindingContext.
    /// </summary>
    readonly BulkConfigureLoggersViewModel viewModel = Bootstrapper.Container.GetInstance<BulkConfigureLoggersViewModel>();

    public BulkConfigureLoggersPopup()
    {
        InitializeComponent();
        BindingContext = viewModel;
    }

    /// <summary>
    /// Returning true stops the platform from handling back, so the popup stays open while the view
    /// model asks to cancel the bulk configure run.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        viewModel.CancelCommand.Execute(null);
        return true;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        viewModel.OnAppearing();
    }
}
