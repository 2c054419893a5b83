/*
 * A page bound to the given settings view model; when it disappears it hides the keyboard for both
 * input fields, and it ignores the back button.
 */
using NordeTor.UI.ViewModels.Settings;
using CommunityToolkit.Maui.Core.Platform;

namespace NordeTor.UI.Popups
{
    public partial class HoboAccountPopup : ContentPage
    {
        public HoboAccountPopup(SettingsViewModel settingsViewModel)
        {
            InitializeComponent();
            BindingContext = settingsViewModel;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Both tasks are discarded, so closing never waits for the keyboard to hide.
            _ = LblHLpswd.HideKeyboardAsync();
            _ = LblHLUsername.HideKeyboardAsync();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so the back button never closes this
            // page.
            return true;
        }
    }
}
