/*
 * Shows release notes bound to a container-resolved view model, and blocks back navigation while
 * the dialog service reports a popup.
 */
using LightInject;
using NordeTor.UI.ViewModels;
using NordeTor.UI.Utilities;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.Pages
{
    public partial class ReleaseNotesPageMac : ContentPage, IBackButtonNavigationAwarePage
    {
        public ReleaseNotesPageMac()
        {
            InitializeComponent();
            BindingContext = Bootstrapper.Container.GetInstance<ReleaseNotesViewModel>();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so an open popup keeps this page; otherwise
            // default handling applies.
            return BaseViewModel.DialogService.IsPopupDisplayed || base.OnBackButtonPressed();
        }

        public bool ShouldNaivgateBack()
        {
            // Reports the same popup state that OnBackButtonPressed checks.
            return BaseViewModel.DialogService.IsPopupDisplayed;
        }
    }
}
