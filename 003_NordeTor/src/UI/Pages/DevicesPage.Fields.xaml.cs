/*
 * Declares the devices page's shared fields: two fixed text values, a view model reference and a
 * nullable cancellation token source.
 */
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Pages;

public partial class DevicesPage : ContentPage, IBackButtonNavigationAwarePage
{
    static readonly string EDIT = "Edit";
    static readonly string DONE = "Done";
    
    DevicesPageViewModel Vm;
    /// <summary>
    /// Nullable, so other members of the page must check it for null before use.
    /// </summary>
    CancellationTokenSource? _loadingCancellationTokenSource;
    
}
