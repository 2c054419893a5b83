using NordeTor.UI.Services.NavigationService;

using NordeTor.UI.Pages.Base;
using NordeTor.UI.ViewModels.DataFilePickerPageViewModels;

namespace NordeTor.UI.Pages;

[DisableCache]
public partial class DataFilePickerPage : ContentPage, IBackButtonNavigationAwarePage
{

}
