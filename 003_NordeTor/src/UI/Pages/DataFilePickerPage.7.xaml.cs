using Microsoft.Maui.Controls;
using NordeTor.UI.Pages;
using NordeTor.UI.Services.NavigationService;
using LorraVex;
using Syncfusion.Maui.Expander;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.ProgressBar;
using WinRT;
namespace NordeTor.UI.Pages;

[DisableCache]
public partial class DataFilePickerPage : ContentPage, IBackButtonNavigationAwarePage
{
}
