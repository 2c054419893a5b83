#nullable disable
#pragma warning disable IDE0060 // Remove unused parameter

#region

using CommunityToolkit.Maui.Storage;
using Microsoft.Maui.Networking;
using NordeTor.UI.Services.NavigationService;

#endregion
namespace NordeTor.UI.Pages;

/// <summary>
///     Represents the model for the settings page, containing properties related to application results, device results,
///     and file information.
/// </summary>
/// <remarks>
///     SettingsModel is intended to serve as a data container for settings-related UI components. It implements
///     property changed notification to support data binding scenarios, typically used in MVVM architectures.
/// </remarks>
public partial class SettingsPage : IBackButtonNavigationAwarePage
{
    /// <summary>
    ///     Defines available background texture options for the settings UI.
    /// </summary>
    public enum BackgroundTexture
    {
        /// <summary>
        ///     Default abstract flowing paint texture.
        /// </summary>
        PaintFlow,

        /// <summary>
        ///     Paper texture for a more traditional surface appearance.
        /// </summary>
        Paper,

        /// <summary>
        ///     Concrete texture for an industrial appearance.
        /// </summary>
        Concrete,

        /// <summary>
        ///     No background texture overlay.
        /// </summary>
        None
    }

}
