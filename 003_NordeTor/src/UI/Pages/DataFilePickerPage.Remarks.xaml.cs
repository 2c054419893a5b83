#nullable disable
#pragma warning disable IDE0060 // Remove unused parameter
#pragma warning disable IDE0090 // Use C# 9.0 object expression
using CommunityToolkit.Maui.Views;
using NordeTor.UI.Services.NavigationService;
using LorraVex;
using WinRT;
using NavService = NordeTor.UI.Services.NavigationService.NavigationService;

namespace NordeTor.UI.Pages;

/// <summary>
    /// Provides data and behaviors for picking and managing data files within the application, including file
    /// selection, import, deletion, and PSC version detection.
    /// </summary>
    /// <remarks>DataFilePickerPage enables users to access, import, and manage data files from various
    /// sources, such as local storage, imported files, or data loggers. It supports detection of file formats,
    /// including PSC and BIN versions, and ensures only supported files are processed. Use this page to initiate data
    /// import workflows, status updates, and file management operations.</remarks>
[DisableCache]
public partial class DataFilePickerPage : ContentPage, IBackButtonNavigationAwarePage
{

}
