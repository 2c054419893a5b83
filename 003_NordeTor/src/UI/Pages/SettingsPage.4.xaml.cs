using CommunityToolkit.Maui;
using NordeTor.Views.Popups;
using NordeTor.UI.Pages.Base;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Services.NavigationService;
using LorraVex.Communication;
using Syncfusion.Maui.Buttons;

namespace NordeTor.UI.Pages
{
    [DisableCache]
    public partial class SettingsPage : ContentPage, IBackButtonNavigationAwarePage
    {
    }
}
