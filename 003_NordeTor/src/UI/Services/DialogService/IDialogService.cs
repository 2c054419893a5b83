using System;
using System.Threading.Tasks;
using Microsoft.Maui;
using NordeTor.UI.Enums;

namespace NordeTor.UI.Services.DialogService;

/// <summary>
/// Shows and hides the app's message, progress and toast popups.
/// </summary>
public interface IDialogService
{
    /// <summary>
    /// True while a popup is on screen.
    /// </summary>
    bool IsPopupDisplayed { get; }

    Task PopAllPopup();

    /// <summary>
    /// A message with one button; without an accept text the button says OK.
    /// </summary>
    Task<Guid> ShowMessage(string title, string message, string accept = null);

    Task<Guid> ShowMessage(string title, string message, string details, string accept, Action firstButtonAction = null,
        TextAlignment textAlignment = TextAlignment.Center, bool isHyperlink = false);

    /// <summary>
    /// The index of the button pressed goes to <paramref name="index"/>.
    /// </summary>
    Task<Guid> ShowMessage(string title, string message, string details, Action<int> index,
        TextAlignment textAlignment = TextAlignment.Center, params string[] buttons);

    Task<Guid> ShowMessage(string title, string message, string description, string accept, string reject,
        Action<bool> resultBlock, TextAlignment textAlignment = TextAlignment.Center);

    Task<Guid> ShowDeterminate(string title, string message, string description, Action tapped = null, TextAlignment textAlignment = TextAlignment.Center);

    Task<Guid> ShowInderminate(string title, string message, string description = "", Action tapped = null, TextAlignment textAlignment = TextAlignment.Center);

    Task Hide();

    Task HideAll();

    Task<Guid> ShowToast(string message, ToastType toastType, ToastDuration toastDuration = ToastDuration.Medium,
        string icon = "", IconType iconType = IconType.FontAwesome,
        ToastPosition toastPosition = ToastPosition.Bottom);
}
