/*
 * Shows and hides modal dialogs, progress dialogs and toasts as Mopups popup pages. Each Show
 * method runs in Task.Run and builds its page on the main thread, with constructor arguments
 * matched by Activator. It pushes the page through PushPopup, which lets one push run at a time,
 * and completes its task with the page's Id once that push has finished. Hide and HideAll likewise
 * dispatch their pop to the main thread and complete after it. The popup stack held by
 * MopupService is the shared state that PopPopup, PopAllPopup and IsPopupDisplayed read.
 */
using NordeTor.BL.Helpers;
using NordeTor.UI.Enums;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.NavigationService;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui;
using Mopups.Pages;
using Mopups.Services;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;

namespace NordeTor.UI.Services.DialogService;

public class DialogService : IDialogService
{
    private readonly INavigationService _navigationService;
    /// <summary>
    /// Lets one popup push run at a time on the main thread, where the popup pushes below are
    /// dispatched; a push requested meanwhile waits for it.
    /// </summary>
    private readonly SemaphoreSlim _pushPopupSemaphore = new SemaphoreSlim(1, 1);


    public DialogService(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    /// <summary>
    /// The cast to PopupPage throws for a page that does not derive from it. That exception is
    /// caught and logged, and the semaphore is still released.
    /// </summary>
    private async Task PushPopup(Page newPage)
    {
        // While a push is running, further requests wait for it and are then pushed in turn.
        await _pushPopupSemaphore.WaitAsync();

        try
        { 
            if (DeviceInfo.Current.Platform == DevicePlatform.WinUI )
            {               
                new PopupPage();
                await MopupService.Instance.PushAsync((PopupPage)newPage, true);
            }
            else
            {
                await MopupService.Instance.PushAsync((PopupPage)newPage, true);
            }

        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this, ex.Message);
        }
        finally
        {
            // Released in finally so one failed push does not block all later popups.
            _pushPopupSemaphore.Release();
        }
    }

    private async Task PopPopup()
    {
        try
        {
            // Returns early when nothing is shown, so a Hide with no popup open does nothing.
            if (MopupService.Instance.PopupStack.Count == 0)
                return;

            await MopupService.Instance.PopAsync();
        }
        catch (Exception ex)
        {
            // A failure is logged twice: first as a short info line naming the method, then as the
            // full exception text.
            ApplicationLogger._LogInfo($"DialogService.PopPopup(): Failed to PopPopupAsync()", "PopPopup");
            ApplicationLogger._LogError(ex.ToString());
        }
    }

    public async Task PopAllPopup()
    {
        // Loops until the stack is empty rather than relying on one PopAllAsync call to clear it.
        // Unlike HideAll, this method does not switch to the main thread itself.
        while (MopupService.Instance.PopupStack.Count > 0)
        {
            await MopupService.Instance.PopAllAsync();
        }
    }

    /// <summary>
    /// A plain message with one button; without an accept text the button says OK.
    /// </summary>
    public Task<Guid> ShowMessage(string title, string message, string accept = null)
    {
        return ShowMessage(title, message, string.Empty, accept ?? AppResources.ButtonOK, null);
    }

    /// <summary>
    /// The title, message, description, DialogType.Plain, tap action, alignment and hyperlink flag
    /// go in this order to the DialogPage constructor that Activator picks. The array order must
    /// therefore match that constructor's parameter list, or creation fails at runtime.
    /// </summary>
    public Task<Guid> ShowMessage(string title, string message, string description, string accept, Action dialogTapped = null,
        TextAlignment textAlignment = TextAlignment.Center, bool isHyperlink = false)
    {
        return Task.Run(async () =>
           {
               var completionSource = new TaskCompletionSource<Guid>();

               // BeginInvokeOnMainThread only queues the work. The completion source lets the
               // Task.Run body wait until the page has been created and pushed before it hands
               // back the Id.
               MainThread.BeginInvokeOnMainThread(async () =>
               {
                   object[] parameters =
                   {
                   title,
                   message,
                   description,
                   DialogType.Plain,
                   dialogTapped,
                   textAlignment,
                   isHyperlink
               };

                   var popup = (Page)Activator.CreateInstance(typeof(DialogPage), parameters);
                   // The Id is read before the push, so the caller still gets it when a failed
                   // push is only logged.
                   var popupReturnId = popup!.Id;
                   await PushPopup(popup!);
                   completionSource.SetResult(popupReturnId);
               });

               return await completionSource.Task;
           });
    }

    /// <summary>
    /// The array is built outside the main-thread lambda. An empty string fills the description
    /// slot whatever description is given, and the button texts are passed to DialogPage as one
    /// array.
    /// </summary>
    public Task<Guid> ShowMessage(string title, string message, string description, Action<int> resultBlock,
        TextAlignment textAlignment = TextAlignment.Center, params string[] buttons)
    {
        // Like the other overloads, this one builds and pushes the page on the main thread.
        return Task.Run(async () =>
           {
               var completionSource = new TaskCompletionSource<Guid>();
               object[] parameters = { title, message, "", buttons, resultBlock, textAlignment };
               MainThread.BeginInvokeOnMainThread(async () =>
               {
                   var popup = (Page)Activator.CreateInstance(typeof(DialogPage), parameters);
                   var popupReturnId = popup!.Id;
                   await PushPopup(popup);
                   completionSource.SetResult(popupReturnId);
               });


               return await completionSource.Task;
           });
    }

