/*
 * Code-behind for a MAUI page that holds back navigation while a dialog popup is shown and passes
 * tapped list groups to the bound setup view model.
 */
using System.CodeDom.Compiler;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.BulkConfiguration;
using NordeTor.UI.Views.BulkConfiguration;
namespace NordeTor.UI.Pages.BulkConfiguration;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BulkConfigurationPage : ContentPage, IBackButtonNavigationAwarePage
{
    private BulkConfigurationSetupViewModel ViewMode => BindingContext as BulkConfigurationSetupViewModel;
    public BulkConfigurationPage()
	{
		InitializeComponent();
	}
    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the back press as handled, so an open popup keeps the page in
        // place; otherwise the base behaviour decides.
        return BaseViewModel.DialogService.IsPopupDisplayed || base.OnBackButtonPressed();
    }

    public bool ShouldNaivgateBack()
    {
        return BaseViewModel.DialogService.IsPopupDisplayed;
    }
    private void AddConfigurationClicked(object sender, EventArgs e)
    {
    }
    private void OnGroupTapped(object sender, ItemTappedEventArgs e)
    {
        var group = e.Item as ConfigurationGroup;
        // Needs a BulkConfigurationSetupViewModel as BindingContext; a tapped item that is not a
        // ConfigurationGroup reaches the command as null.
        ViewMode.GroupSelectedCommand.Execute(group);
    }
}
