using CommunityToolkit.Maui;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Services.NavigationService;
using Syncfusion.Maui.Buttons;

namespace NordeTor.UI.Pages
{
    [DisableCache]
    public partial class SettingsPage : ContentPage, IBackButtonNavigationAwarePage
    {
    }
}