    /// <summary>
    /// A two-button dialog whose resultBlock receives a bool. With no reject text it falls back to
    /// the one-button plain overload and does not pass resultBlock on.
    /// </summary>
    public Task<Guid> ShowMessage(string title, string message, string description, string accept, string reject,
        Action<bool> resultBlock, TextAlignment textAlignment = TextAlignment.Center)
    {
        return Task.Run(async () =>
           {
               var completionSource = new TaskCompletionSource<Guid>();

               // Example: a reject text of "Cancel" shows two buttons; a reject text of null or ""
               // shows only the accept button.
               if (!string.IsNullOrEmpty(reject))
               {
                   MainThread.BeginInvokeOnMainThread(async () =>
                   {
                       // As in the multi-button overload, an empty string takes the place of the
                       // description here.
                       object[] parameters = { title, message, "", accept, reject, resultBlock, textAlignment };
                       var popup = (Page)Activator.CreateInstance(typeof(DialogPage), parameters);
                       var popupReturnId = popup!.Id;
                       await PushPopup(popup!);
                       completionSource.SetResult(popupReturnId);
                   });
               }
               else
               {
                   // Awaits the whole plain-message call, which dispatches to the main thread
                   // itself, and forwards its Id.
                   var popupId = await ShowMessage(title, message, description, accept, null, textAlignment);
                   completionSource.SetResult(popupId);
               }

               return await completionSource.Task;
           });
    }

    /// <summary>
    /// Same flow as the plain message, except that the dialog type is Determinate and the hyperlink
    /// flag is fixed to false.
    /// </summary>
    public Task<Guid> ShowDeterminate(string title, string message, string description, Action tapped = null, TextAlignment textAlignment = TextAlignment.Center)
    {
        return Task.Run(async () =>
           {
               var completionSource = new TaskCompletionSource<Guid>();

               MainThread.BeginInvokeOnMainThread(async () =>
               {
                   object[] parameters = { title, message, description, DialogType.Determinate, tapped, textAlignment, false };
                   var popup = (Page)Activator.CreateInstance(typeof(DialogPage), parameters);
                   var popupReturnId = popup!.Id;
                   await PushPopup(popup!);
                   completionSource.SetResult(popupReturnId);
               });

               return await completionSource.Task;
           });
    }

    /// <summary>
    /// Indeterminate variant of the progress dialog; here the description defaults to an empty
    /// string.
    /// </summary>
    public Task<Guid> ShowInderminate(string title, string message, string description = "", Action tapped = null, TextAlignment textAlignment = TextAlignment.Center)
    {
        return Task.Run(async () =>
           {
               var completionSource = new TaskCompletionSource<Guid>();

               object[] parameters = { title, message, description, DialogType.Indeterminate, tapped, textAlignment, false };

               MainThread.BeginInvokeOnMainThread(async () =>
               {
                   var popup = (Page)Activator.CreateInstance(typeof(DialogPage), parameters);
                   var popupReturnId = popup!.Id;
                   await PushPopup(popup!);
                   completionSource.SetResult(popupReturnId);
               });

               return await completionSource.Task;
           });
    }

    /// <summary>
    /// Completes once the top popup has been popped, or right away on the main thread if none is
    /// shown. PopPopup swallows its own errors, so this task does not fault after a failed pop.
    /// </summary>
    public Task Hide()
    {
        return Task.Run(async () =>
        {
            TaskCompletionSource<bool> completionSource = new TaskCompletionSource<bool>();
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await PopPopup();
                completionSource.SetResult(true);
            });

            await completionSource.Task;
        });
    }

    /// <summary>
    /// Waits for PopAllPopup on the main thread, so the task completes only after the popup stack
    /// has been emptied.
    /// </summary>
    public Task HideAll()
    {
        return Task.Run(async () =>
        {
            TaskCompletionSource<bool> completionSource = new TaskCompletionSource<bool>();

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await PopAllPopup();
                completionSource.SetResult(true);
            });

            await completionSource.Task;
        });
    }

    /// <summary>
    /// Toasts take the same push path as dialogs, so a toast waits behind any push already running.
    /// The six values go to a ToastPage constructor in this order.
    /// </summary>
    public Task<Guid> ShowToast(string message, ToastType toastType, ToastDuration toastDuration = ToastDuration.Medium,
        string icon = "", IconType iconType = IconType.FontAwesome,
        ToastPosition toastPosition = ToastPosition.Bottom)
    {
        return Task.Run(async () =>
           {
               var completionSource = new TaskCompletionSource<Guid>();

               MainThread.BeginInvokeOnMainThread(async () =>
               {
                   object[] parameters = { message, toastType, toastDuration, icon, iconType, toastPosition };
                   var popup = (Page)Activator.CreateInstance(typeof(ToastPage), parameters);
                   var popupReturnId = popup!.Id;
                   await PushPopup(popup!);
                   completionSource.SetResult(popupReturnId);
               });

               return await completionSource.Task;
           });
    }

    public bool IsPopupDisplayed => GetPopupDisplayedStatus();

    private bool GetPopupDisplayedStatus()
    {
        // On WinUI this always reports false, whatever the popup stack holds. On other platforms
        // it is true while at least one popup is on the stack.
        if (DeviceInfo.Platform == DevicePlatform.WinUI)
        {
           return false;
        }
           return MopupService.Instance.PopupStack.Any();
    }
}
