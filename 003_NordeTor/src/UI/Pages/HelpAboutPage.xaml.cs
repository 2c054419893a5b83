/*
 * Code-behind for a MAUI content page: it shows the navigation bar except on WinUI, where it also
 * clears the toolbar items, and it blocks back navigation while a dialog popup is open.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Pages
{
    [global::Microsoft.Maui.Controls.Xaml.XamlCompilation(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
    public partial class HelpAboutPage : global::Microsoft.Maui.Controls.ContentPage, global::NordeTor.UI.Services.NavigationService.IBackButtonNavigationAwarePage
    {
        public HelpAboutPage()
        {
            InitializeComponent();

            this.Title = string.Empty;

            if (Microsoft.Maui.Devices.DeviceInfo.Current.Platform == Microsoft.Maui.Devices.DevicePlatform.WinUI)
            {
                this.ToolbarItems.Clear();
                NavigationPage.SetHasNavigationBar(this, false);
            }
            else
            {
                NavigationPage.SetHasNavigationBar(this, true);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so an open popup keeps this page in
            // place; otherwise the default handling decides.
            return BaseViewModel.DialogService.IsPopupDisplayed
                || base.OnBackButtonPressed();
        }

        /// <summary>
        /// Gives the navigation service's back-button interface the same popup check.
        /// </summary>
        public bool ShouldNaivgateBack() => BaseViewModel.DialogService.IsPopupDisplayed;
    }
}
