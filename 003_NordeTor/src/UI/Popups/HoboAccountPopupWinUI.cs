/*
 * Popup page that loads its markup and binds its controls to the settings view model passed in by
 * the caller.
 */
using Microsoft.Maui.Controls;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.Popups;
using NordeTor.UI.ViewModels.Settings;
using LorraVex.HOBO;
using Syncfusion.Maui.Inputs;


namespace NordeTor.UI.Popups;


public partial class HoboAccountPopupWinUI : BasePopupPage
{
    public HoboAccountPopupWinUI(SettingsViewModel settingsViewModel)
    {
        InitializeComponent();
        // Controls created above inherit this binding context.
        BindingContext = settingsViewModel;
    }
}
