using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.BulkConfiguration;
using NordeTor.UI.Views.BulkConfiguration;

namespace NordeTor.UI.Popups.BulkConfiguration;

/// <summary>
/// This class manages the view to edit the configuration.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EditConfiguration : BasePopupPage
{
    private readonly DeviceSummary _deviceSummary;
    private readonly ConfigurationGroup _configurationGroup;

    private EditConfigurationViewModel ViewModel => BindingContext as EditConfigurationViewModel;

    /// <summary>
    /// Initializes the popup with the selected device and the current configuration group.
    /// </summary>
    /// <param name="navigationParameters">The parameters containing the DeviceSummary and the ConfigurationGroup</param>
    public EditConfiguration(object navigationParameters)
    {
        InitializeComponent();

        // The parameters are read by member name at run time; an object lacking SelectedDevice or
        // CurrentConfigurationGroup fails here at run time, not at compile time.
        _deviceSummary = ((dynamic)navigationParameters).SelectedDevice;
        _configurationGroup = ((dynamic)navigationParameters).CurrentConfigurationGroup;
    }

    /// <summary>
    /// Called when the view's binding context is changed.
    /// </summary>
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // The binding context can be set to null, such as when the popup is torn down; skip setup
        // then.
        if (BindingContext == null)
        {
            return;
        }

        // Sets parameters
        ViewModel.DeviceSummary = _deviceSummary;
        // Both values must be set before Init, which runs on them.
        ViewModel.ConfigurationGroup = _configurationGroup;

        // Initialize the view model
        ViewModel.Init();

        // Renders the configurations into the view
        configurationView.RenderConfigurationScreen();
    }

    /// <summary>
    /// Hides the popup.
    /// </summary>
    private void ButtonCancelClicked(object sender, EventArgs e)
    {
        // Cancel closes every open dialog, not only this popup.
        BaseViewModel.DialogService.HideAll();
    }
}
