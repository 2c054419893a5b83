/*
 * Popup that gets its view model from the LightInject container, binds it as the page's data, and
 * calls its PrepareOrgData each time the popup appears.
 */
using NordeTor.UI.ViewModels;
using NordeTor.UI.Popups;
using NordeTor.UI.Utilities;
using LightInject;

namespace NordeTor.UI.Popups;

public partial class SwitchOrganizationPopup : BasePopupPage
{
    #region Fields

    private readonly SwitchOrganizationViewModel vm = Bootstrapper.Container.GetInstance<SwitchOrganizationViewModel>();

    #endregion

    #region Constructor

    public SwitchOrganizationPopup()
    {
        InitializeComponent();
        BindingContext = vm;
    }

    #endregion

    #region Methods

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Runs after the base handler on every appearance, not just the first, so reopening the
        // same popup instance calls it again.
        vm.PrepareOrgData();
    }

    #endregion
}
