/*
 * Shows a popup for one configuration group: the constructor resolves a setup view model from the
 * container, makes it the binding context and hands it the group, while cancel hides the dialog.
 */
using LightInject;
using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.BulkConfiguration;

namespace NordeTor.UI.Popups.BulkConfiguration;

public partial class GroupSummaryPopup : BasePopupPage
{
    public GroupSummaryPopup(ConfigurationGroup group)
    {
        InitializeComponent();

        BindingContext = Bootstrapper.Container.GetInstance<GroupConfigurationSetupViewModel>();
        // ViewModel is non-null here only because the binding context was set just above; swapping
        // these lines would throw a NullReferenceException.
        ViewModel!.Group = group;
    }

    private GroupConfigurationSetupViewModel? ViewModel => BindingContext as GroupConfigurationSetupViewModel;

    private void ButtonCancelClicked(object sender, EventArgs e)
    {
        BaseViewModel.DialogService.Hide();
    }
}
