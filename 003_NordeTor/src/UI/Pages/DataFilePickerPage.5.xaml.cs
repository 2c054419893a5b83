using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.Pages;

[DisableCache]
public partial class DataFilePickerPage : ContentPage, IBackButtonNavigationAwarePage
{

}
